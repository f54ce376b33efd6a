using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Vector.CANoe.TestConfiguration;
using Vector.CANoe.TestConfigurationSetup.Properties;
using Vector.CANoe.TestConfiguration.Controls;

namespace Vector.CANoe.TestConfigurationSetup
{
	/// <summary>
	/// UserControl for TestConfigurationSetup.
	/// </summary>
	internal class TestConfigurationSetupControl : UserControl
	{
		#region members

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Gets or sets a value indicating whether measurement running.
		/// </summary>
		/// <value>
		///    <c>true</c> if measurement is running; otherwise, <c>false</c>.
		/// </value>
		private bool IsMeasurementRunning
		{
			get;
			set;
		}

		private GroupControl mGroupTestConfiguration;
		private ContextMenuStrip mContextMenuList;
		private ToolStripMenuItem mMenuItemAddTestconfig;
		private ToolStripMenuItem mMenuItemRename;
		private ToolStripSeparator mMenuItemSeparator1;
		private ToolStripMenuItem mMenuItemRemove;
		/// <summary>Member represents context menu item open.</summary>
		private ToolStripMenuItem mMenuItemOpen;
		private TestConfigListView mListTestConfigurations;
		private ColumnHeader mColName;
		private ToolStripMenuItem mMenuItemConfigure;
		private ToolStrip mToolStrip;
		private ToolStripButton mToolStripButtonAddTC;
		private ToolStripSeparator mSepOne;
		private ToolStripButton mToolStripButtonConfiguration;
		private ToolStripButton mToolStripButtonRemove;
		private ToolStripMenuItem mMenuItemActive;
		private ToolStripSeparator mMenuItemSeparator2;

		private TestConfigurationSetup mTestConfigurationSetup;

		private bool mNewTestconfigurationAdded;
		private bool mCheckFromDoubleClick;
		#endregion members

		#region Dispose

