using System.Collections.Generic;
using System.Linq;

namespace Vector.CANoe.ILConfiguration.Model
{
    /// <summary>
    /// One configuration item (a frame or a signal) with its property values, keyed by the
    /// PropertyIndex of their column.
    /// </summary>
    internal class ModelItem
    {
        public string name;
        public bool isActive;
        public SortedDictionary<uint, ModelProperty> columnData = new SortedDictionary<uint, ModelProperty>();

        /// <summary>
        /// True if a property value differs from its database value.
        /// </summary>
        public bool IsDirty
        {
            get { return columnData.Values.Any(p => p.IsDirty); }
        }

        /// <summary>
        /// True if every property value equals its default.
        /// </summary>
        public bool IsDefault
        {
            get { return columnData.Values.All(p => p.IsDefault); }
        }
    }
}
