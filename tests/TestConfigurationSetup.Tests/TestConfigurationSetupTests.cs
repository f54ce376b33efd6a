/*
 * Exercises the test configuration list control through Host. Host acts as the application,
 * records each call the component makes and drives the list view by reflection. The facts load
 * configurations into the host, press buttons, keys and context menu entries, and then check the
 * list, the Calls log and the lines written to the captured console. Renames go through Host.Type,
 * which presses Enter or Escape in the rename box and returns any message box text. Later facts
 * show measurement and the host's permission switching commands off, then cover saving, loading
 * and Dispose.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Vector.CANalyzer;
using Vector.CANalyzer.Serialization;
using Vector.CANoe.TestConfiguration;
using Vector.CANoe.TestConfigurationSetup.Properties;
using Xunit;

namespace Vector.CANoe.TestConfigurationSetup.Tests
{
    /// <summary>
    /// Each fact gets a new Host with its own window, and Dispose closes that window and gives the
    /// console back.
    /// </summary>
    public sealed class TestConfigurationSetupTests : IDisposable
    {
        private readonly Host host = new Host();

        public void Dispose()
        {
            host.Close();
        }

        private string[] Texts
        {
            get { return host.List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }
        }

        /// <summary>
        /// This yields one entry for each console line, with empty lines dropped, so an empty array
        /// means nothing was opened.
        /// </summary>
        private string[] Opened
        {
            get { return host.Opened.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
        }

        #region Window and help

        [Fact]
        public void ComponentGivesTheHostItsWindowAndHelp()
        {
            // The component is checked through the interfaces the application uses, IComponent and
            // IControlProvider.
            IComponent component = host.Setup;
            Assert.IsType<TestConfigurationSetupControl>(((IControlProvider)component).Control);
            Assert.NotNull(component.Icon);
            Assert.Equal("Test Configurations", component.SubMenuTitle);
            Assert.Equal(MenuSection.MenuSectionView, component.MenuSection);
            Assert.Equal(ToolbarCategory.ToolbarCategoryWindows, component.ToolbarCategory);
            Assert.Equal(DockingPosition.DockingPositionBottom, component.InitialDockingPosition);
            Assert.True(component.IsMDIWindowAllowed && component.IsDockingWindowAllowed && component.IsStandardWindowAllowed);
            Assert.False(component.IsAvailableInOfflineMode);

            // HelpRequested returns true and passes help id 231 to the host's ShowHelp.
            Assert.True(component.HelpRequested());
            Assert.Equal(new[] { "help 231" }, host.Calls);
        }

        #endregion

        #region Configurations of the host

        [Fact]
        public void ConfigurationsTheHostAddsAndRemovesAreListed()
        {
            // Load hands out the handles 1, 2 and 3 in order. Only Body is loaded active, which
            // shows as its checked box.
            TestConfigurationComponent body = host.Load("Body", true);
            host.Load("Power");
            host.Load("Gateway");
            Assert.Equal(new[] { "Body", "Power", "Gateway" }, Texts);
            Assert.Equal(new[] { true, false, false }, host.List.Items.Cast<ListViewItem>().Select(i => i.Checked));
            Assert.Null(host.Renaming);

            host.Select(0);
            // Removing the selected first item moves the selection to Power, the item that takes
            // its place.
            host.Setup.NativeTestConfigurationRemoved(body.Handle);
            Assert.Equal(new[] { "Power", "Gateway" }, Texts);
            Assert.Equal("Power", host.List.SelectedItems.Cast<ListViewItem>().Single().Text);
        }

        [Fact]
        public void RemovingTheLastConfigurationSelectsTheNewLast()
        {
            TestConfigurationComponent body = host.Load("Body");
            TestConfigurationComponent power = host.Load("Power");
            TestConfigurationComponent gateway = host.Load("Gateway");
            // Removing the last item selects the new last one, and once the list is empty Remove
            // and Configuration are disabled.
            host.Setup.NativeTestConfigurationRemoved(gateway.Handle);
            Assert.Equal("Power", host.List.SelectedItems.Cast<ListViewItem>().Single().Text);

            host.Setup.NativeTestConfigurationRemoved(body.Handle);
            host.Setup.NativeTestConfigurationRemoved(power.Handle);
            Assert.Empty(host.List.Items);
            Assert.False(host.Button("Remove").Enabled);
            Assert.False(host.Button("Configuration").Enabled);
        }

        #endregion

        #region Add

        [Fact]
        public void AddAsksTheHostAndOpensTheNewConfigurationOnceItsRenameEnds()
        {
            host.Load("Body");
            // The host's AddTestConfiguration logs "add" and loads an active "New". The control
            // then selects that item and starts a rename.
            host.Button("AddTC").PerformClick();
            Assert.Equal(new[] { "add" }, host.Calls);
            Assert.Equal("New", host.List.SelectedItems.Cast<ListViewItem>().Single().Text);
            Assert.Equal("New", host.Renaming);
            Assert.Empty(Opened);

            // Escape ends the rename with no message, and only then is the new configuration's
            // window opened.
            Assert.Null(host.Type(null));
            Assert.Equal(new[] { "Window of 'New' opened" }, Opened);

            // The context menu entry adds in the same way, and the third item goes into rename
            // too.
            host.Menu("mMenuItemAddTestconfig").PerformClick();
            Assert.Equal(new[] { "add", "add" }, host.Calls);
            Assert.Equal(3, host.List.Items.Count);
            Assert.Equal("New", host.Renaming);
        }

        [Fact]
        public void TheNewConfigurationOpensOnlyAfterAValidName()
        {
            host.Button("AddTC").PerformClick();
            // An empty name brings a message and keeps the window closed.
            Assert.NotNull(host.Type(""));
            Assert.Empty(Opened);

            Assert.Null(host.Type("Brakes"));
            Assert.Equal(new[] { "Window of 'Brakes' opened" }, Opened);

            // A later F2 rename of the same item opens nothing more.
            host.Key(Keys.F2);
            host.Type("Doors");
            Assert.Single(Opened);
        }

        #endregion

        #region Rename

        [Fact]
        public void RenameGivesTheConfigurationAValidName()
        {
            TestConfigurationComponent body = host.Load("Body");
            host.Key(Keys.F2);
            Assert.Equal("Body", host.Renaming);
            // Keeping the same name asks nothing of the host.
            Assert.Null(host.Type("Body"));
            Assert.Empty(host.Calls);

            host.Menu("mMenuItemRename").PerformClick();
            // A changed name is checked with the host, new name first, before it is put on the
            // configuration and into the list.
            Assert.Null(host.Type("Brakes"));
            Assert.Equal(new[] { "validate Brakes for Body" }, host.Calls);
            Assert.Equal("Brakes", body.Name);
            Assert.Equal(new[] { "Brakes" }, Texts);
        }

        /// <summary>
        /// The blank name is refused even though the host answers valid. The other two are refused
        /// because of the host's answer, and each case has its own resource message.
        /// </summary>
        [Theory]
        [InlineData(" ", EnumTCTUNameValidation.eValid, "StrErrorNameEmpty")]
        [InlineData("A/B", EnumTCTUNameValidation.eInvalidCharacters, "StrErrorTCInvalidName")]
        [InlineData("Power", EnumTCTUNameValidation.eNameAlreadyUsed, "StrErrorInvalidNamespace")]
        public void RenameRefusesABadNameWithItsMessage(string name, EnumTCTUNameValidation answer, string message)
        {
            TestConfigurationComponent body = host.Load("Body");
            host.Validation = answer;
            host.Key(Keys.F2);
            Assert.Equal(Resources.ResourceManager.GetString(message), host.Type(name));
            Assert.Equal("Body", body.Name);
            Assert.Equal(new[] { "Body" }, Texts);
            // After a refusal the rename box stays open and shows the old name.
            Assert.Equal("Body", host.Renaming);
        }

        #endregion

        #region Remove

        [Fact]
        public void RemoveAsksTheHostToRemoveTheSelectedConfiguration()
        {
            host.Load("Body");
            host.Load("Power");
            host.Load("Gateway");
            host.Select(0);
            host.Key(Keys.Delete);
            host.Select(1);
            host.Button("Remove").PerformClick();
            host.Menu("mMenuItemRemove").PerformClick();
            // Trace: Delete on item 0 removes Body (handle 1). Item 1 of what is left is Gateway,
            // so the button removes handle 3, and the menu then removes Power (handle 2).
            Assert.Equal(new[] { "remove 1", "remove 3", "remove 2" }, host.Calls);
            Assert.Empty(host.List.Items);
        }

        [Fact]
        public void RemoveAndRenameNeedASelectionAndNoModifier()
        {
            host.Load("Body");
            // Delete with Shift and F2 with Control do nothing, and the plain keys do nothing
            // without a selection either.
            host.Key(Keys.Delete | Keys.Shift);
            host.Key(Keys.F2 | Keys.Control);
            Assert.Null(host.Renaming);

            host.List.Items[0].Selected = false;
            host.Key(Keys.Delete);
            host.Key(Keys.F2);
            Assert.Null(host.Renaming);
            Assert.Empty(host.Calls);
            Assert.False(host.Button("Remove").Enabled);
            Assert.False(host.Menu("mMenuItemRemove").Enabled);
            Assert.False(host.Menu("mMenuItemRename").Enabled);
        }

        #endregion

        #region Active, Configure and Open

        [Fact]
        public void CheckBoxAndMenuSetActiveAndADoubleClickOnlyOpens()
        {
            TestConfigurationComponent body = host.Load("Body");
            // Checking the box sets Active, and the Active menu entry shows the same state and
            // toggles it.
            host.List.Items[0].Checked = true;
            Assert.True(body.Active);
            Assert.True(((ToolStripMenuItem)host.Menu("mMenuItemActive")).Checked);
            host.Menu("mMenuItemActive").PerformClick();
            Assert.False(body.Active);

            // DoubleClick flips the check box the way the list does, yet the configuration stays
            // inactive and its box unchecked, because a double-click only opens the window.
            host.DoubleClick(0);
            Assert.False(body.Active);
            Assert.False(host.List.Items[0].Checked);
            Assert.Equal(new[] { "Window of 'Body' opened" }, Opened);

            host.List.Items[0].Checked = true;
            Assert.True(body.Active);
        }

        [Fact]
        public void ConfigureOpensTheDialogAndOpenTheWindowOfTheSelectedConfiguration()
        {
            host.Load("Body");
            host.Load("Power");
            // The button acts on Power, the last item loaded, before the test selects anything
            // itself.
            host.Button("Configuration").PerformClick();
            host.Select(0);
            host.Menu("mMenuItemConfigure").PerformClick();
            host.Menu("mMenuItemOpen").PerformClick();
            Assert.Equal(new[] { "Configuration dialog of 'Power' opened", "Configuration dialog of 'Body' opened", "Window of 'Body' opened" }, Opened);

            host.List.Items[0].Selected = false;
            Assert.False(host.Button("Configuration").Enabled);
            Assert.False(host.Menu("mMenuItemOpen").Enabled);
            Assert.False(host.Menu("mMenuItemActive").Enabled);
        }

        #endregion

        #region Measurement and the host's permission

        [Fact]
        public void DuringAMeasurementOnlyAConfigurationThatIsNotRunningCanBeConfigured()
        {
            TestConfigurationComponent body = host.Load("Body", true);
            TestConfigurationComponent power = host.Load("Power");
            IMeasurementClient measurement = host.Setup;
            // Init and Start put the control into measurement mode. Running is then flagged on the
            // configuration itself.
            measurement.InitMeasurement();
            measurement.StartMeasurement();
            body.IsTestConfigurationRunning = true;

            // Configuration stays enabled because the selected item is Power, not the running
            // Body.
            Assert.True(host.Button("Configuration").Enabled);
            Assert.False(host.Button("AddTC").Enabled || host.Button("Remove").Enabled);
            foreach (string item in new[] { "mMenuItemAddTestconfig", "mMenuItemActive", "mMenuItemRename", "mMenuItemRemove" })
                Assert.False(host.Menu(item).Enabled, item);
            // Add, F2, Delete and checking the box all do nothing during the measurement, and the
            // check box is even set back.
            host.Button("AddTC").PerformClick();
            host.Key(Keys.F2);
            host.Key(Keys.Delete);
            host.List.Items[1].Checked = true;
            Assert.Null(host.Renaming);
            Assert.Empty(host.Calls);
            Assert.False(power.Active);
            Assert.False(host.List.Items[1].Checked);

            // Selecting the running Body disables Configuration until Body stops running.
            host.Select(0);
            Assert.False(host.Button("Configuration").Enabled);
            Assert.False(host.Menu("mMenuItemConfigure").Enabled);
            body.IsTestConfigurationRunning = false;
            Assert.True(host.Button("Configuration").Enabled);

            // After Stop and End every command works again.
            measurement.StopMeasurement();
            measurement.EndMeasurement();
            Assert.True(host.Button("AddTC").Enabled && host.Button("Remove").Enabled);
            host.List.Items[1].Checked = true;
            Assert.True(power.Active);
            host.Key(Keys.F2);
            Assert.Equal("Body", host.Renaming);
        }

        [Fact]
        public void ARenameEndedDuringAMeasurementIsRefused()
        {
            TestConfigurationComponent body = host.Load("Body");
            // A rename started before the measurement is refused when Enter comes during it, with
            // no message and no call to the host.
            host.Key(Keys.F2);
            host.Setup.StartMeasurement();
            Assert.Null(host.Type("Brakes"));
            Assert.Equal("Body", body.Name);
            Assert.Empty(host.Calls);
        }

        [Fact]
        public void WhenTheHostForbidsConfiguringAddRemoveAndRenameAreRefused()
        {
            // This second Host forbids configuring. It is closed in finally because the class's
            // Dispose closes only the field host.
            Host strict = new Host(false);
            try
            {
                strict.Load("Body");
                Assert.False(strict.Button("AddTC").Enabled || strict.Button("Remove").Enabled);
                // The forbidden permission does not switch off Configuration.
                Assert.True(strict.Button("Configuration").Enabled);
                foreach (string item in new[] { "mMenuItemAddTestconfig", "mMenuItemRename", "mMenuItemRemove" })
                    Assert.False(strict.Menu(item).Enabled, item);
                strict.Key(Keys.F2);
                strict.Key(Keys.Delete);
                Assert.Null(strict.Renaming);
                Assert.Empty(strict.Calls);
            }
            finally
            {
                strict.Close();
            }
        }

        #endregion

        #region Save, load and Dispose

        [Fact]
        public void ComponentSurvivesSaveAndLoad()
        {
            // The state is written with the host as the streaming context, the version is added,
            // and a new component is built from the same info.
            SerializationInfo info = new SerializationInfo(typeof(TestConfigurationSetup), new FormatterConverter());
            StreamingContext context = new StreamingContext(StreamingContextStates.File, host);
            host.Setup.GetObjectData(info, context);
            info.AddValue("SerializationVersion", new SerializationVersion(1, 0, 0));

            TestConfigurationSetup loaded = new TestConfigurationSetup(info, context);
            // The loaded component needs its services set again before configurations are added.
            loaded.TestConfigurationSetupServices = host;
            loaded.NativeTestConfigurationAdded(new TestConfigurationComponent(7, "Body"));
            ListView list = (ListView)loaded.Control.Controls.Find("mListTestConfigurations", true).Single();
            Assert.Equal("Body", list.Items.Cast<ListViewItem>().Single().Text);
            Assert.True(loaded.HelpRequested());
            Assert.Equal(new[] { "help 231" }, host.Calls);
            loaded.Dispose();
        }

        [Fact]
        public void DisposeReleasesServicesAndControlOnce()
        {
            Control control = host.Setup.Control;
            // Dispose releases the services once, disposes the control and clears Control. A
            // second Dispose leaves the count at 1.
            host.Setup.Dispose();
            Assert.Equal(1, host.Disposed);
            Assert.True(control.IsDisposed);
            Assert.Null(host.Setup.Control);

            host.Setup.Dispose();
            Assert.Equal(1, host.Disposed);
        }

        #endregion
    }
}
