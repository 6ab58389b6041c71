// Small stand-in for the commercial WinForms control library the program was written against:
// its grid control and grid view, built on System.Windows.Forms.DataGridView, with only the
// members the program calls.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : DataGridViewTextBoxColumn
    {
        public string FieldName { get { return DataPropertyName; } set { DataPropertyName = Name = HeaderText = value; } }
    }

    public class GridColumnCollection
    {
        readonly DataGridView grid;
        internal GridColumnCollection(DataGridView grid) { this.grid = grid; }

        public void Clear() { grid.Columns.Clear(); }

        public GridColumn AddVisible(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName };
            grid.Columns.Add(column);
            return column;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class IndicatorObjectInfoArgs
    {
        public bool IsRowIndicator { get; set; }
        public string DisplayText { get; set; }
    }

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public IndicatorObjectInfoArgs Info { get; } = new IndicatorObjectInfoArgs { IsRowIndicator = true, DisplayText = "" };
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; }
        public bool ShowViewCaption { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        internal DataGridView Grid;
        public bool MultiSelect { get { return Grid.MultiSelect; } set { Grid.MultiSelect = value; } }
    }

    /// <summary>The view of a DataGridView: its columns, options and the row indicator (row header) text.</summary>
    public class GridView
    {
        readonly DataGridView grid;
        public const int NewItemRowHandle = -2147483647;

        public GridView() : this(new DataGridView()) { }

        internal GridView(DataGridView grid)
        {
            this.grid = grid;
            Columns = new GridColumnCollection(grid);
            OptionsSelection = new GridOptionsSelection { Grid = grid };
            grid.RowPostPaint += PaintIndicator;
        }

        public GridColumnCollection Columns { get; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; }
        public string GroupPanelText { get; set; }
        public int IndicatorWidth { get { return grid.RowHeadersWidth; } set { grid.RowHeadersWidth = Math.Max(4, value); } }
        public Control ActiveEditor { get { return grid.EditingControl; } }

        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;

        public void BestFitColumns() { grid.AutoResizeColumns(); }

        /// <summary>The text the CustomDrawRowIndicator handlers give the header of a row.</summary>
        internal string IndicatorText(int rowIndex)
        {
            var args = new RowIndicatorCustomDrawEventArgs(grid.Rows[rowIndex].IsNewRow ? NewItemRowHandle : rowIndex);
            CustomDrawRowIndicator?.Invoke(this, args);
            return args.Info.DisplayText;
        }

        void PaintIndicator(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!grid.RowHeadersVisible) return;
            string text = IndicatorText(e.RowIndex);
            if (string.IsNullOrEmpty(text)) return;
            var bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth - 2, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, text, grid.RowHeadersDefaultCellStyle.Font ?? grid.Font, bounds,
                grid.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl() { MainView = new GridView(this); }

        public GridView MainView { get; }

        /// <summary>Writes the visible columns and the rows as the grid shows them.</summary>
        public void ExportToXls(string filePath, DevExpress.XtraPrinting.XlsExportOptions options)
        {
            var columns = Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            DevExpress.XtraPrinting.XlsFile.Write(filePath, options, columns.Select(c => c.HeaderText),
                Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => columns.Select(c => r.Cells[c.Index].Value)));
        }
    }
}
