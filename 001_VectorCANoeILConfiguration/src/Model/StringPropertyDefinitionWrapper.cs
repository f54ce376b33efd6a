/*
 * Adapts a StringPropertyDefinition for the grid. Its values are shown in a String column, with no
 * images and no symbolic values. The default value is copied from the definition, and there is no
 * minimum or maximum, so both stay null.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;
using Vector.CANoe.ILConfiguration.GUI;

namespace Vector.CANoe.ILConfiguration.Model
{
    class StringPropertyDefinitionWrapper
        : PropertyDefinitionWrapperBase
    {
        public readonly StringPropertyDefinition wrappedProperty;

        public StringPropertyDefinitionWrapper(StringPropertyDefinition wrappedProperty, uint index, bool visible)
            : base(wrappedProperty)
        {
            this.wrappedProperty = wrappedProperty;
            this.PropertyIndex = index;

            if (!visible)
            {
                this.InitialColumnIndex = -1;
            }

            // The default is copied as it is, so a null default in the definition stays null.
            this.DefaultValue = wrappedProperty.defaultValue;
            this.MinValue = null;
            this.MaxValue = null;
        }

        public override UnboundColumnType UnboundType
        {
            get { return UnboundColumnType.String; }
        }

        public override ImageCollection Images
        {
            get { return null; }
        }

        public override bool HasSymbolicValues
        {
            get { return false; }
        }

        public override IDictionary<uint, KeyValuePair<string, uint>> ValueCollectionNum2SymAndType
        {
            // A new empty dictionary is returned on each call, as for non-symbolic numerical
            // properties.
            get { return new Dictionary<uint,KeyValuePair<string,uint>>(); }
        }

        public override string GetSymbolicValue(uint numValue)
        {
            return String.Empty;
        }

        public override uint GetImageIndex(uint numValue)
        {
            // Returns UInt32.MaxValue, the same value numerical properties return when they have
            // no symbols.
            return UInt32.MaxValue;
        }
    }
}
