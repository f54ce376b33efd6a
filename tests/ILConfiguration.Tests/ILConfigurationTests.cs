/*
 * Drives the interaction layer configuration window in xUnit facts. Each fact hands a callback to
 * host.Show, acts on the window inside it, and then asserts on the grid cells, the property pane,
 * the menus and what the host recorded. Edits go in through the frames grid, the signals grid or
 * the pane, and the checks that follow read the other views to prove they stay in step. The later
 * facts store the component through its serialization data and rebuild it, then check which layout
 * the next window takes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using Vector.CANalyzer.Serialization;
using Vector.CANoe.ILConfiguration.GUI;
using Vector.UtilityFunctions;
using Xunit;

namespace Vector.CANoe.ILConfiguration.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each fact and calls Dispose after it, so every fact starts
    /// from its own Host and nothing carries over between facts.
    /// </summary>
    public sealed class ILConfigurationTests : IDisposable
    {
        private readonly Host host = new Host();

        public void Dispose()
        {
            host.Dispose();
        }

        #region The window, its edits and Dispose

        [Fact]
        public void WindowListsTheFramesOfEveryNodeAndShowsTheSelectedItem()
        {
            // The assertions run inside the callback given to Show, where w reaches the form, both
            // grids and the property pane.
            host.Show(w =>
            {
                Assert.Equal("Interaction Layer Configuration", w.Form.Text);
                // Frames are listed node by node, and each row is read as name/node from cells 1
                // and 2. Cell 0 belongs to the column with an empty header, checked just below.
                Assert.Equal(new[] { "EngineData/Engine", "EngineStatus/Engine", "GatewayInfo/Gateway", "DoorStatus/Body" },
                    Window.Rows(w.Frames).Select(r => r.Cells[1].Value + "/" + r.Cells[2].Value));
                Assert.Equal(new[] { "", "Name", "Node", "IL Support", "Send Type", "Cycle Time [ms]", "Delay Time [ms]", "Start Value", "Description" },
                    Window.Headers(w.Frames));
                Assert.Equal(Color.Gray, Window.Style(w.Frames, "DoorStatus", "Name").ForeColor);
                Assert.Equal(Color.Black, Window.Style(w.Frames, "GatewayInfo", "Name").ForeColor);

                // Selecting a frame fills the signals grid with that frame's signals. It also
                // fills the pane with the frame's properties, given as Category/Label=Value
                // strings in category order.
                w.Select(w.Frames, "EngineStatus");
                Assert.Equal(new[] { "EngRunning" }, Window.Names(w.Signals));
                Assert.Equal(new[]
                {
                    "General/Description=", "Interaction Layer/IL Support=False", "Interaction Layer/Send Type=Spontaneous",
                    "Timing/Cycle Time [ms]=0", "Timing/Delay Time [ms]=2.5", "Timing/Repetitions=0", "Values/Start Value=0x1F",
                }, w.Pane);
                // The pane item carries the property's description through its PropertyDescriptor.
                Assert.Equal("Time between two cyclic sends.", w.PaneItem("Cycle Time [ms]").PropertyDescriptor.Description);

                // Selecting a signal switches the pane to the signal's properties, which are a
                // different set from the frame's.
                w.Select(w.Signals, "EngRunning");
                Assert.Equal(new[] { "Interaction Layer/Send on Change=True", "Values/Inactive Value=0", "Values/Start Value=0xA" }, w.Pane);
            });
        }

        [Fact]
        public void GivenAnEcuOnlyItsFramesAreListed()
        {
            // The extra argument limits the window to one node, so only Engine's two frames are
            // left.
            host.Show(w => Assert.Equal(new[] { "EngineData", "EngineStatus" }, Window.Names(w.Frames)), "Engine");
        }

        [Fact]
        public void EditsInGridAndPaneChangeTheItemInBothViews()
        {
            host.Show(w =>
            {
                w.Select(w.Frames, "EngineData");
                // A grid edit stores a number in the model property, here 200 for GenMsgCycleTime,
                // while the cell and the pane show it as text.
                w.Edit(w.Frames, "EngineData", "Cycle Time [ms]", "200");
                Assert.Equal(200, Window.Property(w.Frames, "EngineData", "GenMsgCycleTime").Value);
                Assert.Equal("200", w.PaneItem("Cycle Time [ms]").Value);
                // Toggle flips the IL Support check box in the grid, and the pane of the selected
                // frame shows the new boolean.
                w.Toggle(w.Frames, "EngineData", "IL Support");
                Assert.Equal(false, w.PaneItem("IL Support").Value);

                w.Select(w.Frames, "EngineStatus");
                // A pane edit reaches the property as the double 0.0 and the grid cell as the text
                // "0". The earlier toggle of EngineData is still shown in its row.
                w.SetInPane("Delay Time [ms]", "0");
                Assert.Equal(0.0, Window.Property(w.Frames, "EngineStatus", "GenMsgDelayTime").Value);
                Assert.Equal("0", Window.Cell(w.Frames, "EngineStatus", "Delay Time [ms]").Value);
                Assert.Equal(false, Window.Cell(w.Frames, "EngineData", "IL Support").Value);

                // edited: bold on a light background; equal to the default: gray
                w.Select(w.Frames, "GatewayInfo");
                // The three styles are read after GatewayInfo is selected: Cycle Time on
                // EngineData set to 200, Delay Time on EngineStatus set back to 0, and DoorStatus
                // never edited.
                DataGridViewCellStyle edited = Window.Style(w.Frames, "EngineData", "Cycle Time [ms]");
                Assert.Equal(new object[] { true, Color.AliceBlue, Color.Black }, new object[] { edited.Font.Bold, edited.BackColor, edited.ForeColor });
                DataGridViewCellStyle toDefault = Window.Style(w.Frames, "EngineStatus", "Delay Time [ms]");
                Assert.Equal(new object[] { true, Color.AliceBlue, Color.Gray }, new object[] { toDefault.Font.Bold, toDefault.BackColor, toDefault.ForeColor });
                DataGridViewCellStyle unchanged = Window.Style(w.Frames, "DoorStatus", "Cycle Time [ms]");
                // The unedited cell has a regular font and black text, and its background is
                // anything but the edited color.
                Assert.Equal(new object[] { false, Color.Black }, new object[] { unchanged.Font.Bold, unchanged.ForeColor });
                Assert.NotEqual(Color.AliceBlue, unchanged.BackColor);
            });
            // No edit in this fact may be refused. Refusals holds one message for each input the
            // component rejected.
            Assert.Empty(host.Refusals);
        }

        [Fact]
        public void BadValuesAreRefusedWithAMessageAndTheOldValueStays()
        {
            host.Show(w =>
            {
                w.Select(w.Frames, "EngineData");
                // Each of the four inputs breaks a different rule. 70000 is above the cycle time's
                // upper bound of 65535, zz is not hex, Sometimes is not a send type, and 300 is
                // above the inactive value's bound of 255.
                w.Edit(w.Frames, "EngineData", "Cycle Time [ms]", "70000");
                w.Edit(w.Frames, "EngineData", "Start Value", "zz");
                w.SetInPane("Send Type", "Sometimes");
                w.Select(w.Signals, "EngSpeed");
                w.SetInPane("Inactive Value", "300");

                // The messages come in the order of the edits, one for each rejected input.
                Assert.Equal(new[]
                {
                    "The value 70000 is outside the range from 0 to 65535.", "'zz' is no hex number.",
                    "'Sometimes' is not one of the values.", "The value 300 is outside the range from 0 to 255.",
                }, host.Refusals);
                // After the refusals the cells still show Cyclic, 100 and 0x1F, and neither item
                // is marked dirty, so a refused edit changes nothing.
                Assert.Equal(new object[] { "Cyclic", "100", "0x1F" },
                    new[] { "Send Type", "Cycle Time [ms]", "Start Value" }.Select(h => Window.Cell(w.Frames, "EngineData", h).Value));
                Assert.False(Window.Item(w.Frames, "EngineData").IsDirty);
                Assert.Equal("0", w.PaneItem("Inactive Value").Value);
                Assert.False(Window.Item(w.Signals, "EngSpeed").IsDirty);
            });
        }

        [Fact]
        public void DisposeClosesTheWindow()
        {
            host.Show(w =>
            {
                // Disposing the component while its window is up must close the form. DoEvents
                // lets the close be processed before Visible is read.
                host.Component.Dispose();
                Application.DoEvents();
                Assert.False(w.Form.Visible);
            });
            // Once Show has returned, the component's control is disposed as well.
            Assert.True(host.Component.Control.IsDisposed);
        }

        #endregion

        #region Commands, presets, help, result and layout

        [Fact]
        public void ContextMenuOfBothGridsResetsTheSelectedRows()
        {
            host.Show(w =>
            {
                w.Select(w.Frames, "EngineData");
                // A leading '-' in Offered marks an entry that is not available. With nothing
                // edited, Reset to Database has nothing to undo.
                Assert.Equal(new[] { "Reset to Default", "-Reset to Database" }, Window.Offered(w.ContextMenu()));

                w.Edit(w.Frames, "EngineData", "Cycle Time [ms]", "200");
                // Selecting two rows, only one of them edited, is enough to enable Reset to
                // Database.
                w.Select(w.Frames, "EngineData", "GatewayInfo");
                ToolStripItemCollection menu = w.ContextMenu();
                Assert.Equal(new[] { "Reset to Default", "Reset to Database" }, Window.Offered(menu));
                Window.Click(menu, "Reset to Database");
                // The reset puts the database value 100 back, clears the dirty flag and updates
                // the cell.
                Assert.Equal(100, Window.Property(w.Frames, "EngineData", "GenMsgCycleTime").Value);
                Assert.False(Window.Item(w.Frames, "EngineData").IsDirty);
                Assert.Equal("100", Window.Cell(w.Frames, "EngineData", "Cycle Time [ms]").Value);

                w.Select(w.Signals, "EngTemp");
                // The signals grid has the same context menu. Resetting the signal restores 0 in
                // both grid and pane, and Reset to Database becomes unavailable again.
                w.Edit(w.Signals, "EngTemp", "Inactive Value", "7");
                Window.Click(w.ContextMenu(), "Reset to Database");
                Assert.Equal("0", Window.Cell(w.Signals, "EngTemp", "Inactive Value").Value);
                Assert.Equal("0", w.PaneItem("Inactive Value").Value);
                Assert.Equal(new[] { "Reset to Default", "-Reset to Database" }, Window.Offered(w.ContextMenu()));
            });
        }

        [Fact]
        public void ResetDropDownOffersEachResetAndItsRecursiveVariant()
        {
            host.Show(w =>
            {
                w.Select(w.Frames, "EngineData");
                // Only a signal of EngineData is edited, so the frame's recursive database reset
                // is offered while its plain one is not.
                w.Edit(w.Signals, "EngTemp", "Inactive Value", "7");
                w.Select(w.Frames, "EngineData");
                // only a signal is edited: the frame alone can't go back to the database
                Assert.Equal(new[] { "To Default", "To Default (Frame and all its Signals)", "-To Database", "To Database (Frame and all its Signals)" },
                    Window.Offered(w.ResetMenu()));

                // The recursive database reset reaches the frame's signals and clears the signal's
                // dirty flag.
                Window.Click(w.ResetMenu(), "To Database (Frame and all its Signals)");
                Assert.False(Window.Item(w.Signals, "EngTemp").IsDirty);
                Assert.Equal("0", Window.Cell(w.Signals, "EngTemp", "Inactive Value").Value);

                // Plain To Default sets the frame's cycle time to 0 but leaves the signal's Send
                // on Change cell null. Only the recursive variant gives the signal its default of
                // true.
                Window.Click(w.ResetMenu(), "To Default");
                Assert.Equal("0", Window.Cell(w.Frames, "EngineData", "Cycle Time [ms]").Value);
                Assert.Null(Window.Cell(w.Signals, "EngTemp", "Send on Change").Value);
                Window.Click(w.ResetMenu(), "To Default (Frame and all its Signals)");
                Assert.Equal(true, Window.Cell(w.Signals, "EngTemp", "Send on Change").Value);

                // For GatewayInfo with GwState selected, the drop-down offers only the two plain
                // entries, and To Database is unavailable.
                w.Select(w.Frames, "GatewayInfo");
                w.Select(w.Signals, "GwState");
                Assert.Equal(new[] { "To Default", "-To Database" }, Window.Offered(w.ResetMenu()));
            });
        }

        [Fact]
        public void PresetSetsTheSelectedFramesWhileTheUpperGridHasTheFocus()
        {
            host.Show(w =>
            {
                ToolStripItem preset = w.Part<ToolStrip>("toolStrip").Items.Cast<ToolStripItem>().Single(i => i.Text == "Cyclic, 100 ms");
                w.Select(w.Frames, "EngineStatus");
                w.Select(w.Signals, "EngRunning");
                w.Edit(w.Signals, "EngRunning", "Inactive Value", "5");
                // The preset is clicked while the signals grid holds the latest selection, so it
                // changes nothing: the frame stays clean and the signal keeps its value 5.
                preset.PerformClick();
                Assert.False(Window.Item(w.Frames, "EngineStatus").IsDirty);
                Assert.Equal("5", Window.Cell(w.Signals, "EngRunning", "Inactive Value").Value);

                // Selecting two frames puts the selection back in the upper grid. The preset then
                // sets IL Support on, Cyclic, 100 ms and delay 0 on both frames, while the
                // unselected EngineData keeps 2.5.
                w.Select(w.Frames, "EngineStatus", "DoorStatus");
                preset.PerformClick();
                Assert.Equal(new object[] { true, "Cyclic", "100", "0" },
                    new[] { "IL Support", "Send Type", "Cycle Time [ms]", "Delay Time [ms]" }.Select(h => Window.Cell(w.Frames, "EngineStatus", h).Value));
                Assert.Equal("0", Window.Cell(w.Frames, "DoorStatus", "Delay Time [ms]").Value);
                Assert.Equal("2.5", Window.Cell(w.Frames, "EngineData", "Delay Time [ms]").Value);
            });
            // With the OtherOem configuration the tool strip has no button with the preset's text.
            host.Show(w => Assert.DoesNotContain("Cyclic, 100 ms", w.Part<ToolStrip>("toolStrip").Items.Cast<ToolStripItem>().Select(i => i.Text)),
                config: new OtherOem(host.Database));
        }

        [Fact]
        public void ResetToDefaultResetsHexPropertiesToo()
        {
            host.Show(w =>
            {
                w.Select(w.Frames, "EngineData");
                // Reset to Default also resets the hex start value, shown as 0x0, and leaves the
                // model item equal to its defaults.
                Window.Click(w.ContextMenu(), "Reset to Default");
                Assert.Equal("0x0", Window.Cell(w.Frames, "EngineData", "Start Value").Value);
                Assert.True(Window.Item(w.Frames, "EngineData").ModelItem.IsDefault);
            });
        }

        [Fact]
        public void HelpAsksTheHostWithTheWindowsDialogId()
        {
            // The dialog id is read by reflection from a non-public static field of MainWindow, so
            // the expected text follows whatever value that field holds.
            object dialogId = typeof(MainWindow).GetField("HelpDialogIdILConfiguration", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            host.Show(w => w.Part<Button>("helpButton").PerformClick());
            // The host writes the help request to its output, and the text must carry exactly that
            // id.
            Assert.Equal("Help requested for dialog " + dialogId, host.Output.Trim());
        }

        [Fact]
        public void OkGivesTheHostTheEditedFramesAndSignals()
        {
            host.Show(w =>
            {
                // In this configuration the header panel is visible and the enabled box starts
                // checked. Unchecking it must show up as ProxyEnabled false.
                CheckBox enabled = w.Part<CheckBox>("enabledCheckBox");
                Assert.True(w.Part<Panel>("headerPanel").Visible && enabled.Checked);
                enabled.Checked = false;
                w.Select(w.Frames, "EngineData");
                w.Edit(w.Frames, "EngineData", "Cycle Time [ms]", "200");
                w.Edit(w.Frames, "EngineData", "Start Value", "0x20");
                w.Edit(w.Signals, "EngSpeed", "Inactive Value", "5");
                w.Toggle(w.Frames, "EngineStatus", "IL Support");
                w.Part<Button>("okButton").PerformClick();
            });

            // The result and the edited data are read from the component after its window has
            // closed.
            Assert.Equal(DialogResult.OK, host.Component.Result);
            IILDataProvider data = host.Component.GetDataProvider();
            Assert.False(data.ProxyEnabled);
            // describe renders a property as name=proxy value, then '!' when the proxy value is
            // valid, then "db" and the database value. It adds '?' when the database value is
            // invalid and " undefined" when the database does not define the property.
            Func<PropertyBase, string> describe = p =>
            {
                NumericalProperty n = p as NumericalProperty;
                StringProperty s = p as StringProperty;
                return p.name + "=" + (n != null ? n.proxyValue.ToString() : s.proxyValue) + (p.isProxyValueValid ? "!" : "")
                    + " db " + (n != null ? n.databaseValue.ToString() : s.databaseValue) + (p.isDbValueValid ? "" : "?") + (p.isDbPropertyDefined ? "" : " undefined");
            };
            // GetItems takes a level and a parent name. In the calls here, 2 with a node gives its
            // frames, 3 with a frame gives its signals, and 1 with CAN1 gives the nodes.
            InteractionLayerItem[] frames = data.GetItems(2, "Engine");
            Assert.Equal(new[] { "EngineData", "EngineStatus" }, frames.Select(f => f.name));
            // Only the edited values carry '!'. The cycle time is 200 over a database value of
            // 100, and the start value 0x20 is kept as the number 32 over the database's 31, shown
            // earlier as 0x1F.
            Assert.Equal(new[]
            {
                "GenMsgILSupport=1 db 1", "GenMsgSendType=1 db 1", "GenMsgCycleTime=200! db 100", "GenMsgDelayTime=2.5 db 2.5",
                "GenMsgStartValue=32! db 31", "GenMsgNrOfRepetition=0 db 0", "GenMsgDescription=Sent by the node db Sent by the node",
            }, frames[0].properties.Select(describe));
            // For EngineStatus, the toggled IL Support is 1 over a database value of 0. Its
            // description is not defined in the database, so the database value is empty and
            // invalid.
            Assert.Equal(new[] { "GenMsgILSupport=1! db 0", "GenMsgDescription= db ? undefined" },
                new[] { 0, 6 }.Select(i => describe(frames[1].properties[i])));
            // The edit of EngSpeed arrives as inactive value 5 over a database value of 0.
            Assert.Equal(new[] { "GenSigStartValue=10 db 10", "GenSigInactiveValue=5! db 0", "GenSigSendOnChange=1 db 1" },
                data.GetItems(3, "EngineData")[0].properties.Select(describe));
            Assert.Equal(new[] { "Engine", "Gateway" }, data.GetItems(1, "CAN1").Select(n => n.name));

            // The same component shown with OtherOem hides the header panel, and Cancel then sets
            // the result to Cancel.
            host.Show(w =>
            {
                Assert.False(w.Part<Panel>("headerPanel").Visible);
                w.Part<Button>("cancelButton").PerformClick();
            }, config: new OtherOem(host.Database));
            Assert.Equal(DialogResult.Cancel, host.Component.Result);
        }

        [Fact]
        public void LayoutIsStoredWithTheComponentAndAppliedToTheNextWindow()
        {
            host.Show(w =>
            {
                // Every stored piece of layout is changed: pane width, splitter, split distance,
                // panel state, column order, a column width, and a descending sort made by two
                // header clicks.
                w.Part<TableLayoutPanel>("propertyTableLayoutPanel").Width = 321;
                w.Part<ExpandableSplitter>("expandableSplitter").Expanded = false;
                w.Part<SplitContainer>("splitContainer").SplitterDistance = 150;
                w.Part<ExpandablePanel>("expandablePanel").Expanded = false;
                Window.Drag(w.Frames, "Cycle Time [ms]", "IL Support");
                Window.Column(w.Frames, "Send Type").Width = 140;
                Window.ClickHeader(w.Frames, "Cycle Time [ms]");
                Window.ClickHeader(w.Frames, "Cycle Time [ms]");
                Assert.Equal(new[] { "EngineData", "GatewayInfo", "DoorStatus", "EngineStatus" }, Window.Names(w.Frames));
            });
            // The component is saved and loaded as version 1.0.0, and the next window must take on
            // the stored layout.
            host.Component = SaveAndLoad(new SerializationVersion(1, 0, 0));

            host.Show(w =>
            {
                Assert.Equal(321, w.Part<TableLayoutPanel>("propertyTableLayoutPanel").Width);
                Assert.False(w.Part<ExpandableSplitter>("expandableSplitter").Expanded);
                Assert.Equal(new[] { "", "Name", "Node", "Cycle Time [ms]", "IL Support", "Send Type" }, Window.Headers(w.Frames).Take(6));
                Assert.Equal(140, Window.Column(w.Frames, "Send Type").Width);
                Assert.Equal(System.Windows.Forms.SortOrder.Descending, Window.Column(w.Frames, "Cycle Time [ms]").HeaderCell.SortGlyphDirection);
                Assert.Equal(new[] { "EngineData", "GatewayInfo", "DoorStatus", "EngineStatus" }, Window.Names(w.Frames));
                ExpandablePanel panel = w.Part<ExpandablePanel>("expandablePanel");
                Assert.False(panel.Expanded);
                // Expanding the stored collapsed panel must bring back the split distance of 150.
                panel.Expanded = true;
                Assert.Equal(150, w.Part<SplitContainer>("splitContainer").SplitterDistance);
            });
            // A further window from the same component still keeps 150.
            host.Show(w => Assert.Equal(150, w.Part<SplitContainer>("splitContainer").SplitterDistance));
        }

        [Fact]
        public void OlderDataOrAnotherOemGetsTheDefaultLayout()
        {
            host.Show(w =>
            {
                w.Part<ExpandableSplitter>("expandableSplitter").Expanded = false;
                Window.Drag(w.Frames, "Cycle Time [ms]", "IL Support");
            });
            // These are the first six headers in the default column order, without the dragged
            // move.
            string[] defaultColumns = { "", "Name", "Node", "IL Support", "Send Type", "Cycle Time [ms]" };

            // Under OtherOem the splitter stays collapsed but the columns come back in default
            // order.
            host.Show(w =>
            {
                Assert.False(w.Part<ExpandableSplitter>("expandableSplitter").Expanded);
                Assert.Equal(defaultColumns, Window.Headers(w.Frames).Take(6));
            }, config: new OtherOem(host.Database));

            // Data saved as version 0.9.9 loads with the default layout: the splitter is expanded
            // and the columns are in default order.
            host.Component = SaveAndLoad(new SerializationVersion(0, 9, 9));
            host.Show(w =>
            {
                Assert.True(w.Part<ExpandableSplitter>("expandableSplitter").Expanded);
                Assert.Equal(defaultColumns, Window.Headers(w.Frames).Take(6));
            });
        }

        /// <summary>The host's part: stores the component with a version, and loads it again.</summary>
        private ILConfigurationComponent SaveAndLoad(SerializationVersion version)
        {
            StreamingContext context = new StreamingContext(StreamingContextStates.Persistence);
            SerializationInfo saved = new SerializationInfo(typeof(ILConfigurationComponent), new FormatterConverter());
            // GetObjectData fills the info first, and the version is then added as a separate
            // entry named SerializationVersion.
            host.Component.GetObjectData(saved, context);
            saved.AddValue("SerializationVersion", version);

            BinaryFormatter formatter = new BinaryFormatter();
            SerializationInfo loaded = new SerializationInfo(typeof(ILConfigurationComponent), new FormatterConverter());
            // Each entry goes through BinaryFormatter on its own. Every stored value must
            // therefore be serializable, and the loaded info holds deserialized objects rather
            // than the saved ones.
            foreach (SerializationEntry entry in saved)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    formatter.Serialize(stream, entry.Value);
                    stream.Position = 0;
                    loaded.AddValue(entry.Name, formatter.Deserialize(stream));
                }
            }
            // The serialization constructor builds a new component from the round-tripped entries.
            return new ILConfigurationComponent(loaded, context);
        }

        #endregion

        #region The preset and a second enum attribute

        [Fact]
        public void PresetPutsASecondEnumAttributeBackToItsDefault()
        {
            host.Show(w =>
            {
                w.Select(w.Frames, "EngineStatus");
                // With FastOnStart the frame has a second enum attribute, and the preset is
                // applied to EngineStatus before OK.
                w.Part<ToolStrip>("toolStrip").Items.Cast<ToolStripItem>().Single(i => i.Text == "Cyclic, 100 ms").PerformClick();
                w.Part<Button>("okButton").PerformClick();
            }, config: new FastOnStart(host.Database));

            string[] names = { "GenMsgILSupport", "GenMsgSendType", "GenMsgCycleTime", "GenMsgFastOnStart" };
            // All four values are written by the preset, so each one is valid, including
            // GenMsgFastOnStart set back to 0.
            Assert.Equal(new[] { "GenMsgILSupport=1!", "GenMsgSendType=1!", "GenMsgCycleTime=100!", "GenMsgFastOnStart=0!" },
                host.Component.GetDataProvider().GetItems(2, "Engine")[1].properties.OfType<NumericalProperty>()
                    .Where(p => names.Contains(p.name)).Select(p => p.name + "=" + p.proxyValue + (p.isProxyValueValid ? "!" : "")));
        }

        #endregion
    }
}
