using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

using DevComponents.DotNetBar;

using Vector.CANoe.ILConfiguration.Model;
using Vector.CANoe.ILConfiguration.UnboundGrids;
using Vector.CANoe.ILConfiguration.Properties;

namespace Vector.CANoe.ILConfiguration.GUI
{

  /// <summary>
  /// Represents the common functionality of the three-part-view
  /// </summary>
  class ThreepartView : MainControl
  {
    #region fields

    /// <summary>
    /// The proper validation PropertyDescriptor
    /// </summary>
    private PropertyGridValidationAdapter mPgvAdapter;

    /// <summary>
    /// The grid configuration for the primary grid control.
    /// </summary>
    private GridConfiguration mGridConfigLayer1;

    /// <summary>
    /// The grid configuration for the secondary grid control.
    /// </summary>
    private GridConfiguration mGridConfigLayer2;

    /// <summary>
    /// The last focussed grid.
    /// </summary>
    private ConfigurableGridControl mLastFocusedGrid;

    /// <summary>
    /// The DbcGUISettings which will be saved and restored from file
    /// </summary>
    private GUISettings mGUISettings;

    /// <summary>
    /// IILConfigurationProvider which holds information about available monitored objects (Frames/Signals)
    /// and available properties
    /// </summary>
    private IILConfigurationProvider mConfigProvider;

    /// <summary>
    /// Stores the splitter position in expanded state
    /// </summary>
    private int mLastHorzSplitterDistance = 0;

    private ItemType primaryItemType;
    private ItemType secondaryItemType;

    #endregion

    #region ctor

    /// <summary>
    /// Initializes a new instance of the three-part-view.
    /// </summary>
    public ThreepartView()
    {
      // The toolstrips are created here, so the renderers below can only be assigned afterwards.
      this.InitializeComponent();

      // sets a renderer that states the actual layout of the controls to the user
      primaryGridToolStrip.Renderer = new ClippingToolStripRenderer();
      propertyToolStrip.Renderer    = new ClippingToolStripRenderer();
    }
    #endregion

    #region Initialization

