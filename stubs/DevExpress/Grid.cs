// Stands in for the DevExpress XtraGrid library: a small replacement built on Windows Forms
// controls, for running under Mono. A GridControl hosts a read-only DataGridView that shows the
// rows of the bound DataTable in the main GridView's columns, plus a painted footer row for the
// column summaries. Only what ZalriRix's forms use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraExport;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }
        public string DisplayFormat { get; set; } = "";
        /// <summary>The text shown in the footer, recomputed whenever the grid is refilled.</summary>
        public string SummaryText { get; internal set; } = "";
    }

    /// <summary>Kept for the designer code only: the replacement grid does not group rows.</summary>
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInColumn, string displayFormat)
        {
            SummaryType = summaryType;
            DisplayFormat = displayFormat;
        }
    }

    public class GridStyles
    {
        readonly Dictionary<string, ViewStyle> styles = new Dictionary<string, ViewStyle>();
        readonly GridControl owner;

        internal GridStyles(GridControl owner) { this.owner = owner; }

        internal ViewStyle this[string name]
        {
            get { ViewStyle s; return name != null && styles.TryGetValue(name, out s) ? s : null; }
        }

        public void AddReplace(string name, ViewStyle style)
        {
            styles[name] = style;
            owner.ApplyLook();
        }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        internal readonly GridTable Table = new GridTable();
        readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Visible = false };
        GridView view;
        object dataSource;
        bool filling;

        public GridControl()
        {
            Styles = new GridStyles(this);
            Controls.Add(Table);
            Controls.Add(footer);
            footer.Paint += (s, e) => PaintFooter(e.Graphics);
            Table.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) OnDoubleClick(e); };
            Table.ColumnHeaderMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && view != null)
                    view.SortBy((GridColumn)Table.Columns[e.ColumnIndex].Tag);
            };
            Table.SelectionChanged += (s, e) => { if (!filling && view != null) view.RaiseSelectionChanged(); };
            Table.Scroll += (s, e) => footer.Invalidate();
            Table.ColumnWidthChanged += (s, e) => footer.Invalidate();
            Table.Resize += (s, e) => footer.Invalidate();
            // Mono's cell painter reads '&' as a mnemonic prefix; doubling it shows the text as is.
            if (Type.GetType("Mono.Runtime") != null)
                Table.CellFormatting += (s, e) => { var t = e.Value as string; if (t != null) e.Value = t.Replace("&", "&&"); };
        }

        public GridStyles Styles { get; }
        public Control EmbeddedNavigator { get; } = new Control();

        public GridView MainView
        {
            get { return view; }
            set
            {
                view = value;
                if (value != null && value.GridControl != this) value.GridControl = this;
                Fill();
            }
        }

        /// <summary>A DataTable or DataView; anything else shows no rows.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (view != null) view.Bind(value);
            }
        }

        public void BeginInit() { }
        public void EndInit() { ApplyLook(); }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Table.Focus();
        }

        internal void ApplyLook()
        {
            ViewStyle row = Styles["Row"], focused = Styles["FocusedRow"];
            DataGridViewCellStyle cells = Table.DefaultCellStyle;
            if (row != null)
            {
                if (row.Font != null) cells.Font = row.Font;
                if (!row.BackColor.IsEmpty) cells.BackColor = Table.BackgroundColor = row.BackColor;
                if (!row.ForeColor.IsEmpty) cells.ForeColor = row.ForeColor;
            }
            if (focused != null)
            {
                if (!focused.BackColor.IsEmpty) cells.SelectionBackColor = focused.BackColor;
                if (!focused.ForeColor.IsEmpty) cells.SelectionForeColor = focused.ForeColor;
            }
            if (view == null) return;
            GridOptionsView o = view.OptionsView;
            Table.MultiSelect = view.OptionsSelection.MultiSelect;
            Table.RowHeadersVisible = o.ShowIndicator;
            Table.AllowUserToResizeRows = view.OptionsCustomization.AllowRowSizing;
            Table.CellBorderStyle = o.ShowHorzLines
                ? (o.ShowVertLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleHorizontal)
                : (o.ShowVertLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None);
            footer.Font = cells.Font ?? Font;
            footer.Height = footer.Font.Height + 8;
            footer.Visible = o.ShowFooter;
        }

        internal bool IsRightAligned(GridColumn c)
        {
            ViewStyle s = Styles[c.StyleName];
            return s != null && s.HorzAlignment == HorzAlignment.Far;
        }

        /// <summary>Rebuilds the table's columns and rows from the main view.</summary>
        internal void Fill()
        {
            if (view == null) return;
            filling = true;
            try
            {
                Table.Rows.Clear();
                Table.Columns.Clear();
                List<GridColumn> cols = view.VisibleColumns;
                foreach (GridColumn c in cols)
                {
                    var dc = new DataGridViewTextBoxColumn
                    {
                        HeaderText = c.Caption, Tag = c, FillWeight = Math.Max(1, c.Width), MinimumWidth = 8,
                        SortMode = DataGridViewColumnSortMode.Programmatic
                    };
                    if (IsRightAligned(c)) dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    if (c.FieldName == view.SortField)
                        dc.HeaderCell.SortGlyphDirection = view.SortDescending ? SortOrder.Descending : SortOrder.Ascending;
                    Table.Columns.Add(dc);
                }
                List<DataRow> rows = view.DataRows;
                if (cols.Count > 0)
                    foreach (DataRow r in rows)
                    {
                        int i = Table.Rows.Add(cols.Select(c => (object)c.GetDisplayText(r)).ToArray());
                        Table.Rows[i].Tag = r;
                    }
                foreach (GridColumn c in view.Columns) c.UpdateSummary(rows);
                Table.ClearSelection();
                if (Table.Rows.Count > 0)
                {
                    Table.CurrentCell = Table.Rows[0].Cells[0];
                    Table.Rows[0].Selected = true;
                }
                ApplyLook();
            }
            finally { filling = false; }
            footer.Invalidate();
            view.RaiseSelectionChanged();
        }

        void PaintFooter(Graphics g)
        {
            g.DrawLine(SystemPens.ControlDark, 0, 0, footer.Width, 0);
            int x = (Table.RowHeadersVisible ? Table.RowHeadersWidth : 0) - Table.HorizontalScrollingOffset;
            foreach (DataGridViewColumn dc in Table.Columns)
            {
                var c = (GridColumn)dc.Tag;
                var r = new Rectangle(x + 2, 1, dc.Width - 4, footer.Height - 1);
                x += dc.Width;
                TextRenderer.DrawText(g, c.SummaryItem.SummaryText, footer.Font, r, footer.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix |
                    (IsRightAligned(c) ? TextFormatFlags.Right : TextFormatFlags.Left));
            }
        }
    }

    /// <summary>The read-only table inside a GridControl; its context menu is the GridControl's.</summary>
    class GridTable : DataGridView
    {
        public GridTable()
        {
            Dock = DockStyle.Fill;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            RowHeadersWidth = 20;
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_CONTEXTMENU = 0x7B;
            Control host = Parent;
            if (m.Msg == WM_CONTEXTMENU && host != null && host.ContextMenu != null)
            {
                host.ContextMenu.Show(host, host.PointToClient(Cursor.Position));
                return;
            }
            base.WndProc(ref m);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        /// <summary>Position among the shown columns; below 0 the column is hidden.</summary>
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public string StyleName { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public GridSummaryItem SummaryItem { get; } = new GridSummaryItem();

        internal object GetValue(DataRow row)
        {
            return row.Table.Columns.Contains(FieldName) ? row[FieldName] : null;
        }

        internal string GetDisplayText(DataRow row) { return DisplayFormat.Format(GetValue(row)); }

        internal void UpdateSummary(List<DataRow> rows)
        {
            GridSummaryItem s = SummaryItem;
            object value = null;
            // Only None, Count and Sum are worked out in this stub; any other type formats a null
            // value instead of the Min, Max or Average that DevExpress computes.
            if (s.SummaryType == SummaryItemType.None) { s.SummaryText = ""; return; }
            if (s.SummaryType == SummaryItemType.Count) value = rows.Count;
            if (s.SummaryType == SummaryItemType.Sum)
            {
                decimal sum = 0;
                foreach (DataRow r in rows)
                {
                    object v = GetValue(r);
                    if (v == null || v is DBNull || v is DateTime) continue;
                    try { sum += Convert.ToDecimal(v, CultureInfo.CurrentCulture); }
                    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { }
                }
                value = sum;
            }
            if (string.IsNullOrEmpty(s.DisplayFormat)) { s.SummaryText = DisplayFormat.Format(value); return; }
            try { s.SummaryText = string.Format(s.DisplayFormat, value); }
            catch (FormatException) { s.SummaryText = s.DisplayFormat; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class GridOptionsBehavior
    {
        public bool AutoSelectAllInEditor { get; set; } = true;
        /// <summary>
        /// Editable is never read, so the table stays read-only, whereas DevExpress lets the user
        /// edit cells while this is true.
        /// </summary>
        public bool Editable { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        /// <summary>
        /// AllowFilter and AllowGroup have no effect in this stub, which neither filters nor groups
        /// rows; DevExpress offers both from the column headers.
        /// </summary>
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }

    public class GridOptionsPrint
    {
        public bool PrintHorzLines { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool InvertSelection { get; set; }
        public bool MultiSelect { get; set; }
    }

    public class GridOptionsView
    {
        public bool AutoCalcPreviewLineCount { get; set; }
        /// <summary>
        /// RowAutoHeight is never read, so rows keep one height instead of growing to fit their
        /// text as in DevExpress.
        /// </summary>
        public bool RowAutoHeight { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowFilterPanel { get; set; } = true;
        public bool ShowFooter { get; set; }
        /// <summary>
        /// ShowGroupPanel and ShowFilterPanel are never read, so neither panel appears, unlike
        /// DevExpress, where the group panel shows by default.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { CellFocus, None }

    public class GridView : ISupportInitialize
    {
        GridControl grid;
        DataView data;
        internal string SortField;
        internal bool SortDescending;

        public string Name { get; set; }
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        /// <summary>Kept for the designer code only: rows are never grouped.</summary>
        public List<GridSummaryItem> GroupSummary { get; } = new List<GridSummaryItem>();
        public BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// BorderStyle and FocusRectStyle are only stored here; the table's border and focus
        /// drawing do not follow them as DevExpress does.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public event SelectionChangedEventHandler SelectionChanged;

        public GridControl GridControl
        {
            get { return grid; }
            set
            {
                grid = value;
                if (value == null) return;
                if (value.MainView != this) value.MainView = this;
                Bind(value.DataSource);
            }
        }

        public void BeginInit() { }
        public void EndInit() { if (grid != null) grid.ApplyLook(); }

        public int SelectedRowsCount { get { return grid == null ? 0 : grid.Table.SelectedRows.Count; } }

        /// <summary>Row handles (display positions) of the selected rows, in display order.</summary>
        public int[] GetSelectedRows()
        {
            if (grid == null) return new int[0];
            return grid.Table.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        public DataRow GetDataRow(int rowHandle)
        {
            if (grid == null || rowHandle < 0 || rowHandle >= grid.Table.Rows.Count) return null;
            return grid.Table.Rows[rowHandle].Tag as DataRow;
        }

        public GridViewExportLink CreateExportLink(IExportProvider provider)
        {
            return new GridViewExportLink(this, provider);
        }

        internal List<GridColumn> VisibleColumns
        {
            get { return Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList(); }
        }

        /// <summary>The bound rows in display (sorted) order.</summary>
        internal List<DataRow> DataRows
        {
            get { return data == null ? new List<DataRow>() : data.Cast<DataRowView>().Select(r => r.Row).ToList(); }
        }

        internal List<DataRow> ShownRows(bool all)
        {
            if (grid == null) return new List<DataRow>();
            IEnumerable<DataGridViewRow> rows = grid.Table.Rows.Cast<DataGridViewRow>();
            if (!all) rows = rows.Where(r => r.Selected);
            return rows.Select(r => (DataRow)r.Tag).ToList();
        }

        internal void Bind(object source)
        {
            var table = source as DataTable;
            data = table != null ? new DataView(table) : source as DataView;
            if (data != null && SortField != null && data.Table.Columns.Contains(SortField))
                data.Sort = "[" + SortField + "]" + (SortDescending ? " DESC" : "");
            if (grid != null) grid.Fill();
        }

        internal void SortBy(GridColumn column)
        {
            if (!OptionsCustomization.AllowSort) return;
            SortDescending = SortField == column.FieldName && !SortDescending;
            SortField = column.FieldName;
            Bind(grid.DataSource);
        }

        internal void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        }
    }
}
