using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using ILConfigurationHost;
using Vector.CANoe.ILConfiguration.GUI;
using Vector.CANoe.ILConfiguration.Model;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.Tests
{
    /// <summary>
    /// Plays the host with the example host's providers: shows the component's window and lets a
    /// test act in it while it is open. Records the refused edits and what the host printed.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        private readonly Action<Control, string> oldRefusal = GridEditHelper.ShowRefusal;
        private readonly TextWriter oldConsole = Console.Out;
        private readonly StringWriter console = new StringWriter();

        public Host()
        {
            Component = new ILConfigurationComponent(Application);
            GridEditHelper.ShowRefusal = (owner, message) => Refusals.Add(message);
            Console.SetOut(console);
        }

        public HostApplication Application { get; } = new HostApplication();
        public HostDatabase Database { get; } = new HostDatabase();
        public ILConfigurationComponent Component { get; set; }
        public List<string> Refusals { get; } = new List<string>();

        /// <summary>What the host application printed.</summary>
        public string Output
        {
            get { return console.ToString(); }
        }

        public void Dispose()
        {
            GridEditHelper.ShowRefusal = oldRefusal;
            Console.SetOut(oldConsole);
            Component.Dispose();
        }

        /// <summary>
        /// Shows the window (of one ECU if given) and runs act once it is open; closes it if act
        /// left it open. A failure in act is thrown here, after the window closed.
        /// </summary>
        public void Show(Action<Window> act, string ecuName = null, IILConfigurationProvider config = null)
        {
            Exception failure = null;
            bool stuck = false;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Form form = Component.Control as Form;
                    if (form != null && form.IsDisposed)
                    {
                        // still in ShowWindow a tick after the window was disposed
                        stuck = true;
                        EndModalLoop();
                        return;
                    }
                    if (form == null || !form.Visible)
                    {
                        timer.Start();
                        return;
                    }
                    Window window = new Window(form);
                    try
                    {
                        act(window);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    // Mono would paint a drop-down left open after its tool strip is gone, and fail
                    window.Part<ToolStripDropDownButton>("resetButton").HideDropDown();
                    if (form.IsDisposed)
                        timer.Start();
                    else if (form.Visible)
                        form.Close();
                };
                timer.Start();
                try
                {
                    IILDataProvider data = config as IILDataProvider ?? Database;
                    if (ecuName == null)
                        Component.ShowWindow(IntPtr.Zero, config ?? Database, data, Application);
                    else
                        Component.ShowWindow(IntPtr.Zero, config ?? Database, data, Application, ecuName);
                }
                catch (NullReferenceException) when (stuck)
                {
                    // Mono's loop ends so without its window
                }
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            Xunit.Assert.False(stuck, "ShowWindow did not return after its window was disposed.");
        }

        /// <summary>
        /// Ends the modal loop of a window that was disposed while shown: Mono's loop then waits for
        /// a quit message, which it posts to the loop's window, or with none to its own.
        /// </summary>
        private static void EndModalLoop()
        {
            const BindingFlags all = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            object thread = typeof(System.Windows.Forms.Application).GetNestedType("MWFThread", all).GetProperty("Current", all).GetValue(null);
            ((ApplicationContext)thread.GetType().GetProperty("Context", all).GetValue(thread)).MainForm = null;
            System.Windows.Forms.Application.ExitThread();
        }
    }

    /// <summary>The host's providers over its database; a test's host changes what differs.</summary>
    internal abstract class WrappedDatabase : IILConfigurationProvider, IILDataProvider
    {
        protected readonly HostDatabase database;

        protected WrappedDatabase(HostDatabase database)
        {
            this.database = database;
        }

        public string Headline => database.Headline;
        public virtual string OEMName => database.OEMName;
        public string GlobalContext => database.GlobalContext;
        public DatabaseType DatabaseType => database.DatabaseType;
        public BusSystem BusSystem => database.BusSystem;
        public virtual bool ShowEnabledCheckbox => database.ShowEnabledCheckbox;
        public virtual bool ShowPresets => database.ShowPresets;
        public bool ProxyEnabled => database.ProxyEnabled;
        public ItemType GetItemType(int layer) => database.GetItemType(layer);
        public virtual PropertyDefinitionBase[] GetPropertyDefinitionsForItems(int layer) => database.GetPropertyDefinitionsForItems(layer);
        public TopLevelItem[] GetTopLevelItems() => database.GetTopLevelItems();
        public virtual InteractionLayerItem[] GetItems(int layer, string parentName) => database.GetItems(layer, parentName);
    }

    /// <summary>The host's database with another OEM name, no Enabled box and no presets.</summary>
    internal sealed class OtherOem : WrappedDatabase
    {
        public OtherOem(HostDatabase database) : base(database) { }

        public override string OEMName => "OtherOEM";
        public override bool ShowEnabledCheckbox => false;
        public override bool ShowPresets => false;
    }

    /// <summary>The host's database with a second enum attribute on frames, GenMsgFastOnStart = 1 on each.</summary>
    internal sealed class FastOnStart : WrappedDatabase
    {
        public FastOnStart(HostDatabase database) : base(database) { }

        public override PropertyDefinitionBase[] GetPropertyDefinitionsForItems(int layer)
        {
            PropertyDefinitionBase[] definitions = database.GetPropertyDefinitionsForItems(layer);
            return layer != 2 ? definitions : definitions.Concat(new[]
            {
                new NumericalPropertyDefinition
                {
                    displayName = "Fast on Start", attributeName = "GenMsgFastOnStart", dataType = NumericalPropertyType.Enum, maxValue = 1,
                    category = "Timing", columnIdx = -1, comment = "", unit = "", symbolicValues = new[]
                    {
                        new SymbolValuePair { value = 0, symbolicValue = "No" }, new SymbolValuePair { value = 1, symbolicValue = "Yes" },
                    },
                },
            }).ToArray();
        }

        public override InteractionLayerItem[] GetItems(int layer, string parentName)
        {
            InteractionLayerItem[] items = database.GetItems(layer, parentName);
            if (layer == 2)
                for (int i = 0; i < items.Length; i++)
                    items[i].properties = items[i].properties.Concat(new[]
                    {
                        new NumericalProperty { name = "GenMsgFastOnStart", databaseValue = 1, isDbValueValid = true, isDbPropertyDefined = true },
                    }).ToArray();
            return items;
        }
    }

    /// <summary>
    /// The open window: its parts, found by their field names, and what a user does in it. Grids
    /// are addressed by item name and column header, the property pane by row label.
    /// </summary>
    internal sealed class Window
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public Window(Form form)
        {
            Form = form;
            View = Field<ThreepartView>(form, "mainControl");
        }

        public Form Form { get; }
        public ThreepartView View { get; }

        public ConfigurableGridControl Frames => Part<ConfigurableGridControl>("primaryGridControl");
        public ConfigurableGridControl Signals => Part<ConfigurableGridControl>("secondaryGridControl");

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        public static void Raise(object target, string method, EventArgs e)
        {
            target.GetType().GetMethod(method, Private, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
        }

        /// <summary>A part of the window or, if it has none of that name, of the view.</summary>
        public T Part<T>(string name)
        {
            FieldInfo field = Form.GetType().GetField(name, Private);
            return field != null ? (T)field.GetValue(Form) : Field<T>(View, name);
        }

        public static DataGridView Grid(ConfigurableGridControl control)
        {
            return Field<DataGridView>(control, "grid");
        }

        public static IEnumerable<DataGridViewRow> Rows(ConfigurableGridControl control)
        {
            return Grid(control).Rows.Cast<DataGridViewRow>();
        }

        public static string[] Names(ConfigurableGridControl control)
        {
            return Rows(control).Select(r => ((IGridItem)r.Tag).Name).ToArray();
        }

        /// <summary>The headers of the shown columns, in their order.</summary>
        public static string[] Headers(ConfigurableGridControl control)
        {
            return Grid(control).Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText).ToArray();
        }

        public static DataGridViewColumn Column(ConfigurableGridControl control, string header)
        {
            return Grid(control).Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header);
        }

        public static DataGridViewCell Cell(ConfigurableGridControl control, string item, string header)
        {
            return Rows(control).Single(r => ((IGridItem)r.Tag).Name == item).Cells[Column(control, header).Index];
        }

        public static ViewGridItem Item(ConfigurableGridControl control, string item)
        {
            return (ViewGridItem)Cell(control, item, "Name").OwningRow.Tag;
        }

        public static ModelProperty Property(ConfigurableGridControl control, string item, string dbName)
        {
            return Item(control, item).ModelItem.columnData.Values.Single(p => p.Configuration.DbName == dbName);
        }

        /// <summary>Enters the grid and selects the rows of the items, the first one current.</summary>
        public void Select(ConfigurableGridControl control, params string[] items)
        {
            control.Focus();
            Application.DoEvents();
            DataGridView grid = Grid(control);
            grid.CurrentCell = Cell(control, items[0], "Name");
            grid.ClearSelection();
            foreach (string item in items)
                Cell(control, item, "Name").OwningRow.Selected = true;
            Application.DoEvents();
        }

        /// <summary>Types text into a cell.</summary>
        public void Edit(ConfigurableGridControl control, string item, string header, string text)
        {
            DataGridView grid = Grid(control);
            grid.CurrentCell = Cell(control, item, header);
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
            Application.DoEvents();
        }

        /// <summary>Presses the space key on a cell.</summary>
        public void Toggle(ConfigurableGridControl control, string item, string header)
        {
            DataGridView grid = Grid(control);
            grid.CurrentCell = Cell(control, item, header);
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Space));
        }

        /// <summary>Drags the header of a column onto another one.</summary>
        public static void Drag(ConfigurableGridControl control, string header, string ontoHeader)
        {
            DataGridView grid = Grid(control);
            int from = grid.GetColumnDisplayRectangle(Column(control, header).Index, false).Left + 50;
            int to = grid.GetColumnDisplayRectangle(Column(control, ontoHeader).Index, false).Left + 50;
            int y = grid.ColumnHeadersHeight / 2;
            Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from, y, 0));
            Raise(grid, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to, y, 0));
            Raise(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to, y, 0));
        }

        /// <summary>Clicks the header of a column.</summary>
        public static void ClickHeader(ConfigurableGridControl control, string header)
        {
            DataGridView grid = Grid(control);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1,
                grid.GetColumnDisplayRectangle(Column(control, header).Index, false).Left + 50, grid.ColumnHeadersHeight / 2, 0);
            foreach (string method in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                Raise(grid, method, e);
        }

        /// <summary>The look the grid gives a cell.</summary>
        public static DataGridViewCellStyle Style(ConfigurableGridControl control, string item, string header)
        {
            DataGridViewCell cell = Cell(control, item, header);
            DataGridViewCellFormattingEventArgs e = new DataGridViewCellFormattingEventArgs(cell.ColumnIndex, cell.RowIndex,
                cell.Value, typeof(string), new DataGridViewCellStyle(cell.InheritedStyle));
            Raise(Grid(control), "OnCellFormatting", e);
            return e.CellStyle;
        }

        /// <summary>The rows of the property pane as "category/label=value".</summary>
        public string[] Pane
        {
            get { return PaneItems.Select(i => i.Parent.Label + "/" + i.Label + "=" + i.Value).ToArray(); }
        }

        private IEnumerable<GridItem> PaneItems
        {
            get
            {
                GridItem root = Field<PropertyGrid>(Part<UxPropertyGrid>("propertyGrid"), "propertyGrid").SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;
                return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>());
            }
        }

        public GridItem PaneItem(string label)
        {
            return PaneItems.Single(i => i.Label == label);
        }

        /// <summary>Enters text in a row of the property pane.</summary>
        public void SetInPane(string label, string text)
        {
            PaneItem(label).PropertyDescriptor.SetValue(null, text);
            Application.DoEvents();
        }

        /// <summary>Opens the grids' context menu and gives its entries.</summary>
        public ToolStripItemCollection ContextMenu()
        {
            ContextMenuStrip menu = Part<ContextMenuStrip>("contextMenu");
            menu.Close();
            menu.Show(View, 10, 10);
            Application.DoEvents();
            return menu.Items;
        }

        /// <summary>Opens the Reset drop-down and gives its entries.</summary>
        public ToolStripItemCollection ResetMenu()
        {
            ToolStripDropDownButton button = Part<ToolStripDropDownButton>("resetButton");
            button.HideDropDown();
            button.ShowDropDown();
            Application.DoEvents();
            return button.DropDownItems;
        }

        /// <summary>The entries as their texts, a disabled one after a "-".</summary>
        public static string[] Offered(ToolStripItemCollection items)
        {
            return items.Cast<ToolStripItem>().Select(i => (i.Enabled ? "" : "-") + i.Text).ToArray();
        }

        public static void Click(ToolStripItemCollection items, string text)
        {
            items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
            Application.DoEvents();
        }
    }
}