    /// <summary>
    /// Initializes the configuration editor so it can be shown
    /// </summary>
    /// <param name="guiSettings">
    /// GUISettings which defines gui layout and saves general gui settings
    /// </param>
    /// <param name="configProvider">
    /// IILConfigurationProvider which represents the modified objects and their layers
    /// </param>
    /// <param name="model">
    /// A list of the monitored objects
    /// </param>
    /// <param name="propertiesLayer1">
    /// A list of all available properties for the primary layer
    /// </param>
    /// <param name="propertiesLayer2">
    /// A list of all available properties for the secondary layer
    /// </param>
    /// <param name="contextMenu">
    /// The context menu displayed within the grids
    /// </param>
    public override void Init(ref GUISettings guiSettings, 
      ref IILConfigurationProvider configProvider, 
      IEnumerable<IGridItem> model, 
      IEnumerable<PropertyDefinitionWrapperBase> propertiesLayer1, 
      IEnumerable<PropertyDefinitionWrapperBase> propertiesLayer2, 
      System.Windows.Forms.ContextMenuStrip contextMenu)
    {
      this.mGUISettings = guiSettings;
      this.mConfigProvider = configProvider;

      // this provider is used to expose IViewGridItems as strings 
      GridFormatProvider gfp = new GridFormatProvider();

      #region primary layer
      // setup the view for the primary grid control
      mGridConfigLayer1 = new GridConfiguration(propertiesLayer1);

      // obtain logical type of monitoring object of primary layer
      primaryItemType = configProvider.GetItemType(ItemTypeIndex.Primary);
      // The secondary type is stored here because both selection handlers use it later for the
      // lower panel's title.
      secondaryItemType = configProvider.GetItemType(ItemTypeIndex.Secondary);

      // retrieve correct default grid image
      Image gridImage = ItemTypeHelper.GetIconOfItemType(primaryItemType, configProvider.BusSystem);

      // assign default grid image to the grid configuration
      mGridConfigLayer1.DefaultRowImage = gridImage;

      // assign default grid image to the label in its toolstrip
      primaryToolStripLabel.Image = gridImage;

      // assign default grid image to the label in the toolstrip of the propertygrid
      propertyToolStripLabel.Image = gridImage;

      // determine human readable names for the monitored objects (Frame, Signal)
      if (string.IsNullOrEmpty(configProvider.GlobalContext))
      {
        // Without a global context the label shows only the item type name. With one, the label
        // uses the "A of B" format together with the context name.
        primaryToolStripLabel.Text = ItemTypeHelper.GetDisplayNameOfItemType(primaryItemType, true);
      }
      else
      {
        // if a context elements exists, the name of the context element is added to the toolstrip label
        primaryToolStripLabel.Text = String.Format(Properties.Resources.A_of_B,
                                                  ItemTypeHelper.GetDisplayNameOfItemType(primaryItemType, true),
                                                  configProvider.GlobalContext);
      }

      // in this part view, only the primary grid control shows a context column

      mGridConfigLayer1.ShowContextColumn = true;
      // Only the primary layer shows a context column. Its header comes from the item type at the
      // Context index.
      mGridConfigLayer1.ContextColumnName = ItemTypeHelper.GetDisplayNameOfItemType(configProvider.GetItemType(ItemTypeIndex.Context), false);

      // initialize the grid control
      mGridConfigLayer1.FormatProvider = gfp;
      primaryGridControl.InitGrid(mGridConfigLayer1);

      // initialize the primary property grid, so the editors will fit to the one from the grid control
      this.propertyGrid.InitGrid(mGridConfigLayer1);
      #endregion

      #region secondary layer
      // setup the view of the secondary grid control
      mGridConfigLayer2 = new GridConfiguration(propertiesLayer2);

      // retrieve correct default grid image
      gridImage = ItemTypeHelper.GetIconOfItemType(secondaryItemType, configProvider.BusSystem);

      // assign default grid image to the grid configuration
      mGridConfigLayer2.DefaultRowImage = gridImage;

      // assign default grid image on the expand collapse button of the secondary grid
      this.expandablePanel.ButtonImageCollapse = (Image)gridImage;

      //determine human readable names for the monitored objects (Frame, Signal)
      this.expandablePanel.TitleText = ItemTypeHelper.GetDisplayNameOfItemType(secondaryItemType, true);

      // in this part view, only the primary grid control shows a context column
      mGridConfigLayer2.ShowContextColumn = false;

      // initialize the grid control
      mGridConfigLayer2.FormatProvider = gfp;
      // Both grids share one format provider instance.
      this.secondaryGridControl.InitGrid(mGridConfigLayer2);
      #endregion
      
      // add a validation adapter, so validation of input can be done
      this.mPgvAdapter = new PropertyGridValidationAdapter();
      this.propertyGrid.ExternalInit(this.mPgvAdapter);
      
      // One context menu instance serves both grids.
      primaryGridControl.ContextMenuStrip = contextMenu;
      secondaryGridControl.ContextMenuStrip = contextMenu;

      // The primary grid counts as focused until the user enters the lower grid, so SelectedItem,
      // SelectedItems and ExecuteCommand target the upper grid right after Init. After Init this
      // field is never null, so the null checks below only matter before Init.
      this.mLastFocusedGrid = primaryGridControl;

      // This must run last: it touches the secondary grid and the property grid, which must
      // already be initialized above.
      this.UpdateModel(model);
    }
    #endregion

    #region event methods

    /// <summary>
    /// Handles the GridSelectionChanged event of the FrameGridControl.
    /// This event is fired when the selected row of the frame grid control is changed due user interaction or program code.
    /// Causes the secondard grid control to show the corresponding child nodes.
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="e">
    /// The actual event.
    /// </param>
    private void OnFrameGridSelectionChanged(object sender, ConfigurableGridControl.SelectionEventArgs e)
    {
      // remove all items from the secondary grid control (signal grid control)
      secondaryGridControl.Clear();

      // updates the secondary grid control and switch the properties of the propertygrid if the selection chages
      if (e.GridItem != null)
      {
        // update the secondary grid with child nodes of the primary
        this.secondaryGridControl.UpdateModel(e.GridItem.Children);

        // change header of secondary grid control
        this.expandablePanel.TitleText = String.Format(Properties.Resources.A_of_B,
                                                 ItemTypeHelper.GetDisplayNameOfItemType(secondaryItemType, true),
                                                 e.GridItem.Name);
      }
      else
      {// change header of secondary grid control
        // With no primary selection, the lower panel's title falls back to the plain type name.
        this.expandablePanel.TitleText = ItemTypeHelper.GetDisplayNameOfItemType(secondaryItemType, true);
      }

      // update the caption and icon of the propertygrid
      this.propertyToolStripLabel.Image = mGridConfigLayer1.DefaultRowImage;

      // Both the icon and the caption always reflect layer 1 here, even when the property grid
      // ends up showing nothing.
      if (e.GridItem == null)
      {
        propertyToolStripLabel.Text = Properties.Resources.PropertyGridHeaderEmpty;
      }
      else
      {
        propertyToolStripLabel.Text = String.Format(Properties.Resources.PropertyGridHeader,
                                            e.GridItem.Name);
      }

      // The property grid is rebuilt only when the shown object really changes. It is reconfigured
      // for layer 1 because the lower grid may have left it configured with the layer-2
      // properties.
      if (this.propertyGrid.SelectedObject != e.GridItem)
      {
        // initialize the primary property grid, so the editors will fit to the one from the grid control
        this.propertyGrid.InitGrid(mGridConfigLayer1);
        this.propertyGrid.SelectedObject = e.GridItem;
      }
    }

