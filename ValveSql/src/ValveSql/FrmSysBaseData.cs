/*
 * Edits the shared base-data table one type at a time. The type list comes from the distinct Type
 * values of StaticData.dtSysBase, and picking a type reloads the grid from SysBaseData ordered by
 * xh, with a parent lookup column. New, modify and delete work on the grid's DataTable, and save
 * writes added and modified rows back. Both save and delete reload the static data and rebind,
 * which drops any pending grid changes. The grid stays read-only until New or Modify turns editing
 * on.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ValveEnt;

namespace ValveSql
{
    /// <summary>
    /// 基础数据维护:选择类型,表格中新增、修改、删除该类型的数据,保存后重新加载StaticData.dtSysBase
    /// </summary>
    public class FrmSysBaseData : Form
    {
        public BarManager barManager = new BarManager();
        public Bar bar = new Bar();
        public BarButtonItem BarNew, BarModify, BarDel, BarSave, BarDcExcel, BarClose;
        public ComboBoxEdit cmbType = new ComboBoxEdit();
        public GridControl gridControl = new GridControl();
        public GridView gridView;
        public PopupMenu popupMenu = new PopupMenu();
        public SqlGridViewOper gridOper;
        public GridColumn colParentID;
        /// <summary>
        /// 表格中当前类型的数据
        /// </summary>
        public DataTable dtData;

        public FrmSysBaseData()
        {
            Text = "基础数据维护";
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;

            BarNew = AddBarItem("BarNew");
            BarModify = AddBarItem("BarModify");
            BarDel = AddBarItem("BarDel");
            BarSave = AddBarItem("BarSave");
            BarDcExcel = AddBarItem("BarDcExcel");
            BarClose = AddBarItem("BarClose");
            BarSave.Caption = "&S保存";
            new SqlbarManagerOper(barManager, StaticData.SqlImageType.Small);
            BarNew.ItemClick += BarNew_ItemClick;
            BarModify.ItemClick += (s, e) => gridView.OptionsBehavior.Editable = true;
            BarDel.ItemClick += BarDel_ItemClick;
            BarSave.ItemClick += BarSave_ItemClick;
            BarDcExcel.ItemClick += (s, e) => Comm.ToExecl(gridControl);
            BarClose.ItemClick += (s, e) => Close();

            //类型
            cmbType.Dock = DockStyle.Top;
            cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            // ToTable(true, "Type") yields one row per distinct Type, and the view then sorts
            // them.
            DataTable dtType = StaticData.dtSysBase.DefaultView.ToTable(true, "Type");
            dtType.DefaultView.Sort = "Type";
            foreach (DataRowView drv in dtType.DefaultView)
            {
                cmbType.Properties.Items.Add(drv["Type"].ToString());
            }
            // Binding runs on selection change, but the first selection is made only at the end of
            // the constructor, after colParentID exists, because BindData uses it.
            cmbType.SelectedIndexChanged += (s, e) => BindData();

            //表格
            gridView = (GridView)gridControl.MainView;
            gridOper = new SqlGridViewOper(gridView, popupMenu);
            gridView.OptionsBehavior.Editable = false;
            AddColumn("ID", "编号").OptionsColumn.AllowEdit = false;
            AddColumn("Name", "名称");
            AddColumn("xh", "序号");
            colParentID = AddColumn("ParentID", "上级");
            AddColumn("Demo", "备注");
            AddColumn("AutoCZ", "自动");
            AddColumn("Price", "价格");
            gridView.ShownEditor += gridView_ShownEditor;
            popupMenu.AddItem(BarNew);
            popupMenu.AddItem(BarModify);
            popupMenu.AddItem(BarDel);
            gridControl.ContextMenuStrip = popupMenu;
            gridControl.Dock = DockStyle.Fill;

            Controls.Add(gridControl);
            Controls.Add(cmbType);
            Controls.Add(bar);
            if (cmbType.Properties.Items.Count > 0)
            {
                // Setting index 0 raises SelectedIndexChanged, which performs the first BindData;
                // with no types the grid stays empty.
                cmbType.SelectedIndex = 0;
            }
        }

        BarButtonItem AddBarItem(string name)
        {
            BarButtonItem bb = new BarButtonItem();
            bb.Name = name;
            barManager.Items.Add(bb);
            bar.AddItem(bb);
            return bb;
        }

        GridColumn AddColumn(string field, string caption)
        {
            GridColumn col = gridView.Columns.AddVisible(field);
            col.Caption = caption;
            return col;
        }

        /// <summary>
        /// 当前类型
        /// </summary>
        public string SelType
        {
            get { return cmbType.Text; }
        }

        /// <summary>
        /// 绑定当前类型的数据;上级下拉:上级为同类型时按层级显示,否则为各行上级所在的组(上级类型中同一上级下的数据)
        /// </summary>
        public void BindData()
        {
            OleDbParameter[] parameters = { new OleDbParameter("@Type", OleDbType.VarWChar) };
            parameters[0].Value = SelType;
            dtData = Comm.ExecuteDataTable("SELECT ID,Name,xh,ParentID,Demo,AutoCZ,Price FROM SysBaseData WHERE Type=@Type ORDER BY xh", parameters);

            RepositoryItemLookUpEdit repParent = new RepositoryItemLookUpEdit();
            DataTable dtParent = null;
            // For each row whose parent is of another type, that parent's group is loaded into a
            // lookup. The group is the rows of parent.Type under parent.ParentID. The first
            // group's table becomes the column's source, and later groups are merged into it. A
            // row adds nothing if it has no parent, has a same-type parent, or has a parent
            // already in the merged table.
            foreach (DataRow dr in dtData.Rows)
            {
                SysBaseData parent = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(dr["ParentID"]));
                if (parent == null || parent.Type == SelType || (dtParent != null && dtParent.Select("ID=" + parent.ID).Length > 0))
                {
                    continue;
                }
                RepositoryItemLookUpEdit rep = new RepositoryItemLookUpEdit();
                SqlSysBaseData.BindLookUpEdit(rep, parent.Type, parent.ParentID);
                if (dtParent == null)
                {
                    repParent = rep;
                    dtParent = (DataTable)rep.Properties.DataSource;
                }
                else
                {
                    dtParent.Merge((DataTable)rep.Properties.DataSource);
                }
            }
            // When no row had a parent of another type, the lookup lists the selected type's own
            // rows instead.
            if (dtParent == null)
            {
                SqlSysBaseData.BindLookUpEdit(repParent, SelType);
            }
            colParentID.ColumnEdit = repParent;
            gridControl.DataSource = dtData;
            // Rebinding always ends in read-only mode.
            gridView.OptionsBehavior.Editable = false;
        }

        /// <summary>
        /// 上级下拉中不显示本行;上级为其他类型时只显示与当前上级同组的数据
        /// </summary>
        void gridView_ShownEditor(object sender, EventArgs e)
        {
            DataRow dr = gridView.GetFocusedDataRow();
            if (gridView.FocusedColumn != colParentID || dr == null)
            {
                return;
            }
            // For example, editing row 12 whose parent 5 is of another type with ParentID 2 gives
            // "ID<>12 AND (ID=0 OR ID=5 OR ID=7)", where 5 and 7 are the dtSysBase rows with
            // ParentID 2. ID=0 keeps the parentheses valid when no row matches.
            string RowFilter = "ID<>" + Comm.IsNullOrEmptyReturnZero(dr["ID"]);
            SysBaseData parent = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(dr["ParentID"]));
            if (parent != null && parent.Type != SelType)
            {
                RowFilter += " AND (ID=0";
                foreach (DataRow drParent in StaticData.dtSysBase.Select("ParentID=" + parent.ParentID))
                {
                    RowFilter += " OR ID=" + drParent["ID"];
                }
                RowFilter += ")";
            }
            gridOper.LookUpEditRowFilter(RowFilter);
        }

        /// <summary>
        /// 新增一行:上级同当前行,序号取最大序号+1
        /// </summary>
        void BarNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            DataRow focused = gridView.GetFocusedDataRow();
            // With nothing focused, the new row gets parent 0.
            int ParentID = focused == null ? 0 : Comm.IsNullOrEmptyReturnZero(focused["ParentID"]);
            DataRow dr = dtData.NewRow();
            dr["ParentID"] = ParentID;
            dr["xh"] = SqlSysBaseData.GetMaxXh(ParentID, SelType);
            dr["AutoCZ"] = 0;
            dr["Price"] = 0;
            dtData.Rows.Add(dr);
            // Editing is switched on so that the new row can be filled in.
            gridView.OptionsBehavior.Editable = true;
        }

        /// <summary>
        /// 保存新增和修改的行
        /// </summary>
        void BarSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Closing the editor and updating the current row push pending edits into the
            // DataTable, so the row states checked below include them.
            gridView.CloseEditor();
            gridView.UpdateCurrentRow();
            bool suss = true;
            foreach (DataRow dr in dtData.Rows)
            {
                if (dr.RowState == DataRowState.Added)
                {
                    // Every row is tried even after a failure, and suss ends false if any Add or
                    // Update returned false.
                    suss &= SqlSysBaseData.Add(SetModel(new SysBaseData(), dr));
                }
                else if (dr.RowState == DataRowState.Modified)
                {
                    // Modified rows start from the stored model, so the ID, which SetModel doesn't
                    // set, keeps its stored value.
                    suss &= SqlSysBaseData.Update(SetModel(SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(dr["ID"])), dr));
                }
            }
            // Reload rebinds the grid, so unsaved rows and row states are dropped whether or not
            // saving worked.
            Reload();
            SqlMessageBox.MsgBox(suss ? "保存成功" : "保存失败");
        }

        SysBaseData SetModel(SysBaseData model, DataRow dr)
        {
            model.Name = Comm.IsNullOrEmptyReturnEmpty(dr["Name"]);
            model.xh = Comm.IsNullOrEmptyReturnDZero(dr["xh"]);
            model.ParentID = Comm.IsNullOrEmptyReturnZero(dr["ParentID"]);
            model.Demo = Comm.IsNullOrEmptyReturnEmpty(dr["Demo"]);
            model.AutoCZ = Comm.IsNullOrEmptyReturnBool(dr["AutoCZ"]);
            model.Price = Comm.IsNullOrEmptyReturnDZero(dr["Price"]);
            // Type always comes from the current selection, not from the row.
            model.Type = SelType;
            return model;
        }

        /// <summary>
        /// 删除选中的行
        /// </summary>
        void BarDel_ItemClick(object sender, ItemClickEventArgs e)
        {
            int[] rows = gridView.GetSelectedRows();
            if (rows.Length == 0 || SqlMessageBox.MsgBoxYesNo("确定删除选中的数据?") != DialogResult.Yes)
            {
                return;
            }
            foreach (int i in rows)
            {
                DataRow dr = gridView.GetDataRow(i);
                // Rows that were added but never saved have no database record; they vanish with
                // the reload.
                if (dr.RowState != DataRowState.Added)
                {
                    SqlSysBaseData.Delete(Comm.IsNullOrEmptyReturnZero(dr["ID"]));
                }
            }
            Reload();
        }

        /// <summary>
        /// 重新加载基础数据和表格
        /// </summary>
        void Reload()
        {
            // The static data is refreshed first, so StaticData.dtSysBase, which the parent filter
            // reads, matches the database before the grid is rebound.
            Comm.getStaticData();
            BindData();
        }
    }
}
