using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Vector.CANalyzer;
using Vector.CANoe.TestConfiguration;
using Vector.CANoe.TestConfiguration.Controls;

namespace Vector.CANoe.TestConfigurationSetup.Tests
{
    /// <summary>
    /// Plays the host: its application, its native layer and a window that shows the control.
    /// Records what the component asks of it, and drives the control as a user would.
    /// </summary>
    internal sealed class Host : IApplication, ITestConfigurationSetupNet
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly Form window = new Form();
        private readonly StringWriter console = new StringWriter();
        private readonly TextWriter oldConsole = Console.Out;
        private uint lastHandle;

        public Host(bool allowed = true)
        {
            Allowed = allowed;
            Setup = new TestConfigurationSetup(this);
            Setup.TestConfigurationSetupServices = this;
            Setup.Control.Dock = DockStyle.Fill;
            window.Controls.Add(Setup.Control);
            window.Show();
            Application.DoEvents();
            Console.SetOut(console);
        }

        public TestConfigurationSetup Setup { get; private set; }
        public List<string> Calls { get; } = new List<string>();
        public bool Allowed { get; set; }
        public EnumTCTUNameValidation Validation { get; set; } = EnumTCTUNameValidation.eValid;
        public int Disposed { get; private set; }

        /// <summary>What the configurations' stand-ins told on the console.</summary>
        public string Opened
        {
            get { return console.ToString(); }
        }

        public TestConfigListView List
        {
            get { return Field<TestConfigListView>("mListTestConfigurations"); }
        }

        /// <summary>The name in the rename box, while an item is being renamed.</summary>
        public string Renaming
        {
            get { return RenameBox == null ? null : RenameBox.Text; }
        }

        /// <summary>Mono's list view renames in a TextBox of its item area, made on the first rename.</summary>
        private TextBox RenameBox
        {
            get
            {
                object items = typeof(ListView).GetField("item_control", Private).GetValue(List);
                TextBox box = (TextBox)items.GetType().GetField("edit_text_box", Private).GetValue(items);
                return box != null && box.Visible ? box : null;
            }
        }

        public TestConfigurationComponent Load(string name, bool active = false)
        {
            TestConfigurationComponent configuration = new TestConfigurationComponent(++lastHandle, name);
            configuration.Active = active;
            Setup.NativeTestConfigurationAdded(configuration);
            return configuration;
        }

        public void ShowHelp(uint helpId)
        {
            Calls.Add("help " + helpId);
        }

        public void AddTestConfiguration()
        {
            Calls.Add("add");
            Load("New", true);
        }

        public void RemoveTestConfiguration(uint handle)
        {
            Calls.Add("remove " + handle);
            Setup.NativeTestConfigurationRemoved(handle);
        }

        public EnumTCTUNameValidation IsTestconfigurationNameValid(string newName, string oldName)
        {
            Calls.Add("validate " + newName + " for " + oldName);
            return Validation;
        }

        public bool IsTCSConfigurationAllowed()
        {
            return Allowed;
        }

        public void Dispose()
        {
            Disposed++;
        }

        public void Close()
        {
            Console.SetOut(oldConsole);
            window.Dispose();
        }

        public T Field<T>(string name)
        {
            return (T)Setup.Control.GetType().GetField(name, Private).GetValue(Setup.Control);
        }

        public ToolStripButton Button(string name)
        {
            return Field<ToolStripButton>("mToolStripButton" + name);
        }

        /// <summary>A context menu entry, with the state the menu gives it as it opens.</summary>
        public ToolStripItem Menu(string name)
        {
            Raise(Field<ContextMenuStrip>("mContextMenuList"), "OnOpening", new System.ComponentModel.CancelEventArgs());
            return Field<ToolStripItem>(name);
        }

        public void Select(int index)
        {
            List.Items[index].Selected = true;
        }

        public void Key(Keys key)
        {
            Raise(List, "OnKeyDown", new KeyEventArgs(key));
        }

        /// <summary>A double-click: the list toggles the check box of the item, then opens it.</summary>
        public void DoubleClick(int index)
        {
            Raise(List, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            List.Items[index].Checked = !List.Items[index].Checked;
            Raise(List, "OnDoubleClick", EventArgs.Empty);
        }

        /// <summary>
        /// Types a name into the item being renamed and presses Enter, or Escape for null;
        /// returns the message shown.
        /// </summary>
        public string Type(string name)
        {
            TextBox box = RenameBox;
            if (name != null)
                box.Text = name;
            return MessageShownBy(() => Raise(box, "OnKeyDown", new KeyEventArgs(name == null ? Keys.Escape : Keys.Enter)));
        }

        /// <summary>Runs an action and closes the message box it shows; returns its text.</summary>
        public static string MessageShownBy(Action action)
        {
            string message = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        message = (string)box.GetType().GetField("msgbox_text", Private).GetValue(box);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return message;
        }

        private static void Raise(object target, string method, EventArgs e)
        {
            target.GetType().GetMethod(method, Private, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
        }
    }
}