    /// <summary>
    /// Handles the signal grid selection changed event.
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="e">
    /// The actual event.
    /// </param>
    private void OnSignalGridSelectionChanged(object sender, ConfigurableGridControl.SelectionEventArgs e)
    {
      // switch the properties of the propertygrid if the selection chages
      if (this.propertyGrid.SelectedObject == e.GridItem)
        return;

      // The configuration must be switched before the object is assigned, so the editors match the
      // layer-2 columns. When the same object is already shown, the early return above leaves both
      // the pane and its caption untouched.
      this.propertyGrid.InitGrid(this.mGridConfigLayer2);
      this.propertyGrid.SelectedObject = e.GridItem;

      // update the caption and icon
      propertyToolStripLabel.Image = this.mGridConfigLayer2.DefaultRowImage;
      
      if (e.GridItem == null)
      {
        propertyToolStripLabel.Text = Properties.Resources.PropertyGridHeaderEmpty;
      }
      else
      {
        propertyToolStripLabel.Text = String.Format(Properties.Resources.PropertyGridHeader,
                                                    e.GridItem.Name);
      }

    }

    /// <summary>
    /// Handles the gridFocussed events of both grid controls.
    /// Makes sure that the propertygrid will show the selected properties of the layer, that the grid that gets focussed.
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="e">
    /// The actual event.
    /// </param>
    private void OnGridFocused(object sender, EventArgs e)
    {
      // check which grid has triggered the event
      if (sender == this.primaryGridControl)
      {
        // Preset commands are enabled only while the primary grid is focused. Entering the lower
        // grid disables them again.
        this.mLastFocusedGrid = this.primaryGridControl;

        // set flag so we can be affected by the preset buttons
        this.AllowPresetCommands = true;

        // switch the properties of the propertygrid to be shown
        this.propertyGrid.InitGrid(mGridConfigLayer1);

        // Update PropertyGrid's SelectedObject
        OnFrameGridSelectionChanged(sender, new ConfigurableGridControl.SelectionEventArgs(this.primaryGridControl.SelectedItem));
      }
      else if (sender == this.secondaryGridControl)
      {
        // The configuration is switched only when the lower grid has rows. With an empty grid the
        // pane keeps its current configuration and gets a null object.
        this.mLastFocusedGrid = this.secondaryGridControl;

        // set flag so we cant be affected by the preset buttons
        this.AllowPresetCommands = false;

        // switch the properties of the propertygrid to be shown
        if (!this.secondaryGridControl.Empty)
          this.propertyGrid.InitGrid(mGridConfigLayer2);

        // The grid's current selection is passed on, so the property pane follows the grid that
        // just got focus even though no selection change occurred.
        OnSignalGridSelectionChanged(sender, new ConfigurableGridControl.SelectionEventArgs(this.secondaryGridControl.SelectedItem));
      }

    }

    /// <summary>
    /// Handles the property changed event.
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="e">
    /// The actual event.
    /// </param>
    private void OnPropertyChanged(object sender, EventArgs e)
    {
      // refresh view if changes were made to a property
      this.propertyGrid.UpdateView();
    }

    /// <summary>
    /// This is a workaround to make sure that both grid controls are updated afer a property has changed.
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="e">
    /// The actual event.
    /// </param>
    private void OnPropertyGridPropertyChanged(object sender, EventArgs e)
    {
      // The property grid doesn't seem to automatically refresh the grids
      // while editing. Force a refresh here manually after the edit is done
      this.primaryGridControl.UpdateView();
      // Both grids are refreshed because the edited object may belong to either layer.
      this.secondaryGridControl.UpdateView();
    }

    /// <summary>
    /// Called after the splitter of the panelsplitter was moved
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="e">
    /// The actual event args.
    /// </param>
    private void OnSplitterMoved(object sender, SplitterEventArgs e)
    {
      // We have to make sure that the bottom panel is on the very bottom
      // therefore we keep the panel always the same height as it's parent.
      this.expandablePanel.Size = new Size(this.expandablePanel.Size.Width,
                                     this.splitContainer.Panel2.Height);

      // remember position if we are in expanded state
      if (this.expandablePanel.Expanded)
        this.mLastHorzSplitterDistance = this.splitContainer.SplitterDistance;
    }

    /// <summary>
    /// Handles the OnExpandedChanged event of the ExpandablePanel which hold the secondary grid control.
    /// Controls the behaviour of the expandable splitter.
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="e">
    /// The actual event.
    /// </param>
    private void OnExpandedChanged(object sender, ExpandedChangeEventArgs e)
    {
      // NewExpandedValue is the state the panel is switching to, not the previous one.
      SetHorzSplitterExpanded(e.NewExpandedValue);
    }

