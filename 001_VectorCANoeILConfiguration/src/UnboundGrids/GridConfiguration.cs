using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Vector.CANoe.ILConfiguration.Model;

namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// What a grid shows: its property columns, the row image, the context column, the format
    /// provider that colours the cells and the validator that every edit must pass.
    /// </summary>
    internal class GridConfiguration
    {
        private readonly List<IPropertyConfig> properties;

        public GridConfiguration(IEnumerable<IPropertyConfig> properties)
        {
            this.properties = new List<IPropertyConfig>(properties);
            this.Validator = new ModelValidator();
        }

        /// <summary>The image shown in the icon column of every row.</summary>
        public Image DefaultRowImage { get; set; }

        /// <summary>True if the grid shows a context column after the name column.</summary>
        public bool ShowContextColumn { get; set; }

        /// <summary>The header of the context column.</summary>
        public string ContextColumnName { get; set; }

        /// <summary>Decides the look of the cells.</summary>
        public IGridFormatProvider FormatProvider { get; set; }

        /// <summary>Checks every edit before it is taken.</summary>
        public IGridValidator Validator { get; set; }

        /// <summary>
        /// The properties by InitialColumnIndex; hidden ones (-1) come last, in their given order.
        /// </summary>
        public IEnumerable<IPropertyConfig> SortedProperties
        {
            get { return properties.OrderBy(p => p.InitialColumnIndex < 0 ? int.MaxValue : p.InitialColumnIndex).ToList(); }
        }
    }
}
