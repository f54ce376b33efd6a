/*
 * Adapts a NumericalPropertyDefinition, whose values are all doubles, for the grid. The
 * constructor converts the default, minimum and maximum to the CLR type that matches dataType. It
 * also builds a lookup from each numeric value to its symbol name and image index. UnboundType
 * tells the grid which column type to use, and only Enum properties count as symbolic and get the
 * send-type images. For a dataType outside the five cases, DefaultValue, MinValue and MaxValue
 * stay null.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;
using Vector.CANoe.ILConfiguration.GUI;

namespace Vector.CANoe.ILConfiguration.Model
{
    class NumericalPropertyDefinitionWrapper
        : PropertyDefinitionWrapperBase
    {
        public readonly NumericalPropertyDefinition wrappedProperty;
        /// <summary>
        /// Maps a numeric value to a pair of symbol name and type; the type is used as the image
        /// index.
        /// </summary>
        private Dictionary<uint, KeyValuePair<string, uint>> symbolicValues;

        public NumericalPropertyDefinitionWrapper(NumericalPropertyDefinition wrappedProperty, uint index, bool visible)
            : base(wrappedProperty)
        {
            this.wrappedProperty = wrappedProperty;
            this.PropertyIndex = index;

            if (!visible)
            {
                // Hides the column; visible properties keep the int default of 0.
                this.InitialColumnIndex = -1;
            }

            switch (wrappedProperty.dataType)
            {
                case NumericalPropertyType.Int:
                    // Casting to int truncates toward zero, so a stored 2.7 becomes 2; Hex uses
                    // the same conversion.
                    this.DefaultValue = (int)wrappedProperty.defaultValue;
                    this.MinValue = (int)wrappedProperty.minValue;
                    this.MaxValue = (int)wrappedProperty.maxValue;
                    break;
                case NumericalPropertyType.Bool:
                    // Any non-zero double counts as true, so only 0.0 gives false.
                    this.DefaultValue = wrappedProperty.defaultValue != 0;
                    this.MinValue = wrappedProperty.minValue != 0;
                    this.MaxValue = wrappedProperty.maxValue != 0;
                    break;
                case NumericalPropertyType.Enum:
                    // Enum values are stored as uint, which is why the preset and reset commands
                    // convert symbolic defaults to int.
                    this.DefaultValue = (uint)wrappedProperty.defaultValue;
                    this.MinValue = (uint)wrappedProperty.minValue;
                    this.MaxValue = (uint)wrappedProperty.maxValue;
                    break;
                case NumericalPropertyType.Float:
                    this.DefaultValue = wrappedProperty.defaultValue;
                    this.MinValue = wrappedProperty.minValue;
                    this.MaxValue = wrappedProperty.maxValue;
                    break;
                case NumericalPropertyType.Hex:
                    this.DefaultValue = (int)wrappedProperty.defaultValue;
                    this.MinValue = (int)wrappedProperty.minValue;
                    this.MaxValue = (int)wrappedProperty.maxValue;
                    break;
            }

            // Always created, so the lookups below never see null even when the definition has no
            // symbolic values.
            symbolicValues = new Dictionary<uint, KeyValuePair<string, uint>>();

            if (wrappedProperty.symbolicValues != null)
            {
                foreach (var svp in wrappedProperty.symbolicValues)
                {
                    // The indexer overwrites existing entries, so if a numeric value appears twice
                    // the last pair wins.
                    symbolicValues[svp.value] = new KeyValuePair<string, uint>(svp.symbolicValue, (uint)svp.type);
                }
            }
        }

        public NumericalPropertyType DataType
        {
            get { return wrappedProperty.dataType; }
        }

        public override UnboundColumnType UnboundType
        {
            get
            {
                switch (this.wrappedProperty.dataType)
                {
                    case NumericalPropertyType.Int:
                        return UnboundColumnType.Integer;
                    case NumericalPropertyType.Bool:
                        return UnboundColumnType.Boolean;
                    case NumericalPropertyType.Float:
                        return UnboundColumnType.Decimal;
                    case NumericalPropertyType.Enum:
                        return UnboundColumnType.Integer;
                    case NumericalPropertyType.Hex:
                        // Hex values are shown in a String column, even though their default,
                        // minimum and maximum are held as int.
                        return UnboundColumnType.String;
                    default:
                        // shouldn't happen, but prevents compiler warnings
                        return UnboundColumnType.String;
                }
            }
        }

        public override ImageCollection Images
        {
            get
            {
                if (wrappedProperty.dataType == NumericalPropertyType.Enum)
                {
                    return ImageManager.GetSendTypeImages();
                }

                return null;
            }
        }

        public override bool HasSymbolicValues
        {
            // Only Enum counts as symbolic, so symbol entries on other data types are never
            // exposed.
            get { return (wrappedProperty.dataType == NumericalPropertyType.Enum); }
        }

        public override IDictionary<uint, KeyValuePair<string, uint>> ValueCollectionNum2SymAndType
        {
            get
            {
                if (!HasSymbolicValues)
                {
                    // Non-symbolic properties get a new empty dictionary on each call.
                    return new Dictionary<uint, KeyValuePair<string, uint>>();
                }

                // Returns the internal dictionary itself, so changes made by a caller change this
                // wrapper's lookup.
                return symbolicValues;
            }
        }

        public override string GetSymbolicValue(uint numValue)
        {
            if (!HasSymbolicValues)
            {
                return String.Empty;
            }

            KeyValuePair<string, uint> symbolicValue;
            if (!symbolicValues.TryGetValue(numValue, out symbolicValue))
            {
                // An unknown value has no symbol, so an empty string is returned.
                return String.Empty;
            }

            return symbolicValue.Key;
        }

        /// <summary>
        /// Returns UInt32.MaxValue for non-symbolic properties, 0 for a value that has no entry,
        /// and otherwise the stored type. For example, a value mapped to the type 3 returns 3.
        /// </summary>
        public override uint GetImageIndex(uint numValue)
        {
            if (!HasSymbolicValues)
            {
                return UInt32.MaxValue;
            }

            KeyValuePair<string, uint> symbolicValue;
            if (!symbolicValues.TryGetValue(numValue, out symbolicValue))
            {
                return 0;
            }

            return symbolicValue.Value;
        }
    }
}