    /// <summary>
    /// Changes behaviour of the horizontal splitter
    /// </summary>
    /// <param name="expanded">
    /// true to expand splitter, false to collapse.
    /// </param>
    private void SetHorzSplitterExpanded(bool expanded)
    {
      // When collapsed, the distance becomes the container height minus the title height, so only
      // the title strip stays visible. For example, with a height of 400 and a TitleHeight of 24
      // the distance is 376. The splitter is then fixed until the panel expands again.
      if (expanded)
      {
        // This restores the distance saved on the last collapse, or on the last splitter move
        // while expanded. The field starts at 0 until one of those has happened.
        this.splitContainer.SplitterDistance = this.mLastHorzSplitterDistance;
        this.splitContainer.IsSplitterFixed = false;
      }
      else
      {
        // remember position for when we are expanded again
        this.mLastHorzSplitterDistance = this.splitContainer.SplitterDistance;

        // resize the panel so only the title of the panel remains visible
        this.splitContainer.SplitterDistance = this.splitContainer.Size.Height - this.expandablePanel.TitleHeight;

        // stop the user from moving the splitter
        this.splitContainer.IsSplitterFixed = true;

      }

    }
    #endregion

    #region MainControl implementation

    /// <summary>
    /// Gets the selected item.
    /// </summary>
    /// <value>
    /// The selected item or null if nothing is selected.
    /// </value>
    public override IGridItem SelectedItem
    {
      get
      {
        // This is null only before Init has run.
        if (this.mLastFocusedGrid != null)
        {
          return this.mLastFocusedGrid.SelectedItem;
        }
        return null;
      }
    }

    /// <summary>
    /// Gets the selected items.
    /// </summary>
    /// <value>
    /// A collection of items which are selected.
    /// </value>
    public override ICollection<IGridItem> SelectedItems
    {
      get
      {
        if (this.mLastFocusedGrid != null)
        {
          return this.mLastFocusedGrid.SelectedItems;
        }
        return null;
      }
    }

    /// <summary>
    /// Updates the model.
    /// </summary>
    /// <param name="model">
    /// A new model.
    /// </param>
    public override void UpdateModel(IEnumerable<IGridItem> model)
    {
      // update the primary grid with the new model
      this.primaryGridControl.UpdateModel(model);

      // Checks for at least one element by advancing a fresh enumerator once, without walking the
      // whole sequence. An empty model clears the child grid and the property pane. Otherwise the
      // pane shows whatever the primary grid now selects.
      if (model.GetEnumerator().MoveNext())
      {
        // update the propertygrid to show the properties of the selected object
        this.propertyGrid.SelectedObject = this.primaryGridControl.SelectedItem;
      }
      else
      {
        // if there is no elements to show within the primary grid, remove the items from the secondary grid (signal grid)
        this.secondaryGridControl.Clear();

        // reset the view of the propertygrid and remove all rows
        this.propertyGrid.SelectedObject = null;
      }
    }

    /// <summary>
    /// Executes the given command.
    /// </summary>
    /// <param name="cmd">
    /// The command which should be executed.
    /// </param>
    public override void ExecuteCommand(IMenuCommand cmd)
    {
      // Execute commands only if itemgrid is not empty
      if (mLastFocusedGrid != null)
      {
        ViewGridItem vgi;
        // The command applies to the selection of whichever grid was entered last. Items for which
        // CanExecute is false are skipped silently.
        foreach (IGridItem item in this.mLastFocusedGrid.SelectedItems)
        {
          vgi = item as ViewGridItem;

          // Execute command only if it's executable
          if (cmd.CanExecute(vgi))
          {
            cmd.Execute(vgi);
          }
        }
        // All three views are refreshed once after the loop. A command on selected items can
        // change values shown in either grid and in the property pane.
        primaryGridControl.UpdateView();
        secondaryGridControl.UpdateView();
        propertyGrid.UpdateView();
      }
    }
    #endregion

    #region gui settings

