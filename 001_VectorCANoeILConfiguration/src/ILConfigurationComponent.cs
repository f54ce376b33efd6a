/*
 * Entry point the host calls to run the IL configuration dialog. ShowWindow creates a MainWindow
 * on the shared GUISettings, initializes it with the client providers, shows it modally, and then
 * writes the window's settings back into guiSettings. Result, GetDataProvider and Control all read
 * from the most recent window. The GUISettings survive sessions through ISerializable:
 * GetObjectData first flushes the open window's settings, and the deserializing constructor
 * restores them when the stored version is 1.0.0 or later.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Vector.CANalyzer;
using Vector.CANalyzer.Serialization;
using Vector.CANoe.ILConfiguration.GUI;

namespace Vector.CANoe.ILConfiguration
{
    [RequiredApplicationVersion(82)]
    [Serializable]
    [Versionable(1, 0, 0)]
    public class ILConfigurationComponent
        : IILConfigurationComponent
    {
        /// <summary>
        /// Wraps the host's native handle so the dialog can be owned by the host window.
        /// </summary>
        private IWin32Window parentWindow = null;
        private MainWindow mainWindow = null;
        private GUISettings guiSettings;

        public ILConfigurationComponent(IApplication application)
        {
            // A freshly created component starts with default GUI settings.
            this.guiSettings = new GUISettings();
        }

        public ILConfigurationComponent(SerializationInfo info, StreamingContext context)
        {
            // Settings are read only if the stored version is at least 1.0.0; otherwise
            // guiSettings stays null and is replaced just below.
            if (((SerializationVersion)info.GetValue("SerializationVersion", typeof(SerializationVersion))).IsGreaterOrEqualTo(1, 0, 0))
            {
                this.guiSettings = (GUISettings)info.GetValue("GUISettings", typeof(GUISettings));
            }

            if (this.guiSettings == null)
            {
                this.guiSettings = new GUISettings();
            }
        }

        public DialogResult Result
        {
            get
            {
                // Before any window has been shown, the result reads as Cancel.
                if (mainWindow == null)
                {
                    return DialogResult.Cancel;
                }

                return this.mainWindow.Result; 
            }
        }

        public IILDataProvider GetDataProvider()
        {
            if (this.mainWindow == null)
            {
                return null;
            }

            // The MainWindow itself serves as the data provider; before the first ShowWindow this
            // is null.
            return this.mainWindow;
        }

        public void ShowWindow(System.IntPtr hParent, IILConfigurationProvider clientConfigProvider, IILDataProvider clientDataProvider, IILHelp helpProvider)
        {
            // The window of an earlier call is disposed before it is replaced. guiSettings is
            // passed by ref so the window works on the component's own settings object.
            this.Dispose();
            this.mainWindow = new MainWindow(ref this.guiSettings);
            this.parentWindow = NativeWindow.FromHandle(hParent);

            this.mainWindow.Init(ref clientConfigProvider, ref clientDataProvider, ref helpProvider, String.Empty);
            this.mainWindow.ShowDialog(this.parentWindow);
            this.mainWindow.StoreGUISettings();
        }

        /// <summary>
        /// Works like the overload above, but passes ecuName to Init, where the other overload
        /// passes String.Empty.
        /// </summary>
        public void ShowWindow(System.IntPtr hParent, IILConfigurationProvider clientConfigProvider, IILDataProvider clientDataProvider, IILHelp helpProvider, string ecuName)
        {
            this.Dispose();
            this.mainWindow = new MainWindow(ref this.guiSettings);
            this.parentWindow = NativeWindow.FromHandle(hParent);

            this.mainWindow.Init(ref clientConfigProvider, ref clientDataProvider, ref helpProvider, ecuName);
            // ShowDialog blocks until the user closes the dialog, so the settings are stored only
            // after the session ends.
            this.mainWindow.ShowDialog(this.parentWindow);
            this.mainWindow.StoreGUISettings();
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            if (mainWindow != null)
            {
                // The open window's settings are flushed first, so the serialized GUISettings
                // match its current layout.
                mainWindow.StoreGUISettings();
            }

            info.AddValue("GUISettings", this.guiSettings);
        }

        public System.Windows.Forms.Control Control
        {
            get 
            {
                // Null until ShowWindow has run once.
                return this.mainWindow;
            }
        }

        /// <summary>
        /// Disposes the most recent window; each ShowWindow call disposes the one before.
        /// </summary>
        public void Dispose()
        {
            if (this.mainWindow != null)
            {
                this.mainWindow.Dispose();
            }
        }
    }
}
