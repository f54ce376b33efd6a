using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;

namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// What the grid and the property pane share: how a value is shown, how an entry is read back
    /// and how an edit is taken or refused.
    /// </summary>
    internal static class GridEditHelper
    {
        #region fields

        /// <summary>
        /// Tells the user why an edit was refused: the control and the message. A message box by
        /// default; a test may put its own action here to see the refusal.
        /// </summary>
        internal static Action<Control, string> ShowRefusal = (owner, message) =>
            MessageBox.Show(owner, message, owner.FindForm() != null ? owner.FindForm().Text : String.Empty,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

        #endregion

        #region methods

        /// <summary>
        /// The shown form of a value: a bool for Boolean columns, the symbol for symbolic ones,
        /// otherwise the text; null for no value.
        /// </summary>
        public static object FormatValue(IPropertyConfig config, IGridProperty property)
        {
            object value = property != null ? property.Value : null;
            if (value == null)
            {
                return null;
            }

            if (config.HasSymbolicValues)
            {
                return config.GetSymbolicValue(ToNumber(value));
            }

            if (config.UnboundType == UnboundColumnType.Boolean)
            {
                return Convert.ToBoolean(value, CultureInfo.CurrentCulture);
            }

            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The symbols of a symbolic property, by their numbers.
        /// </summary>
        public static IEnumerable<string> GetSymbols(IPropertyConfig config)
        {
            return config.ValueCollectionNum2SymAndType.OrderBy(p => p.Key).Select(p => p.Value.Key).Distinct();
        }

        /// <summary>
        /// The numerical value of a symbolic value, as its property holds it.
        /// </summary>
        public static uint ToNumber(object value)
        {
            return unchecked((uint)Convert.ToInt64(value, CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Reads an entry back into the value that the property takes: a symbol becomes its
        /// number (an int), text becomes an int or a double where the column holds numbers.
        /// </summary>
        /// <returns>False, with the message, if the entry is no value of the property.</returns>
        public static bool TryParse(IPropertyConfig config, object entry, out object value, out string message)
        {
            value = entry;
            message = null;
            string text = entry as string;

            if (config.HasSymbolicValues)
            {
                foreach (KeyValuePair<uint, KeyValuePair<string, uint>> symbol in config.ValueCollectionNum2SymAndType)
                {
                    if (symbol.Value.Key == text)
                    {
                        value = unchecked((int)symbol.Key);
                        return true;
                    }
                }
                message = String.Format(Properties.Resources.ErrNoSymbol, text);
                return false;
            }

            switch (config.UnboundType)
            {
                case UnboundColumnType.Integer:
                    int number;
                    if (!Int32.TryParse((text ?? String.Empty).Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out number))
                    {
                        message = String.Format(Properties.Resources.ErrNoWholeNumber, text);
                        return false;
                    }
                    value = number;
                    return true;

                case UnboundColumnType.Decimal:
                    double real;
                    if (!Double.TryParse((text ?? String.Empty).Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out real))
                    {
                        message = String.Format(Properties.Resources.ErrNoNumber, text);
                        return false;
                    }
                    value = real;
                    return true;

                case UnboundColumnType.Boolean:
                    value = Convert.ToBoolean(entry, CultureInfo.CurrentCulture);
                    return true;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Tells the user why an edit was refused, once the edit has ended, and gives the focus
        /// back to the edited control.
        /// </summary>
        public static void Refuse(Control owner, Control edited, string message)
        {
            if (!owner.IsHandleCreated)
            {
                ShowRefusal(owner, message);
                return;
            }

            owner.BeginInvoke((Action)(() =>
            {
                ShowRefusal(owner, message);
                // Mono gives the focus back to no control
                edited.Focus();
            }));
        }

        /// <summary>
        /// Gives the property the new value and lets the validator check it. If the validator
        /// refuses, or the property doesn't take the value, the old value is put back.
        /// </summary>
        /// <returns>True if the value was taken; otherwise false with the message.</returns>
        public static bool TrySetValue(GridConfiguration configuration, IGridProperty property, object value, out string message)
        {
            object oldValue = property.Value;
            message = null;

            try
            {
                property.Value = value;
                if (configuration.Validator == null || configuration.Validator.ValidateProperty(property, ref message))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            try
            {
                property.Value = oldValue;
            }
            catch (Exception)
            {
                // a property that can't take its old value back (e.g. null) keeps the new one
            }
            return false;
        }

        #endregion
    }
}
