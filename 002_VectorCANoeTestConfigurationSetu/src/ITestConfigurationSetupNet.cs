using System;

using Vector.CANoe.TestConfiguration;

namespace Vector.CANoe.TestConfigurationSetup
{
    /// <summary>
    /// Interface to manage the .NET site of the component
    /// </summary>
    public interface ITestConfigurationSetupNet : IDisposable
    {
        /// <summary>Called to add a testconfiguration</summary>
        void AddTestConfiguration();
        /// <summary>Called to remove a testconfiguration</summary>
        void RemoveTestConfiguration(uint handle);
        /// <summary>Called to validate a testconfiguration name</summary>
        EnumTCTUNameValidation IsTestconfigurationNameValid(string newName, string oldName);
        /// <summary>
        /// Read once, when services are assigned, to set ConfigurationAllowed.
        /// </summary>
        bool IsTCSConfigurationAllowed();
    }
}
