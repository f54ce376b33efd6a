/*
 * Runs a host that creates the test configuration setup component by reflection, gives it a
 * HostNativeLayer as its services, and shows its control inside a HostWindow. The native layer
 * owns the configuration list and reports each addition and removal back to the component. The
 * window's Load handler adds two configurations, and the measurement buttons set each
 * configuration's running flag from its Active state between the component's measurement calls.
 * The services are assigned before the window is built, and the component is disposed only after
 * the message loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Vector.CANalyzer;
using Vector.CANoe.TestConfiguration;
using Vector.CANoe.TestConfigurationSetup;

namespace TestConfigurationSetupHost
{
    /// <summary>
    /// Plays the host application: loads the test configuration component, hands it the native
    /// layer and shows its control in a window with a measurement to start and stop.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();

            // The host loads a component by its type name; the class is internal to its assembly.
            Type type = Type.GetType("Vector.CANoe.TestConfigurationSetup.TestConfigurationSetup, Vector.CANoe.TestConfigurationSetup", true);
            // GetType with throwOnError true throws if the assembly or type is missing, and
            // CreateInstance throws unless a constructor accepts the HostApplication.
            object component = Activator.CreateInstance(type, new HostApplication());

            // The native layer is set before the control is shown.
            ITestConfigurationSetup setup = (ITestConfigurationSetup)component;
            // The native layer keeps the setup so that Load and RemoveTestConfiguration can report
            // changes back to the component.
            HostNativeLayer native = new HostNativeLayer(setup);
            setup.TestConfigurationSetupServices = native;

            // The window's constructor casts the component to IComponent, IMeasurementClient and
            // IControlProvider; if any interface is missing, an InvalidCastException is thrown
            // there.
            using (HostWindow window = new HostWindow(component, native))
            {
                // The host loads its configuration once the window is up.
                window.Load += (s, e) =>
                {
                    // These get handles 1 and 2; only the first is Active, so only it runs during
                    // a measurement.
                    native.Load("Body control tests", true);
                    native.Load("Powertrain tests", false);
                };
                // Run blocks until the window closes; the using block then disposes the window
                // before the component.
                System.Windows.Forms.Application.Run(window);
            }
            ((IDisposable)component).Dispose();
        }
    }

    /// <summary>The host application as the component sees it.</summary>
    internal class HostApplication : IApplication
    {
        public void ShowHelp(uint helpId)
        {
            Console.WriteLine("Help page {0} shown", helpId);
        }
    }

    /// <summary>The host's native layer: it owns the test configurations.</summary>
    internal class HostNativeLayer : ITestConfigurationSetupNet
    {
        private readonly ITestConfigurationSetup setup;
        private readonly List<TestConfigurationComponent> configurations = new List<TestConfigurationComponent>();
        /// <summary>
        /// Starts at 0 and is pre-incremented, so the first handle is 1; removed handles are never
        /// reused.
        /// </summary>
        private uint lastHandle;

        public HostNativeLayer(ITestConfigurationSetup setup)
        {
            this.setup = setup;
        }

        public IEnumerable<TestConfigurationComponent> Configurations
        {
            get { return configurations; }
        }

        /// <summary>Makes a test configuration with a new handle and hands it to the component.</summary>
        public void Load(string name, bool active)
        {
            TestConfigurationComponent configuration = new TestConfigurationComponent(++lastHandle, name);
            configuration.Active = active;
            // The configuration joins the list before the component is told, so Configurations
            // already holds it during the notification.
            configurations.Add(configuration);
            setup.NativeTestConfigurationAdded(configuration);
        }

        public void AddTestConfiguration()
        {
            int number = 1;
            // Picks the lowest free number: with "Test Configuration 1" and "Test Configuration 3"
            // present, the result is 2. The check here is case-sensitive.
            while (configurations.Any(c => c.Name == "Test Configuration " + number))
                number++;
            Load("Test Configuration " + number, true);
        }

        public void RemoveTestConfiguration(uint handle)
        {
            // Every configuration with that handle is removed, and the component is notified even
            // if none matched.
            configurations.RemoveAll(c => c.Handle == handle);
            setup.NativeTestConfigurationRemoved(handle);
        }

        public EnumTCTUNameValidation IsTestconfigurationNameValid(string newName, string oldName)
        {
            // Allowed characters are letters, digits, space, underscore and hyphen: "Door-Test_1"
            // passes, while "A.B" returns eInvalidCharacters.
            if (newName.Any(ch => !char.IsLetterOrDigit(ch) && ch != ' ' && ch != '_' && ch != '-'))
                return EnumTCTUNameValidation.eInvalidCharacters;
            // The clash test ignores case and skips the configuration named oldName, so renaming
            // "Body" to "BODY" is valid, while "body" is taken if another configuration is named
            // "Body".
            if (configurations.Any(c => c.Name != oldName && string.Equals(c.Name, newName, StringComparison.OrdinalIgnoreCase)))
                return EnumTCTUNameValidation.eNameAlreadyUsed;
            return EnumTCTUNameValidation.eValid;
        }

        public bool IsTCSConfigurationAllowed()
        {
            return true;
        }

        public void Dispose()
        {
            Console.WriteLine("Native layer released");
        }
    }

    /// <summary>The host's window around the component's control.</summary>
    internal class HostWindow : Form
    {
        private readonly IComponent component;
        private readonly IMeasurementClient measurement;
        private readonly HostNativeLayer native;
        private readonly ToolStripButton startButton = new ToolStripButton("Start measurement");
        private readonly ToolStripButton stopButton = new ToolStripButton("Stop measurement");

        public HostWindow(object component, HostNativeLayer native)
        {
            this.component = (IComponent)component;
            this.measurement = (IMeasurementClient)component;
            this.native = native;

            Text = this.component.SubMenuTitle;
            Icon = this.component.Icon;
            ClientSize = new System.Drawing.Size(420, 300);

            ToolStrip hostStrip = new ToolStrip();
            // No measurement is running at first, so only Start is enabled.
            stopButton.Enabled = false;
            startButton.Click += (s, e) => SetMeasurement(true);
            stopButton.Click += (s, e) => SetMeasurement(false);
            hostStrip.Items.Add(startButton);
            hostStrip.Items.Add(stopButton);
            // The Help button and F1 (OnHelpRequested) both go to the component's HelpRequested.
            hostStrip.Items.Add(new ToolStripButton("Help", null, (s, e) => this.component.HelpRequested()));

            Control control = ((IControlProvider)component).Control;
            control.Dock = DockStyle.Fill;
            // The filled control is added before the strip, so the strip, docked at the top, keeps
            // its space and the control fills the rest.
            Controls.Add(control);
            Controls.Add(hostStrip);
        }

        /// <summary>F1 asks the component for help.</summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // The component's return value decides whether F1 counts as handled.
            hevent.Handled = component.HelpRequested();
        }

        /// <summary>Starts the measurement, with the active configurations running, or stops it.</summary>
        private void SetMeasurement(bool start)
        {
            if (start)
            {
                // On start, Init and Start come before the running flags are set; on stop, the
                // flags are cleared before Stop and End.
                measurement.InitMeasurement();
                measurement.StartMeasurement();
            }
            foreach (TestConfigurationComponent configuration in native.Configurations)
                configuration.IsTestConfigurationRunning = start && configuration.Active;
            if (!start)
            {
                measurement.StopMeasurement();
                measurement.EndMeasurement();
            }
            // The two buttons toggle so that only one is enabled at a time.
            startButton.Enabled = !start;
            stopButton.Enabled = start;
            Console.WriteLine("Measurement {0}", start ? "started" : "stopped");
        }
    }
}
