/*
 * Holds a numeric attribute definition as doubles plus symbolic value pairs;
 * NumericalPropertyDefinitionWrapper converts the doubles according to dataType.
 */
namespace Vector.CANoe.ILConfiguration
{
    public class NumericalPropertyDefinition
        : PropertyDefinitionBase
    {
        public NumericalPropertyDefinition()
        {
        }

        public NumericalPropertyType dataType;
        public double minValue;
        public double maxValue;
        public double defaultValue;
        public SymbolValuePair[] symbolicValues;
    }
}
