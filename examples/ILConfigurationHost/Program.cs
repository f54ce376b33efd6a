// Plays the host application's part for the interaction layer configuration window: its providers
// over a small database held here, ShowWindow, and the edited data read back afterwards.
using System;
using System.Collections.Generic;
using System.Linq;
using Vector.CANalyzer;
using Vector.CANoe.ILConfiguration;

namespace ILConfigurationHost
{
    /// <summary>The host's help and application: says on the console what was asked.</summary>
    public class HostApplication : IApplication, IILHelp
    {
        public void ShowHelp(uint helpId)
        {
            Console.WriteLine("Help requested: " + helpId);
        }

        public void ShowHelp(int dialogId)
        {
            Console.WriteLine("Help requested for dialog " + dialogId);
        }
    }

    /// <summary>The host's providers over a small database: networks, nodes, frames and signals.</summary>
    public class HostDatabase : IILConfigurationProvider, IILDataProvider
    {
        /// <summary>
        /// Symbol table for the Send Type enum definition. Its values 0 to 3 fill that definition's
        /// range 0..3. Frames at position 0 get 1 (Cyclic) and the others get 0 (Spontaneous).
        /// </summary>
        private static readonly SymbolValuePair[] MsgSendTypes =
        {
            Symbol(0, "Spontaneous", DisplayImage.SendTypeEvent),
            Symbol(1, "Cyclic", DisplayImage.SendTypeCyclic),
            Symbol(2, "CyclicIfActive", DisplayImage.SendTypeCyclicIfActive),
            Symbol(3, "IfActive", DisplayImage.SendTypeIfActive),
        };

        /// <summary>Network name to active, and nodes per network, frames per node, signals per frame.</summary>
        private readonly TopLevelItem[] networks = { Network("CAN1", true), Network("CAN2", false) };
        /// <summary>
        /// Children are keyed by bare name at every level. GetItems looks a name up whatever the
        /// layer, so names must stay unique across the whole tree; for example, CAN1 leads to
        /// Engine, then EngineData, then EngSpeed and EngTemp.
        /// </summary>
        private readonly Dictionary<string, string[]> children = new Dictionary<string, string[]>
        {
            { "CAN1", new[] { "Engine", "Gateway" } },
            { "CAN2", new[] { "Body" } },
            { "Engine", new[] { "EngineData", "EngineStatus" } },
            { "Gateway", new[] { "GatewayInfo" } },
            { "Body", new[] { "DoorStatus" } },
            { "EngineData", new[] { "EngSpeed", "EngTemp" } },
            { "EngineStatus", new[] { "EngRunning" } },
            { "GatewayInfo", new[] { "GwState" } },
            { "DoorStatus", new[] { "DoorOpen", "DoorLocked" } },
        };

        /// <summary>
        /// Fixed answers that the window reads; none depends on the data below.
        /// </summary>
        public string Headline { get { return "Interaction Layer Configuration"; } }
        public string OEMName { get { return "ExampleOEM"; } }
        public string GlobalContext { get { return "Example.dbc"; } }
        public DatabaseType DatabaseType { get { return DatabaseType.Dbc; } }
        public BusSystem BusSystem { get { return BusSystem.CAN; } }
        public bool ShowEnabledCheckbox { get { return true; } }
        public bool ShowPresets { get { return true; } }
        public bool ProxyEnabled { get { return true; } }

        public ItemType GetItemType(int layer)
        {
            // Layers 0 to 3 map to Network, Node, Frame and Signal; any other layer throws
            // IndexOutOfRangeException from the array index.
            return new[] { ItemType.Network, ItemType.Node, ItemType.Frame, ItemType.Signal }[layer];
        }

