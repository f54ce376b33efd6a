using System;
using System.Windows.Forms;

namespace Vector.CANoe.ILConfiguration
{
	#region Configuration-Window
	/// <summary>
	/// Implements an CANoe.ILConfiguration.
	/// </summary>
	public interface IILConfigurationComponent
	{
		/// <summary>
		/// Shows the CANoe.IL configuration window in the context of the given database.
		/// </summary>
		/// <param name="hParent">The parent window.</param>
		/// <param name="clientConfigProvider">The configuration provider.</param>
		/// <param name="clientDataProvider">The data provider for configuration window.</param>
		/// <param name="helpProvider">The help provider for configuration window.</param>
		void ShowWindow(IntPtr hParent, IILConfigurationProvider clientConfigProvider, IILDataProvider clientDataProvider, IILHelp helpProvider);

        /// <summary>
        /// Overload of ShowWindow that also takes an ECU name, for a window opened in the context
        /// of one ECU. Its other parameters have the same meaning as in the overload above, and
        /// ecuName is passed through as given.
        /// </summary>
        void ShowWindow(IntPtr hParent, IILConfigurationProvider clientConfigProvider, IILDataProvider clientDataProvider, IILHelp helpProvider, string ecuName);

		/// <summary>
		/// Get the results of configuration dialog after configuration done.
		/// </summary>
		/// <returns>The interaction layer configuration.</returns>
		IILDataProvider GetDataProvider();
        /// <summary>
        /// Dialog result of the last shown window. Read it together with GetDataProvider after
        /// ShowWindow returns, and use the edited data only if the result accepts the changes.
        /// Before any window was shown it carries no meaning.
        /// </summary>
        DialogResult Result { get; } 
    }

	/// <summary>
	/// Interaction layer data model for configuration dialog.
	/// </summary>
	public struct InteractionLayerItem
	{
        /// <summary>
        /// Name of configuration item (can be empty or null).
        /// </summary>
		public string		 name;
        /// <summary>
        /// Properties of configuration item.
        /// </summary>
		public PropertyBase[] properties;
	}


	/// <summary>
	/// Provides meta data for the configuration dialog.
	/// </summary>
	public interface IILConfigurationProvider
    {
        /// <summary>
        /// Immutable string for the headline of this dialog. Ownership of return value does not change.
        /// </summary>
        /// <returns>The headline.</returns>
        string Headline { get; }

        /// <summary>
        /// Immutable string to show the current OEM name. Ownership of return value does not change.
        /// </summary>
        /// <returns>The OEM name.</returns>
        string OEMName { get; }

        /// <summary>
        /// Immutable string to show the current context. Ownership of return value does not change.
        /// </summary>
        /// <returns>The context description.</returns>
        string GlobalContext { get; }

        /// <summary>
        /// Database type of this configuration table.
        /// </summary>
        /// <returns>The requested database type.</returns>
        DatabaseType DatabaseType { get; }

        /// <summary>
        /// The target bus type of this configuration table.
        /// </summary>
        /// <returns>The requested target bus.</returns>
        BusSystem BusSystem { get; }

        /// <summary>
        /// Show header "enabled" check boxes.
        /// </summary>
        bool ShowEnabledCheckbox { get; }

        /// <summary>
        /// Show presets combobox.
        /// </summary>
        bool ShowPresets { get; }
        
        /// <summary>
        /// Delivers the itemtype(networks,database etc.) of the given layer.
        /// </summary>
        /// <param name="layer">The requested layer between 0(networks) and 3(frames).</param>
		ItemType GetItemType(int layer);

        /// <summary>
        /// Provide all properties of all configuration items layer by layer. The caller takes ownership of the return array.
        /// </summary>
        /// <param name="layer">The requested layer between 0(networks) and 3(frames).</param>
        PropertyDefinitionBase[] GetPropertyDefinitionsForItems(int layer);

        /// <summary>
        /// Provide all configuration items of the highest level (networks). The caller takes ownership of the return array.
        /// </summary>
        TopLevelItem[] GetTopLevelItems();
    }

	/// <summary>
	/// Provides data for the configuration dialog.
	/// </summary>
	public interface IILDataProvider
	{
		/// <summary>
		/// Shows if the proxy is enabled or not.
		/// </summary>
		bool ProxyEnabled { get; }

		/// <summary>
		/// Delivers all configuration items of the specified layer. The caller takes ownership of the return array.
		/// </summary>
		/// <param name="layer">The requested layer between 0(networks) and 3(frames).</param>
		/// <param name="parentName">Name of the parent item necessary for names of messages, signals are
		/// unique within scope of database, frames are only unique within scope of the node they were defined on.</param>
		/// <returns>Configuration items.</returns>
		InteractionLayerItem[] GetItems(int layer, string parentName);
	}