    /// <summary>
    /// Applies the GUI settings
    /// </summary>
    public override void ApplyGUISettings()
    {
      // set the gui settings of the dbc        
      if (mGUISettings.guiSettingsDbc != null)
      {
        // The sizes and states are restored only if DBC settings were stored before. Otherwise the
        // designer layout stays as it is.
        this.propertyTableLayoutPanel.Width = mGUISettings.guiSettingsDbc.propertyGridSize;

        // restore the expanded state of the propertygrid
        this.expandableSplitter.Expanded = mGUISettings.guiSettingsDbc.isPropertyGridExpanded;

        // set position of horizontal splitter
        this.splitContainer.SplitterDistance = mGUISettings.guiSettingsDbc.bottomPanelSize;
        

        // expand bottom panel if the last
        // to make sure that the position of the splitter of the bottom panel is set
        if (mGUISettings.guiSettingsDbc.isBottomPanelExpanded)
        {
          // When expanded, the splitter is positioned and unlocked directly. When collapsed,
          // setting Expanded lets OnExpandedChanged collapse the splitter if the state changes.
          SetHorzSplitterExpanded(mGUISettings.guiSettingsDbc.isBottomPanelExpanded);
        }
        else
        {
          this.expandablePanel.Expanded = mGUISettings.guiSettingsDbc.isBottomPanelExpanded;
        }
      }
    }

    /// <summary>
    /// Gathers the gui settings of this control.
    /// </summary>
    public override void StoreGUISettings()
    {
      // The DBC settings object is created on the first save and reused on later saves.
      if (this.mGUISettings.guiSettingsDbc == null)
      {
        this.mGUISettings.guiSettingsDbc = new GUISettingsDbc();
      }

      // store the DBC specific gui settings gui settings in this new GUISettingsDbc object
      this.mGUISettings.guiSettingsDbc.propertyGridSize = this.propertyTableLayoutPanel.Width;
      this.mGUISettings.guiSettingsDbc.isPropertyGridExpanded = this.expandableSplitter.Expanded;
      this.mGUISettings.guiSettingsDbc.isBottomPanelExpanded = this.expandablePanel.Expanded;
      // A collapsed panel saves the remembered expanded distance, so it still stores its
      // expanded height; an expanded one saves the current SplitterDistance.
      this.mGUISettings.guiSettingsDbc.bottomPanelSize = this.expandablePanel.Expanded ? this.splitContainer.SplitterDistance : this.mLastHorzSplitterDistance;

      // Column layouts are keyed by the provider's OEM name, so they are skipped when no provider
      // has been set by Init.
      if (mConfigProvider != null)
      {
        // get column settings
        this.StoreColumns(ref mGUISettings.guiSettingsDbc.columnSettingsForFrames,
                          ref primaryGridControl,
                          ref mGridConfigLayer1);

        // get column settings
        this.StoreColumns(ref mGUISettings.guiSettingsDbc.columnSettingsForSignals,
                          ref secondaryGridControl,
                          ref mGridConfigLayer2);
      }
    }

    /// <summary>
    /// Stores the columns.
    /// </summary>
    /// <param name="colSettings">
    /// Empty ColumnSettings Object thats filled with information
    /// </param>
    /// <param name="grid">
    /// reference of grid control where informations are retreived from 
    /// </param>
    /// <param name="gridConf">
    /// reference of grid configration where information are retreived from
    /// </param>
    /// <returns>
    /// Column settings of grid
    /// </returns>
    private ColumnSettings StoreColumns(ref ColumnSettings colSettings, ref ConfigurableGridControl grid, ref GridConfiguration gridConf)
    {
      // The per-OEM dictionary is registered on first use. Later saves then update the same
      // dictionary in place.
      Dictionary<string, ColumnSettings.ColumnDef> colName2ColDef = null;

      // try to get the column settings for the current OEM
      if (!colSettings.OEMName2colName2ColDef.TryGetValue(this.mConfigProvider.OEMName, out colName2ColDef))
      {
        // there are no column settings yet; create them
        colName2ColDef = new Dictionary<string, ColumnSettings.ColumnDef>();

        // add the column settings to the frame gui settings object
        colSettings.OEMName2colName2ColDef[this.mConfigProvider.OEMName] = colName2ColDef;
      }


      // save all of the column settings
      foreach (IPropertyConfig prop in gridConf.SortedProperties)
      {
        PropertyDefinitionWrapperBase p = prop as PropertyDefinitionWrapperBase;
        ColumnSettings.ColumnDef coldef = new ColumnSettings.ColumnDef();
        coldef.columnIdx  = grid.GetConfiguredColumnIndex(prop.PropertyIndex);
        coldef.width      = grid.GetConfiguredColumnWidth(prop.PropertyIndex);
        coldef.sortOrder  = grid.GetConfiguredSortOrder(prop.PropertyIndex);

        // Entries are keyed by the property's DbName, so a saved layout does not depend on column
        // order. Existing names are overwritten, and entries for properties not in this
        // configuration are kept.
        colName2ColDef[p.DbName] = coldef;
      }

      // This returns the same object that was passed in, after filling it.
      return colSettings;
    }

    #endregion


