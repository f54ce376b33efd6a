/*
 * Builds typed, editable values for grid rows from numeric and string property data, and reports
 * whether each value equals its default and whether it differs from the database value. Four
 * factory overloads choose a starting value with ChooseModelPropertyValue (the edited value first,
 * then the database value, then the definition's default). They wrap it in one of five private
 * subclasses, picked by the definition's data type. Two overloads read a proxy with validity
 * flags; the other two take loose object values, so their casts depend on the boxed types passed
 * in. Each factory attaches the definition and the defined-in-database flag after construction,
 * and IsDefault reads both.
 */
using System;
using Vector.CANoe.ILConfiguration.GUI;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.Model
{
    /// <summary>
    /// Base of the five value kinds; Value, InternalValue and DatabaseValue are boxed so every kind
    /// can be handled through one type, while each subclass keeps its own nullable field.
    /// </summary>
    internal abstract class ModelProperty : IGridProperty
    {
        /// <summary>
        /// Fixed per subclass by the kind it passes to the protected constructor.
        /// </summary>
        private readonly NumericalPropertyType type;

        #region Factories

        /// <summary>
        /// Creates a property value for numerical properties no matter whether the property is defined (in the database) or not. All values that are not defined and get modified will be editable.  
        /// </summary>
        /// <param name="prop">The proxy with the unmodified value and the value in the database.</param>
        /// <param name="configuration">The description of the property.</param>
        /// <returns><c>null</c>: if the data type of the numerical property is not supported, <c>otherwise</c>: a valid property.</returns>
        public static ModelProperty CreateProperty(NumericalProperty prop, NumericalPropertyDefinitionWrapper configuration)
        {
            // Each flag turns an invalid value into null, so an invalid proxy value falls through
            // to the database value and then to the default in ChooseModelPropertyValue.
            double? value = prop.isProxyValueValid ? new double?(prop.proxyValue) : null;
            double? dbValue = prop.isDbValueValid ? new double?(prop.databaseValue) : null;
            // The default is only offered when the database defines the property; otherwise a
            // property with neither value ends up holding null.
            double? defaultValue = prop.isDbPropertyDefined ? new double?(configuration.wrappedProperty.defaultValue) : null;

            // All three inputs are doubles, so the chosen object is a boxed double or null and
            // unboxes back to double? without loss.
            double? modelPropertyValue = (double?)ChooseModelPropertyValue(value, dbValue, defaultValue);
            ModelProperty modelProperty = null;

            switch (configuration.DataType)
            {
                case NumericalPropertyType.Int:
                    //double -> int
                    int? intValue = (int?)modelPropertyValue;
                    // Like the line above, the explicit double-to-int conversion truncates toward
                    // zero, so 3.9 becomes 3 and -3.9 becomes -3; null stays null.
                    int? dbIntValue = (int?)dbValue;
                    modelProperty = new PropertyInt(intValue, dbIntValue, false);
                    break;

                case NumericalPropertyType.Bool:
                    // Any non-zero number counts as true, so 2.0 and -1.0 give true and 0.0 gives
                    // false.
                    bool? boolValue = modelPropertyValue == null
                        ? new bool?()
                        : modelPropertyValue.GetValueOrDefault() != 0;

                    // The flag is checked because GetValueOrDefault would turn a missing database
                    // value into 0 and so into false instead of null.
                    if (prop.isDbValueValid)
                    {
                        modelProperty = new PropertyBool(boolValue, dbValue.GetValueOrDefault() != 0);
                    }
                    else
                    {
                        modelProperty = new PropertyBool(boolValue, null);
                    }
                    break;

                case NumericalPropertyType.Float:
                    // Float keeps both doubles unchanged, with no conversion.
                    modelProperty = new PropertyFloat(modelPropertyValue, dbValue);
                    break;

                case NumericalPropertyType.Enum:
                    //double -> int
                    int? enumValue = (int?)modelPropertyValue;
                    // Enum numbers are truncated the same way as Int, so 2.9 becomes 2.
                    int? dbEnumValue = (int?)dbValue;
                    modelProperty = new PropertyEnum(enumValue, dbEnumValue);
                    break;

                case NumericalPropertyType.Hex:
                    //double -> int
                    int? hexValue = (int?)modelPropertyValue;
                    int? dbHexValue = (int?)dbValue;
                    // Hex values are stored as plain ints; the true flag only changes how Value
                    // shows them and what its setter accepts.
                    modelProperty = new PropertyInt(hexValue, dbHexValue, true);
                    break;

                default:
                    // Any other data type yields no property, and the caller receives null.
                    return null;
            }

            if (modelProperty != null)
            {
                // The definition and flag are set here rather than in the constructors; IsDefault
                // reads both, so a property is complete only after this step.
                modelProperty.Configuration = configuration;
                modelProperty.IsDefinedInDB = prop.isDbPropertyDefined;
            }

            return modelProperty;
        }

        /// <summary>
        /// Creates a property value for string properties no matter whether the property is defined (in the database) or not. All values that are not defined and get modified will be editable.  
        /// </summary>
        /// <param name="prop">The proxy with the unmodified value and the value in the database.</param>
        /// <param name="configuration">The description of the property.</param>
        /// <returns>A valid property.</returns>
        public static ModelProperty CreateProperty(StringProperty prop, StringPropertyDefinitionWrapper configuration)
        {
            // Same selection as the numeric overload: invalid flags turn each string into null,
            // and the default only applies when the database defines the property.
            string value = prop.isProxyValueValid ? prop.proxyValue : null;
            string dbValue = prop.isDbValueValid ? prop.databaseValue : null;
            string defaultValue = prop.isDbPropertyDefined ? configuration.wrappedProperty.defaultValue : null;

            string modelPropertyValue = ChooseModelPropertyValue(value, dbValue, defaultValue) as string;

            ModelProperty modelProperty = new PropertyString(modelPropertyValue, dbValue);
            // Here the flag comes straight from the proxy, unlike the nested overloads, which
            // derive it from whether a target value was given.
            modelProperty.IsDefinedInDB = prop.isDbPropertyDefined;

            if (modelProperty != null)
            {
                modelProperty.Configuration = configuration;
            }
            return modelProperty;
        }

        /// <summary>
        /// Creates a property for numerical nested properties. If no target value is given, the property is marked as not defined in the database. 
        /// </summary>
        /// <param name="configuration">The description of the property.</param>
        /// <param name="targetValue">The unmodified value of the property.</param>
        /// <returns><c>null</c>: if the data type of the numerical property is not supported, <c>otherwise</c>: a valid property.</returns>
        public static ModelProperty CreateProperty(
            NumericalPropertyDefinitionWrapper configuration, object targetValue, object dbValue,
            bool isDbPropertyDefined)
        {
            // isDbPropertyDefined only decides whether the default may be used; it does not set
            // IsDefinedInDB, which comes from targetValue further down.
            object defaultValue = isDbPropertyDefined ? configuration.DefaultValue : null;
            // Because the inputs are objects, the chosen value keeps whatever boxed type the
            // caller passed, and the casts below depend on that type.
            object modelPropertyValue = ChooseModelPropertyValue(targetValue, dbValue, defaultValue);

            ModelProperty modelProperty = null;

            switch (configuration.DataType)
            {
                case NumericalPropertyType.Int:
                    // Unboxing with (int?) accepts only null or a boxed int; a boxed double or a
                    // string throws InvalidCastException, and dbValue must meet the same rule.
                    modelProperty = new PropertyInt((int?)modelPropertyValue, (int?)dbValue, false);
                    break;

                case NumericalPropertyType.Bool:
                    // Both values must be null or boxed bools; a number is not turned into a bool
                    // here as it is in the proxy overload.
                    modelProperty = new PropertyBool(((bool?)modelPropertyValue), (bool?)dbValue);
                    break;

                case NumericalPropertyType.Float:
                    if (modelPropertyValue == null)
                    {
                        // A missing value still keeps the database value, which must be null or a
                        // boxed double.
                        modelProperty = new PropertyFloat(null, (double?)dbValue);
                        break;
                    }
                    double floatValue = 0;
                    // Going through ToString lets a string, an int or a double all become a
                    // double; double.TryParse uses the current culture, and if parsing fails
                    // modelProperty stays null and the method returns null.
                    if (double.TryParse(modelPropertyValue.ToString(), out floatValue))
                    {
                        modelProperty = new PropertyFloat(floatValue, (double?)dbValue);
                    }                   
                    break;

                case NumericalPropertyType.Enum:
                    // Convert.ToInt32 accepts strings and other numeric types; a double is rounded
                    // to the nearest int with halves going to the even number, so 2.5 gives 2 and
                    // 3.5 gives 4, unlike the truncation in the proxy overload.
                    int? enumValue = modelPropertyValue == null
                        ? new int?()
                        : Convert.ToInt32(modelPropertyValue);

                    modelProperty = new PropertyEnum(enumValue, (int?)dbValue);
                    break;
                case NumericalPropertyType.Hex:
                    if (modelPropertyValue == null)
                    {
                        modelProperty = new PropertyInt(null, (int?)dbValue, true);
                        break;
                    }
                    // Text goes through ConversionHelper.StringToHex; any other non-null value
                    // must be a boxed int for the unboxing in the else branch.
                    string strValueModelProperty = modelPropertyValue as string;
                    if (strValueModelProperty != null)
                    {
                        int intValueModelProperty = ConversionHelper.StringToHex(strValueModelProperty);
                        modelProperty = new PropertyInt(intValueModelProperty, (int?)dbValue, true);
                    }
                    else
                    {
                        modelProperty = new PropertyInt((int)modelPropertyValue, (int?)dbValue, true);
                    }
                    break;

                default:
                    return null;
            }

            if (modelProperty != null)
            {
                modelProperty.Configuration = configuration;
                // Being defined in the database here means a target value was given, so a property
                // built only from a database value or a default counts as not defined.
                modelProperty.IsDefinedInDB = (targetValue != null);
            }
            return modelProperty;
        }

        /// <summary>
        /// Creates a property for string nested properties. If no target value is given, the property is marked as not defined in the database. 
        /// </summary>
        /// <param name="configuration">The description of the property.</param>
        /// <param name="targetValue">The unmodified value of the property.</param>
        /// <returns>A valid property.</returns>
        public static ModelProperty CreateProperty(
            StringPropertyDefinitionWrapper configuration, object targetValue,
            object dbValue, bool isDbPropertyDefined)
        {
            object defaultValue = isDbPropertyDefined ? configuration.DefaultValue : null;
            object modelPropertyValue = ChooseModelPropertyValue(targetValue, dbValue, defaultValue);

            // as string turns a non-string value or database value into null instead of throwing.
            ModelProperty modelProperty = new PropertyString(modelPropertyValue as string, dbValue as string);
            modelProperty.Configuration = configuration;
            // As in the numeric nested overload, the flag follows targetValue rather than
            // isDbPropertyDefined.
            modelProperty.IsDefinedInDB = (targetValue != null);
            return modelProperty;
        }

        #endregion Factories

        /// <summary>
        /// Returns the first present value in the order value, database value, default. For
        /// example, value null, database 5 and default 0 give 5; value 7 gives 7 whatever the
        /// others hold; and when value and database are both null the default is returned even if
        /// it is null too.
        /// </summary>
        private static object ChooseModelPropertyValue(object value, object dbValue, object defaultValue)
        {
            if (value == null && dbValue == null)
            {
                // Neither a value nor a database value is specified, so the default value is used.
                return defaultValue;
            }

            if (value == null)
            {
                // Without a value the database value is used. The database value is specified here (not null).
                return dbValue;
            }

            return value;
        }

        protected ModelProperty(NumericalPropertyType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Set only by the factories; the IsDefault members use it to tell a property with nothing
        /// set from one the database defines.
        /// </summary>
        public bool IsDefinedInDB { get; private set; }

        /// <summary>
        /// Set by the factories and read by IsDefault and Validate; the numeric subclasses cast it
        /// to NumericalPropertyDefinitionWrapper to reach the default.
        /// </summary>
        public PropertyDefinitionWrapperBase Configuration { get; private set; }

        /// <summary>
        /// IsDefault tells whether the stored value equals the definition's default; IsDirty tells
        /// whether a present value differs from the database value.
        /// </summary>
        public abstract bool IsDefault { get; }
        public abstract bool IsDirty { get; }
        /// <summary>
        /// Value is what gets shown and edited, and for hex ints it is text; InternalValue is the
        /// stored typed value in every subclass, and Validate reads that one.
        /// </summary>
        public abstract object Value { get; set; }
        public abstract object InternalValue { get; }
        public abstract object DatabaseValue { get; }

        /// <summary>
        /// Checks the value against its definition: a number must lie within minValue..maxValue
        /// where the definition gives a range (minValue below maxValue), and an enum value must be
        /// one of the symbolic values where there are any.
        /// </summary>
        /// <param name="errorMessage">Tells why the value is refused.</param>
        /// <returns><c>true</c> if the value may stay.</returns>
        public bool Validate(ref string errorMessage)
        {
            NumericalPropertyDefinitionWrapper numConfig = this.Configuration as NumericalPropertyDefinitionWrapper;
            // Only a numeric definition with a present value is checked; everything else passes.
            if (numConfig == null || this.InternalValue == null)
            {
                return true;
            }

            NumericalPropertyDefinition definition = numConfig.wrappedProperty;
            // Every numeric kind is compared as a double; a bool value converts to 1 or 0.
            double value = Convert.ToDouble(this.InternalValue);
            // A range is only enforced when minValue is below maxValue, so a definition with both
            // set to 0 accepts any number. With 0..10, a value of 12 is refused and 10 passes.
            if (definition.minValue < definition.maxValue && (value < definition.minValue || value > definition.maxValue))
            {
                // errorMessage is only written on failure; a passing value leaves the caller's
                // text unchanged.
                errorMessage = String.Format(Properties.Resources.ErrValueOutOfRange, value, definition.minValue, definition.maxValue);
                return false;
            }

            // The symbol table is keyed by uint, so negative values are refused before the cast;
            // the cast truncates, so 2.7 is looked up as 2.
            if (numConfig.HasSymbolicValues && numConfig.ValueCollectionNum2SymAndType.Count > 0 &&
                (value < 0 || !numConfig.ValueCollectionNum2SymAndType.ContainsKey((uint)value)))
            {
                errorMessage = String.Format(Properties.Resources.ErrValueNoSymbol, value);
                return false;
            }

            return true;
        }

        private class PropertyInt : ModelProperty
        {
            /// <summary>
            /// Set by the factory for the hex type; it changes only how Value reads and which
            /// inputs the setter accepts.
            /// </summary>
            bool displayAsHex = false;
            private int? value;
            private readonly int? databaseValue;

            public PropertyInt(int? value, int? databaseValue, bool displayAsHex) : base(NumericalPropertyType.Int)
            {
                this.value = value;
                this.databaseValue = databaseValue;
                this.displayAsHex = displayAsHex;
            }

            public override object InternalValue
            {
                get { return this.value; }
            }

            public override object Value
            {
                get
                {
                    // Without a value both modes give null. In hex mode 255 reads as 0xFF and -1
                    // as 0xFFFFFFFF, because the X format writes the int's two's-complement bits.
                    if( ! this.value.HasValue)
                        return null;

                    if (displayAsHex)
                        return "0x" + this.value.Value.ToString("X");
                    else
                        return this.value;
                }
                set
                {
                    var newValue = this.value;

                    // In hex mode text is read as hex and a boxed int, such as the hex DefaultValue,
                    // is taken as it is. Any other input, null included, leaves the value unchanged.
                    if (displayAsHex)
                    {
                        var valueAsString = value as string;
                        if (valueAsString != null)
                        {
                            // Text is handed to ConversionHelper.StringToHex, as the nested
                            // factory does for hex text.
                            newValue = ConversionHelper.StringToHex(valueAsString);
                        }
                        else if (value is int)
                        {
                            newValue = (int)value;
                        }
                    }
                    else
                    {
                        // Outside hex mode the input must be a boxed int; null or text here throws
                        // instead of leaving the value unchanged.
                        newValue = (int)value;
                    }

                    if (newValue != this.value)
                    {
                        this.value = newValue;
                    }
                }
            }

            public override object DatabaseValue
            {
                get { return this.databaseValue; }
            }

            public override bool IsDefault
            {
                get
                {
                    // A property with no value, no database value and no definition in the
                    // database is reported as not default here; with a missing value the
                    // comparison below also gives false.
                    if (!this.value.HasValue)
                    {
                        if (!this.databaseValue.HasValue && !this.IsDefinedInDB)
                        {
                            return false;
                        }
                    }

                    // True only for a present value that equals the default. The int is compared
                    // with the double default, so 3 matches 3.0, but a default of 3.5 never matches
                    // any int.
                    return this.value == ((NumericalPropertyDefinitionWrapper)this.Configuration).wrappedProperty.defaultValue;
                }
            }

            public override bool IsDirty
            {
                get
                {
                    if (!this.value.HasValue)
                    {
                        return false;
                    }

                    // A present value with no database value always counts as dirty, even 0.
                    return this.value != this.databaseValue;
                }
            }
        }

        private class PropertyBool : ModelProperty
        {
            private bool? value;
            private readonly bool? databaseValue;

            public PropertyBool(bool? value, bool? databaseValue) : base(NumericalPropertyType.Bool)
            {
                this.value = value;
                this.databaseValue = databaseValue;
            }

            public override object InternalValue
            {
                get { return this.value; }
            }

            public override object Value
            {
                get { return this.value; }
                set
                {
                    // Requires a boxed bool; a null input throws rather than clearing the value,
                    // so this setter cannot bring the value back to null.
                    bool val = (bool)value;
                    if (val != this.value)
                    {
                        this.value = val;
                    }
                }
            }

            public override object DatabaseValue
            {
                get { return this.databaseValue; }
            }

            public override bool IsDefault
            {
                get
                {
                    if (!this.value.HasValue)
                    {
                        if (!this.databaseValue.HasValue && !this.IsDefinedInDB)
                        {
                            return false;
                        }
                    }

                    // The double default counts as true only when it is above zero, so a default
                    // of 1.0 makes true the default, while 0.0 or -1.0 make false the default. A
                    // missing value compares as false.
                    return this.value == (((NumericalPropertyDefinitionWrapper)this.Configuration).wrappedProperty.defaultValue > 0.0);
                }
            }

            public override bool IsDirty
            {
                get
                {
                    if (!this.value.HasValue)
                    {
                        return false;
                    }

                    // A present value with no database value counts as dirty, whether it is true
                    // or false.
                    return this.value != this.databaseValue;
                }
            }
        }

        private class PropertyString : ModelProperty
        {
            private string value;
            private readonly string databaseValue;

            public PropertyString(string value, string databaseValue)
                : base(NumericalPropertyType.Int)
            {
                this.value = value;
                this.databaseValue = databaseValue;
            }

            public override object InternalValue
            {
                get { return this.value; }
            }

            public override object Value
            {
                get { return this.value; }
                set
                {
                    // Takes null or a string; null clears the value, and a non-string input throws
                    // InvalidCastException.
                    string val = (string)value;
                    if (String.CompareOrdinal(val, this.value) != 0)
                    {
                        this.value = val;
                    }
                }
            }

            public override object DatabaseValue
            {
                get { return this.databaseValue; }
            }

            public override bool IsDefault
            {
                get
                {
                    // A null value can still count as default when the database defines the
                    // property or holds a value and the definition's default is also null, because
                    // CompareOrdinal treats two nulls as equal.
                    if ((this.value == null) && (this.databaseValue == null) && !this.IsDefinedInDB)
                    {
                        return false;
                    }

                    // Ordinal comparison is case-sensitive, so Abc does not match a default of
                    // abc; a default that is not a string is read as null.
                    return String.CompareOrdinal(this.value, this.Configuration.DefaultValue as string) == 0;
                }
            }

            public override bool IsDirty
            {
                get
                {
                    if (this.value == null)
                    {
                        return false;
                    }

                    // CompareOrdinal ranks null below every string, so an empty value against a
                    // null database value counts as dirty.
                    return String.CompareOrdinal(this.value, this.databaseValue) != 0;
                }
            }
        }

        private class PropertyFloat : ModelProperty
        {
            private double? value;
            private readonly double? databaseValue;

            public PropertyFloat(double? value, double? databaseValue) : base(NumericalPropertyType.Float)
            {
                this.value = value;
                this.databaseValue = databaseValue;
            }

            public override object InternalValue
            {
                get { return this.value; }
            }

            public override object Value
            {
                get { return this.value; }
                set
                {
                    // Requires a boxed double; a boxed int such as 3 throws InvalidCastException
                    // rather than becoming 3.0, and null throws too.
                    double val = (double)value;
                    if (val != this.value)
                    {
                        this.value = val;
                    }
                }
            }

            public override object DatabaseValue
            {
                get { return this.databaseValue; }
            }

            public override bool IsDefault
            {
                get
                {
                    if (!this.value.HasValue)
                    {
                        if (!this.databaseValue.HasValue && !this.IsDefinedInDB)
                        {
                            return false;
                        }
                    }

                    // Exact double equality: a value computed as 0.1 + 0.2 does not match a
                    // default of 0.3, because the two differ in the last bit.
                    return this.value == ((NumericalPropertyDefinitionWrapper)this.Configuration).wrappedProperty.defaultValue;
                }
            }

            public override bool IsDirty
            {
                get
                {
                    if (!this.value.HasValue)
                    {
                        return false;
                    }

                    // Also exact; with no database value any present value is dirty.
                    return this.value != this.databaseValue;
                }
            }
        }

        private class PropertyEnum : ModelProperty
        {
            private int? value;
            private readonly int? databaseValue;

            public PropertyEnum(int? value, int? databaseValue) : base(NumericalPropertyType.Enum)
            {
                this.value = value;
                this.databaseValue = databaseValue;
            }

            public override object InternalValue
            {
                get { return this.value; }
            }

            public override object Value
            {
                get { return this.value; }
                set
                {
                    // Unlike the other setters, this one accepts null and clears the value; any
                    // other input must be a boxed int.
                    int? val = (int?)value;
                    if (val != this.value)
                    {
                        this.value = val;
                    }
                }
            }

            public override object DatabaseValue
            {
                get { return this.databaseValue; }
            }

            public override bool IsDefault
            {
                get
                {
                    if (!this.value.HasValue)
                    {
                        if (!this.databaseValue.HasValue && !this.IsDefinedInDB)
                        {
                            return false;
                        }
                    }

                    // The enum number is compared with the double default, so 2 matches 2.0.
                    return this.value == ((NumericalPropertyDefinitionWrapper)this.Configuration).wrappedProperty.defaultValue;
                }
            }

            public override bool IsDirty
            {
                get
                {
                    if (!this.value.HasValue)
                    {
                        return false;
                    }

                    return this.value != this.databaseValue;
                }
            }
        }
    }
}
