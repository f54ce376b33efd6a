using System.Collections.Generic;
using System.Windows.Forms;
using Vector.CANoe.ILConfiguration.Model;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// The view that the main window shows for one database type.
    /// </summary>
    internal abstract class MainControl : UserControl
    {
        /// <summary>
        /// True while preset commands may act on the selection.
        /// </summary>
        public bool AllowPresetCommands { get; set; }

        /// <summary>The selected item of the focused grid, or null.</summary>
        public abstract IGridItem SelectedItem { get; }

        /// <summary>The selected items of the focused grid.</summary>
        public abstract ICollection<IGridItem> SelectedItems { get; }

        /// <summary>Initializes the view with the model and the properties of both layers.</summary>
        public abstract void Init(ref GUISettings guiSettings,
            ref IILConfigurationProvider configProvider,
            IEnumerable<IGridItem> model,
            IEnumerable<PropertyDefinitionWrapperBase> propertiesLayer1,
            IEnumerable<PropertyDefinitionWrapperBase> propertiesLayer2,
            ContextMenuStrip contextMenu);

        /// <summary>Shows a new model.</summary>
        public abstract void UpdateModel(IEnumerable<IGridItem> model);

        /// <summary>Runs a command on the selected items.</summary>
        public abstract void ExecuteCommand(IMenuCommand cmd);

        /// <summary>Applies the stored layout.</summary>
        public abstract void ApplyGUISettings();

        /// <summary>Stores the current layout.</summary>
        public abstract void StoreGUISettings();
    }
}
