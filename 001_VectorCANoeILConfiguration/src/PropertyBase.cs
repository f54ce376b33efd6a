/*
 * Plain data classes for one property value: its name, validity flags, and a proxy value and a
 * database value, held as double or as string.
 */
namespace Vector.CANoe.ILConfiguration
{
    public class PropertyBase
    {
        public PropertyBase()
        {
        }

        public string name;
        public bool isProxyValueValid;
        public bool isDbValueValid;
        public bool isDbPropertyDefined;
    }

    public class NumericalProperty
        : PropertyBase
    {
        public NumericalProperty()
        {
        }

        public double proxyValue;
        public double databaseValue;
    }

    public class StringProperty
        : PropertyBase
    {
        public StringProperty()
        {
        }

        public string proxyValue;
        public string databaseValue;
    }
}
