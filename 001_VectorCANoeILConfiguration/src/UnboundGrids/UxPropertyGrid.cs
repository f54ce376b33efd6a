using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using Vector.ValidationFramework;

namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// The property pane of one item: a row per property of a GridConfiguration, grouped by
    /// category, edited like the cells of the grid and checked by the same validator.
    /// </summary>
    internal class UxPropertyGrid : UserControl
    {
        #region fields

        private readonly PropertyGrid propertyGrid;
        private GridConfiguration configuration;
        private IPropertyGridValidationAdapter validationAdapter;
        private IGridItem selectedObject;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new, empty property pane.
        /// </summary>
        public UxPropertyGrid()
        {
            this.propertyGrid = new PropertyGrid();
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            this.Controls.Add(this.propertyGrid);
        }

        #endregion

        #region events

        /// <summary>
        /// Occurs after an edit of a property was taken.
        /// </summary>
        public event EventHandler PropertyChanged;

        #endregion

        #region properties

        /// <summary>
        /// The item whose properties are shown, or null.
        /// </summary>
        public IGridItem SelectedObject
        {
            get { return this.selectedObject; }
            set
            {
                this.selectedObject = value;
                this.propertyGrid.SelectedObject = value != null && this.configuration != null
                    ? new ItemTypeDescriptor(this, value)
                    : null;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Sets the properties that the next SelectedObject shows.
        /// </summary>
        public void InitGrid(GridConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Sets the adapter that is asked before an edit is taken.
        /// </summary>
        public void ExternalInit(IPropertyGridValidationAdapter adapter)
        {
            this.validationAdapter = adapter;
        }

        /// <summary>
        /// Shows the current values again.
        /// </summary>
        public void UpdateView()
        {
            this.propertyGrid.Refresh();
        }

        /// <summary>
        /// Raises PropertyChanged.
        /// </summary>
        protected virtual void OnPropertyChanged(EventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Gives a property the entry of its row, if the adapter, the property and the validator
        /// take it; otherwise the old value stays and the user is told why.
        /// </summary>
        private void TakeEntry(IGridItem item, IPropertyConfig config, object entry)
        {
            object value;
            string message = Properties.Resources.ErrObjectRefused;
            bool taken = (this.validationAdapter == null || this.validationAdapter.ValidateObject(item, null))
                && GridEditHelper.TryParse(config, entry, out value, out message)
                && GridEditHelper.TrySetValue(this.configuration, item.GetProperty(config.PropertyIndex), value, out message);

            if (taken)
            {
                this.OnPropertyChanged(EventArgs.Empty);
            }
            else
            {
                GridEditHelper.Refuse(this, this.propertyGrid, message);
            }
        }

        #endregion

        #region ItemTypeDescriptor

        /// <summary>
        /// Shows an item to the PropertyGrid as an object with a property per configured property.
        /// </summary>
        private class ItemTypeDescriptor : CustomTypeDescriptor
        {
            private readonly PropertyDescriptorCollection properties;

            public ItemTypeDescriptor(UxPropertyGrid owner, IGridItem item)
            {
                this.properties = new PropertyDescriptorCollection(
                    owner.configuration.SortedProperties
                        .Select(c => (PropertyDescriptor)new GridPropertyDescriptor(owner, item, c))
                        .ToArray());
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return this.properties;
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return this.properties;
            }

            public override object GetPropertyOwner(PropertyDescriptor pd)
            {
                return this;
            }
        }

        #endregion

        #region GridPropertyDescriptor

        /// <summary>
        /// A row of the pane: reads and edits item.GetProperty(PropertyIndex).Value in the form the
        /// grid shows it, a bool for Boolean properties, otherwise text.
        /// </summary>
        private class GridPropertyDescriptor : PropertyDescriptor
        {
            private readonly UxPropertyGrid owner;
            private readonly IGridItem item;
            private readonly IPropertyConfig config;
            private readonly bool isBool;

            public GridPropertyDescriptor(UxPropertyGrid owner, IGridItem item, IPropertyConfig config)
                : base("Property" + config.PropertyIndex, null)
            {
                this.owner = owner;
                this.item = item;
                this.config = config;
                this.isBool = config.UnboundType == UnboundColumnType.Boolean && !config.HasSymbolicValues;
            }

            public override string DisplayName
            {
                get { return this.config.DisplayName; }
            }

            public override string Category
            {
                get { return this.config.Category; }
            }

            public override string Description
            {
                get { return this.config.ToolTip; }
            }

            public override Type ComponentType
            {
                get { return typeof(ItemTypeDescriptor); }
            }

            public override bool IsReadOnly
            {
                get { return this.item.GetProperty(this.config.PropertyIndex) == null; }
            }

            public override Type PropertyType
            {
                get { return this.isBool ? typeof(bool) : typeof(string); }
            }

            public override TypeConverter Converter
            {
                get
                {
                    if (this.config.HasSymbolicValues)
                    {
                        return new SymbolConverter(GridEditHelper.GetSymbols(this.config).ToList());
                    }
                    return base.Converter;
                }
            }

            public override object GetValue(object component)
            {
                return GridEditHelper.FormatValue(this.config, this.item.GetProperty(this.config.PropertyIndex));
            }

            public override void SetValue(object component, object value)
            {
                if (!Object.Equals(value, this.GetValue(component)))
                {
                    this.owner.TakeEntry(this.item, this.config, value);
                }
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override void ResetValue(object component)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }

        #endregion

        #region SymbolConverter

        /// <summary>
        /// Offers the symbols of a symbolic property as a drop-down list.
        /// </summary>
        private class SymbolConverter : StringConverter
        {
            private readonly List<string> symbols;

            public SymbolConverter(List<string> symbols)
            {
                this.symbols = symbols;
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(this.symbols);
            }
        }

        #endregion
    }
}
