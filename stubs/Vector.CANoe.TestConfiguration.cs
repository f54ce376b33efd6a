// Stand-in for the host application's test-configuration component (namespace
// Vector.CANoe.TestConfiguration) and its list view (Vector.CANoe.TestConfiguration.Controls): only
// the members that the test configuration window calls. The host's native layer makes the
// components; here the examples and tests play its part. Opening a configuration's window or
// dialog is only told on the console. The list view keeps the check state that its ItemCheck
// handlers decide, as Windows Forms does and Mono's list view does not.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vector.CANoe.TestConfiguration
{
    /// <summary>A test configuration as the host's native layer hands it over.</summary>
    public interface ITestConfigurationComponent
    {
    }

    /// <summary>The answer of the host to a proposed test configuration name.</summary>
    public enum EnumTCTUNameValidation
    {
        eValid,
        eInvalidCharacters,
        eNameAlreadyUsed
    }

    /// <summary>Tells that a test configuration started or ended its test flow.</summary>
    public class TestFlowChangedEventArgs : EventArgs
    {
    }

    /// <summary>One test configuration of the host.</summary>
    public class TestConfigurationComponent : ITestConfigurationComponent
    {
        private bool isTestConfigurationRunning;

        public TestConfigurationComponent(uint handle, string name)
        {
            Handle = handle;
            Name = name;
        }

        /// <summary>Raised when the test flow starts or ends.</summary>
        public event EventHandler<TestFlowChangedEventArgs> TestFlowChanged;

        /// <summary>The host's key of this configuration.</summary>
        public uint Handle { get; private set; }

        public string Name { get; set; }

        /// <summary>Whether the configuration runs with the next measurement.</summary>
        public bool Active { get; set; }

        /// <summary>Whether the test flow runs; the host sets it, and a change raises TestFlowChanged.</summary>
        public bool IsTestConfigurationRunning
        {
            get { return isTestConfigurationRunning; }
            set
            {
                if (isTestConfigurationRunning == value)
                    return;
                isTestConfigurationRunning = value;
                if (TestFlowChanged != null)
                    TestFlowChanged(this, new TestFlowChangedEventArgs());
            }
        }

        /// <summary>Opens the configuration's settings dialog.</summary>
        public void OpenConfigDialog()
        {
            Console.WriteLine("Configuration dialog of '{0}' opened", Name);
        }

        /// <summary>Opens the configuration's window.</summary>
        public void OpenWindow()
        {
            Console.WriteLine("Window of '{0}' opened", Name);
        }
    }
}

namespace Vector.CANoe.TestConfiguration.Controls
{
    /// <summary>The list of test configurations, an item with an image per configuration.</summary>
    public class TestConfigListView : ListView
    {
        private CheckState decidedCheckState;
        private bool restoringCheckState;

        /// <summary>True while the list is being filled.</summary>
        public bool Creating { get; set; }

        /// <summary>Adds an item that shows the text and the image.</summary>
        public ListViewItem AddItem(string text, Image image)
        {
            if (SmallImageList == null)
                SmallImageList = new ImageList();
            SmallImageList.Images.Add(image);
            return Items.Add(text, SmallImageList.Images.Count - 1);
        }

        /// <summary>Keeps the check state that the ItemCheck handlers leave in NewValue.</summary>
        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (restoringCheckState)
                return;
            base.OnItemCheck(ice);
            decidedCheckState = ice.NewValue;
        }

        /// <summary>
        /// Mono's list view takes the requested check state whatever NewValue says: put the
        /// decided one back, and tell of a change only when it is taken.
        /// </summary>
        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            if (restoringCheckState)
                return;
            if (e.Item.Checked != (decidedCheckState == CheckState.Checked))
            {
                restoringCheckState = true;
                e.Item.Checked = !e.Item.Checked;
                restoringCheckState = false;
                return;
            }
            base.OnItemChecked(e);
        }
    }
}
