// Small stand-in for the commercial WinForms control library the program was written against:
// its grid control and grid view, built on System.Windows.Forms.DataGridView, with only the
// members the program calls.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : DataGridViewTextBoxColumn
    {
        RepositoryItem columnEdit;
        public string FieldName { get { return DataPropertyName; } set { DataPropertyName = Name = HeaderText = value; } }
        public string Caption { get { return HeaderText; } set { HeaderText = value; } }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        /// <summary>The in-cell editor; a lookup makes the cells show its display member and edit with a LookUpEdit.</summary>
        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            // Any other repository item is stored only and its cells keep the plain text box,
            // where the library's grid would edit them with that editor.
            set { columnEdit = value; if (value is RepositoryItemLookUpEdit) CellTemplate = new LookUpEditCell(); }
        }
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    /// <summary>A cell of a lookup column: shows the display member of the row holding its value, edits with a LookUpEdit.</summary>
    class LookUpEditCell : DataGridViewTextBoxCell
    {
        RepositoryItemLookUpEdit Item { get { return (RepositoryItemLookUpEdit)((GridColumn)OwningColumn).ColumnEdit; } }
        public override Type EditType { get { return typeof(LookUpEditCellEditor); } }
        public override Type FormattedValueType { get { return typeof(object); } }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            DataTable table = Item.DataSource as DataTable ?? (Item.DataSource as DataView)?.Table;
            if (table != null && table.Columns.Contains(Item.ValueMember) && table.Columns.Contains(Item.DisplayMember))
                foreach (DataRow row in table.Rows)
                    if (Convert.ToString(row[Item.ValueMember]) == Convert.ToString(value)) return Convert.ToString(row[Item.DisplayMember]);
            return Item.NullText ?? "";
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            return formattedValue ?? DBNull.Value;
        }

        /// <summary>Gives the editor a copy of the column's lookup settings (its own Properties, as each in-cell editor has).</summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            var editor = (LookUpEditCellEditor)DataGridView.EditingControl;
            editor.Properties.DataSource = Item.DataSource;
            editor.Properties.ValueMember = Item.ValueMember;
            editor.Properties.DisplayMember = Item.DisplayMember;
            editor.Start(GetValue(rowIndex));
        }
    }

    /// <summary>The LookUpEdit a lookup cell edits with; the cell gets the value member of the chosen row.</summary>
    class LookUpEditCellEditor : LookUpEdit, IDataGridViewEditingControl
    {
        object start;

        internal void Start(object value)
        {
            start = value;
            EditValue = value;
            EditingControlValueChanged = false;
        }

        public DataGridView EditingControlDataGridView { get; set; }
        // The value comes from Start; the formatted (display) text is never written back.
        public object EditingControlFormattedValue { get { return EditValue; } set { } }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor { get { return Cursors.Default; } }
        public bool RepositionEditingControlOnValueChange { get { return false; } }
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            return (key & Keys.KeyCode) == Keys.Up || (key & Keys.KeyCode) == Keys.Down || !dataGridViewWantsInputKey;
        }
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return EditValue; }
        public void PrepareEditingControlForEdit(bool selectAll) { }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (EditingControlDataGridView != null && Convert.ToString(EditValue) != Convert.ToString(start))
            {
                EditingControlValueChanged = true;
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }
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
        /// <summary>
        /// Both are stored only, as is GroupPanelText. This grid never shows a group panel or view
        /// caption, unlike the library's view, which shows the group panel when ShowGroupPanel is
        /// true.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
        public bool ShowViewCaption { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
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
            grid.CellBeginEdit += (s, e) => e.Cancel = !OptionsBehavior.Editable || !((grid.Columns[e.ColumnIndex] as GridColumn)?.OptionsColumn.AllowEdit ?? true);
            grid.EditingControlShowing += (s, e) => ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        public GridColumnCollection Columns { get; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; }
        public string GroupPanelText { get; set; }
        /// <summary>
        /// Values under 4 become 4, the least DataGridView accepts. The library's view instead
        /// reads -1 as its default automatic width.
        /// </summary>
        public int IndicatorWidth { get { return grid.RowHeadersWidth; } set { grid.RowHeadersWidth = Math.Max(4, value); } }
        public Control ActiveEditor { get { return grid.EditingControl; } }
        public GridColumn FocusedColumn { get { return grid.CurrentCell?.OwningColumn as GridColumn; } }

        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        /// <summary>Raised when an in-cell editor has been set up and is about to show.</summary>
        public event EventHandler ShownEditor;

        public DataRow GetDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < grid.Rows.Count ? (grid.Rows[rowHandle].DataBoundItem as DataRowView)?.Row : null;
        }

        public DataRow GetFocusedDataRow() { return GetDataRow(grid.CurrentCell?.RowIndex ?? -1); }

        public int[] GetSelectedRows()
        {
            return grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderBy(i => i).ToArray();
        }

        public void CloseEditor() { grid.EndEdit(); }

        /// <summary>Ends the edit of the focused row, so its changes reach the DataTable.</summary>
        public void UpdateCurrentRow() { (grid.CurrentRow?.DataBoundItem as DataRowView)?.EndEdit(); }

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
        public GridControl()
        {
            MainView = new GridView(this);
            AllowUserToAddRows = AllowUserToDeleteRows = false;
        }

        public GridView MainView { get; }

        /// <summary>Writes the visible columns and the rows as the grid shows them.</summary>
        public void ExportToXls(string filePath, DevExpress.XtraPrinting.XlsExportOptions options)
        {
            var columns = Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            DevExpress.XtraPrinting.XlsFile.Write(filePath, columns.Select(c => c.HeaderText),
                Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => columns.Select(c => r.Cells[c.Index].FormattedValue)));
        }
    }
}
