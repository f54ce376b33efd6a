using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Vector.CANoe.ILConfiguration.Model;
using Vector.CANoe.ILConfiguration.Properties;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// The configuration window. It builds the model from the host's providers, shows it in the
    /// view of the database type, runs the commands and presets on the selection, and after it
    /// closed gives the edited items as an IILDataProvider.
    /// </summary>
    internal class MainWindow : Form, IILDataProvider
    {
        #region Members

        /// <summary>The identifier of this window in the host's help.</summary>
        private const int HelpDialogIdILConfiguration = 5400;

        private GUISettings guiSettings;
        private IILConfigurationProvider configProvider;
        private IILDataProvider clientDataProvider;
        private IILHelp helpProvider;
        private CommandManager commandManager;
        private MainControl mainControl;

        /// <summary>Set when the window was disposed while it was shown.</summary>
        private bool disposeWhenClosed;

        /// <summary>The frames of the model, each with its signals as children.</summary>
        private readonly List<ViewGridItem> frames = new List<ViewGridItem>();

        #endregion Members

        #region Constructors

        public MainWindow(ref GUISettings guiSettings)
        {
            this.guiSettings = guiSettings;
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Public Interface

        /// <summary>
        /// How the window was closed: OK or Cancel.
        /// </summary>
        public DialogResult Result
        {
            get { return this.DialogResult; }
        }

        /// <summary>
        /// Builds the model from the providers and the view that shows it.
        /// </summary>
        /// <param name="ecuName">The node whose frames are shown; empty for every node.</param>
        public void Init(ref IILConfigurationProvider configProvider, ref IILDataProvider clientDataProvider, ref IILHelp helpProvider, string ecuName)
        {
            this.configProvider = configProvider;
            this.clientDataProvider = clientDataProvider;
            this.helpProvider = helpProvider;
            this.commandManager = new CommandManager(ref configProvider);

            this.Text = configProvider.Headline;
            this.headerPanel.Visible = configProvider.ShowEnabledCheckbox;
            this.enabledCheckBox.Checked = clientDataProvider.ProxyEnabled;

            if (configProvider.ShowPresets)
            {
                foreach (Preset preset in PresetManager.Instance.GetPresets(configProvider.DatabaseType))
                {
                    ToolStripButton presetButton = new ToolStripButton(preset.displayName);
                    presetButton.Tag = new MenuCommandPreset(preset);
                    presetButton.Click += this.OnPresetClick;
                    this.toolStrip.Items.Add(presetButton);
                }
            }

            if (configProvider.DatabaseType == DatabaseType.Dbc)
            {
                GUISettingsDbc settings = this.guiSettings.guiSettingsDbc;
                PropertyDefinitionWrapperBase[] propertiesLayer1 = this.CreateWrappers(ItemTypeIndex.Primary, settings == null ? null : settings.columnSettingsForFrames);
                PropertyDefinitionWrapperBase[] propertiesLayer2 = this.CreateWrappers(ItemTypeIndex.Secondary, settings == null ? null : settings.columnSettingsForSignals);
                this.BuildModel(propertiesLayer1, propertiesLayer2, ecuName);

                this.mainControl = new ThreepartView();
                this.mainControl.Dock = DockStyle.Fill;
                this.Controls.Add(this.mainControl);
                this.mainControl.BringToFront();
                this.mainControl.Init(ref this.guiSettings, ref configProvider, this.frames.Cast<IGridItem>(),
                    propertiesLayer1, propertiesLayer2, this.contextMenu);
            }
        }

        /// <summary>
        /// Shows the window modally; a window that was disposed while it was shown is disposed
        /// once it closed.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            DialogResult result = base.ShowDialog(owner);
            if (this.disposeWhenClosed)
            {
                this.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Stores the layout of the view in the GUI settings.
        /// </summary>
        public void StoreGUISettings()
        {
            if (this.mainControl != null)
            {
                this.mainControl.StoreGUISettings();
            }
        }

        #endregion Public Interface

        #region IILDataProvider Members

        /// <summary>
        /// The state of the header's Enabled check box.
        /// </summary>
        public bool ProxyEnabled
        {
            get { return this.enabledCheckBox.Checked; }
        }

        /// <summary>
        /// The edited frames of a node (Primary) or signals of a frame (Secondary); the client's
        /// items for the other layers.
        /// </summary>
        public InteractionLayerItem[] GetItems(int layer, string parentName)
        {
            switch (layer)
            {
                case ItemTypeIndex.Primary:
                    return this.frames.Where(f => f.Context == parentName).Select(ToInteractionLayerItem).ToArray();
                case ItemTypeIndex.Secondary:
                    ViewGridItem frame = this.frames.FirstOrDefault(f => f.Name == parentName);
                    if (frame == null)
                    {
                        return new InteractionLayerItem[0];
                    }
                    return frame.Children.Cast<ViewGridItem>().Select(ToInteractionLayerItem).ToArray();
                default:
                    return this.clientDataProvider.GetItems(layer, parentName);
            }
        }

        #endregion IILDataProvider Members

        #region Model

        /// <summary>
        /// Wraps the property definitions of a layer. A column stored for the OEM and the property
        /// overrides the column's position, width and sort order.
        /// </summary>
        private PropertyDefinitionWrapperBase[] CreateWrappers(int layer, ColumnSettings columnSettings)
        {
            PropertyDefinitionBase[] definitions = this.configProvider.GetPropertyDefinitionsForItems(layer);
            Dictionary<string, ColumnSettings.ColumnDef> colName2ColDef = null;
            if (columnSettings != null)
            {
                columnSettings.OEMName2colName2ColDef.TryGetValue(this.configProvider.OEMName, out colName2ColDef);
            }

            PropertyDefinitionWrapperBase[] wrappers = new PropertyDefinitionWrapperBase[definitions.Length];
            for (uint index = 0; index < definitions.Length; index++)
            {
                PropertyDefinitionBase definition = definitions[index];
                bool visible = definition.columnIdx >= 0;
                NumericalPropertyDefinition numDefinition = definition as NumericalPropertyDefinition;
                PropertyDefinitionWrapperBase wrapper = (numDefinition != null)
                    ? (PropertyDefinitionWrapperBase)new NumericalPropertyDefinitionWrapper(numDefinition, index, visible)
                    : new StringPropertyDefinitionWrapper((StringPropertyDefinition)definition, index, visible);
                if (visible)
                {
                    wrapper.InitialColumnIndex = definition.columnIdx;
                }

                ColumnSettings.ColumnDef columnDef;
                if (colName2ColDef != null && colName2ColDef.TryGetValue(wrapper.DbName, out columnDef))
                {
                    wrapper.InitialColumnIndex = columnDef.columnIdx;
                    wrapper.InitialWidth = columnDef.width;
                    wrapper.InitialSortOrder = columnDef.sortOrder;
                }
                wrappers[index] = wrapper;
            }
            return wrappers;
        }

        /// <summary>
        /// Makes a row for each frame of each node of each network (only ecuName's node when it is
        /// given), with the frame's signals as its children.
        /// </summary>
        private void BuildModel(PropertyDefinitionWrapperBase[] propertiesLayer1, PropertyDefinitionWrapperBase[] propertiesLayer2, string ecuName)
        {
            foreach (TopLevelItem network in this.configProvider.GetTopLevelItems())
            {
                foreach (InteractionLayerItem node in this.clientDataProvider.GetItems(ItemTypeIndex.Context, network.name))
                {
                    if (!String.IsNullOrEmpty(ecuName) && !String.Equals(node.name, ecuName))
                    {
                        continue;
                    }

                    foreach (InteractionLayerItem frame in this.clientDataProvider.GetItems(ItemTypeIndex.Primary, node.name))
                    {
                        ViewGridItem frameItem = CreateItem(frame, propertiesLayer1, node.name, network.active);
                        foreach (InteractionLayerItem signal in this.clientDataProvider.GetItems(ItemTypeIndex.Secondary, frame.name))
                        {
                            frameItem.Children.Add(CreateItem(signal, propertiesLayer2, frame.name, network.active));
                        }
                        this.frames.Add(frameItem);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the row of an item, with a value per property definition.
        /// </summary>
        private static ViewGridItem CreateItem(InteractionLayerItem item, PropertyDefinitionWrapperBase[] wrappers, string context, bool isActive)
        {
            ModelItem modelItem = new ModelItem();
            modelItem.name = item.name;
            modelItem.isActive = isActive;
            foreach (PropertyDefinitionWrapperBase wrapper in wrappers)
            {
                PropertyBase prop = item.properties.FirstOrDefault(p => p.name == wrapper.DbName);
                ModelProperty modelProperty = CreateProperty(prop, wrapper);
                if (modelProperty != null)
                {
                    modelItem.columnData[wrapper.PropertyIndex] = modelProperty;
                }
            }
            return new ViewGridItem(modelItem, context);
        }

        /// <summary>
        /// Makes the value of a property from the item's property of that name, or an empty value
        /// if the item has none.
        /// </summary>
        private static ModelProperty CreateProperty(PropertyBase prop, PropertyDefinitionWrapperBase wrapper)
        {
            NumericalPropertyDefinitionWrapper numWrapper = wrapper as NumericalPropertyDefinitionWrapper;
            if (numWrapper != null)
            {
                NumericalProperty numProp = prop as NumericalProperty;
                return (numProp != null)
                    ? ModelProperty.CreateProperty(numProp, numWrapper)
                    : ModelProperty.CreateProperty(numWrapper, null, null, false);
            }

            StringPropertyDefinitionWrapper stringWrapper = (StringPropertyDefinitionWrapper)wrapper;
            StringProperty stringProp = prop as StringProperty;
            return (stringProp != null)
                ? ModelProperty.CreateProperty(stringProp, stringWrapper)
                : ModelProperty.CreateProperty(stringWrapper, null, null, false);
        }

        /// <summary>
        /// The edited item as the host reads it.
        /// </summary>
        private static InteractionLayerItem ToInteractionLayerItem(ViewGridItem item)
        {
            InteractionLayerItem result = new InteractionLayerItem();
            result.name = item.Name;
            result.properties = item.ModelItem.columnData.Values.Select(ToPropertyBase).ToArray();
            return result;
        }

        /// <summary>
        /// A property as the host reads it: the current value (bool as 1 or 0, hex as its number),
        /// valid when it differs from the database value.
        /// </summary>
        private static PropertyBase ToPropertyBase(ModelProperty property)
        {
            PropertyBase result;
            if (property.Configuration is StringPropertyDefinitionWrapper)
            {
                StringProperty stringProperty = new StringProperty();
                stringProperty.proxyValue = (string)property.InternalValue;
                stringProperty.databaseValue = (string)property.DatabaseValue;
                result = stringProperty;
            }
            else
            {
                NumericalProperty numProperty = new NumericalProperty();
                numProperty.proxyValue = Convert.ToDouble(property.InternalValue);
                numProperty.databaseValue = Convert.ToDouble(property.DatabaseValue);
                result = numProperty;
            }

            result.name = property.Configuration.DbName;
            result.isProxyValueValid = property.IsDirty;
            result.isDbValueValid = property.DatabaseValue != null;
            result.isDbPropertyDefined = property.IsDefinedInDB;
            return result;
        }

        #endregion Model

        #region Event Handling

        /// <summary>
        /// Applies the stored layout once the window is laid out, so that the splitters keep it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.mainControl != null)
            {
                this.PerformLayout();
                this.mainControl.ApplyGUISettings();
            }
        }

        /// <summary>
        /// Fills the grids' context menu with the commands for the selection.
        /// </summary>
        private void OnContextMenuOpening(object sender, CancelEventArgs e)
        {
            this.contextMenu.Items.Clear();
            this.AddCommandItems(this.contextMenu.Items, this.commandManager.GetCommandsForContextMenu(this.mainControl.SelectedItems), true);
            e.Cancel = (this.contextMenu.Items.Count == 0);
        }

        /// <summary>
        /// Fills the Reset drop-down with the commands for the selection.
        /// </summary>
        private void OnResetDropDownOpening(object sender, EventArgs e)
        {
            this.resetButton.DropDownItems.Clear();
            this.AddCommandItems(this.resetButton.DropDownItems, this.commandManager.GetCommandsForResetMenu(this.mainControl.SelectedItems), false);
        }

        /// <summary>
        /// Adds an entry per command, enabled where the command can run on a selected item.
        /// </summary>
        private void AddCommandItems(ToolStripItemCollection items, IEnumerable<MenuCommandBase> commands, bool isContextMenu)
        {
            ICollection<IGridItem> selectedItems = this.mainControl.SelectedItems;
            foreach (MenuCommandBase command in commands)
            {
                ToolStripMenuItem menuItem = command.ToMenuItem(isContextMenu, this.OnCommandClick);
                menuItem.Enabled = selectedItems.Any(i => command.CanExecute(i as ViewGridItem));
                items.Add(menuItem);
            }
        }

        private void OnCommandClick(object sender, EventArgs e)
        {
            this.mainControl.ExecuteCommand((IMenuCommand)((ToolStripItem)sender).Tag);
        }

        /// <summary>
        /// Runs a preset on the selection, while the view allows presets.
        /// </summary>
        private void OnPresetClick(object sender, EventArgs e)
        {
            if (this.mainControl != null && this.mainControl.AllowPresetCommands)
            {
                this.mainControl.ExecuteCommand((IMenuCommand)((ToolStripItem)sender).Tag);
            }
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            this.helpProvider.ShowHelp(HelpDialogIdILConfiguration);
        }

        #endregion Event Handling

        #region Windows Form Designer generated code

        private IContainer components;
        private Panel headerPanel;
        private CheckBox enabledCheckBox;
        private ToolStrip toolStrip;
        private ToolStripDropDownButton resetButton;
        private Panel buttonPanel;
        private Button helpButton;
        private Button okButton;
        private Button cancelButton;
        private ContextMenuStrip contextMenu;

        protected override void Dispose(bool disposing)
        {
            // A modal loop doesn't end when its window is disposed (under Mono), so a window that
            // is still shown is closed first and disposed once ShowDialog returned.
            if (disposing && this.Visible)
            {
                this.disposeWhenClosed = true;
                this.Close();
                return;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.headerPanel = new Panel();
            this.enabledCheckBox = new CheckBox();
            this.toolStrip = new ToolStrip();
            this.resetButton = new ToolStripDropDownButton();
            this.buttonPanel = new Panel();
            this.helpButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.headerPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.enabledCheckBox);
            this.headerPanel.Dock = DockStyle.Top;
            this.headerPanel.Height = 28;
            this.headerPanel.Name = "headerPanel";
            // 
            // enabledCheckBox
            // 
            this.enabledCheckBox.AutoSize = true;
            this.enabledCheckBox.Location = new System.Drawing.Point(8, 6);
            this.enabledCheckBox.Name = "enabledCheckBox";
            this.enabledCheckBox.Text = Resources.ChkEnabled;
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = DockStyle.Top;
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.Add(this.resetButton);
            this.toolStrip.Name = "toolStrip";
            // 
            // resetButton
            // 
            this.resetButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.resetButton.Name = "resetButton";
            this.resetButton.Text = Resources.BtnReset;
            this.resetButton.DropDownOpening += new EventHandler(this.OnResetDropDownOpening);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.helpButton);
            this.buttonPanel.Controls.Add(this.okButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.Size = new System.Drawing.Size(992, 40);
            this.buttonPanel.Name = "buttonPanel";
            // 
            // helpButton
            // 
            this.helpButton.Location = new System.Drawing.Point(8, 8);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(80, 24);
            this.helpButton.Text = Resources.BtnHelp;
            this.helpButton.Click += new EventHandler(this.OnHelpClick);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(816, 8);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 24);
            this.okButton.Text = Resources.BtnOK;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(904, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 24);
            this.cancelButton.Text = Resources.BtnCancel;
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Opening += new CancelEventHandler(this.OnContextMenuOpening);
            // 
            // MainWindow
            // 
            this.ClientSize = new System.Drawing.Size(992, 640);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.buttonPanel);
            this.MinimizeBox = false;
            this.Name = "MainWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
