/*
 * A Preset is a named set of attribute values for one database type. PresetManager creates itself
 * and its built-in presets on first access to Instance. After that it hands out the presets that
 * match a requested type, and MenuCommandPreset applies them to a row.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Vector.CANoe.ILConfiguration.GUI
{
    class Preset
    {
        public DatabaseType supportedType;
        public string displayName;
        public Dictionary<string, object> attrName2Value;

        public Preset(DatabaseType supportedType, string displayName)
        {
            this.supportedType = supportedType;
            this.displayName = displayName;

            // Keys are compared ordinally and case-sensitively against property DbName values.
            this.attrName2Value = new Dictionary<string, object>(StringComparer.Ordinal);
        }
    }

    class PresetManager
    {
        private static PresetManager instance;

        public static PresetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PresetManager();
                    // Runs only when the instance is first created, so the built-in list is filled
                    // once.
                    instance.InitPresets();
                }
                return instance;
            }
        }

        private List<Preset> presets;

        private PresetManager()
        {
            this.presets = new List<Preset>();
        }

        private void InitPresets()
        {
            // DBC
            {
                // This is the only built-in preset: for DBC it turns IL support on, sets send type
                // 1 and sets the cycle time to 100.
                var p = new Preset(DatabaseType.Dbc, "Cyclic, 100 ms");
                p.attrName2Value.Add("GenMsgILSupport", true);
                p.attrName2Value.Add("GenMsgSendType", 1);
                p.attrName2Value.Add("GenMsgCycleTime", 100);
                presets.Add(p);
            }
        }

        public IEnumerable<Preset> GetPresets(DatabaseType type)
        {
            // The result is filtered lazily, each time it is enumerated, and is empty when no
            // preset matches the type.
            return this.presets.Where(p => p.supportedType == type);
        }
    }
}
