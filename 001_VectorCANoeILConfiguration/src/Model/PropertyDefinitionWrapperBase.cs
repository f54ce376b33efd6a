/*
 * Abstract base for the grid's property configurations. It forwards the name, display text,
 * category and tooltip from a PropertyDefinitionBase, and holds the column layout settings the
 * grid starts with. Everything that depends on the value type is left to subclasses: the column
 * type, the symbolic lookups and the images. The constructors of derived classes set DefaultValue,
 * MinValue and MaxValue.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;
using Vector.CANoe.ILConfiguration.GUI;
using Vector.CANoe.ILConfiguration.Properties;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.Model
{
    abstract class PropertyDefinitionWrapperBase
        : IPropertyConfig
    {
        private readonly PropertyDefinitionBase wrappedProperty;

        public abstract UnboundColumnType UnboundType { get; }
        public abstract bool HasSymbolicValues { get; }
        public abstract IDictionary<uint, KeyValuePair<string, uint>> ValueCollectionNum2SymAndType { get; }
        public abstract ImageCollection Images { get; }

        public abstract string GetSymbolicValue(uint numValue);
        public abstract uint GetImageIndex(uint numValue);

        protected PropertyDefinitionWrapperBase(PropertyDefinitionBase def)
        {
            wrappedProperty = def;

            // New columns start with width 0 and no sort order; derived classes set PropertyIndex
            // and hide columns through InitialColumnIndex.
            this.InitialWidth = 0;
            this.InitialSortOrder = SortOrder.None;
        }

        public string DbName
        {
            // This attribute name is the key that presets use to match values.
            get { return wrappedProperty.attributeName; }
        }

        public string DisplayName
        {
            get
            {
                if (!String.IsNullOrEmpty(wrappedProperty.unit))
                {
                    // A unit is appended in brackets, so display name "Delay" with unit "ms"
                    // becomes "Delay [ms]".
                    return String.Format("{0} [{1}]", wrappedProperty.displayName, wrappedProperty.unit);
                }
                else
                {
                    return wrappedProperty.displayName;
                }
            }
        }

        public string Category
        {
            get
            {
                if (String.IsNullOrEmpty(wrappedProperty.category))
                {
                    // A null or empty category falls back to the default category name from the
                    // resources.
                    return Properties.Resources.DefaultCategoryName;
                }
                else
                {
                    return wrappedProperty.category;
                }
            }
        }

        public string ToolTip
        { 
            get { return wrappedProperty.comment; }
        }

        public uint PropertyIndex { get; set; }

        public int InitialColumnIndex { get; set; }

        public int InitialWidth { get; set; }

        public SortOrder InitialSortOrder { get; set; }

        /// <summary>
        /// These values are set only by derived classes, each in the type that matches its data
        /// type.
        /// </summary>
        public object DefaultValue { get; protected set; }

        public object MinValue { get; protected set; }

        public object MaxValue { get; protected set; }
    }
}