        public PropertyDefinitionBase[] GetPropertyDefinitionsForItems(int layer)
        {
            // Layer 2 (frames) gets seven definitions. Every other layer, networks and nodes
            // included, gets the three signal definitions.
            if (layer == 2)
            {
                // The attributeName strings here are the same strings Properties uses as value
                // names, so a rename must be made in both places.
                return new PropertyDefinitionBase[]
                {
                    Numerical("IL Support", "GenMsgILSupport", NumericalPropertyType.Bool, 0, 1, 0, "", "Interaction Layer", 0, "Whether the IL sends the frame."),
                    Numerical("Send Type", "GenMsgSendType", NumericalPropertyType.Enum, 0, 3, 0, "", "Interaction Layer", 1, "How the frame is sent.", MsgSendTypes),
                    Numerical("Cycle Time", "GenMsgCycleTime", NumericalPropertyType.Int, 0, 65535, 0, "ms", "Timing", 2, "Time between two cyclic sends."),
                    Numerical("Delay Time", "GenMsgDelayTime", NumericalPropertyType.Float, 0, 1000, 0, "ms", "Timing", 3, "Least time between two sends."),
                    Numerical("Start Value", "GenMsgStartValue", NumericalPropertyType.Hex, 0, 65535, 0, "", "Values", 4, "Data sent before the first write."),
                    Numerical("Repetitions", "GenMsgNrOfRepetition", NumericalPropertyType.Int, 0, 10, 0, "", "Timing", -1, "Sends after a change."),
                    new StringPropertyDefinition { displayName = "Description", attributeName = "GenMsgDescription", category = "", comment = "Free text.", columnIdx = 5, defaultValue = "" },
                };
            }
            // Signal definitions; Send on Change is the only one whose default is 1 rather than 0.
            return new PropertyDefinitionBase[]
            {
                Numerical("Start Value", "GenSigStartValue", NumericalPropertyType.Hex, 0, 255, 0, "", "Values", 0, "Raw value before the first write."),
                Numerical("Inactive Value", "GenSigInactiveValue", NumericalPropertyType.Int, 0, 255, 0, "", "Values", 1, "Raw value while inactive."),
                Numerical("Send on Change", "GenSigSendOnChange", NumericalPropertyType.Bool, 0, 1, 1, "", "Interaction Layer", 2, "Whether a change triggers a send."),
            };
        }

        public TopLevelItem[] GetTopLevelItems()
        {
            // Returns the stored array itself, not a copy, so every caller sees the same array.
            return networks;
        }

        public InteractionLayerItem[] GetItems(int layer, string parentName)
        {
            string[] names;
            // An unknown parent, such as a signal name, yields an empty array. The layer argument
            // chooses only the properties, not which children are found.
            if (!children.TryGetValue(parentName, out names))
            {
                return new InteractionLayerItem[0];
            }
            // i is the position within the parent's list. For example, EngineData is 0 and
            // EngineStatus is 1, so EngineStatus gets IL support 0, send type 0, cycle time 0 and
            // no GenMsgDescription.
            return names.Select((name, i) => new InteractionLayerItem { name = name, properties = Properties(layer, i) }).ToArray();
        }

        /// <summary>The database values of an item; the second item of each parent lacks its last attribute.</summary>
        private static PropertyBase[] Properties(int layer, int position)
        {
            var props = new List<PropertyBase>();
            // Layers other than 2 and 3 get an empty property array.
            if (layer == 2)
            {
                // Only the first frame of each node has IL support on, sends cyclically and has a
                // 100 ms cycle; the rest get 0 for all three.
                props.Add(Value("GenMsgILSupport", position == 0 ? 1 : 0));
                props.Add(Value("GenMsgSendType", position == 0 ? 1 : 0));
                props.Add(Value("GenMsgCycleTime", position == 0 ? 100 : 0));
                // 2.5 lies inside Delay Time's range of 0..1000 and is the only fractional value,
                // matching that definition's Float type.
                props.Add(Value("GenMsgDelayTime", 2.5));
                // 0x1F is 31, inside Start Value's range of 0..65535.
                props.Add(Value("GenMsgStartValue", 0x1F));
                props.Add(Value("GenMsgNrOfRepetition", 0));
                if (position == 0)
                    props.Add(new StringProperty { name = "GenMsgDescription", databaseValue = "Sent by the node", isDbValueValid = true, isDbPropertyDefined = true });
            }
            else if (layer == 3)
            {
                // 0x0A is 10, inside the signal Start Value range of 0..255.
                props.Add(Value("GenSigStartValue", 0x0A));
                props.Add(Value("GenSigInactiveValue", 0));
                // Only first signals (EngSpeed, EngRunning, GwState, DoorOpen) carry
                // GenSigSendOnChange; EngTemp and DoorLocked have no value for it.
                if (position == 0)
                    props.Add(Value("GenSigSendOnChange", 1));
            }
            return props.ToArray();
        }

