using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;

namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// The description of one property column: what the grids and the property pane read to show
    /// and edit the property.
    /// </summary>
    internal interface IPropertyConfig
    {
        /// <summary>The index by which an item gives the value of this property.</summary>
        uint PropertyIndex { get; }

        /// <summary>The column header and the row name in the property pane.</summary>
        string DisplayName { get; }

        /// <summary>The category that groups the property in the property pane.</summary>
        string Category { get; }

        /// <summary>The description of the property.</summary>
        string ToolTip { get; }

        /// <summary>The first position of the column; -1 hides it.</summary>
        int InitialColumnIndex { get; }

        /// <summary>The first width of the column; 0 leaves the grid's width.</summary>
        int InitialWidth { get; }

        /// <summary>The first sort order of the column.</summary>
        SortOrder InitialSortOrder { get; }

        /// <summary>The type of the values.</summary>
        UnboundColumnType UnboundType { get; }

        /// <summary>True if the values are chosen from ValueCollectionNum2SymAndType.</summary>
        bool HasSymbolicValues { get; }

        /// <summary>The symbolic values: number to symbol and image index.</summary>
        IDictionary<uint, KeyValuePair<string, uint>> ValueCollectionNum2SymAndType { get; }

        /// <summary>The images that GetImageIndex points into, or null.</summary>
        ImageCollection Images { get; }

        /// <summary>The symbol of a numerical value.</summary>
        string GetSymbolicValue(uint numValue);

        /// <summary>The image index of a numerical value; UInt32.MaxValue for no image.</summary>
        uint GetImageIndex(uint numValue);
    }
}
