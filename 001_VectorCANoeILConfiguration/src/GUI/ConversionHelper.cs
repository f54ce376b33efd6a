using System;
using System.Globalization;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// Conversions of texts that the user types.
    /// </summary>
    internal static class ConversionHelper
    {
        /// <summary>
        /// The number of a hex text such as "0x1F" or "1F". Text that is no hex number throws a
        /// FormatException.
        /// </summary>
        public static int StringToHex(string text)
        {
            string digits = text.Trim();
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                digits = digits.Substring(2);
            }

            int value;
            if (!Int32.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                throw new FormatException(String.Format(Properties.Resources.ErrNoHexNumber, text));
            }
            return value;
        }
    }
}
