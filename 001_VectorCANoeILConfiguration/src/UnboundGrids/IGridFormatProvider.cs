using DevExpress.Utils;

namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// Decides the look of the cells of a grid.
    /// </summary>
    internal interface IGridFormatProvider
    {
        /// <summary>Sets the look of a property cell.</summary>
        void MapPropertyToAppearance(AppearanceObject appearance, IGridProperty property, bool isSelected);

        /// <summary>Sets the look of the name cell of an item.</summary>
        void MapItemToAppearanceForNameColumn(AppearanceObject appearance, IGridItem item, bool isSelected);

        /// <summary>Sets the look of the icon cell of an item.</summary>
        void MapItemToAppearanceForIconColumn(AppearanceObject appearance, IGridItem item, bool isSelected);
    }
}
