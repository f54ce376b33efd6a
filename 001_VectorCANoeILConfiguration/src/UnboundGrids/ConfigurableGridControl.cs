using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;

namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// A grid of items: a row per item with its icon, name, context and a column per property.
    /// The columns come from a GridConfiguration; the user may order, size and sort them and edit
    /// the property cells, each edit checked by the configuration's validator.
    /// </summary>
    internal class ConfigurableGridControl : UserControl
    {
        #region nested types

        /// <summary>
        /// How the columns share the width of the grid.
        /// </summary>
        public enum LayoutMode
        {
            /// <summary>The last column fills the width that the others leave.</summary>
            AutoFill
        }

        /// <summary>
        /// The item of the new current row, or null if there is none.
        /// </summary>
        public class SelectionEventArgs : EventArgs
        {
            public SelectionEventArgs(IGridItem gridItem)
            {
                this.GridItem = gridItem;
            }

            /// <summary>The item of the current row, or null.</summary>
            public IGridItem GridItem { get; private set; }
        }

        /// <summary>
        /// Handles a change of the current row.
        /// </summary>
        public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

        #endregion

        #region fields

        private const int ImagePadding = 2;
        private const int CheckBoxSize = 16;

        private readonly GridView grid;
        private GridConfiguration configuration;
        private readonly List<IGridItem> items = new List<IGridItem>();
        private readonly Dictionary<uint, DataGridViewColumn> propertyColumns = new Dictionary<uint, DataGridViewColumn>();
        private DataGridViewColumn iconColumn;
        private DataGridViewColumn nameColumn;
        private DataGridViewColumn contextColumn;
        private DataGridViewColumn sortColumn;
        private SortOrder sortOrder = SortOrder.None;
        private IGridItem reportedItem;
        private bool columnAutoWidth;
        private LayoutMode horizontalLayoutMode = LayoutMode.AutoFill;
        private DataGridViewColumn fillColumn;
        private int fillColumnWidth;
        private bool filling;
        private DataGridViewColumn dragColumn;
        private int dragStartX;
        private bool dragging;

        /// <summary>True while rows are built, so the grid's own events are ignored.</summary>
        private bool updating;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new, empty grid.
        /// </summary>
        public ConfigurableGridControl()
        {
            this.grid = new GridView();
            this.grid.Dock = DockStyle.Fill;
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            // Mono's DataGridView doesn't move dragged columns: OnGridMouseDown/Move/Up do it
            this.grid.AllowUserToOrderColumns = false;
            this.grid.AllowUserToResizeColumns = true;
            this.grid.AllowUserToResizeRows = false;
            this.grid.RowHeadersVisible = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.MultiSelect = true;
            this.grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            this.grid.BackgroundColor = SystemColors.Window;
            this.grid.BorderStyle = BorderStyle.None;

            this.grid.CurrentCellChanged += this.OnCurrentCellChanged;
            this.grid.CellFormatting += this.OnCellFormatting;
            this.grid.CellPainting += this.OnCellPainting;
            this.grid.CellBeginEdit += this.OnCellBeginEdit;
            this.grid.CellEndEdit += this.OnCellEndEdit;
            this.grid.CellMouseDoubleClick += this.OnCellMouseDoubleClick;
            this.grid.CellMouseClick += this.OnCellMouseClick;
            this.grid.KeyDown += this.OnGridKeyDown;
            this.grid.MouseDown += this.OnGridMouseDown;
            this.grid.MouseMove += this.OnGridMouseMove;
            this.grid.MouseUp += this.OnGridMouseUp;
            this.grid.ColumnHeaderMouseClick += this.OnColumnHeaderMouseClick;
            this.grid.ColumnWidthChanged += this.OnColumnWidthChanged;
            this.grid.ColumnDisplayIndexChanged += (sender, e) => this.ApplyLayout();
            this.grid.ColumnStateChanged += (sender, e) => this.ApplyLayout();
            this.grid.SizeChanged += (sender, e) => this.ApplyLayout();

            this.Controls.Add(this.grid);
        }

        #endregion

        #region events

        /// <summary>
        /// Occurs when another row becomes the current one, or when no row is left.
        /// </summary>
        public event SelectionEventHandler GridSelectionChanged;

        /// <summary>
        /// Occurs after an edit of a property was taken.
        /// </summary>
        public event EventHandler PropertyChanged;

        #endregion

        #region properties

        /// <summary>
        /// True if the columns share the width of the grid; false if they keep their widths.
        /// </summary>
        public bool ColumnAutoWidth
        {
            get { return this.columnAutoWidth; }
            set
            {
                this.columnAutoWidth = value;
                this.ApplyLayout();
            }
        }

        /// <summary>
        /// How the columns fill the width of the grid when they keep their widths.
        /// </summary>
        public LayoutMode HorizontalLayoutMode
        {
            get { return this.horizontalLayoutMode; }
            set
            {
                this.horizontalLayoutMode = value;
                this.ApplyLayout();
            }
        }

        /// <summary>
        /// The item of the current row, or null if there is none.
        /// </summary>
        public IGridItem SelectedItem
        {
            get { return this.grid.CurrentRow != null ? this.grid.CurrentRow.Tag as IGridItem : null; }
        }

        /// <summary>
        /// The items of the selected rows, from top to bottom.
        /// </summary>
        public ICollection<IGridItem> SelectedItems
        {
            get
            {
                return this.grid.Rows.Cast<DataGridViewRow>()
                    .Where(r => r.Selected)
                    .Select(r => (IGridItem)r.Tag)
                    .ToList();
            }
        }

        /// <summary>
        /// True if the grid has no rows.
        /// </summary>
        public bool Empty
        {
            get { return this.grid.Rows.Count == 0; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Builds the columns that the configuration describes; the rows are gone afterwards.
        /// </summary>
        public void InitGrid(GridConfiguration configuration)
        {
            this.updating = true;
            this.configuration = configuration;
            this.items.Clear();
            this.grid.Rows.Clear();
            this.grid.Columns.Clear();
            this.propertyColumns.Clear();
            this.sortColumn = null;
            this.sortOrder = SortOrder.None;

            DataGridViewImageColumn icon = new DataGridViewImageColumn();
            icon.Name = "icon";
            icon.HeaderText = String.Empty;
            icon.Image = configuration.DefaultRowImage;
            icon.DefaultCellStyle.NullValue = null;
            icon.Width = 24;
            icon.FillWeight = 10;
            icon.Resizable = DataGridViewTriState.False;
            icon.ReadOnly = true;
            this.iconColumn = icon;
            this.AddColumn(icon);

            this.nameColumn = new DataGridViewTextBoxColumn();
            this.nameColumn.Name = "name";
            this.nameColumn.HeaderText = Properties.Resources.ColumnHeaderName;
            this.nameColumn.ReadOnly = true;
            this.AddColumn(this.nameColumn);

            this.contextColumn = null;
            if (configuration.ShowContextColumn)
            {
                this.contextColumn = new DataGridViewTextBoxColumn();
                this.contextColumn.Name = "context";
                this.contextColumn.HeaderText = configuration.ContextColumnName;
                this.contextColumn.ReadOnly = true;
                this.AddColumn(this.contextColumn);
            }

            foreach (IPropertyConfig config in configuration.SortedProperties)
            {
                DataGridViewColumn column = this.CreatePropertyColumn(config);
                this.propertyColumns[config.PropertyIndex] = column;
                this.AddColumn(column);

                if (this.sortColumn == null && config.InitialSortOrder != SortOrder.None)
                {
                    this.sortColumn = column;
                    this.sortOrder = config.InitialSortOrder;
                }
            }

            this.ShowSortGlyph();
            this.ApplyLayout();
            this.updating = false;
            this.NotifySelection();
        }

        /// <summary>
        /// Shows a row per item, in the current sort order, and makes the first row the current one.
        /// </summary>
        public void UpdateModel(IEnumerable<IGridItem> model)
        {
            this.items.Clear();
            this.items.AddRange(model);
            this.FillRows(null);
            this.reportedItem = this.SelectedItem;
            this.OnGridSelectionChanged(new SelectionEventArgs(this.reportedItem));
        }

        /// <summary>
        /// Removes all rows.
        /// </summary>
        public void Clear()
        {
            this.items.Clear();
            this.FillRows(null);
            this.NotifySelection();
        }

        /// <summary>
        /// Shows the current values and looks of the items again.
        /// </summary>
        public void UpdateView()
        {
            if (this.grid.IsCurrentCellInEditMode)
            {
                this.grid.CancelEdit();
                this.grid.EndEdit();
            }

            this.updating = true;
            foreach (DataGridViewRow row in this.grid.Rows)
            {
                this.FillCells(row);
            }
            this.updating = false;
            this.grid.Invalidate();
        }

        /// <summary>
        /// The position of a property's column among the shown property columns, as the user
        /// ordered them; -1 if the column is hidden.
        /// </summary>
        public int GetConfiguredColumnIndex(uint propertyIndex)
        {
            DataGridViewColumn column = this.propertyColumns[propertyIndex];
            if (!column.Visible)
            {
                return -1;
            }

            return this.propertyColumns.Values.Count(c => c.Visible && c.DisplayIndex < column.DisplayIndex);
        }

        /// <summary>
        /// The width of a property's column.
        /// </summary>
        public int GetConfiguredColumnWidth(uint propertyIndex)
        {
            DataGridViewColumn column = this.propertyColumns[propertyIndex];
            return column == this.fillColumn ? this.fillColumnWidth : column.Width;
        }

        /// <summary>
        /// The order in which a property's column sorts the rows; None if another column sorts.
        /// </summary>
        public SortOrder GetConfiguredSortOrder(uint propertyIndex)
        {
            return this.propertyColumns[propertyIndex] == this.sortColumn ? this.sortOrder : SortOrder.None;
        }

        /// <summary>
        /// Raises GridSelectionChanged.
        /// </summary>
        protected virtual void OnGridSelectionChanged(SelectionEventArgs e)
        {
            if (this.GridSelectionChanged != null)
            {
                this.GridSelectionChanged(this, e);
            }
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
        /// The grid shows the context menu of the control.
        /// </summary>
        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            this.grid.ContextMenuStrip = this.ContextMenuStrip;
        }

        #endregion

        #region columns

        /// <summary>
        /// Adds a column that the program sorts, not the grid.
        /// </summary>
        private void AddColumn(DataGridViewColumn column)
        {
            column.SortMode = column == this.iconColumn ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Programmatic;
            this.grid.Columns.Add(column);
        }

        /// <summary>
        /// The column of a property: a drop-down of the symbols, a check box or text.
        /// </summary>
        private DataGridViewColumn CreatePropertyColumn(IPropertyConfig config)
        {
            DataGridViewColumn column;
            if (config.HasSymbolicValues)
            {
                // read-only: the symbols are chosen from a drop-down, see ShowSymbolMenu
                // (Mono's DataGridViewComboBoxCell loses the chosen value)
                column = new DataGridViewTextBoxColumn();
                column.ValueType = typeof(string);
                column.ReadOnly = true;
            }
            else if (config.UnboundType == UnboundColumnType.Boolean)
            {
                // read-only: a click or the space key inverts the value, see ToggleCheckBox
                column = new DataGridViewCheckBoxColumn();
                column.ValueType = typeof(bool);
                column.ReadOnly = true;
            }
            else
            {
                column = new DataGridViewTextBoxColumn();
                column.ValueType = typeof(string);
            }

            column.Name = "property" + config.PropertyIndex.ToString(CultureInfo.InvariantCulture);
            column.Tag = config;
            column.HeaderText = config.DisplayName;
            column.ToolTipText = config.ToolTip;
            column.Visible = config.InitialColumnIndex >= 0;
            if (config.InitialWidth > 0)
            {
                column.Width = config.InitialWidth;
            }
            return column;
        }

        /// <summary>
        /// Sizes the columns as ColumnAutoWidth and HorizontalLayoutMode ask.
        /// </summary>
        private void ApplyLayout()
        {
            this.grid.AutoSizeColumnsMode = this.columnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;

            // Mono's DataGridView fills no single column, so the last column is widened here
            this.filling = true;
            if (this.fillColumn != null && this.fillColumn.DataGridView != null)
            {
                this.fillColumn.Width = this.fillColumnWidth;
            }
            this.fillColumn = null;
            if (!this.columnAutoWidth && this.horizontalLayoutMode == LayoutMode.AutoFill)
            {
                // (Mono's Columns.GetLastColumn finds none)
                this.fillColumn = this.grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).LastOrDefault();
            }
            if (this.fillColumn != null)
            {
                this.fillColumnWidth = this.fillColumn.Width;
                int free = this.grid.ClientSize.Width
                    - this.grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c != this.fillColumn).Sum(c => c.Width)
                    - (this.grid.Controls.OfType<VScrollBar>().Any(b => b.Visible) ? SystemInformation.VerticalScrollBarWidth : 0);
                this.fillColumn.Width = Math.Max(this.fillColumnWidth, free);
            }
            this.filling = false;
        }

        /// <summary>
        /// A column that the user sized keeps its width; the last column fills the rest.
        /// </summary>
        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!this.filling)
            {
                if (e.Column == this.fillColumn)
                {
                    this.fillColumnWidth = e.Column.Width;
                }
                this.ApplyLayout();
            }
        }

        /// <summary>
        /// Shows the sort order in the header of the sorting column.
        /// </summary>
        private void ShowSortGlyph()
        {
            foreach (DataGridViewColumn column in this.grid.Columns)
            {
                column.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
            }

            if (this.sortColumn != null)
            {
                this.sortColumn.HeaderCell.SortGlyphDirection = this.sortOrder == SortOrder.Descending
                    ? System.Windows.Forms.SortOrder.Descending
                    : System.Windows.Forms.SortOrder.Ascending;
            }
        }

        #endregion

        #region rows

        /// <summary>
        /// Builds a row per item in the sort order; the row of currentItem, else the first one,
        /// becomes the current row.
        /// </summary>
        private void FillRows(IGridItem currentItem)
        {
            this.updating = true;
            if (this.grid.IsCurrentCellInEditMode)
            {
                this.grid.CancelEdit();
                this.grid.EndEdit();
            }
            this.grid.Rows.Clear();

            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (IGridItem item in this.SortItems(this.items))
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(this.grid);
                row.Tag = item;
                this.FillCells(row);
                rows.Add(row);
            }
            this.grid.Rows.AddRange(rows.ToArray());

            DataGridViewRow current = rows.FirstOrDefault(r => r.Tag == currentItem) ?? rows.FirstOrDefault();
            if (current != null)
            {
                this.grid.ClearSelection();
                this.grid.CurrentCell = current.Cells[this.nameColumn.Index];
                current.Selected = true;
            }
            this.updating = false;
        }

        /// <summary>
        /// Puts the shown values of a row's item into its cells.
        /// </summary>
        private void FillCells(DataGridViewRow row)
        {
            IGridItem item = (IGridItem)row.Tag;
            row.Cells[this.iconColumn.Index].Value = this.configuration.DefaultRowImage;
            row.Cells[this.nameColumn.Index].Value = item.Name;
            if (this.contextColumn != null)
            {
                row.Cells[this.contextColumn.Index].Value = item.Context;
            }

            foreach (DataGridViewColumn column in this.propertyColumns.Values)
            {
                IPropertyConfig config = (IPropertyConfig)column.Tag;
                row.Cells[column.Index].Value = GridEditHelper.FormatValue(config, item.GetProperty(config.PropertyIndex));
            }
        }

        /// <summary>
        /// The items in the order of the sorting column.
        /// </summary>
        private IEnumerable<IGridItem> SortItems(IEnumerable<IGridItem> model)
        {
            if (this.sortColumn == null || this.sortOrder == SortOrder.None)
            {
                return model;
            }

            Func<IGridItem, object> key;
            IPropertyConfig config = this.sortColumn.Tag as IPropertyConfig;
            if (config != null)
            {
                key = i =>
                {
                    IGridProperty property = i.GetProperty(config.PropertyIndex);
                    return property != null ? property.Value : null;
                };
            }
            else if (this.sortColumn == this.contextColumn)
            {
                key = i => i.Context;
            }
            else
            {
                key = i => i.Name;
            }

            return this.sortOrder == SortOrder.Descending
                ? model.OrderByDescending(key, ValueComparer.Instance)
                : model.OrderBy(key, ValueComparer.Instance);
        }

        /// <summary>
        /// Raises GridSelectionChanged if the current row holds another item than last told.
        /// </summary>
        private void NotifySelection()
        {
            IGridItem item = this.SelectedItem;
            if (item != this.reportedItem)
            {
                this.reportedItem = item;
                this.OnGridSelectionChanged(new SelectionEventArgs(item));
            }
        }

        #endregion

        #region editing

        /// <summary>
        /// The property of a cell and its configuration, or null for cells of no property.
        /// </summary>
        private IGridProperty GetCellProperty(int rowIndex, int columnIndex, out IPropertyConfig config)
        {
            config = null;
            if (rowIndex < 0 || columnIndex < 0)
            {
                return null;
            }

            config = this.grid.Columns[columnIndex].Tag as IPropertyConfig;
            IGridItem item = this.grid.Rows[rowIndex].Tag as IGridItem;
            return config != null && item != null ? item.GetProperty(config.PropertyIndex) : null;
        }

        /// <summary>
        /// Gives a cell's property the entry; refuses it with a message if it is no value of the
        /// property or the validator rejects it. The row shows the values afterwards.
        /// </summary>
        private void TakeEntry(DataGridViewRow row, IPropertyConfig config, IGridProperty property, object entry)
        {
            object value;
            string message;
            bool taken = GridEditHelper.TryParse(config, entry, out value, out message)
                && GridEditHelper.TrySetValue(this.configuration, property, value, out message);

            this.updating = true;
            this.FillCells(row);
            this.updating = false;
            this.grid.InvalidateRow(row.Index);

            if (taken)
            {
                this.OnPropertyChanged(EventArgs.Empty);
            }
            else
            {
                GridEditHelper.Refuse(this, this.grid, message);
            }
        }

        /// <summary>
        /// Inverts the check box of a bool cell.
        /// </summary>
        private void ToggleCheckBox(int rowIndex, int columnIndex)
        {
            IPropertyConfig config;
            IGridProperty property = this.GetCellProperty(rowIndex, columnIndex, out config);
            if (property != null && config.UnboundType == UnboundColumnType.Boolean && !config.HasSymbolicValues)
            {
                bool isChecked = Convert.ToBoolean(this.grid.Rows[rowIndex].Cells[columnIndex].Value ?? false);
                this.TakeEntry(this.grid.Rows[rowIndex], config, property, !isChecked);
            }
        }

        /// <summary>
        /// Opens the drop-down of the symbols below a symbolic cell; the chosen one is taken.
        /// </summary>
        /// <returns>False if the cell is no symbolic one.</returns>
        private bool ShowSymbolMenu(int rowIndex, int columnIndex)
        {
            IPropertyConfig config;
            IGridProperty property = this.GetCellProperty(rowIndex, columnIndex, out config);
            if (property == null || !config.HasSymbolicValues)
            {
                return false;
            }

            DataGridViewRow row = this.grid.Rows[rowIndex];
            object current = row.Cells[columnIndex].Value;
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (string symbol in GridEditHelper.GetSymbols(config))
            {
                uint number = config.ValueCollectionNum2SymAndType.Where(p => p.Value.Key == symbol).Min(p => p.Key);
                ToolStripMenuItem menuItem = new ToolStripMenuItem(symbol, this.GetSymbolImage(config, number));
                menuItem.Checked = symbol.Equals(current);
                if (!menuItem.Checked)
                {
                    menuItem.Click += (sender, e) => this.TakeEntry(row, config, property, symbol);
                }
                menu.Items.Add(menuItem);
            }
            menu.Closed += (sender, e) => this.BeginInvoke((Action)menu.Dispose);

            Rectangle cell = this.grid.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            menu.Show(this.grid, new Point(cell.Left, cell.Bottom));
            return true;
        }

        /// <summary>
        /// The image of a symbolic value, or null.
        /// </summary>
        private Image GetSymbolImage(IPropertyConfig config, uint number)
        {
            uint imageIndex = config.GetImageIndex(number);
            return config.Images != null && imageIndex < config.Images.Images.Count ? config.Images.Images[(int)imageIndex] : null;
        }

        #endregion

        #region event methods

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (!this.updating && !this.grid.Rebinding)
            {
                this.NotifySelection();
            }
        }

        /// <summary>
        /// Lets the format provider decide the look of a cell.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || this.configuration == null || this.configuration.FormatProvider == null)
            {
                return;
            }

            DataGridViewRow row = this.grid.Rows[e.RowIndex];
            IGridItem item = row.Tag as IGridItem;
            if (item == null)
            {
                return;
            }

            bool isSelected = row.Cells[e.ColumnIndex].Selected;
            AppearanceObject appearance = new AppearanceObject();
            appearance.ForeColor = isSelected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            appearance.BackColor = isSelected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor;
            appearance.Font = e.CellStyle.Font ?? this.grid.Font;

            DataGridViewColumn column = this.grid.Columns[e.ColumnIndex];
            IPropertyConfig config = column.Tag as IPropertyConfig;
            if (config != null)
            {
                this.configuration.FormatProvider.MapPropertyToAppearance(appearance, item.GetProperty(config.PropertyIndex), isSelected);
            }
            else if (column == this.iconColumn)
            {
                this.configuration.FormatProvider.MapItemToAppearanceForIconColumn(appearance, item, isSelected);
            }
            else
            {
                this.configuration.FormatProvider.MapItemToAppearanceForNameColumn(appearance, item, isSelected);
            }

            if (isSelected)
            {
                e.CellStyle.SelectionForeColor = appearance.ForeColor;
                e.CellStyle.SelectionBackColor = appearance.BackColor;
            }
            else
            {
                e.CellStyle.ForeColor = appearance.ForeColor;
                e.CellStyle.BackColor = appearance.BackColor;
            }
            e.CellStyle.Font = appearance.Font;
        }

        /// <summary>
        /// Draws a symbolic value as its image and its text (the drop-down shows only while the
        /// cell is edited).
        /// </summary>
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            IPropertyConfig config;
            IGridProperty property = this.GetCellProperty(e.RowIndex, e.ColumnIndex, out config);
            if (config == null || !config.HasSymbolicValues)
            {
                return;
            }

            e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground | DataGridViewPaintParts.Border);
            Rectangle bounds = new Rectangle(e.CellBounds.Left + ImagePadding, e.CellBounds.Top, e.CellBounds.Width - 2 * ImagePadding, e.CellBounds.Height - 1);
            Image image = property != null && property.Value != null ? this.GetSymbolImage(config, GridEditHelper.ToNumber(property.Value)) : null;
            if (image != null)
            {
                e.Graphics.DrawImage(image, bounds.Left, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                bounds = new Rectangle(bounds.Left + image.Width + ImagePadding, bounds.Top, bounds.Width - image.Width - ImagePadding, bounds.Height);
            }

            bool isSelected = (e.State & DataGridViewElementStates.Selected) != 0;
            TextRenderer.DrawText(e.Graphics, e.FormattedValue as string, e.CellStyle.Font, bounds,
                                  isSelected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
                                  TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            e.Handled = true;
        }

        /// <summary>
        /// Only cells of a property that the item has are edited.
        /// </summary>
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            IPropertyConfig config;
            IGridProperty property = this.GetCellProperty(e.RowIndex, e.ColumnIndex, out config);
            if (property == null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Takes the entry of an edited cell.
        /// </summary>
        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            IPropertyConfig config;
            IGridProperty property = this.GetCellProperty(e.RowIndex, e.ColumnIndex, out config);
            if (property == null || this.updating)
            {
                return;
            }

            object entry = this.grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (Object.Equals(entry, GridEditHelper.FormatValue(config, property)))
            {
                return;
            }
            this.TakeEntry(this.grid.Rows[e.RowIndex], config, property, entry);
        }

        /// <summary>
        /// A double click edits a cell or opens the drop-down of a symbolic one (Mono doesn't
        /// always raise CellDoubleClick).
        /// </summary>
        private void OnCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0 && !this.grid.IsCurrentCellInEditMode)
            {
                if (!this.ShowSymbolMenu(e.RowIndex, e.ColumnIndex))
                {
                    this.grid.BeginEdit(true);
                }
            }
        }

        /// <summary>
        /// A click on the check box in the middle of a bool cell inverts it.
        /// </summary>
        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0
                && Math.Abs(e.X - this.grid.Columns[e.ColumnIndex].Width / 2) <= CheckBoxSize / 2
                && Math.Abs(e.Y - this.grid.Rows[e.RowIndex].Height / 2) <= CheckBoxSize / 2)
            {
                this.ToggleCheckBox(e.RowIndex, e.ColumnIndex);
            }
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            if (this.grid.CurrentCell == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Space)
            {
                this.ToggleCheckBox(this.grid.CurrentCell.RowIndex, this.grid.CurrentCell.ColumnIndex);
            }
            else if (e.KeyCode == Keys.F2 || (e.KeyCode == Keys.Down && e.Alt))
            {
                e.Handled = this.ShowSymbolMenu(this.grid.CurrentCell.RowIndex, this.grid.CurrentCell.ColumnIndex);
            }
        }

        /// <summary>
        /// A header pressed away from its borders (which size the column) may be dragged.
        /// </summary>
        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            this.dragging = false;
            this.dragColumn = null;
            DataGridView.HitTestInfo hit = this.grid.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Left && hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex >= 0)
            {
                Rectangle header = this.grid.GetColumnDisplayRectangle(hit.ColumnIndex, false);
                if (e.X > header.Left + SystemInformation.DragSize.Width && e.X < header.Right - SystemInformation.DragSize.Width)
                {
                    this.dragColumn = this.grid.Columns[hit.ColumnIndex];
                    this.dragStartX = e.X;
                }
            }
        }

        private void OnGridMouseMove(object sender, MouseEventArgs e)
        {
            if (this.dragColumn != null && Math.Abs(e.X - this.dragStartX) > SystemInformation.DragSize.Width)
            {
                this.dragging = true;
                this.grid.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// A header dropped on another one takes its place.
        /// </summary>
        private void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            if (this.dragging)
            {
                this.grid.Cursor = Cursors.Default;
                DataGridView.HitTestInfo hit = this.grid.HitTest(e.X, Math.Max(e.Y, 0));
                if (hit.ColumnIndex >= 0)
                {
                    int position = this.grid.Columns[hit.ColumnIndex].DisplayIndex;
                    this.dragColumn.DisplayIndex = position;
                    if (this.dragColumn.DisplayIndex != position)
                    {
                        // Mono puts the column beside the one that had the position: one step more
                        this.dragColumn.DisplayIndex = position + (this.dragColumn.DisplayIndex > position ? -1 : 1);
                    }
                }
            }
            this.dragColumn = null;
        }

        /// <summary>
        /// A click on a header sorts by its column, ascending first, then the other way round.
        /// </summary>
        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = this.grid.Columns[e.ColumnIndex];
            if (e.Button != MouseButtons.Left || column.SortMode == DataGridViewColumnSortMode.NotSortable || this.dragging)
            {
                return;
            }

            this.sortOrder = column == this.sortColumn && this.sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            this.sortColumn = column;
            this.ShowSortGlyph();
            this.grid.EndEdit();
            this.FillRows(this.SelectedItem);
            this.NotifySelection();
        }

        #endregion

        #region GridView

        /// <summary>
        /// A DataGridView that keeps its current and selected rows when it binds anew (Mono's moves
        /// the current cell away and back when its handle is created or its binding context
        /// changes).
        /// </summary>
        private class GridView : DataGridView
        {
            /// <summary>True while the grid binds anew.</summary>
            public bool Rebinding { get; private set; }

            /// <summary>
            /// A right click keeps the selection for the context menu, unless it hits a row
            /// outside of it, which it selects (Mono's would select the row alone).
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Right)
                {
                    base.OnMouseDown(e);
                    return;
                }

                this.Focus();
                HitTestInfo hit = this.HitTest(e.X, e.Y);
                if (hit.RowIndex >= 0 && hit.ColumnIndex >= 0 && !this.Rows[hit.RowIndex].Selected)
                {
                    this.ClearSelection();
                    this.CurrentCell = this.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
                    this.Rows[hit.RowIndex].Selected = true;
                }
            }

            protected override void OnHandleCreated(EventArgs e)
            {
                this.KeepRows(() => base.OnHandleCreated(e));
            }

            protected override void OnBindingContextChanged(EventArgs e)
            {
                this.KeepRows(() => base.OnBindingContextChanged(e));
            }

            private void KeepRows(Action rebind)
            {
                Point current = this.CurrentCellAddress;
                List<DataGridViewRow> selected = this.SelectedRows.Cast<DataGridViewRow>().ToList();
                this.Rebinding = true;
                try
                {
                    rebind();
                    if (current.Y >= 0 && current.Y < this.Rows.Count && current.X >= 0 && this.CurrentCellAddress != current)
                    {
                        this.CurrentCell = this.Rows[current.Y].Cells[current.X];
                        this.ClearSelection();
                        selected.ForEach(r => r.Selected = true);
                    }
                }
                finally
                {
                    this.Rebinding = false;
                }
            }
        }

        #endregion

        #region ValueComparer

        /// <summary>
        /// Orders property values: none first, numbers by their size, hex texts by their number,
        /// other texts alphabetically.
        /// </summary>
        private class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                {
                    return (x == null ? 0 : 1) - (y == null ? 0 : 1);
                }

                long xHex, yHex;
                if (TryParseHex(x as string, out xHex) && TryParseHex(y as string, out yHex))
                {
                    return xHex.CompareTo(yHex);
                }

                if (x is string || y is string)
                {
                    return String.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCultureIgnoreCase);
                }

                if (x is bool || y is bool)
                {
                    return Convert.ToBoolean(x).CompareTo(Convert.ToBoolean(y));
                }

                return Convert.ToDouble(x, CultureInfo.CurrentCulture).CompareTo(Convert.ToDouble(y, CultureInfo.CurrentCulture));
            }

            private static bool TryParseHex(string text, out long number)
            {
                number = 0;
                return text != null && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    && Int64.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out number);
            }
        }

        #endregion
    }
}
