using System.Collections.Generic;

namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// One row of a grid: a named item with its property values and its child items.
    /// </summary>
    internal interface IGridItem
    {
        /// <summary>The name shown in the name column.</summary>
        string Name { get; }

        /// <summary>The name shown in the context column.</summary>
        string Context { get; }

        /// <summary>The child items, shown by a grid of the next layer.</summary>
        ICollection<IGridItem> Children { get; }

        /// <summary>The property values of the item.</summary>
        IEnumerable<IGridProperty> Properties { get; }

        /// <summary>
        /// The value of the property with the given PropertyIndex, or null if the item has none.
        /// </summary>
        IGridProperty GetProperty(uint propertyIndex);
    }
}
