/*
 * Holds a string attribute definition and its default value.
 */
namespace Vector.CANoe.ILConfiguration
{
    public class StringPropertyDefinition
        : PropertyDefinitionBase
    {
        public StringPropertyDefinition()
        {
        }

        public string defaultValue;
    }
}