	/// <summary>
	/// Provide an {CANoe.IL.Configuration} interface for the programm, (GUI).
	/// CANalyzer must implement this interface to show the help system.
	/// </summary>
	public interface IILHelp
	{
		/// <summary>
		/// Shows the help pages for the configuration frontend.
		/// </summary>
		/// <param name="dialogId">Window identifier, which help is required.</param>
		void ShowHelp(int dialogId);
	}
	#endregion

	#region Enumerations
	/// <summary>
	/// OEM configuration parameter: type of database
	/// </summary>
	public enum DatabaseType : int
	{
		/// <summary>
		/// DBI (CANdb)
		/// </summary>
		Dbc,
	}

	/// <summary>
	/// items type: for uniquely identifiy items
	/// </summary>
	public enum ItemType : int
	{
		/// <summary>
		/// items type is networks.
		/// </summary>
		Network,
		/// <summary>
		/// items type is database.
		/// </summary>
		Database,
		/// <summary>
		/// items type is node.
		/// </summary>
		Node,
		/// <summary>
		/// items type is frame.
		/// </summary>
		Frame,
		/// <summary>
		/// items type is PDU.
		/// </summary>
		PDU,
		/// <summary>
		/// items type is signal.
		/// </summary>
		Signal
	}

	/// <summary>
	/// system in which CANoe.IL configuration table will be used
	/// </summary>
	public enum BusSystem : int
	{
		/// <summary>
		/// CAN bus
		/// </summary>
		CAN
	}

	/// <summary>
	/// define numerical property type.
	/// </summary>
	public enum NumericalPropertyType : int
	{
		/// <summary>
		/// plain integer value
		/// </summary>
		Int,
		/// <summary>
		/// binary value
		/// </summary>
		Bool,
		/// <summary>
		/// must be associated with list of SymbolValuePairs
		/// </summary>
		Enum,
		/// <summary>
		/// Floating point value. It is the one numerical type here whose values are not whole
		/// numbers, so a host must not treat every numerical property as an integer or as an index
		/// into SymbolValuePairs.
		/// </summary>
		Float,
		/// <summary>
		/// hex value
		/// </summary>
		Hex
	}

  /// <summary>
  /// Index into the small image list shown beside items and enum values. The explicit numbers are
  /// the image positions, so reordering or inserting members moves every image after that point.
  /// NoImage is -1 and lies outside the list; LastImageEntry is 9, one past the highest real image
  /// SendTypeCyclicIfActiveFast at 8, so valid indexes run from 0 to 8. Note that ImgEnabled is
  /// also 0, so a SymbolValuePair type of zero points at the enabled image rather than at no image.
  /// </summary>
  public enum DisplayImage : int
	{   
        /// <summary>No image index.</summary>
        NoImage = -1,
		/// <summary>Small image displayed to show enabled state.</summary>
		ImgEnabled = 0,

		/// <summary>Small image displayed to show disabled state.</summary>
		ImgDisabled = 1,

		/// <summary>Small image displayed to show in PDU send type disabled.</summary>
		SendTypeCyclic = 2,

		/// <summary>Small image displayed to show in PDU send type  on event.</summary>
		SendTypeEvent = 3,

		/// <summary>Small image displayed to show in PDU send type  if active.</summary>
		SendTypeIfActive = 4,

		/// <summary>Small image displayed to show in PDU send type  cyclic on event.</summary>
		SendTypeCyclicOnEvent = 5,

		/// <summary>Small image displayed to show in PDU send type  cyclic if active.</summary>
		SendTypeCyclicIfActive = 6,

		/// <summary>Small image displayed to show in PDU send type  cyclic if active on event enabled.</summary>
		SendTypeCyclicIfActiveOnEvent = 7,

		/// <summary>Small image displayed to show PDU send type  cyclic if active fast enabled.</summary>
		SendTypeCyclicIfActiveFast = 8,
		/// <summary>
        /// Last (valid) image index.
		/// </summary>
		LastImageEntry = 9
	}
	#endregion

	#region Data-Structs
	/// <summary>
	/// Data model of one item in the top level grid.
	/// </summary>
	public struct TopLevelItem
	{
		/// <summary>Name of the top-level item.</summary>
		public string name;
		/// <summary>Enabled state of the top-level item.</summary>
		public bool active;
	}

	/// <summary>
	/// Data model for predefined values of enum. 
	/// </summary>
	public struct SymbolValuePair
	{
		/// <summary>Numerical value of enum. Do not use as unique identifier for enum values as it may change within on enum.</summary>
		public uint value;
		/// <summary>Symbolic name of enum value.</summary>
		public string symbolicValue;
		/// <summary>Image index for enum, may be zero for no association.</summary>
		public DisplayImage type;
	};
	#endregion
}
