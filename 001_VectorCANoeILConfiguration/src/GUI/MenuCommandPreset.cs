/*
 * Applies a Preset to one grid row. A property whose database attribute name appears in the preset
 * is given the preset value. Every other property is reset to its configured default, unless it
 * already holds that default.
 */
using System;
using Vector.CANoe.ILConfiguration.Model;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.GUI
{
    class MenuCommandPreset
        : IMenuCommand
    {
        private Preset preset;

        public MenuCommandPreset(Preset preset)
        {
            this.preset = preset;
        }

        public void Execute(ViewGridItem item)
        {
            foreach (var p in item.Properties)
            {
                var prop = p as ModelProperty;
                object newVal = null;

                // Lookup is by DbName with ordinal, case-sensitive comparison, because Preset
                // builds its dictionary that way.
                if (preset.attrName2Value.TryGetValue(prop.Configuration.DbName, out newVal))
                {
                    prop.Value = newVal;
                }
                else
                {
                    if (!prop.IsDefault)
                    {
                        // Enum configurations store their default as uint, so symbolic defaults
                        // are converted to int before being stored; for example a uint default of
                        // 2 is stored as the int 2.
                        prop.Value = prop.Configuration.HasSymbolicValues ? Convert.ToInt32(prop.Configuration.DefaultValue) : prop.Configuration.DefaultValue;
                    }
                }
            }
        }

        public bool CanExecute(ViewGridItem item)
        {
            // The preset can always be run, whatever the row's state.
            return true;
        }
    }
}