		/// <summary>
		/// Releases all resources used by this <see cref="T:System.ComponentModel.Component"/>.
		/// </summary>
		/// <param name="disposing">true to release managed resources. false otherwise.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The listed configurations outlive this control; they are let go before the list
			// view is disposed with its items.
			if (disposing)
			{
				foreach (ListViewItem item in this.mListTestConfigurations.Items)
					(item.Tag as TestConfigurationComponent).TestFlowChanged -= this.TestConfiguration_TestFlowChanged;
			}
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestConfigurationSetupControl));
			this.mGroupTestConfiguration = new DevExpress.XtraEditors.GroupControl();
			this.mListTestConfigurations = new Vector.CANoe.TestConfiguration.Controls.TestConfigListView();
			this.mColName = new System.Windows.Forms.ColumnHeader();
			this.mContextMenuList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mMenuItemAddTestconfig = new System.Windows.Forms.ToolStripMenuItem();
			this.mMenuItemSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mMenuItemActive = new System.Windows.Forms.ToolStripMenuItem();
			this.mMenuItemSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mMenuItemConfigure = new System.Windows.Forms.ToolStripMenuItem();
			this.mMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
			this.mMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.mToolStrip = new System.Windows.Forms.ToolStrip();
			this.mToolStripButtonAddTC = new System.Windows.Forms.ToolStripButton();
			this.mSepOne = new System.Windows.Forms.ToolStripSeparator();
			this.mToolStripButtonConfiguration = new System.Windows.Forms.ToolStripButton();
			this.mToolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.mGroupTestConfiguration)).BeginInit();
			this.mGroupTestConfiguration.SuspendLayout();
			this.mContextMenuList.SuspendLayout();
			this.mToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mGroupTestConfiguration
			// 
			resources.ApplyResources(this.mGroupTestConfiguration, "mGroupTestConfiguration");
			this.mGroupTestConfiguration.Controls.Add(this.mListTestConfigurations);
			this.mGroupTestConfiguration.LookAndFeel.SkinName = "The Asphalt World";
			this.mGroupTestConfiguration.LookAndFeel.UseDefaultLookAndFeel = false;
			this.mGroupTestConfiguration.Name = "mGroupTestConfiguration";
			// 
			// mListTestConfigurations
			// 
			this.mListTestConfigurations.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.mListTestConfigurations.CheckBoxes = true;
			this.mListTestConfigurations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.mColName});
			this.mListTestConfigurations.ContextMenuStrip = this.mContextMenuList;
			this.mListTestConfigurations.Creating = false;
			resources.ApplyResources(this.mListTestConfigurations, "mListTestConfigurations");
			this.mListTestConfigurations.FullRowSelect = true;
			this.mListTestConfigurations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.mListTestConfigurations.HideSelection = false;
			this.mListTestConfigurations.LabelEdit = true;
			this.mListTestConfigurations.MultiSelect = false;
			this.mListTestConfigurations.Name = "mListTestConfigurations";
			this.mListTestConfigurations.UseCompatibleStateImageBehavior = false;
			this.mListTestConfigurations.View = System.Windows.Forms.View.Details;
			this.mListTestConfigurations.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.ListTestConfigurations_AfterLabelEdit);
			this.mListTestConfigurations.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.ListTestConfigurations_BeforeLabelEdit);
			this.mListTestConfigurations.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListTestConfigurations_ItemCheck);
			this.mListTestConfigurations.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ListTestConfigurations_ItemChecked);
			this.mListTestConfigurations.SelectedIndexChanged += new System.EventHandler(this.ListTestConfigurations_SelectedIndexChanged);
			this.mListTestConfigurations.DoubleClick += new System.EventHandler(this.ListTestConfigurations_DoubleClick);
			this.mListTestConfigurations.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListTestConfigurations_KeyDown);
			this.mListTestConfigurations.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListTestConfigurations_MouseDown);
			// 
			// mColName
			// 
			resources.ApplyResources(this.mColName, "mColName");
			// 
			// mContextMenuList
			// 
			this.mContextMenuList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mMenuItemAddTestconfig,
            this.mMenuItemSeparator1,
            this.mMenuItemActive,
            this.mMenuItemSeparator2,
            this.mMenuItemConfigure,
            this.mMenuItemOpen,
            this.mMenuItemRename,
            this.mMenuItemRemove});
			this.mContextMenuList.Name = "mContextMenuList";
			resources.ApplyResources(this.mContextMenuList, "mContextMenuList");
			this.mContextMenuList.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuList_Opening);
			// 
			// mMenuItemAddTestconfig
			// 
			this.mMenuItemAddTestconfig.Image = global::Vector.CANoe.TestConfigurationSetup.Properties.Resources.ImgTestConfiguration;
			this.mMenuItemAddTestconfig.Name = "mMenuItemAddTestconfig";
			resources.ApplyResources(this.mMenuItemAddTestconfig, "mMenuItemAddTestconfig");
			this.mMenuItemAddTestconfig.Click += new System.EventHandler(this.MenuItemAddTestConfig_Click);
			// 
			// mMenuItemSeparator1
			// 
			this.mMenuItemSeparator1.Name = "mMenuItemSeparator1";
			resources.ApplyResources(this.mMenuItemSeparator1, "mMenuItemSeparator1");
			// 
			// mMenuItemActive
			// 
			this.mMenuItemActive.Name = "mMenuItemActive";
			resources.ApplyResources(this.mMenuItemActive, "mMenuItemActive");
			this.mMenuItemActive.Click += new System.EventHandler(this.MenuItemActive_Click);
			// 
			// mMenuItemSeparator2
			// 
			this.mMenuItemSeparator2.Name = "mMenuItemSeparator2";
			resources.ApplyResources(this.mMenuItemSeparator2, "mMenuItemSeparator2");
			// 
			// mMenuItemConfigure
			// 
			this.mMenuItemConfigure.Image = global::Vector.CANoe.TestConfigurationSetup.Properties.Resources.ImgConfiguration;
			this.mMenuItemConfigure.Name = "mMenuItemConfigure";
			resources.ApplyResources(this.mMenuItemConfigure, "mMenuItemConfigure");
			this.mMenuItemConfigure.Click += new System.EventHandler(this.MenuItemConfigure_Click);
			// 
			// mMenuItemOpen
			// 
			this.mMenuItemOpen.Name = "mMenuItemOpen";
			resources.ApplyResources(this.mMenuItemOpen, "mMenuItemOpen");
			this.mMenuItemOpen.Click += new System.EventHandler(this.MenuItemShow_Click);
			// 
			// mMenuItemRename
			// 
			this.mMenuItemRename.Name = "mMenuItemRename";
			resources.ApplyResources(this.mMenuItemRename, "mMenuItemRename");
			this.mMenuItemRename.Click += new System.EventHandler(this.MenuItemRename_Click);
			// 
			// mMenuItemRemove
			// 
			this.mMenuItemRemove.Image = global::Vector.CANoe.TestConfigurationSetup.Properties.Resources.ImgDelete;
			this.mMenuItemRemove.Name = "mMenuItemRemove";
			resources.ApplyResources(this.mMenuItemRemove, "mMenuItemRemove");
			this.mMenuItemRemove.Click += new System.EventHandler(this.MenuItemRemove_Click);
			// 
			// mToolStrip
			// 
			this.mToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.mToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mToolStripButtonAddTC,
            this.mSepOne,
            this.mToolStripButtonConfiguration,
            this.mToolStripButtonRemove});
			resources.ApplyResources(this.mToolStrip, "mToolStrip");
			this.mToolStrip.Name = "mToolStrip";
			// 
			// mToolStripButtonAddTC
			// 
			this.mToolStripButtonAddTC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mToolStripButtonAddTC.Image = global::Vector.CANoe.TestConfigurationSetup.Properties.Resources.ImgTestConfigurationAdd;
			resources.ApplyResources(this.mToolStripButtonAddTC, "mToolStripButtonAddTC");
			this.mToolStripButtonAddTC.Name = "mToolStripButtonAddTC";
			this.mToolStripButtonAddTC.Click += new System.EventHandler(this.ToolStripButtonAddTC_Click);
			// 
			// mSepOne
			// 
			this.mSepOne.Name = "mSepOne";
			resources.ApplyResources(this.mSepOne, "mSepOne");
			// 
			// mToolStripButtonConfiguration
			// 
			this.mToolStripButtonConfiguration.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mToolStripButtonConfiguration.Image = global::Vector.CANoe.TestConfigurationSetup.Properties.Resources.ImgConfiguration;
			resources.ApplyResources(this.mToolStripButtonConfiguration, "mToolStripButtonConfiguration");
			this.mToolStripButtonConfiguration.Name = "mToolStripButtonConfiguration";
			this.mToolStripButtonConfiguration.Click += new System.EventHandler(this.ToolStripButtonConfiguration_Click);
			// 
			// mToolStripButtonRemove
			// 
			this.mToolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mToolStripButtonRemove.Image = global::Vector.CANoe.TestConfigurationSetup.Properties.Resources.ImgDelete;
			resources.ApplyResources(this.mToolStripButtonRemove, "mToolStripButtonRemove");
			this.mToolStripButtonRemove.Name = "mToolStripButtonRemove";
			this.mToolStripButtonRemove.Click += new System.EventHandler(this.ToolStripButtonRemove_Click);
			// 
			// TestConfigurationSetupControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mGroupTestConfiguration);
			this.Controls.Add(this.mToolStrip);
			this.MinimumSize = new System.Drawing.Size(150, 120);
			this.Name = "TestConfigurationSetupControl";
			((System.ComponentModel.ISupportInitialize)(this.mGroupTestConfiguration)).EndInit();
			this.mGroupTestConfiguration.ResumeLayout(false);
			this.mContextMenuList.ResumeLayout(false);
			this.mToolStrip.ResumeLayout(false);
			this.mToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Component Designer generated code

		#region Properties

		/// <summary>
		/// Gets the selected testconfiguration component.
		/// </summary>
		/// <value>The selected testconfiguration component.</value>
		private TestConfigurationComponent SelectedTestConfiguration
		{
			get
			{
				if (this.mListTestConfigurations.SelectedItems.Count > 0 &&
					this.mListTestConfigurations.SelectedItems[0].Tag is TestConfigurationComponent)
				{
					return this.mListTestConfigurations.SelectedItems[0].Tag as TestConfigurationComponent;
				}
				return null;
			}
		}

		#endregion Properties

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TestConfigurationSetupControl"/> class.
		/// </summary>
		/// <param name="testConfigurationSetup">The testconfiguration setup.</param>
		public TestConfigurationSetupControl(TestConfigurationSetup testConfigurationSetup)
		{
			this.mTestConfigurationSetup = testConfigurationSetup;

			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			// The measurement state is not known yet at this point and defaults to false; buttons
			// are refreshed again in OnCreateControl.
			this.UpdateControls();
			this.Disposed += this.TestConfigurationSetupControl_Disposed;

			// add listener for availability of testconfigurations
			this.mTestConfigurationSetup.MeasurementStart += TestConfigurationSetup_MeasurementStart;
			this.mTestConfigurationSetup.MeasurementEnd += TestConfigurationSetup_MeasurementEnd;

			// add external observer pattern
			this.mTestConfigurationSetup.TestConfigurationAdded +=
				new EventHandler<TestConfigurationEventArgs>(this.OnTestConfigurationAdded);
			this.mTestConfigurationSetup.TestConfigurationRemoved +=
				new EventHandler<TestConfigurationEventArgs>(this.OnTestConfigurationRemoved);

			this.Text = Resources.StrMainWindow;
		}

		/// <summary>
		/// Handles the Disposed event of the TestConfigurationSetupControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void TestConfigurationSetupControl_Disposed(object sender, EventArgs e)
		{
			// Every subscription made in the constructor is removed here so that the longer-lived
			// setup object does not keep this disposed control alive or call into it.
			this.Disposed -= this.TestConfigurationSetupControl_Disposed;

			// remove external observer form the TestConfigurationSetup
			this.mTestConfigurationSetup.TestConfigurationAdded -=
				new EventHandler<TestConfigurationEventArgs>(this.OnTestConfigurationAdded);
			this.mTestConfigurationSetup.TestConfigurationRemoved -=
				new EventHandler<TestConfigurationEventArgs>(this.OnTestConfigurationRemoved);

			// remove listener for availability of testconfigurations
			this.mTestConfigurationSetup.MeasurementStart -=
				TestConfigurationSetup_MeasurementStart;
			this.mTestConfigurationSetup.MeasurementEnd -=
				TestConfigurationSetup_MeasurementEnd;
		}
		#endregion Constructor

		#region EventHandling

		/// <summary>
		/// Called when measurement stop event is received.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void TestConfigurationSetup_MeasurementEnd(object sender, EventArgs e)
		{
			this.IsMeasurementRunning = false;
			this.UpdateControls();
		}

		/// <summary>
		/// Called when measurement start event is received.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void TestConfigurationSetup_MeasurementStart(object sender, EventArgs e)
		{
			this.IsMeasurementRunning = true;
			this.UpdateControls();
		}

		/// <summary>
		/// Handles the Click event of the ToolStripButtonAddTC control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ToolStripButtonAddTC_Click(object sender, EventArgs e)
		{
			this.AddTestconfig();
		}

		/// <summary>
		/// Handles the Click event of the ToolStripButtonConfiguration control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ToolStripButtonConfiguration_Click(object sender, EventArgs e)
		{
			this.ConfigureSelectedTestconfig();
		}

		/// <summary>
		/// Handles the Click event of the ToolStripButtonRemove control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ToolStripButtonRemove_Click(object sender, EventArgs e)
		{
			this.RemoveSelectedTestconfig();
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the ListTestConfigurations control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ListTestConfigurations_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateControls();
		}

		/// <summary>
		/// Handles the DoubleClick event of the ListTestConfigurations control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ListTestConfigurations_DoubleClick(object sender, EventArgs e)
		{
			this.ShowSelectedTestconfig();
		}

		/// <summary>
		/// Handles the KeyDown event of the ListTestConfigurations control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		private void ListTestConfigurations_KeyDown(object sender, KeyEventArgs e)
		{
			// make sure no modifiers are pressed
			if (e.Modifiers == Keys.None)
			{
				switch (e.KeyCode)
				{
					case Keys.F2: // rename
						this.RenameSelectedTestconfig();
						break;
					case Keys.Delete:
						this.RemoveSelectedTestconfig();
						break;
				}
			}
		}

		/// <summary>
		/// Handles the BeforeLabelEdit event of the ListTestConfigurations control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.LabelEditEventArgs"/> instance containing the event data.</param>
		private void ListTestConfigurations_BeforeLabelEdit(object sender, LabelEditEventArgs e)
		{
			if (!this.CanChangeTU())
			{
				e.CancelEdit = true;
			}
		}

		/// <summary>
		/// Handles the AfterLabelEdit event of the ListTestConfigurations control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.LabelEditEventArgs"/> instance containing the event data.</param>
		private void ListTestConfigurations_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// if measurement is running no renaming is possible -- cancel
			if (this.IsMeasurementRunning)
			{
				e.CancelEdit = true;
				return;
			}

			// Get the item.
			ListViewItem item = this.mListTestConfigurations.Items[e.Item];

			// A null Label means the edit was cancelled without a change, so nothing is validated
			// or renamed.
			if ((item.Tag is TestConfigurationComponent) &&
				 (e.Label != null))
			{
				bool showErrorMsg = false;
				string errMsg = "";
				TestConfigurationComponent testconfiguration = item.Tag as TestConfigurationComponent;

				// check if input is empty
				if (string.IsNullOrEmpty(e.Label.Trim()))
				{
					showErrorMsg = true;
					errMsg = Resources.StrErrorNameEmpty;
				}
				else if (!string.Equals(e.Label, testconfiguration.Name))
				{
					EnumTCTUNameValidation enumTCTUNameValidation =
					   this.mTestConfigurationSetup.TestConfigurationSetupServices.
						  IsTestconfigurationNameValid(e.Label, testconfiguration.Name);
					if (enumTCTUNameValidation == EnumTCTUNameValidation.eValid)
					{
						testconfiguration.Name = e.Label;
					}
					else
					{
						showErrorMsg = true;
						// Every result other than valid or invalid characters is reported with the
						// namespace message.
						errMsg = enumTCTUNameValidation == EnumTCTUNameValidation.eInvalidCharacters ? Resources.StrErrorTCInvalidName : Resources.StrErrorInvalidNamespace;
					}
				}
				// else: no change at all in rename, i.e. keep the name as is

				if (showErrorMsg)
				{
					e.CancelEdit = true;
					MessageBox.Show(this, errMsg, Resources.StrEditTestconfigurationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Editing restarts so that the user can correct the name at once. CancelEdit
					// makes the list keep the old label, which still matches the component name.
					item.BeginEdit();
					return;
				}
			}

			// For a newly added configuration, the window opens only after the initial rename
			// finishes or is cancelled. On a rejected name the method returns earlier and editing
			// restarts, so the window waits until a valid name is entered.
			if (this.mNewTestconfigurationAdded)
			{
				this.ShowSelectedTestconfig();
				this.mNewTestconfigurationAdded = false;
			}
		}

		/// <summary>
		/// Handles the MouseDown event of the ListTestConfigurations control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void ListTestConfigurations_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.Clicks > 1)
			{
				this.mCheckFromDoubleClick = true;
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Handles the ItemCheck event of the ListTestConfigurations control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.ItemCheckEventArgs"/> instance containing the event data.</param>
		private void ListTestConfigurations_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// A double-click toggles the checkbox as a side effect; resetting NewValue to
			// CurrentValue keeps the active state unchanged so that a double-click only opens the
			// window. The flag is set in MouseDown, which runs before ItemCheck.
			if (this.mCheckFromDoubleClick)
			{
				e.NewValue = e.CurrentValue;
			}
			else if (this.IsMeasurementRunning)
			{
				// make sure this item contains a testconfiguration (always true)
				if (this.mListTestConfigurations.Items[e.Index].Tag is TestConfigurationComponent)
				{
					// While a measurement runs, the requested value is replaced by the component's
					// own Active state, so the checkbox cannot diverge from the model.
					TestConfigurationComponent testconfiguration = this.mListTestConfigurations.Items[e.Index].Tag as TestConfigurationComponent;

					// reset the status to it's current value
					e.NewValue = testconfiguration.Active ? CheckState.Checked : CheckState.Unchecked;
				}
			}

			// Cleared after every check event so that a stale double-click flag cannot suppress
			// the next ordinary checkbox click.
			this.mCheckFromDoubleClick = false;
		}

		/// <summary>
		/// Handles the ItemChecked event of the ListTestConfigurations control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.ItemCheckedEventArgs"/> instance containing the event data.</param>
		private void ListTestConfigurations_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// While the list is being filled, checking items only mirrors model state; writing it
			// back to the component here would be redundant or could raise change events during
			// construction.
			if (this.mListTestConfigurations.Creating)
			{
				return;
			}

			if (e.Item.Tag is TestConfigurationComponent)
			{
				TestConfigurationComponent testconfiguration = e.Item.Tag as TestConfigurationComponent;

				// Assigning only on a real difference avoids a write when the item already
				// matches, for example after ItemCheck forced the old value back.
				if (testconfiguration.Active != e.Item.Checked)
				{
					testconfiguration.Active = e.Item.Checked;
				}
			}
		}

		/// <summary>
		/// called when context menu opens -> volatile states are checked.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void ContextMenuList_Opening(object sender, CancelEventArgs e)
		{
			// Context menu items copy the toolbar's enabled state, which UpdateControls keeps
			// current, so both entry points apply the same rules.
			this.mMenuItemAddTestconfig.Enabled = this.mToolStripButtonAddTC.Enabled;
			this.mMenuItemRemove.Enabled = this.mToolStripButtonRemove.Enabled;
			this.mMenuItemConfigure.Enabled = this.mToolStripButtonConfiguration.Enabled;

			if (this.SelectedTestConfiguration != null)
			{
				this.mMenuItemActive.Checked = this.SelectedTestConfiguration.Active;
				this.mMenuItemActive.Enabled = !this.IsMeasurementRunning;

				this.mMenuItemRename.Enabled = this.CanChangeTU();
				this.mMenuItemOpen.Enabled = true;
			}
			else
			{
				this.mMenuItemActive.Checked = false;
				this.mMenuItemActive.Enabled = false;
				this.mMenuItemRename.Enabled = false;
				this.mMenuItemOpen.Enabled = false;
			}
		}

		/// <summary>
		/// Add new item to treeview.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MenuItemAddTestConfig_Click(object sender, EventArgs e)
		{
			this.AddTestconfig();
		}

		/// <summary>
		/// Mark test unit as active or passive.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MenuItemActive_Click(object sender, EventArgs e)
		{
			this.CheckSelectedTestconfig();
		}

		/// <summary>
		/// Opens the config dialog of the selected test configuration.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MenuItemConfigure_Click(object sender, EventArgs e)
		{
			this.ConfigureSelectedTestconfig();
		}

		/// <summary>
		/// Renames the selected test configuration.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MenuItemRename_Click(object sender, EventArgs e)
		{
			this.RenameSelectedTestconfig();
		}

		/// <summary>
		/// Removes the selected test configuration.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MenuItemRemove_Click(object sender, EventArgs e)
		{
			this.RemoveSelectedTestconfig();
		}

		/// <summary>
		/// Opens the selected test configuration.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MenuItemShow_Click(object sender, EventArgs e)
		{
			this.ShowSelectedTestconfig();
		}

		/// <summary>
		/// Raise the <see cref="Control.CreateControl"/> event.
		/// </summary>
		/// <remarks>
		/// The <see cref="UserControl"/> overrides OnCreateControl() to generate an event. An event is used for notification
		/// because calling a virtual OnCreateControl() in the constructor causes the asserts.
		/// </remarks>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			this.UpdateControls();
		}
		#endregion EventHadling

		#region Can-Methods

		/// <summary>
		/// Check, if adding a new testconfiguration is possible
		/// </summary>
		/// <returns>true on success else false.</returns>
		public bool CanAddTC()
		{
			// Adding needs no selection, unlike CanChangeTU, which also requires a selected
			// configuration.
			return !this.IsMeasurementRunning && this.mTestConfigurationSetup.ConfigurationAllowed;
		}

		/// <summary>
		/// Checks if test unit must/can be changed (remove, rename, ...).
		/// </summary>
		/// <returns>true on success else false.</returns>
		public bool CanChangeTU()
		{
			return !this.IsMeasurementRunning &&
				   this.SelectedTestConfiguration != null &&
				   this.mTestConfigurationSetup.ConfigurationAllowed;
		}
		#endregion Can-Methods

		#region TestConfigurationProperty

		/// <summary>
		/// Testflow changed in test configuration.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">Event arguments.</param>
		private void TestConfiguration_TestFlowChanged(object sender, TestFlowChangedEventArgs e)
		{
			this.UpdateControls();
		}
		#endregion TestConfigurationProperty

		#region ExternalObserver

		/// <summary>
		/// Called when a new test configuration is added.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="Vector.CANoe.TestConfigurationSetup.TestConfigurationEventArgs"/> instance containing the event data.</param>
		private void OnTestConfigurationAdded(object sender, TestConfigurationEventArgs args)
		{
			ListViewItem newitem = this.mListTestConfigurations.AddItem(args.TestConfiguration.Name, Resources.ImgTestConfiguration);
			newitem.Checked = args.TestConfiguration.Active;
			newitem.Tag = args.TestConfiguration;

			newitem.EnsureVisible();
			newitem.Selected = true;
			newitem.Focused = true;

			// The flag is set only by AddTestconfig, so items added from elsewhere (for example
			// when loading) are not put into rename mode. Editing starts after the item is
			// selected and focused, so AfterLabelEdit can open it through
			// SelectedTestConfiguration.
			if (this.mNewTestconfigurationAdded)
			{
				newitem.BeginEdit();
			}

			// subscribe to the events that let us know when the testflow of the testconfiguration changed
			args.TestConfiguration.TestFlowChanged += this.TestConfiguration_TestFlowChanged;
		}

		/// <summary>
		/// Called when a test configuration is removed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="Vector.CANoe.TestConfigurationSetup.TestConfigurationEventArgs"/> instance containing the event data.</param>
		private void OnTestConfigurationRemoved(object sender, TestConfigurationEventArgs args)
		{
			ListViewItem item = null;

			foreach (ListViewItem lvi in this.mListTestConfigurations.Items)
			{
				// Items are matched by Handle rather than by reference, so a component instance
				// raised in the event that differs from the one stored in Tag is still found.
				if ((lvi.Tag is TestConfigurationComponent) &&
					(lvi.Tag as TestConfigurationComponent).Handle == args.TestConfiguration.Handle)
				{
					item = lvi;
					break;
				}
			}

			if (item != null)
			{
				// The index is read before removal; afterwards the item no longer has a valid
				// position in the list.
				int index = item.Index;

				// unsubscribe from testflow changed events
				(item.Tag as TestConfigurationComponent).TestFlowChanged -= this.TestConfiguration_TestFlowChanged;

				// remove it and select the next available item
				this.mListTestConfigurations.Items.Remove(item);
				// When the list becomes empty, nothing is selected, and selection-dependent
				// buttons update via SelectedIndexChanged.
				if (this.mListTestConfigurations.Items.Count > 0 && index >= 0)
				{
					//check whether the index exists, if not select the last item
					if (index >= this.mListTestConfigurations.Items.Count)
					{
						// When the last item was removed, the old index is past the end, so the
						// new last item is selected instead. For example, removing index 2 of 3
						// items selects index 1.
						index = this.mListTestConfigurations.Items[this.mListTestConfigurations.Items.Count - 1].Index;
					}
					this.mListTestConfigurations.Items[index].Selected = true;
					this.mListTestConfigurations.Items[index].Focused = true;
				}
			}
		}

		#endregion ExternalObserver

		#region ControlState

		/// <summary>
		/// Updates enable state of all controls.
		/// </summary>
		private void UpdateControls()
		{
			this.mToolStripButtonAddTC.Enabled = this.CanAddTC();
			this.mToolStripButtonRemove.Enabled = this.CanChangeTU();
			// Configure stays available during a measurement, but only for a configuration that is
			// not itself running.
			this.mToolStripButtonConfiguration.Enabled = (this.SelectedTestConfiguration != null) && (!this.IsMeasurementRunning || !this.SelectedTestConfiguration.IsTestConfigurationRunning);

			// allow/prevent label edit based on measurement running state
			this.mListTestConfigurations.LabelEdit = !this.IsMeasurementRunning;
		}
		#endregion ControlState

		#region MenuCommands

		/// <summary>
		/// Shows add-testconfiguration dialog.
		/// </summary>
		private void AddTestconfig()
		{
			// The flag is set before the service call because the service raises
			// TestConfigurationAdded synchronously into OnTestConfigurationAdded, which reads it
			// to start renaming.
			if (!this.IsMeasurementRunning)
			{
				this.mNewTestconfigurationAdded = true;
				this.mTestConfigurationSetup.TestConfigurationSetupServices.AddTestConfiguration();
			}
		}

		/// <summary>
		/// Renames selected testconfiguration.
		/// </summary>
		private void RenameSelectedTestconfig()
		{
			if (this.CanChangeTU())
			{
				// CanChangeTU guarantees a selected item with a TestConfigurationComponent tag, so
				// index 0 exists.
				this.mListTestConfigurations.SelectedItems[0].BeginEdit();
			}
		}

		/// <summary>
		/// Removes selected testconfiguration.
		/// </summary>
		private void RemoveSelectedTestconfig()
		{
			if (this.CanChangeTU())
			{
				this.mTestConfigurationSetup.TestConfigurationSetupServices.RemoveTestConfiguration(this.SelectedTestConfiguration.Handle);
			}
		}

		/// <summary>
		/// Checks selected testconfiguration.
		/// </summary>
		private void CheckSelectedTestconfig()
		{
			if (!this.IsMeasurementRunning &&
				this.SelectedTestConfiguration != null && this.mListTestConfigurations.SelectedItems.Count > 0)
			{
				// Toggling Checked goes through ItemCheck and ItemChecked, which write the new
				// state to the component.
				this.mListTestConfigurations.SelectedItems[0].Checked = !this.mListTestConfigurations.SelectedItems[0].Checked;
			}
		}

		/// <summary>
		/// Opens config dialog of selected testconfiguration.
		/// </summary>
		private void ConfigureSelectedTestconfig()
		{
			if (this.SelectedTestConfiguration != null)
			{
				this.SelectedTestConfiguration.OpenConfigDialog();
			}
		}

		/// <summary>
		/// Shows selected testconfiguration.
		/// </summary>
		private void ShowSelectedTestconfig()
		{
			if (this.SelectedTestConfiguration != null)
			{
				this.SelectedTestConfiguration.OpenWindow();
			}
		}
		#endregion MenuCommands
	}
}
