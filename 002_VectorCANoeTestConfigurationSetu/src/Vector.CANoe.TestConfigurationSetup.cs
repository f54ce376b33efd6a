using System;
using System.Collections.Generic;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;

using Vector.CANalyzer;
using Vector.CANalyzer.Serialization;

using Vector.CANoe.TestConfiguration;

namespace Vector.CANoe.TestConfigurationSetup
{
    /// <summary>
    /// Componente, que representa o window "Test Configuration" 
    /// </summary>
    [Serializable]
    [Versionable(1, 0, 0)]
    [RequiredApplicationVersion(0x50)]
    internal class TestConfigurationSetup : ISerializable, IControlProvider, IDisposable, IFrameworkClient, IComponent, IMeasurementClient, ITestConfigurationSetup
    {
        #region Constructors and initializing

        /// <summary>
        /// Construtor for initialize with specified IApplication
        /// </summary>
        /// <param name="application">The actual COM application</param>
        public TestConfigurationSetup(IApplication application)
        {
            // Must be set before Init, since the control built in Init receives this instance and
            // may read Application.
            Application = application;
            Init();
        }

        /// <summary>
        /// The constructor that is used in the serialization
        /// </summary>
        public TestConfigurationSetup(SerializationInfo info, StreamingContext context)
        {
            // The serialized data is ignored, because GetObjectData writes nothing; the host hands
            // its application in the context, as the other constructor receives it.
            Application = context.Context as IApplication;
            Init();
        }

        /// <summary>
        /// Is used to initialize the private fields
        /// </summary>
        private void Init()
        {
            // A new control is created on every construction; Dispose releases it and sets the
            // field to null, after which Control returns null.
            mTestConfigurationSetupControl = new TestConfigurationSetupControl(this);
        }

        #endregion

        #region Implementation of ISerializable

        /// <summary>
        /// Called when the object is serialized
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Nothing to serialize here .....
        }

        #endregion

        #region Implements of IDisposable
        /// <summary>
        /// Altrough this is not in the interface, it is mostly
        /// used to release the framework object representation
        /// and the former displayed control.
        /// This method could be called multiple times.
        /// </summary>
        public void Dispose()
        {
            // The null checks and resets let Dispose run more than once without disposing either
            // object twice.
            if (mTestConfigurationSetupServices != null)
            {
                // Services are released before the control, and the field is cleared so that a
                // second call skips it.
                mTestConfigurationSetupServices.Dispose();
                mTestConfigurationSetupServices = null;
            }
            if (mTestConfigurationSetupControl != null)
            {
                mTestConfigurationSetupControl.Dispose();
                mTestConfigurationSetupControl = null;
            }
        }
        #endregion

        #region Implementation of IControlProvider

        /// <summary>
        /// The control provided by IControlProvider. 
        /// <br>The actual control to be used for the menu component</br>
        /// </summary>
        public Control Control
        {
            // Returns null after Dispose.
            get { return mTestConfigurationSetupControl; }
        }
        #endregion

        #region Implementation of IMenuComponent

        /// <summary>
        /// Icon, to be used for the menu entry, docking panel, or optionally elsewhere.
        /// <br>The actual icon, to be used for the menu component</br>
        /// </summary>
        public System.Drawing.Icon Icon
        {
            // Each read loads the icon again from resources.
            get { return Properties.Resources.IcoMainWindow; }
        }

        /// <summary>
        /// The submenu title to be displayed in the menu.
        /// <br>The actual menu title</br>
        /// </summary>
        public string SubMenuTitle
        {
            get { return Properties.Resources.StrMainWindow; }
        }

        /// <summary>
        /// Defines the menu section for the element to be added.
        /// <br>The menu section to be used for this element</br>
        /// </summary>
        public Vector.CANalyzer.MenuSection MenuSection
        {
            // The window is listed in the View menu section.
            get { return MenuSection.MenuSectionView; }
        }

        /// <summary>
        /// Defines the toolbar category for the component to be added.
        /// </summary>
        public Vector.CANalyzer.ToolbarCategory ToolbarCategory
        {
            get { return ToolbarCategory.ToolbarCategoryWindows; }
        }

        /// <summary>
        /// Defines whether it is allowed to add this undockable component as a child window
        /// </summary>
        public bool IsMDIWindowAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// Defines whether it is allowed to add this undockable component as a docking panel
        /// </summary>
        public bool IsDockingWindowAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// Defines whether it is allowed to add this undockable component into a standard window
        /// </summary>
        public bool IsStandardWindowAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// Defines whether it is allowed to use this component in the offline simulation
        /// </summary>
        public bool IsAvailableInOfflineMode
        {
            // False keeps the window out of offline simulation.
            get { return false; }
        }

        /// <summary>
        /// Defines the initial docking position for the element to be added.
        /// </summary>
        public DockingPosition InitialDockingPosition
        {
            get { return DockingPosition.DockingPositionBottom; }
        }

        /// <summary>
        /// Called if this item is shown in a window and the window help button is pressed.
        /// </summary>
        /// <returns>True, if the help was shown.</returns>
        public bool HelpRequested()
        {
            // 231 is passed unchanged as the help identifier for this window; Application must be
            // non-null here.
            Application.ShowHelp(231u);
            // Always reports the help as shown, whatever ShowHelp did.
            return true;
        }

        #endregion

        #region Implementation of IMeasurementClient

