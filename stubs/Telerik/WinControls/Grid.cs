// Stand-in for Telerik UI for WinForms (RadGridView on a DataGridView: columns, rows, formatting, context menu): only the members IxnoRia calls; written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.UI.Localization;

namespace Telerik.WinControls.UI
{
    public enum BestFitColumnMode { DisplayedCells, AllCells }

    public enum GridViewAutoSizeColumnsMode { None, Fill }

    public enum ConditionTypes { Equal, NotEqual, Greater, Less }

    /// <summary>A rule on one column's cell value; on a match it colours the cell or, with ApplyToRow, the whole row.</summary>
    public class ConditionalFormattingObject
    {
        public ConditionalFormattingObject() { }

        public ConditionalFormattingObject(string name, ConditionTypes type, string tvalue1, string tvalue2, bool applyToRow)
        {
            Name = name; ConditionType = type; TValue1 = tvalue1; TValue2 = tvalue2; ApplyToRow = applyToRow;
        }

        public string Name { get; set; }
        public ConditionTypes ConditionType { get; set; }
        public string TValue1 { get; set; }
        public string TValue2 { get; set; }
        public bool ApplyToRow { get; set; }
        public bool Enabled { get; set; } = true;
        public Color RowBackColor { get; set; } = Color.Empty;
        public Color RowForeColor { get; set; } = Color.Empty;
        public Color CellBackColor { get; set; } = Color.Empty;
        public Color CellForeColor { get; set; } = Color.Empty;

        /// <summary>
        /// Only four comparisons exist here, and TValue2 is never read; Telerik also offers
        /// Between, which uses TValue2 as its second bound. Null and DBNull count as an empty
        /// string.
        /// </summary>
        public bool Evaluate(object value)
        {
            if (!Enabled) return false;
            string text = value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            int cmp = Compare(text, TValue1 ?? "");
            switch (ConditionType)
            {
                case ConditionTypes.Equal: return cmp == 0;
                case ConditionTypes.NotEqual: return cmp != 0;
                case ConditionTypes.Greater: return cmp > 0;
                case ConditionTypes.Less: return cmp < 0;
                default: return false;
            }
        }

