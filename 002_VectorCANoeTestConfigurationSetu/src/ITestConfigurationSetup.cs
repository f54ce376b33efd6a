using Vector.CANoe.TestConfiguration;

namespace Vector.CANoe.TestConfigurationSetup
{
    /// <summary>
    /// Componente que representa o TestConfiguration.
    /// </summary> 
    public interface ITestConfigurationSetup
    {
        /// <summary>
        /// Define a interface TestConfigurationSetupServices.
        /// </summary>
        ITestConfigurationSetupNet TestConfigurationSetupServices
        {
            // Write-only here: the native layer hands over the services but reads them back
            // through the internal getter.
            set;
        }

        /// <summary> Notification that the native layer has added a test configuration</summary>
        void NativeTestConfigurationAdded(ITestConfigurationComponent testConfigComponent);

        /// <summary>Notification that the native layer has removed a test configuration</summary>
        void NativeTestConfigurationRemoved(uint handle);
    }
}
