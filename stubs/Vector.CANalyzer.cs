// Stand-in for the host application's component API (namespace Vector.CANalyzer): the interfaces,
// attributes and enums that the two plug-ins implement or read. The host itself is not rebuilt;
// the examples and tests play its part.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vector.CANalyzer
{
    /// <summary>The host application as a component sees it.</summary>
    public interface IApplication
    {
        /// <summary>Shows the host's help page with the given id.</summary>
        void ShowHelp(uint helpId);
    }

    /// <summary>Names the oldest host version that may load the component.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequiredApplicationVersionAttribute : Attribute
    {
        public RequiredApplicationVersionAttribute(int version)
        {
            Version = version;
        }

        public int Version { get; private set; }
    }

    /// <summary>A component that hands the host a control to show.</summary>
    public interface IControlProvider
    {
        Control Control { get; }
    }

    /// <summary>Marks a component that the host's framework manages.</summary>
    public interface IFrameworkClient
    {
    }

    /// <summary>The host's menu-component contract.</summary>
    public interface IComponent
    {
        Icon Icon { get; }
        string SubMenuTitle { get; }
        MenuSection MenuSection { get; }
        ToolbarCategory ToolbarCategory { get; }
        bool IsMDIWindowAllowed { get; }
        bool IsDockingWindowAllowed { get; }
        bool IsStandardWindowAllowed { get; }
        bool IsAvailableInOfflineMode { get; }
        DockingPosition InitialDockingPosition { get; }
        bool HelpRequested();
    }

    /// <summary>A component that is told of the measurement's start and stop.</summary>
    public interface IMeasurementClient
    {
        void InitMeasurement();
        void StartMeasurement();
        void StopMeasurement();
        void EndMeasurement();
    }

    /// <summary>The menu section a component is listed in.</summary>
    public enum MenuSection
    {
        MenuSectionView
    }

    /// <summary>The toolbar category a component is listed in.</summary>
    public enum ToolbarCategory
    {
        ToolbarCategoryWindows
    }

    /// <summary>Where a docked component first appears.</summary>
    public enum DockingPosition
    {
        DockingPositionBottom
    }
}
