using System.Drawing;
using Vector.CANoe.ILConfiguration.Properties;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// Names and icons of the item types.
    /// </summary>
    internal static class ItemTypeHelper
    {
        /// <summary>
        /// The name of an item type from the resources, e.g. "Frame" or, plural, "Frames".
        /// </summary>
        public static string GetDisplayNameOfItemType(ItemType itemType, bool plural)
        {
            return Resources.ResourceManager.GetString("ItemType" + itemType + (plural ? "Plural" : string.Empty), Resources.Culture);
        }

        /// <summary>
        /// The icon of an item type; null for a type without one.
        /// </summary>
        public static Image GetIconOfItemType(ItemType itemType, BusSystem busSystem)
        {
            switch (itemType)
            {
                case ItemType.Frame:
                    return Resources.CANFrame;
                case ItemType.Signal:
                    return Resources.CANSignal;
                default:
                    return null;
            }
        }
    }
}
