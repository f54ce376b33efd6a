/*
 * Resets every property of a row to the default value from its configuration. The values are
 * changed in place, unlike the database reset, which builds new properties. The command is offered
 * for any non-null row, and can run only while the row's model item is not already at its
 * defaults.
 */
using System;
using Vector.CANoe.ILConfiguration.Model;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.GUI
{
    class MenuCommandResetToDefault
        : MenuCommandBase
    {
        public override string CaptionInContextMenu
        {
            get { return Properties.Resources.CmdResetToDefault; }
        }

        public override string CaptionInMenu
        {
            get { return Properties.Resources.CmdResetToDefaultInMenu; }
        }

        public override bool IsAvailable(ViewGridItem item)
        {
            return item != null;
        }

        public override void Execute(ViewGridItem item)
        {
            foreach (var mkvp in item.ModelItem.columnData)
            {
                ModelProperty p = mkvp.Value;

                if (p.Configuration.HasSymbolicValues)
                {
                    int defaultVal;

                    // A symbolic default is parsed from its text form, so a uint 3 becomes "3" and
                    // then the int 3. If parsing fails, the property keeps its current value.
                    if (Int32.TryParse(p.Configuration.DefaultValue.ToString(), out defaultVal))
                    {
                        p.Value = defaultVal;
                    }
                }
                else
                {
                    // Non-symbolic defaults are assigned as stored: an int, bool, double or
                    // string, depending on the configuration.
                    p.Value = p.Configuration.DefaultValue;
                }
            }
        }

        public override bool CanExecute(ViewGridItem item)
        {
            return !item.ModelItem.IsDefault;
        }
    }
}