        /// <summary>
        /// Compares as numbers when both sides parse in the invariant culture, otherwise as ordinal
        /// text. "10" against "9" gives 10 &gt; 9; "10" against "9a" is compared as text and comes
        /// out less, since '1' sorts before '9'.
        /// </summary>
        private static int Compare(string a, string b)
        {
            if (double.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out double x) &&
                double.TryParse(b, NumberStyles.Any, CultureInfo.InvariantCulture, out double y))
                return x.CompareTo(y);
            return string.CompareOrdinal(a, b);
        }
    }

    /// <summary>A column of the grid: a view on the underlying DataGridViewColumn.</summary>
    public class GridViewDataColumn
    {
        private readonly RadGridView grid;
        internal GridViewDataColumn(RadGridView grid, string name) { this.grid = grid; Name = name; }

        /// <summary>The grid's column of this name now (Mono's grid makes new column objects when it rebinds).</summary>
        internal DataGridViewColumn Column => grid.BaseColumns[Name];
        public string Name { get; }
        public int Index => Column.Index;
        public string FieldName => Column.DataPropertyName;
        public string HeaderText { get => Column.HeaderText; set => Column.HeaderText = value; }
        public int Width { get => Column.Width; set => Column.Width = value; }
        public bool ReadOnly { get => Column.ReadOnly; set => Column.ReadOnly = value; }
        public bool IsVisible { get => Column.Visible; set => Column.Visible = value; }
        /// <summary>
        /// DataGridView throws for a MinimumWidth under 2, so smaller values are raised to 2.
        /// </summary>
        public int MinWidth { get => Column.MinimumWidth; set => Column.MinimumWidth = Math.Max(2, value); }
        private int maxWidth;

        /// <summary>0: no limit. In Fill mode a column with MinWidth = MaxWidth keeps that width.</summary>
        public int MaxWidth
        {
            get => maxWidth;
            set
            {
                maxWidth = value;
                // Apart from this fixed-width case, MaxWidth is enforced only by
                // RadGridView.OnColumnWidthChanged, which pulls wider columns back.
                if (value > 0 && Column.MinimumWidth >= value) { Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; Column.Width = value; }
            }
        }
        public bool DisableHTMLRendering { get; set; } = true;

        public ContentAlignment TextAlignment
        {
            get => Column.DefaultCellStyle.Alignment == DataGridViewContentAlignment.NotSet ? ContentAlignment.MiddleLeft : (ContentAlignment)Column.DefaultCellStyle.Alignment;
            // The casts hold because ContentAlignment and DataGridViewContentAlignment share the
            // same flag values.
            set => Column.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)value;
        }

        public bool WrapText
        {
            get => Column.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
            set
            {
                Column.DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.NotSet;
                // Turning wrap on switches the whole grid, not just this column, to AllCells row
                // sizing. Turning it off leaves that mode as it is.
                if (value && Column.DataGridView != null) Column.DataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            }
        }

        public List<ConditionalFormattingObject> ConditionalFormattingObjectList { get; } = new List<ConditionalFormattingObject>();
    }

    public class GridViewColumnCollection : IEnumerable<GridViewDataColumn>
    {
        private readonly RadGridView grid;
        internal GridViewColumnCollection(RadGridView grid) { this.grid = grid; }

        public int Count => grid.BaseColumns.Count;
        public GridViewDataColumn this[int index] => grid.Wrap(grid.BaseColumns[index]);
        public GridViewDataColumn this[string name] => grid.BaseColumns[name] == null ? null : grid.Wrap(grid.BaseColumns[name]);
        public bool Contains(string name) => grid.BaseColumns.Contains(name);

        public IEnumerator<GridViewDataColumn> GetEnumerator()
        {
            foreach (DataGridViewColumn c in grid.BaseColumns) yield return grid.Wrap(c);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GridViewCellInfo
    {
        private readonly DataGridViewCell cell;
        internal GridViewCellInfo(DataGridViewCell cell) { this.cell = cell; }
        public object Value { get => cell.Value; set => cell.Value = value; }
    }

    public class GridViewCellInfoCollection
    {
        private readonly DataGridViewRow row;
        internal GridViewCellInfoCollection(DataGridViewRow row) { this.row = row; }
        public int Count => row.Cells.Count;
        public GridViewCellInfo this[int index] => new GridViewCellInfo(row.Cells[index]);
        public GridViewCellInfo this[string columnName] => new GridViewCellInfo(row.Cells[columnName]);
    }

    /// <summary>A row of the grid: a view on the underlying DataGridViewRow.</summary>
    public class GridViewRowInfo
    {
        private readonly RadGridView grid;
        internal GridViewRowInfo(RadGridView grid, DataGridViewRow row) { this.grid = grid; Row = row; }

        internal DataGridViewRow Row { get; }
        public int Index => Row.Index;
        public object DataBoundItem => Row.DataBoundItem;
        public GridViewCellInfoCollection Cells => new GridViewCellInfoCollection(Row);
        public bool IsVisible { get => Row.Visible; set => Row.Visible = value; }

        public bool IsCurrent
        {
            get => grid.CurrentRow != null && grid.CurrentRow.Index == Row.Index;
            set { if (value) grid.MakeCurrent(Row); }
        }

        public override bool Equals(object obj) => obj is GridViewRowInfo o && o.Row == Row;
        public override int GetHashCode() => Row.GetHashCode();
    }

    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly RadGridView grid;
        internal GridViewRowCollection(RadGridView grid) { this.grid = grid; }

        public int Count => grid.BaseRows.Count;
        public GridViewRowInfo this[int index] => new GridViewRowInfo(grid, grid.BaseRows[index]);

        public IEnumerator<GridViewRowInfo> GetEnumerator()
        {
            foreach (DataGridViewRow r in grid.BaseRows) yield return new GridViewRowInfo(grid, r);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The grid's template; designers call BeginInit/EndInit on it. Fill: the columns fill the grid's width.</summary>
    public class GridViewTemplate : ISupportInitialize
    {
        private readonly DataGridView grid;
        internal GridViewTemplate(DataGridView grid) { this.grid = grid; }

        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None;
            set => grid.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Sizes of the table: header height, row height, row header width.</summary>
    public class GridTableElement : VisualElement
    {
        private readonly DataGridView grid;
        internal GridTableElement(DataGridView grid) { this.grid = grid; }

        public int TableHeaderHeight
        {
            get => grid.ColumnHeadersHeight;
            // DataGridView rejects heights under 4, hence the floor. The resize mode is switched
            // so that automatic sizing does not replace the height set here.
            set { grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing; grid.ColumnHeadersHeight = Math.Max(4, value); }
        }

        public int RowHeight
        {
            get => grid.RowTemplate.Height;
            set
            {
                grid.RowTemplate.Height = value;
                // Rows that already exist are resized too, since RowTemplate only affects rows
                // added later.
                foreach (DataGridViewRow r in grid.Rows) r.Height = value;
            }
        }

        public int RowHeaderColumnWidth
        {
            get => grid.RowHeadersWidth;
            set { grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing; grid.RowHeadersWidth = Math.Max(4, value); }
        }
    }

    public class GridViewTableHeaderRowInfo
    {
        private readonly DataGridView grid;
        internal GridViewTableHeaderRowInfo(DataGridView grid) { this.grid = grid; }

        public int MinHeight
        {
            get => grid.ColumnHeadersHeight;
            set
            {
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                // This only ever raises the header height; a smaller MinHeight leaves a taller
                // header unchanged.
                if (grid.ColumnHeadersHeight < value) grid.ColumnHeadersHeight = value;
            }
        }
    }

    public class GridViewInfo
    {
        internal GridViewInfo(DataGridView grid) { TableHeaderRow = new GridViewTableHeaderRowInfo(grid); }
        public GridViewTableHeaderRowInfo TableHeaderRow { get; }
    }

    public abstract class GridCellElement : VisualElement
    {
        internal GridViewDataColumn ColumnInfo { get; set; }
        internal GridViewRowInfo RowInfo { get; set; }
        public object Value { get; internal set; }
        public string Text { get; set; }
        public bool IsCurrent { get; set; }
    }

    public class GridDataCellElement : GridCellElement { }

    public class GridHeaderCellElement : GridCellElement { }

    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public class CellFormattingEventArgs : EventArgs
    {
        public CellFormattingEventArgs(GridCellElement cellElement) { CellElement = cellElement; }
        public GridCellElement CellElement { get; }
        public GridViewRowInfo Row => CellElement.RowInfo;
        public GridViewDataColumn Column => CellElement.ColumnInfo;
    }

    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);

    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        public ContextMenuOpeningEventArgs(object provider, RadDropDownMenu menu) { ContextMenuProvider = provider; ContextMenu = menu; }
        public object ContextMenuProvider { get; }
        public RadDropDownMenu ContextMenu { get; set; }
    }

    /// <summary>
    /// A DataGridView with Telerik's grid API: Columns/Rows/CurrentRow as Telerik-style infos, best fit,
    /// conditional formatting, CellFormatting/ViewCellFormatting with cell elements, and a context menu
    /// (header: sort, best fit, hide, column chooser; data cell: copy) raised through ContextMenuOpening.
    /// </summary>
    public class RadGridView : DataGridView, ISupportInitialize
    {
        private readonly Dictionary<string, GridViewDataColumn> columnInfos = new Dictionary<string, GridViewDataColumn>();

        public RadGridView()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            EnableHeadersVisualStyles = false;
            RowHeadersWidth = 24;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            // Its own binding context: bound columns and rows exist as soon as DataSource is set, parent or not.
            BindingContext = new BindingContext();
            Columns = new GridViewColumnCollection(this);
            Rows = new GridViewRowCollection(this);
            MasterTemplate = new GridViewTemplate(this);
            TableElement = new GridTableElement(this);
            MasterView = new GridViewInfo(this);
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public GridViewTemplate MasterTemplate { get; }
        public GridTableElement TableElement { get; }
        public GridViewInfo MasterView { get; }

        public new GridViewColumnCollection Columns { get; }
        public new GridViewRowCollection Rows { get; }
        internal DataGridViewColumnCollection BaseColumns => base.Columns;
        internal DataGridViewRowCollection BaseRows => base.Rows;

        public new GridViewRowInfo CurrentRow
        {
            get
            {
                // as in Telerik's grid, the first row is current when no row was made current
                DataGridViewRow row = PendingCurrent ?? base.CurrentRow ?? (base.Rows.Count > 0 ? base.Rows[0] : null);
                return row == null ? null : new GridViewRowInfo(this, row);
            }
            set
            {
                if (value == null) CurrentCell = null;
                else MakeCurrent(value.Row);
            }
        }

        public new event CellFormattingEventHandler CellFormatting;
        public event CellFormattingEventHandler ViewCellFormatting;
        public event ContextMenuOpeningEventHandler ContextMenuOpening;

        internal GridViewDataColumn Wrap(DataGridViewColumn column)
        {
            // Column settings such as rules and MaxWidth are kept here by Name, so all columns
            // without a name share one info.
            string key = column.Name ?? "";
            if (!columnInfos.TryGetValue(key, out GridViewDataColumn info)) columnInfos[key] = info = new GridViewDataColumn(this, key);
            return info;
        }

        /// <summary>A new data source gets new columns (and so new column settings), as in Telerik's grid.</summary>
        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                // Drops the rules and MaxWidth of the old columns, along with any pending current
                // row.
                columnInfos.Clear();
                pendingIndex = -1;
                base.DataSource = value;
            }
        }

        // A row made current before the grid is on screen: Mono's grid would scroll the rows above it away
        // for good, so it becomes current once the grid is shown.
        private int pendingIndex = -1;

        internal void MakeCurrent(DataGridViewRow row)
        {
            if (row == null || row.Index < 0 || row.DataGridView != this) return;
            if (!IsHandleCreated || !Visible)
            {
                pendingIndex = row.Index;
                foreach (DataGridViewRow r in SelectedRows) if (r != row) r.Selected = false;
                row.Selected = true;
                return;
            }
            pendingIndex = -1;
            // The current cell must be a visible one, so a row whose cells are all hidden is not
            // made current.
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (cell.Visible)
                {
                    CurrentCell = cell;
                    row.Selected = true;
                    return;
                }
            }
        }

        private DataGridViewRow PendingCurrent => pendingIndex >= 0 && pendingIndex < base.Rows.Count ? base.Rows[pendingIndex] : null;

        private void ApplyPendingCurrent()
        {
            DataGridViewRow row = PendingCurrent;
            pendingIndex = -1;
            if (row != null && IsHandleCreated && Visible) MakeCurrent(row);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (PendingCurrent != null && IsHandleCreated) BeginInvoke(new Action(ApplyPendingCurrent));
        }

        private sealed class ColumnState
        {
            internal int Width, MinimumWidth, DisplayIndex;
            internal bool Visible, ReadOnly, Frozen;
            internal string HeaderText;
            internal DataGridViewCellStyle Style, HeaderStyle;
            internal DataGridViewAutoSizeColumnMode AutoSizeMode;
            internal DataGridViewColumnSortMode SortMode;
        }

        /// <summary>
        /// Mono's grid binds its data source again when its window is made, with new columns: the settings made
        /// on the columns before are carried over by name, and the current row is set once shown.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            var saved = new Dictionary<string, ColumnState>();
            foreach (DataGridViewColumn c in base.Columns)
            {
                if (string.IsNullOrEmpty(c.Name) || saved.ContainsKey(c.Name)) continue;
                saved[c.Name] = new ColumnState
                {
                    Width = c.Width, MinimumWidth = c.MinimumWidth, DisplayIndex = c.DisplayIndex, Visible = c.Visible, ReadOnly = c.ReadOnly,
                    Frozen = c.Frozen, HeaderText = c.HeaderText, Style = c.DefaultCellStyle.Clone(), HeaderStyle = c.HeaderCell.Style.Clone(),
                    AutoSizeMode = c.AutoSizeMode, SortMode = c.SortMode
                };
            }
            base.OnHandleCreated(e);
            foreach (DataGridViewColumn c in base.Columns)
            {
                if (string.IsNullOrEmpty(c.Name) || !saved.TryGetValue(c.Name, out ColumnState st)) continue;
                c.MinimumWidth = st.MinimumWidth;
                c.AutoSizeMode = st.AutoSizeMode;
                c.Width = st.Width;
                c.Visible = st.Visible;
                c.ReadOnly = st.ReadOnly;
                c.Frozen = st.Frozen;
                c.HeaderText = st.HeaderText;
                c.DefaultCellStyle = st.Style;
                c.HeaderCell.Style = st.HeaderStyle;
                c.SortMode = st.SortMode;
            }
            foreach (DataGridViewColumn c in base.Columns)
                if (c.Name != null && saved.TryGetValue(c.Name, out ColumnState st) && st.DisplayIndex < base.Columns.Count) c.DisplayIndex = st.DisplayIndex;
            if (PendingCurrent != null) BeginInvoke(new Action(ApplyPendingCurrent));
        }

        public void BestFitColumns() => BestFitColumns(BestFitColumnMode.DisplayedCells);

        public void BestFitColumns(BestFitColumnMode mode)
        {
            DataGridViewAutoSizeColumnsMode m;
            switch (mode)
            {
                case BestFitColumnMode.AllCells: m = DataGridViewAutoSizeColumnsMode.AllCells; break;
                default: m = DataGridViewAutoSizeColumnsMode.DisplayedCells; break;
            }
            // Does nothing when there are no columns or in Fill mode.
            if (base.Columns.Count > 0 && AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.Fill) AutoResizeColumns(m);
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            GridViewDataColumn info = Wrap(e.Column);
            // Setting the capped width raises this event again, and that second call runs the base
            // handler with the capped width.
            if (info.MaxWidth > 0 && e.Column.Width > info.MaxWidth) { e.Column.Width = info.MaxWidth; return; }
            base.OnColumnWidthChanged(e);
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            int height = RowTemplate.Height;
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount && i < base.Rows.Count; i++)
                if (base.Rows[i].Height != height && AutoSizeRowsMode == DataGridViewAutoSizeRowsMode.None) base.Rows[i].Height = height;
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            FormatHeaders();
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            FormatHeader(e.Column);
        }

        private void FormatHeaders()
        {
            foreach (DataGridViewColumn c in base.Columns) FormatHeader(c);
        }

        /// <summary>Raises ViewCellFormatting for a header cell and keeps its colours and font.</summary>
        private void FormatHeader(DataGridViewColumn column)
        {
            // Headers go through ViewCellFormatting only, and only once, when a column is added or
            // binding completes, not on each paint. Colours left empty keep the header's existing
            // style.
            if (ViewCellFormatting == null) return;
            var element = new GridHeaderCellElement { ColumnInfo = Wrap(column), Text = column.HeaderText, Value = column.HeaderText };
            ViewCellFormatting(this, new CellFormattingEventArgs(element));
            if (!element.BackColor.IsEmpty) column.HeaderCell.Style.BackColor = element.BackColor;
            if (!element.ForeColor.IsEmpty) column.HeaderCell.Style.ForeColor = element.ForeColor;
            if (element.Font != null) column.HeaderCell.Style.Font = element.Font;
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= base.Rows.Count) return;
            DataGridViewRow row = base.Rows[e.RowIndex];
            var element = new GridDataCellElement
            {
                ColumnInfo = Wrap(base.Columns[e.ColumnIndex]),
                RowInfo = new GridViewRowInfo(this, row),
                Value = e.Value,
                Text = Convert.ToString(e.Value),
                IsCurrent = CurrentCell != null && CurrentCell.RowIndex == e.RowIndex && CurrentCell.ColumnIndex == e.ColumnIndex
            };

            // Conditional formatting: a column's rule colours its own cell, or the whole row with ApplyToRow.
            foreach (DataGridViewColumn column in base.Columns)
            {
                GridViewDataColumn info = Wrap(column);
                if (info.ConditionalFormattingObjectList.Count == 0) continue;
                object value = row.Cells[column.Index].Value;
                foreach (ConditionalFormattingObject rule in info.ConditionalFormattingObjectList)
                {
                    // Rules apply in column order and then list order, with later rules winning.
                    // Cell colours win on their own column. Example: if column 0 has a row rule
                    // giving red and column 1 has a cell rule giving green, column 1's cell is
                    // green and the rest of the row is red.
                    if (!rule.Evaluate(value)) continue;
                    if (rule.ApplyToRow)
                    {
                        if (!rule.RowBackColor.IsEmpty) element.BackColor = rule.RowBackColor;
                        if (!rule.RowForeColor.IsEmpty) element.ForeColor = rule.RowForeColor;
                    }
                    if (column.Index == e.ColumnIndex)
                    {
                        if (!rule.CellBackColor.IsEmpty) element.BackColor = rule.CellBackColor;
                        if (!rule.CellForeColor.IsEmpty) element.ForeColor = rule.CellForeColor;
                    }
                }
            }

            // Telerik's HTML-like text (<html>, <br>, <color=..>): shown as plain text.
            if (!element.ColumnInfo.DisableHTMLRendering && e.Value is string html && html.StartsWith("<html>"))
            {
                // Applies only to columns with DisableHTMLRendering turned off. Example:
                // "<html>a<br>b</html>" becomes "a b".
                e.Value = System.Text.RegularExpressions.Regex.Replace(html.Replace("<br>", " ").Replace("&nbsp;", " "), "<[^>]*>", "").Trim();
                e.FormattingApplied = true;
            }

            var args = new CellFormattingEventArgs(element);
            // Both events get one shared args object, ViewCellFormatting first. The rule colours
            // are already set, so handlers can override them.
            ViewCellFormatting?.Invoke(this, args);
            CellFormatting?.Invoke(this, args);
            if (!element.BackColor.IsEmpty) e.CellStyle.BackColor = element.BackColor;
            if (!element.ForeColor.IsEmpty) e.CellStyle.ForeColor = element.ForeColor;
            if (element.Font != null) e.CellStyle.Font = element.Font;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (base.Rows.Count == 0 && base.Columns.Count > 0)
            {
                string text = RadGridLocalizationProvider.CurrentProvider.GetLocalizedString(RadGridStringId.NoDataText);
                // The no-data text appears only when there are columns but no rows, in a 30-pixel
                // band under the headers.
                var r = new Rectangle(0, ColumnHeadersVisible ? ColumnHeadersHeight : 0, Width, 30);
                TextRenderer.DrawText(e.Graphics, text, Font, r, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // A right click makes the row current, as the context menu acts on the current row.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.RowIndex < base.Rows.Count)
            {
                // A click in the row header reports column -1, so the first cell is used instead.
                DataGridViewCell cell = base.Rows[e.RowIndex].Cells[Math.Max(0, e.ColumnIndex)];
                if (cell.Visible) CurrentCell = cell; else MakeCurrent(base.Rows[e.RowIndex]);
            }
            base.OnCellMouseDown(e);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0) ShowContextMenu(e.ColumnIndex, e.RowIndex);
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) { ShowContextMenu(e.ColumnIndex, -1); return; }
            base.OnColumnHeaderMouseClick(e);
        }

        /// <summary>Builds the menu of a header (row -1) or data cell, lets ContextMenuOpening change it, shows it.</summary>
        private void ShowContextMenu(int columnIndex, int rowIndex)
        {
            if (columnIndex < 0 || columnIndex >= base.Columns.Count || rowIndex >= base.Rows.Count) return;
            DataGridViewColumn column = base.Columns[columnIndex];
            var menu = new RadDropDownMenu();
            GridCellElement provider;
            if (rowIndex < 0)
            {
                provider = new GridHeaderCellElement { ColumnInfo = Wrap(column), Text = column.HeaderText };
                bool sortable = column.SortMode != DataGridViewColumnSortMode.NotSortable;
                AddMenuItem(menu, L(RadGridStringId.SortAscendingMenuItem), sortable, () => Sort(column, ListSortDirection.Ascending));
                AddMenuItem(menu, L(RadGridStringId.SortDescendingMenuItem), sortable, () => Sort(column, ListSortDirection.Descending));
                AddMenuItem(menu, L(RadGridStringId.ClearSortingMenuItem), SortedColumn != null, ClearSorting);
                menu.Items.Add(new RadMenuSeparatorItem());
                AddMenuItem(menu, L(RadGridStringId.ConditionalFormattingMenuItem), true, () => ShowConditionalFormatting(column));
                menu.Items.Add(new RadMenuSeparatorItem());
                AddMenuItem(menu, L(RadGridStringId.ColumnChooserMenuItem), true, ShowColumnChooser);
                AddMenuItem(menu, L(RadGridStringId.HideMenuItem), true, () => column.Visible = false);
                AddMenuItem(menu, L(RadGridStringId.BestFitMenuItem), true, () => column.Width = column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true));
            }
            else
            {
                DataGridViewCell cell = base.Rows[rowIndex].Cells[columnIndex];
                provider = new GridDataCellElement { ColumnInfo = Wrap(column), Value = cell.Value, Text = Convert.ToString(cell.Value) };
                AddMenuItem(menu, L(RadGridStringId.CopyMenuItem), true, () =>
                {
                    string text = Convert.ToString(cell.Value);
                    // Clipboard.SetText throws on an empty string, so an empty cell copies
                    // nothing.
                    if (!string.IsNullOrEmpty(text)) Clipboard.SetText(text);
                });
            }
            var args = new ContextMenuOpeningEventArgs(provider, menu);
            ContextMenuOpening?.Invoke(this, args);
            // Handlers can cancel the menu, or set ContextMenu to null or to another menu.
            if (!args.Cancel && args.ContextMenu != null) args.ContextMenu.Show(this, PointToClient(Cursor.Position));
        }

        private static void AddMenuItem(RadDropDownMenu menu, string text, bool enabled, Action action)
        {
            var item = new RadMenuItem(text) { Enabled = enabled };
            item.Click += (s, e) => action();
            menu.Items.Add(item);
        }

        private void ClearSorting()
        {
            // Sorting is removed only for DataTable, DataView and BindingSource sources; with any
            // other source this just repaints.
            if (DataSource is System.Data.DataTable table) table.DefaultView.Sort = "";
            else if (DataSource is System.Data.DataView view) view.Sort = "";
            else if (DataSource is BindingSource bs) bs.RemoveSort();
            Invalidate();
        }

        private void ShowColumnChooser()
        {
            using (var form = new Form { Text = L(RadGridStringId.ColumnChooserMenuItem), Size = new Size(220, 300), StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false })
            {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                var columns = new List<DataGridViewColumn>();
                foreach (DataGridViewColumn c in base.Columns) { columns.Add(c); list.Items.Add(c.HeaderText, c.Visible); }
                list.ItemCheck += (s, e) => columns[e.Index].Visible = e.NewValue == CheckState.Checked;
                form.Controls.Add(list);
                form.ShowDialog(FindForm());
            }
        }

        /// <summary>Lists the column's formatting rules.</summary>
        private void ShowConditionalFormatting(DataGridViewColumn column)
        {
            using (var form = new Form { Text = L(RadGridStringId.ConditionalFormattingMenuItem) + " - " + column.HeaderText, Size = new Size(360, 220), StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false })
            {
                // A read-only list; Telerik opens an editor in which rules can be changed.
                var list = new ListBox { Dock = DockStyle.Fill };
                foreach (ConditionalFormattingObject rule in Wrap(column).ConditionalFormattingObjectList)
                    list.Items.Add($"{rule.Name}: {rule.ConditionType} {rule.TValue1} {rule.TValue2}".TrimEnd() + (rule.ApplyToRow ? " (row)" : ""));
                form.Controls.Add(list);
                form.ShowDialog(FindForm());
            }
        }

        private static string L(string id) => RadGridLocalizationProvider.CurrentProvider.GetLocalizedString(id);

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
    }
}
