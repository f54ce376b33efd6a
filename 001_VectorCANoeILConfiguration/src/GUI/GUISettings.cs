using System;
using System.Collections.Generic;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// The window's layout, kept across the host's save and load.
    /// </summary>
    [Serializable]
    internal class GUISettings
    {
        /// <summary>The layout of the DBC view; null until the view stored it.</summary>
        public GUISettingsDbc guiSettingsDbc;
    }

    /// <summary>
    /// The layout of the three-part view of a DBC configuration.
    /// </summary>
    [Serializable]
    internal class GUISettingsDbc
    {
        public int propertyGridSize;
        public bool isPropertyGridExpanded;
        public int bottomPanelSize;
        public bool isBottomPanelExpanded;
        public ColumnSettings columnSettingsForFrames = new ColumnSettings();
        public ColumnSettings columnSettingsForSignals = new ColumnSettings();
    }

    /// <summary>
    /// The columns of a grid, by OEM name and by the property's database name.
    /// </summary>
    [Serializable]
    internal class ColumnSettings
    {
        public Dictionary<string, Dictionary<string, ColumnDef>> OEMName2colName2ColDef = new Dictionary<string, Dictionary<string, ColumnDef>>();

        /// <summary>
        /// The position (-1: hidden), width and sort order of one column.
        /// </summary>
        [Serializable]
        public struct ColumnDef
        {
            public int columnIdx;
            public int width;
            public SortOrder sortOrder;
        }
    }
}