    #region VS generated methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// true if managed resources should be disposed; otherwise, false.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    [SuppressMessage("Vector.MiscRulesNoMultitypes", "NoMultitypesEnforcementRule:NoMultitypesRule")]
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThreepartView));
      this.splitContainer = new System.Windows.Forms.SplitContainer();
      this.primaryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.primaryGridToolStrip = new System.Windows.Forms.ToolStrip();
      this.primaryToolStripLabel = new System.Windows.Forms.ToolStripLabel();
      this.primaryGridControl = new ConfigurableGridControl();
      this.expandablePanel = new DevComponents.DotNetBar.ExpandablePanel();
      this.secondaryGridControlPanel = new Vector.CANoe.ILConfiguration.GUI.CustomBorderPanel();
      this.secondaryGridControl = new Vector.CANoe.ILConfiguration.UnboundGrids.ConfigurableGridControl();
      this.expandableSplitter = new Vector.UtilityFunctions.ExpandableSplitter();
      this.propertyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.propertyToolStrip = new System.Windows.Forms.ToolStrip();
      this.propertyToolStripLabel = new System.Windows.Forms.ToolStripLabel();
      this.propertyGrid = new Vector.CANoe.ILConfiguration.UnboundGrids.UxPropertyGrid();
      this.leftPanel = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
      this.splitContainer.Panel1.SuspendLayout();
      this.splitContainer.Panel2.SuspendLayout();
      this.splitContainer.SuspendLayout();
      this.primaryTableLayoutPanel.SuspendLayout();
      this.primaryGridToolStrip.SuspendLayout();
      this.expandablePanel.SuspendLayout();
      this.secondaryGridControlPanel.SuspendLayout();
      this.propertyTableLayoutPanel.SuspendLayout();
      this.propertyToolStrip.SuspendLayout();
      this.leftPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer
      // 
      this.splitContainer.BackColor = System.Drawing.SystemColors.ControlLightLight;
      resources.ApplyResources(this.splitContainer, "splitContainer");
      this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainer.ForeColor = System.Drawing.SystemColors.WindowText;
      this.splitContainer.Name = "splitContainer";
      // 
      // splitContainer.Panel1
      // 
      this.splitContainer.Panel1.Controls.Add(this.primaryTableLayoutPanel);
      // 
      // splitContainer.Panel2
      // 
      this.splitContainer.Panel2.Controls.Add(this.expandablePanel);
      resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
      this.splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnSplitterMoved);
      // 
      // primaryTableLayoutPanel
      // 
      this.primaryTableLayoutPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
      resources.ApplyResources(this.primaryTableLayoutPanel, "primaryTableLayoutPanel");
      this.primaryTableLayoutPanel.Controls.Add(this.primaryGridToolStrip);
      this.primaryTableLayoutPanel.Controls.Add(this.primaryGridControl);
      this.primaryTableLayoutPanel.Name = "primaryTableLayoutPanel";
      // 
      // primaryGridToolStrip
      // 
      this.primaryGridToolStrip.CanOverflow = false;
      resources.ApplyResources(this.primaryGridToolStrip, "primaryGridToolStrip");
      this.primaryGridToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.primaryGridToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.primaryToolStripLabel});
      this.primaryGridToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
      this.primaryGridToolStrip.Name = "primaryGridToolStrip";
      // 
      // primaryToolStripLabel
      // 
      this.primaryToolStripLabel.AutoToolTip = true;
      this.primaryToolStripLabel.Image = global::Vector.CANoe.ILConfiguration.Properties.Resources.CANFrame;
      this.primaryToolStripLabel.Margin = new System.Windows.Forms.Padding(5, 5, 0, 2);
      this.primaryToolStripLabel.Name = "primaryToolStripLabel";
      resources.ApplyResources(this.primaryToolStripLabel, "primaryToolStripLabel");
      // 
      // primaryGridControl
      // 
      this.primaryGridControl.ColumnAutoWidth = false;
      resources.ApplyResources(this.primaryGridControl, "primaryGridControl");
      this.primaryGridControl.HorizontalLayoutMode = Vector.CANoe.ILConfiguration.UnboundGrids.ConfigurableGridControl.LayoutMode.AutoFill;
      this.primaryGridControl.MinimumSize = new System.Drawing.Size(200, 100);
      this.primaryGridControl.Name = "primaryGridControl";
      this.primaryGridControl.GridSelectionChanged += new Vector.CANoe.ILConfiguration.UnboundGrids.ConfigurableGridControl.SelectionEventHandler(this.OnFrameGridSelectionChanged);
      this.primaryGridControl.PropertyChanged += new System.EventHandler(this.OnPropertyChanged);
      this.primaryGridControl.Enter += new System.EventHandler(this.OnGridFocused);
      // 
      // expandablePanel
      // 
      this.expandablePanel.AnimationTime = 0;
      this.expandablePanel.AntiAlias = false;
      this.expandablePanel.ButtonImageCollapse = global::Vector.CANoe.ILConfiguration.Properties.Resources.CANSignal;
      this.expandablePanel.CanvasColor = System.Drawing.SystemColors.Control;
      this.expandablePanel.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.TopToBottom;
      this.expandablePanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.expandablePanel.Controls.Add(this.secondaryGridControlPanel);
      resources.ApplyResources(this.expandablePanel, "expandablePanel");
      this.expandablePanel.ExpandButtonAlignment = DevComponents.DotNetBar.eTitleButtonAlignment.Left;
      this.expandablePanel.ExpandOnTitleClick = true;
      this.expandablePanel.Name = "mExpandablePanel";
      this.expandablePanel.ShowFocusRectangle = true;
      this.expandablePanel.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.expandablePanel.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.expandablePanel.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.expandablePanel.Style.Border = DevComponents.DotNetBar.eBorderType.Raised;
      this.expandablePanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.expandablePanel.Style.BorderWidth = 4;
      this.expandablePanel.Style.CornerDiameter = 0;
      this.expandablePanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandablePanel.Style.GradientAngle = 90;
      this.expandablePanel.StyleMouseDown.Border = DevComponents.DotNetBar.eBorderType.Sunken;
      this.expandablePanel.StyleMouseDown.BorderColor.Color = System.Drawing.SystemColors.ActiveBorder;
      this.expandablePanel.StyleMouseDown.ForeColor.Color = System.Drawing.Color.White;
      this.expandablePanel.StyleMouseOver.Border = DevComponents.DotNetBar.eBorderType.Sunken;
      this.expandablePanel.StyleMouseOver.BorderColor.Color = System.Drawing.SystemColors.ActiveBorder;
      this.expandablePanel.TextDockConstrained = false;
      this.expandablePanel.TitleHeight = 24;
      this.expandablePanel.TitleStyle.BackColor1.Color = System.Drawing.SystemColors.ControlLightLight;
      this.expandablePanel.TitleStyle.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.expandablePanel.TitleStyle.BorderColor.Color = System.Drawing.SystemColors.ActiveBorder;
      this.expandablePanel.TitleStyle.ForeColor.Color = System.Drawing.SystemColors.ControlText;
      this.expandablePanel.TitleStyle.GradientAngle = 90;
      this.expandablePanel.TitleStyle.MarginBottom = 5;
      this.expandablePanel.TitleStyle.MarginLeft = 2;
      this.expandablePanel.TitleStyleMouseDown.BorderColor.Color = System.Drawing.SystemColors.ControlLight;
      this.expandablePanel.TitleStyleMouseDown.ForeColor.Color = System.Drawing.SystemColors.ControlText;
      this.expandablePanel.TitleStyleMouseOver.UseMnemonic = false;
      this.expandablePanel.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.OnExpandedChanged);
      // 
      // secondaryGridControlPanel
      // 
      this.secondaryGridControlPanel.BorderColor = System.Drawing.SystemColors.ControlDark;
      this.secondaryGridControlPanel.Controls.Add(this.secondaryGridControl);
      resources.ApplyResources(this.secondaryGridControlPanel, "secondaryGridControlPanel");
      this.secondaryGridControlPanel.ForeColor = System.Drawing.SystemColors.WindowText;
      this.secondaryGridControlPanel.Name = "secondaryGridControlPanel";
      // 
      // secondaryGridControl
      // 
      this.secondaryGridControl.ColumnAutoWidth = false;
      resources.ApplyResources(this.secondaryGridControl, "secondaryGridControl");
      this.secondaryGridControl.ForeColor = System.Drawing.SystemColors.InfoText;
      this.secondaryGridControl.HorizontalLayoutMode = Vector.CANoe.ILConfiguration.UnboundGrids.ConfigurableGridControl.LayoutMode.AutoFill;
      this.secondaryGridControl.Name = "secondaryGridControl";
      this.secondaryGridControl.GridSelectionChanged += new Vector.CANoe.ILConfiguration.UnboundGrids.ConfigurableGridControl.SelectionEventHandler(this.OnSignalGridSelectionChanged);
      this.secondaryGridControl.PropertyChanged += new System.EventHandler(this.OnPropertyChanged);
      this.secondaryGridControl.Enter += new System.EventHandler(this.OnGridFocused);
      // 
      // expandableSplitter
      // 
      this.expandableSplitter.AnimationTime = 0;
      this.expandableSplitter.BackColor2 = System.Drawing.SystemColors.ControlDarkDark;
      this.expandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      this.expandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      resources.ApplyResources(this.expandableSplitter, "expandableSplitter");
      this.expandableSplitter.ExpandableControl = this.propertyTableLayoutPanel;
      this.expandableSplitter.ExpandFillColor = System.Drawing.SystemColors.ControlDarkDark;
      this.expandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      this.expandableSplitter.ExpandLineColor = System.Drawing.SystemColors.ControlText;
      this.expandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter.GripDarkColor = System.Drawing.SystemColors.ControlText;
      this.expandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter.GripLightColor = System.Drawing.SystemColors.ControlLightLight;
      this.expandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      this.expandableSplitter.HotBackColor = System.Drawing.SystemColors.ActiveCaption;
      this.expandableSplitter.HotBackColor2 = System.Drawing.SystemColors.ControlLightLight;
      this.expandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      this.expandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      this.expandableSplitter.HotExpandFillColor = System.Drawing.SystemColors.ControlDarkDark;
      this.expandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      this.expandableSplitter.HotExpandLineColor = System.Drawing.SystemColors.ControlText;
      this.expandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter.HotGripDarkColor = System.Drawing.SystemColors.ControlDarkDark;
      this.expandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      this.expandableSplitter.HotGripLightColor = System.Drawing.SystemColors.ControlLightLight;
      this.expandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DotNetBarBackground;
      this.expandableSplitter.Name = "ExpandableSplitter";
      this.expandableSplitter.TabStop = false;
      // 
      // propertyTableLayoutPanel
      // 
      this.propertyTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.propertyTableLayoutPanel, "propertyTableLayoutPanel");
      this.propertyTableLayoutPanel.Controls.Add(this.propertyToolStrip, 0, 0);
      this.propertyTableLayoutPanel.Controls.Add(this.propertyGrid, 0, 1);
      this.propertyTableLayoutPanel.Name = "propertyTableLayoutPanel";
      // 
      // propertyToolStrip
      // 
      resources.ApplyResources(this.propertyToolStrip, "propertyToolStrip");
      this.propertyToolStrip.CanOverflow = false;
      this.propertyToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.propertyToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertyToolStripLabel});
      this.propertyToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
      this.propertyToolStrip.Name = "propertyToolStrip";
      // 
      // propertyToolStripLabel
      // 
      this.propertyToolStripLabel.AutoToolTip = true;
      this.propertyToolStripLabel.Margin = new System.Windows.Forms.Padding(5, 5, 0, 2);
      this.propertyToolStripLabel.Name = "propertyToolStripLabel";
      resources.ApplyResources(this.propertyToolStripLabel, "propertyToolStripLabel");
      // 
      // propertyGrid
      // 
      resources.ApplyResources(this.propertyGrid, "propertyGrid");
      this.propertyGrid.Name = "propertyGrid";
      this.propertyGrid.SelectedObject = null;
      this.propertyGrid.PropertyChanged += new System.EventHandler(this.OnPropertyGridPropertyChanged);
      // 
      // leftPanel
      // 
      this.leftPanel.Controls.Add(this.splitContainer);
      resources.ApplyResources(this.leftPanel, "leftPanel");
      this.leftPanel.Name = "leftPanel";
      // 
      // ThreepartView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.leftPanel);
      this.Controls.Add(this.expandableSplitter);
      this.Controls.Add(this.propertyTableLayoutPanel);
      this.DoubleBuffered = true;
      this.Name = "ThreepartView";
      this.splitContainer.Panel1.ResumeLayout(false);
      this.splitContainer.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
      this.splitContainer.ResumeLayout(false);
      this.primaryTableLayoutPanel.ResumeLayout(false);
      this.primaryTableLayoutPanel.PerformLayout();
      this.primaryGridToolStrip.ResumeLayout(false);
      this.primaryGridToolStrip.PerformLayout();
      this.expandablePanel.ResumeLayout(false);
      this.secondaryGridControlPanel.ResumeLayout(false);
      this.propertyTableLayoutPanel.ResumeLayout(false);
      this.propertyToolStrip.ResumeLayout(false);
      this.propertyToolStrip.PerformLayout();
      this.leftPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private Vector.UtilityFunctions.ExpandableSplitter expandableSplitter;
    private DevComponents.DotNetBar.ExpandablePanel expandablePanel;
    private ConfigurableGridControl secondaryGridControl;
    private ConfigurableGridControl primaryGridControl;
    private System.Windows.Forms.Panel leftPanel;
    private System.Windows.Forms.SplitContainer splitContainer;
    private UxPropertyGrid propertyGrid;
    private System.Windows.Forms.ToolStrip propertyToolStrip;
    private System.Windows.Forms.TableLayoutPanel primaryTableLayoutPanel;
    private System.Windows.Forms.ToolStrip primaryGridToolStrip;
    private System.Windows.Forms.ToolStripLabel propertyToolStripLabel;
    private System.Windows.Forms.ToolStripLabel primaryToolStripLabel;
    private System.Windows.Forms.TableLayoutPanel propertyTableLayoutPanel;
    private CustomBorderPanel secondaryGridControlPanel;
    #endregion
  }
}