        /// <summary>
        /// First event fired while starting a measurement.
        /// </summary>
        public void InitMeasurement()
        {
        }

        /// <summary>
        /// Second event fired while starting a measurement.
        /// </summary>
        public void StartMeasurement()
        {
            // Copying the delegate to a local before the check would avoid a race with a
            // concurrent unsubscribe; as written the field is read twice.
            if (mMeasurementStart != null)
                mMeasurementStart(this, EventArgs.Empty);
        }

        /// <summary>
        /// First event fired while stopping a measurement.
        /// </summary>
        public void StopMeasurement()
        {
        }

        /// <summary>
        /// Second event fired while stopping a measurement.
        /// </summary>
        public void EndMeasurement()
        {
            // Raised on the second stop event only, so subscribers run after StopMeasurement.
            if (mMeasurementEnd != null)
                mMeasurementEnd(this, EventArgs.Empty);
        }

        #endregion

        #region Private Members

        /// <summary>Events which are hooked up to measurement's events</summary>
        internal event EventHandler<System.EventArgs> MeasurementStart
        {
            // The explicit accessors store handlers in mMeasurementStart, which StartMeasurement
            // invokes directly.
            add { mMeasurementStart = (EventHandler<System.EventArgs>)Delegate.Combine(mMeasurementStart, value); }
            remove { mMeasurementStart = (EventHandler<System.EventArgs>)Delegate.Remove(mMeasurementStart, value); }
        }
        /// <summary>Events which are hooked up to measurement's events</summary>
        internal event EventHandler<System.EventArgs> MeasurementEnd
        {
            // Handlers combine in subscription order and run in that order.
            add { mMeasurementEnd = (EventHandler<System.EventArgs>)Delegate.Combine(mMeasurementEnd, value); }
            remove { mMeasurementEnd = (EventHandler<System.EventArgs>)Delegate.Remove(mMeasurementEnd, value); }
        }

        private TestConfigurationSetupControl mTestConfigurationSetupControl;

        /// <summary> A reference to the .NET Services instance </summary>
        private ITestConfigurationSetupNet mTestConfigurationSetupServices;

        /// <summary>Events which are hooked up to measurement's events</summary>
        private EventHandler<System.EventArgs> mMeasurementStart;
        /// <summary>Events which are hooked up to measurement's events</summary>
        private EventHandler<System.EventArgs> mMeasurementEnd;
        #endregion
        #region ITestConfigurationSetup Members
        /// <summary>
        /// Indica se a configuração de testconfigurations é permitida
        /// </summary>
        public bool ConfigurationAllowed
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the .NET Services instance
        /// </summary>
        public ITestConfigurationSetupNet TestConfigurationSetupServices
        {
            // Read access is internal, while the setter is public through ITestConfigurationSetup.
            internal get
            {
                return mTestConfigurationSetupServices;
            }
            set
            {
                // A null value throws NullReferenceException on the next line, after the field has
                // already been overwritten.
                mTestConfigurationSetupServices = value;
                // ConfigurationAllowed is refreshed only when services are assigned, not when the
                // services' answer later changes.
                ConfigurationAllowed = mTestConfigurationSetupServices.IsTCSConfigurationAllowed();
            }
        }
        internal IApplication Application
        {
            get;
            private set;
        }
        /// <summary> Notification that the native layer has completely added a testconfiguration</summary>
        public void NativeTestConfigurationAdded(ITestConfigurationComponent testConfigComponent)
        {
            // Components of any other ITestConfigurationComponent type are ignored without notice
            // and never enter the list.
            if (testConfigComponent is TestConfigurationComponent)
            {
                TestConfigurationComponent testConfiguration = (testConfigComponent as TestConfigurationComponent);

                // No duplicate check: adding the same component twice lists it twice and raises
                // TestConfigurationAdded twice.
                mTestConfigurations.Add(testConfiguration);
                if (TestConfigurationAdded != null)
                TestConfigurationAdded(this, new TestConfigurationEventArgs(testConfiguration));

            }
        }

        public event EventHandler<TestConfigurationEventArgs> TestConfigurationAdded;

        public event EventHandler<TestConfigurationEventArgs> TestConfigurationRemoved;

        private List<TestConfigurationComponent> mTestConfigurations = new List<TestConfigurationComponent>();

        /// <summary>Notification that the native layer has removed a TestConfiguration</summary>
        public void NativeTestConfigurationRemoved(uint handle)
        {
            // Find returns null when no component has this handle, for example one that was
            // ignored on add.
            TestConfigurationComponent itemdeleted = mTestConfigurations.Find(
                (TestConfigurationComponent c) => c.Handle == handle);
            // Removing null is a no-op, but the event below is still raised with a null
            // TestConfiguration, and subscribers must allow for that.
            mTestConfigurations.Remove(itemdeleted);
            if (TestConfigurationRemoved != null)
                TestConfigurationRemoved(this, new TestConfigurationEventArgs(itemdeleted));
        }
        #endregion
    }
    #region TestConfigurationEventArgs
    /// <summary>
    /// Carries the affected component for both added and removed notifications; on removal it may
    /// be null.
    /// </summary>
    internal class TestConfigurationEventArgs : EventArgs
    {
        public TestConfigurationComponent TestConfiguration { get; private set; }
        public TestConfigurationEventArgs(TestConfigurationComponent conf)
        {
            TestConfiguration = conf;
        }
    }
    #endregion
}
