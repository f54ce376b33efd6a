/*
 * Chooses the colors and font of DevExpress grid cells from the state of the row or property they
 * show. It has three mapping methods: one for property cells, one for the name column and one for
 * the icon column. Default or inactive values are drawn gray, other values black, and dirty ones
 * are marked with a light background. Each method wraps its changes in BeginUpdate/EndUpdate. When
 * a row is selected, the methods leave the fore and back colors alone so the grid's selection
 * colors stay, but property and name cells are still made bold when dirty.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.GUI
{
    class GridFormatProvider
        : IGridFormatProvider
    {
        // Farben
        public static Color CellForeColorStandard
        {
            get
            {
                return Color.FromKnownColor(KnownColor.Black);
            }
        }

        public static Color CellForeColorDefaultValue
        {
            get { return Color.Gray; }
        }

        public static Color CellBackColorModifiedDark
        {
            get
            {
                return Color.AliceBlue;
            }
        }

        /// <summary>
        /// Returns the same color as CellBackColorModifiedDark, so the gradient set in the name
        /// column currently shows as one flat color.
        /// </summary>
        public static Color CellBackColorModifiedLight
        {
            get 
            {
                return Color.AliceBlue;
            }
        }

        #region IGridFormatProvider Member

        public void MapPropertyToAppearance(AppearanceObject appearance, IGridProperty property, bool isSelected)
        {
            appearance.BeginUpdate();

            // A cell with no property is drawn gray, like a default value, unless it is selected.
            if ((property == null) && (!isSelected))
            {
                appearance.ForeColor = CellForeColorDefaultValue;
            }

            if (property != null)
            {
                if (!isSelected)
                {
                    if (property.IsDefault)
                    {
                        appearance.ForeColor = CellForeColorDefaultValue;
                    }
                    else
                    {
                        appearance.ForeColor = CellForeColorStandard;
                    }
                }

                // The bold font is applied even to selected cells, so a dirty value stays visible
                // in the selection; only the background is skipped for selected cells.
                if (property.IsDirty)
                {
                    // Builds a new font from the current one with its style set to Bold alone, so
                    // other style flags such as italic are replaced.
                    appearance.Font = new Font(appearance.Font, FontStyle.Bold);
                    if (!isSelected)
                    {
                        appearance.BackColor = CellBackColorModifiedLight;
                    }
                }
            }

            appearance.EndUpdate();
        }

        public void MapItemToAppearanceForNameColumn(AppearanceObject appearance, IGridItem item, bool isSelected)
        {
            // Items that are not ViewGridItem keep the grid's default appearance, and no update
            // bracket is opened for them.
            ViewGridItem viewItem = item as ViewGridItem;
            if (viewItem == null)
            {
                return;
            }

            appearance.BeginUpdate();

            if (!isSelected)
            {
                appearance.ForeColor = CellForeColorStandard;
            }

            // The else-if means an inactive item is only grayed and never bolded, even when it is
            // dirty.
            if (!viewItem.ModelItem.isActive)
            {
                if (!isSelected)
                {
                    appearance.ForeColor = CellForeColorDefaultValue;
                }
            }
            else if (viewItem.IsDirty)
            {
                appearance.Font = new Font(appearance.Font, FontStyle.Bold);
                if (!isSelected)
                {
                    appearance.BackColor = CellBackColorModifiedDark;
                    appearance.BackColor2 = CellBackColorModifiedLight;
                }
            }

            appearance.EndUpdate();
        }

        public void MapItemToAppearanceForIconColumn(AppearanceObject appearance, IGridItem item, bool isSelected)
        {
            // Selected icon cells are left untouched, so they also keep the selection colors.
            if (isSelected)
            {
                return;
            }

            ViewGridItem viewItem = item as ViewGridItem;
            if (viewItem == null)
            {
                return;
            }

            appearance.BeginUpdate();

            appearance.ForeColor = CellForeColorStandard;

            if (viewItem.IsDirty)
            {
                appearance.BackColor = CellBackColorModifiedDark;
            }

            appearance.EndUpdate();
        }

        #endregion
    }
}