        private static NumericalProperty Value(string name, double databaseValue)
        {
            // Every value this database hands out is marked both valid and defined.
            return new NumericalProperty { name = name, databaseValue = databaseValue, isDbValueValid = true, isDbPropertyDefined = true };
        }

        /// <summary>
        /// symbols stays null for every definition except Send Type.
        /// </summary>
        private static NumericalPropertyDefinition Numerical(string displayName, string attributeName, NumericalPropertyType type,
            double min, double max, double defaultValue, string unit, string category, int columnIdx, string comment, SymbolValuePair[] symbols = null)
        {
            return new NumericalPropertyDefinition
            {
                displayName = displayName, attributeName = attributeName, dataType = type, minValue = min, maxValue = max,
                defaultValue = defaultValue, unit = unit, category = category, columnIdx = columnIdx, comment = comment, symbolicValues = symbols
            };
        }

        private static SymbolValuePair Symbol(uint value, string name, DisplayImage image)
        {
            return new SymbolValuePair { value = value, symbolicValue = name, type = image };
        }

        private static TopLevelItem Network(string name, bool active)
        {
            return new TopLevelItem { name = name, active = active };
        }
    }

    internal static class Program
    {
        /// <summary>
        /// Shows the window over the example database; an optional argument names an ECU. Prints
        /// the result and, after OK, the edited frames and signals.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            var application = new HostApplication();
            var database = new HostDatabase();
            // The component gets the application at construction. ShowWindow below gets the
            // database twice, once as the configuration provider and once as the data provider,
            // with the application as help.
            var component = new ILConfigurationComponent(application);

            // The first argument is passed on as the extra ShowWindow argument; without one, the
            // shorter overload is used.
            if (args.Length > 0)
                component.ShowWindow(IntPtr.Zero, database, database, application, args[0]);
            else
                component.ShowWindow(IntPtr.Zero, database, database, application);

            Console.WriteLine("Result: " + component.Result);
            // Result is read after ShowWindow returns; anything but OK ends the program without
            // reading data back.
            if (component.Result != System.Windows.Forms.DialogResult.OK)
                return;

            // The walk takes network names from the host database but nodes, frames and signals
            // from the edited provider, so only the layers below the networks are read back.
            IILDataProvider result = component.GetDataProvider();
            Console.WriteLine("Enabled: " + result.ProxyEnabled);
            foreach (TopLevelItem network in database.GetTopLevelItems())
                foreach (InteractionLayerItem node in result.GetItems(1, network.name))
                    foreach (InteractionLayerItem frame in result.GetItems(2, node.name))
                    {
                        // Frame paths read as node/frame, for example "Engine/EngineData", with
                        // each signal indented beneath its frame.
                        Print(node.name + "/" + frame.name, frame);
                        foreach (InteractionLayerItem signal in result.GetItems(3, frame.name))
                            Print("  " + signal.name, signal);
                    }
        }

        private static void Print(string path, InteractionLayerItem item)
        {
            // Only properties with a valid proxy value are listed. Each one is read as
            // NumericalProperty or else as StringProperty, the two kinds HostDatabase creates.
            var values = item.properties.Where(p => p.isProxyValueValid).Select(p =>
                p.name + "=" + (p is NumericalProperty ? ((NumericalProperty)p).proxyValue.ToString() : ((StringProperty)p).proxyValue));
            // An item with no valid proxy values prints "unchanged", for example "  EngTemp:
            // unchanged".
            Console.WriteLine(path + ": " + (values.Any() ? string.Join(", ", values) : "unchanged"));
        }
    }
}
