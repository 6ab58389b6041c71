/*
 * Fills DevExpress lookup, search-lookup, combo-box and list-box editors with choices and reads
 * and writes rows of the SysBaseData table. The choices come either from the cached StaticData
 * tables or from direct queries run through Comm. Many bind methods build a small ID/Name table,
 * assign it with value and display members, pick a default EditValue, and then call a
 * SetLookUpEdit overload. Those overloads read DisplayMember, ValueMember and DataSource, so they
 * must run after the binding is set. GetLookUpEditNext flattens parent/child rows into one
 * indented list. Add, Update and Delete write to the database, while the GetModel overloads read
 * the in-memory StaticData.dtSysBase and turn the first matching row into a SysBaseData object
 * through SetValue.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using ValveEnt;

namespace ValveSql
{
    public class SqlSysBaseData
    {
        /// <summary>
        /// 绑定表格
        /// </summary>
        /// <param name="Lup"></param>
        /// <param name="_Type"></param>
        public static void BindLookUpEdit(LookUpEdit Lup, string _Type)
        {
            DataRow[] dr;
            // Rows of the requested type are taken from the cached StaticData.dtSysBase, not from
            // the database, and are ordered by the xh column so the list keeps its configured
            // order.
            dr = StaticData.dtSysBase.Select("Type='" + _Type + "'", "xh");
            DataTable NewTable = new DataTable();
            NewTable.Columns.Add("ID", typeof(int));
            NewTable.Columns.Add("Name", typeof(string));
            // A placeholder row with ID 0 and the text "请选择" is added first, so an untouched
            // editor holds 0 rather than a real ID.
            DataRow NewRow = NewTable.NewRow();
            NewRow["ID"] = "0";
            NewRow["Name"] = "请选择";
            NewTable.Rows.Add(NewRow);
            for (int i = 0; i < dr.Length; i++)
            {
                NewRow = NewTable.NewRow();
                NewRow["ID"] = Comm.IsNullOrEmptyReturnZero(dr[i]["ID"].ToString());
                NewRow["Name"] = Comm.IsNullOrEmptyReturnEmpty(dr[i]["Name"].ToString());
                NewTable.Rows.Add(NewRow);
            }
            Lup.Properties.DataSource = NewTable;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "Name";
            // This condition is always true because of the placeholder row, so the default
            // selection is ID 0.
            if (NewTable.Rows.Count > 0)
            {
                Lup.EditValue = Comm.IsNullOrEmptyReturnZero(NewTable.Rows[0]["ID"].ToString());
            }
            // A row of this type with S=1 overrides the placeholder as the initial value. This
            // Select has no sort argument, so with several such rows the first one in the table's
            // own order wins.
            dr = StaticData.dtSysBase.Select(" Type='" + _Type + "' AND S=1");
            if (dr.Length > 0)
            {
                Lup.EditValue = Comm.IsNullOrEmptyReturnZero(dr[0]["ID"].ToString());
            }
            // Runs last because SetLookUpEdit builds its popup column from the DisplayMember set
            // just above.
            SetLookUpEdit(Lup);
        }

        /// <summary>
        /// Same as the two-argument BindLookUpEdit but without the "请选择" row. The first row of the
        /// type (by xh) becomes the default unless an S=1 row exists, and an empty type leaves
        /// EditValue unchanged.
        /// </summary>
        public static void BindLookUpEditNoSelect(LookUpEdit Lup, string _Type)
        {
            DataRow[] dr = StaticData.dtSysBase.Select("Type='" + _Type + "'", "xh");
            DataTable NewTable = new DataTable();
            NewTable.Columns.Add("ID", typeof(int));
            NewTable.Columns.Add("Name", typeof(string));
            for (int i = 0; i < dr.Length; i++)
            {
                DataRow NewRow = NewTable.NewRow();
                NewRow["ID"] = Comm.IsNullOrEmptyReturnZero(dr[i]["ID"].ToString());
                NewRow["Name"] = Comm.IsNullOrEmptyReturnEmpty(dr[i]["Name"].ToString());
                NewTable.Rows.Add(NewRow);
            }
            Lup.Properties.DataSource = NewTable;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "Name";
            if (NewTable.Rows.Count > 0)
            {
                Lup.EditValue = Comm.IsNullOrEmptyReturnZero(NewTable.Rows[0]["ID"].ToString());
            }
            dr = StaticData.dtSysBase.Select(" Type='" + _Type + "' AND S=1");
            if (dr.Length > 0)
            {
                Lup.EditValue = Comm.IsNullOrEmptyReturnZero(dr[0]["ID"].ToString());
            }
            SetLookUpEdit(Lup);
        }

        /// <summary>
        /// Only the Name values reach the combo box, and they are appended to Items without
        /// clearing it. Calling this twice on one control therefore lists every name twice. The ID
        /// column of NewTable is built but never read.
        /// </summary>
        public static void BindComboBoxEdit(ComboBoxEdit Lup, string _Type)
        {
            DataRow[] dr;
            dr = StaticData.dtSysBase.Select("Type='" + _Type + "'", "xh");
            DataTable NewTable = new DataTable();
            NewTable.Columns.Add("ID", typeof(int));
            NewTable.Columns.Add("Name", typeof(string));
            for (int i = 0; i < dr.Length; i++)
            {
                DataRow NewRow = NewTable.NewRow();
                NewRow["ID"] = Comm.IsNullOrEmptyReturnZero(dr[i]["ID"].ToString());
                NewRow["Name"] = Comm.IsNullOrEmptyReturnEmpty(dr[i]["Name"].ToString());
                NewTable.Rows.Add(NewRow);
            }
            for (int i = 0; i < NewTable.Rows.Count; i++)
            {
                Lup.Properties.Items.Add(NewTable.Rows[i]["Name"].ToString());
            }
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        /// <param name="Lup"></param>
        /// <param name="_Type"></param>
        public static void BindLookUpEdit(LookUpEdit Lup, string _Type, string where)
        {
            // For the "压力单位" type the current display text is kept with "(A)" and "(G)" removed,
            // so a matching unit can be reselected after the list is rebuilt. For example,
            // "MPa(G)" becomes "MPa".
            string text = "";
            if (_Type == "压力单位")
            {
                text = Comm.IsNullOrEmptyReturnEmpty(Lup.Text).ToString().Replace("(A)", "").Replace("(G)", "");
            }
            DataRow[] dr;
            // where is raw filter syntax for DataTable.Select that is joined to the type condition
            // with "and". Callers must pass a valid expression over dtSysBase columns.
            dr = StaticData.dtSysBase.Select("Type='" + _Type + "' and " + where, "xh");
            DataTable NewTable = new DataTable();
            NewTable.Columns.Add("ID", typeof(int));
            NewTable.Columns.Add("Name", typeof(string));
            DataRow NewRow = NewTable.NewRow();
            NewRow["ID"] = "0";
            NewRow["Name"] = "请选择";
            NewTable.Rows.Add(NewRow);
            for (int i = 0; i < dr.Length; i++)
            {
                NewRow = NewTable.NewRow();
                NewRow["ID"] = Comm.IsNullOrEmptyReturnZero(dr[i]["ID"].ToString());
                NewRow["Name"] = Comm.IsNullOrEmptyReturnEmpty(dr[i]["Name"].ToString());
                NewTable.Rows.Add(NewRow);
            }
            Lup.Properties.DataSource = NewTable;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "Name";
            // When a stripped unit text exists, every row whose Name contains it is checked and
            // the loop does not stop. The last match therefore wins: with "MPa" and rows "MPa(A)"
            // and "MPa(G)", the value becomes the ID of "MPa(G)". If nothing matches, EditValue
            // keeps whatever value it had before the rebind.
            if (text != "")
            {
                for (int i = 0; i < NewTable.Rows.Count; i++)
                {
                    if (NewTable.Rows[i]["Name"].ToString().Contains(text))
                    {
                        Lup.EditValue = Comm.IsNullOrEmptyReturnZero(NewTable.Rows[i]["ID"].ToString());
                    }
                }
            }
            else
            {
                if (NewTable.Rows.Count > 0)
                {
                    // Without a remembered unit the first row is selected, which here is always
                    // the "请选择" placeholder with ID 0.
                    Lup.EditValue = Comm.IsNullOrEmptyReturnZero(NewTable.Rows[0]["ID"].ToString());
                }
            }
            SetLookUpEdit(Lup);
        }

        public static void BindLookUpEditNoSelect(LookUpEdit Lup, string _Type, string where)
        {
            string text = "";
            // The unit to reselect comes from the current EditValue, looked up by ID in dtSysBase,
            // rather than from the control's text. An editor with no value therefore yields no row
            // and leaves text empty.
            if (_Type == "压力单位")
            {
                DataRow[] dr1 = StaticData.dtSysBase.Select("ID=" + Comm.IsNullOrEmptyReturnZero(Lup.EditValue));
                if (dr1.Length > 0)
                {
                    text = Comm.IsNullOrEmptyReturnEmpty(dr1[0]["Name"].ToString()).ToString().Replace("(A)", "").Replace("(G)", "");
                }
            }
            // Here where is wrapped in parentheses before being joined, so an OR inside it stays
            // grouped under the type condition.
            DataRow[] dr = StaticData.dtSysBase.Select("Type='" + _Type + "' and (" + where + ")", "xh");
            DataTable NewTable = new DataTable();
            NewTable.Columns.Add("ID", typeof(int));
            NewTable.Columns.Add("Name", typeof(string));
            for (int i = 0; i < dr.Length; i++)
            {
                DataRow NewRow = NewTable.NewRow();
                NewRow["ID"] = Comm.IsNullOrEmptyReturnZero(dr[i]["ID"].ToString());
                NewRow["Name"] = Comm.IsNullOrEmptyReturnEmpty(dr[i]["Name"].ToString());
                NewTable.Rows.Add(NewRow);
            }
            Lup.Properties.DataSource = NewTable;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "Name";
            if (text != "")
            {
                for (int i = 0; i < NewTable.Rows.Count; i++)
                {
                    if (NewTable.Rows[i]["Name"].ToString().Contains(text))
                    {
                        Lup.EditValue = Comm.IsNullOrEmptyReturnZero(NewTable.Rows[i]["ID"].ToString());
                    }
                }
            }
            else
            {
                // Without a remembered unit the first filtered row by xh is selected. An empty
                // result leaves EditValue as it was.
                if (NewTable.Rows.Count > 0)
                {
                    Lup.EditValue = Comm.IsNullOrEmptyReturnZero(NewTable.Rows[0]["ID"].ToString());
                }
            }
            SetLookUpEdit(Lup);
        }

        /// <summary>
        /// Search-lookup counterpart of BindLookUpEditNoSelect with no extra filter. It sets the
        /// data source, members and value but does not call SetLookUpEdit, so the popup grid
        /// columns are not rebuilt here.
        /// </summary>
        public static void BindLookUpEditNoSelect(SearchLookUpEdit Lup, string _Type)
        {
            string text = "";
            if (_Type == "压力单位")
            {
                DataRow[] dr1 = StaticData.dtSysBase.Select("ID=" + Comm.IsNullOrEmptyReturnZero(Lup.EditValue));
                if (dr1.Length > 0)
                {
                    text = Comm.IsNullOrEmptyReturnEmpty(dr1[0]["Name"].ToString()).ToString().Replace("(A)", "").Replace("(G)", "");
                }
            }
            DataRow[] dr = StaticData.dtSysBase.Select("Type='" + _Type + "'", "xh");
            DataTable NewTable = new DataTable();
            NewTable.Columns.Add("ID", typeof(int));
            NewTable.Columns.Add("Name", typeof(string));
            for (int i = 0; i < dr.Length; i++)
            {
                DataRow NewRow = NewTable.NewRow();
                NewRow["ID"] = Comm.IsNullOrEmptyReturnZero(dr[i]["ID"].ToString());
                NewRow["Name"] = Comm.IsNullOrEmptyReturnEmpty(dr[i]["Name"].ToString());
                NewTable.Rows.Add(NewRow);
            }
            Lup.Properties.DataSource = NewTable;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "Name";
            if (text != "")
            {
                for (int i = 0; i < NewTable.Rows.Count; i++)
                {
                    if (NewTable.Rows[i]["Name"].ToString().Contains(text))
                    {
                        Lup.EditValue = Comm.IsNullOrEmptyReturnZero(NewTable.Rows[i]["ID"].ToString());
                    }
                }
            }
            else
            {
                if (NewTable.Rows.Count > 0)
                {
                    Lup.EditValue = Comm.IsNullOrEmptyReturnZero(NewTable.Rows[0]["ID"].ToString());
                }
            }
        }

        #region 流体及气体
        /// <summary>
        /// Binds a one-row list whose value and display text are the same string, so EditValue
        /// holds the fluid name itself rather than an ID.
        /// </summary>
        public static void BindWater(LookUpEdit Lup)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("FluidName", typeof(string));
            DataRow NewRow = dt.NewRow();
            NewRow["FluidName"] = "水";
            dt.Rows.Add(NewRow);
            Lup.Properties.DataSource = dt;
            Lup.Properties.ValueMember = "FluidName";
            Lup.Properties.DisplayMember = "FluidName";
            if (dt.Rows.Count > 0)
            {
                Lup.EditValue = dt.Rows[0]["FluidName"]; ;
            }
            SetLookUpEdit(Lup);
        }
        public static void BindYt(LookUpEdit Lup)
        {
            // Reads the Liquid table on every call, ordered by xh and then by name. The first row,
            // if any, becomes the initial value.
            DataTable dr = Comm.ExecuteDataTable("Select ID,[FluidName] FROM  Liquid order by xh asc,FluidName ");
            Lup.Properties.DataSource = dr;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "FluidName";
            if (dr.Rows.Count > 0)
            {
                Lup.EditValue = dr.Rows[0]["ID"]; ;
            }
            SetLookUpEdit(Lup);
        }
        public static void BindYt(DevExpress.XtraEditors.ListBoxControl LiB)
        {
            DataTable dr = Comm.ExecuteDataTable("Select ID,[FluidName] FROM  Liquid order by xh asc,FluidName ");
            // ValueMember and DisplayMember are set before DataSource so the list box binds to the
            // right columns as soon as the table is assigned.
            LiB.ValueMember = "ID";
            LiB.DisplayMember = "FluidName";
            LiB.DataSource = dr;
        }

        public static void BindQt(LookUpEdit Lup)
        {
            // Gas rows except ID 61 are listed here. BindZq lists only ID 61, so the two lists
            // split the Gas table between them.
            DataTable dr = Comm.ExecuteDataTable("Select ID,[FluidName] FROM  Gas where id<>61 order by xh,FluidName  ");
            Lup.Properties.DataSource = dr;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "FluidName";
            if (dr.Rows.Count > 0)
            {
                Lup.EditValue = dr.Rows[0]["ID"]; ;
            }
            SetLookUpEdit(Lup);
        }

        public static void BindQt(DevExpress.XtraEditors.ListBoxControl Lib)
        {
            DataTable dr = Comm.ExecuteDataTable("Select ID,[FluidName] FROM  Gas where id<>61 order by xh,FluidName ");
            Lib.ValueMember = "ID";
            Lib.DisplayMember = "FluidName";
            Lib.DataSource = dr;
        }

        public static void BindZq(LookUpEdit Lup)
        {
            // Lists only Gas row 61, the one excluded by BindQt.
            DataTable dr = Comm.ExecuteDataTable("Select ID,[FluidName] FROM  Gas where id=61 order by xh,FluidName ");
            Lup.Properties.DataSource = dr;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "FluidName";
            if (dr.Rows.Count > 0)
            {
                Lup.EditValue = dr.Rows[0]["ID"]; ;
            }
            // ItemIndex 0 selects the first row, the same one EditValue was just set to. With an
            // empty result the index still points at position 0.
            Lup.ItemIndex = 0;
            SetLookUpEdit(Lup);
        }
        #endregion

        #region 管道规格
        public static void BindGdCc(LookUpEdit Lup)
        {
            string text = "";
            // The current value is saved before the data source is replaced, so a previously
            // chosen size can be restored at the end.
            text = Comm.IsNullOrEmptyReturnEmpty(Lup.EditValue);
            // The unit mode decides the display: in mm mode the Size text is both value and
            // display, and in inch mode the Inch text is displayed while Size stays the value.
            if (StaticData.CcDwType == StaticData.SqlCcDwType.mm)
            {
                // Clone copies the full column schema of dtPipeSch but no rows. The loop then adds
                // one row per distinct Size and fills only the Size column.
                DataTable dt = StaticData.dtPipeSch.Clone();
                for (int i = 0; i < StaticData.dtPipeSch.Rows.Count; i++)
                {
                    // The duplicate check runs Select on the rows added so far. Each Size appears
                    // once, at the position of its first occurrence in dtPipeSch.
                    if (dt.Select("Size='" + StaticData.dtPipeSch.Rows[i]["Size"].ToString() + "'").Length <= 0)
                    {
                        DataRow NewRow = dt.NewRow();
                        NewRow["Size"] = StaticData.dtPipeSch.Rows[i]["Size"];
                        dt.Rows.Add(NewRow);
                    }
                }
                DataRow NewRow1 = dt.NewRow();
                NewRow1["Size"] = "请选择";
                // The placeholder is inserted at index 0 with "请选择" as its Size, so in mm mode the
                // placeholder's value is that text.
                dt.Rows.InsertAt(NewRow1, 0);
                Lup.Properties.DataSource = dt;
                Lup.Properties.ValueMember = "Size";
                Lup.Properties.DisplayMember = "Size";
                Lup.ItemIndex = 0;
                SetLookUpEdit(Lup);
            }
            else
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Size", typeof(string));
                dt.Columns.Add("Inch", typeof(string));
                for (int i = 0; i < StaticData.dtPipeSch.Rows.Count; i++)
                {
                    // In inch mode the Inch text is taken from the first dtPipeSch row of each
                    // Size. Later rows with the same Size but a different Inch are dropped.
                    if (dt.Select("Size='" + StaticData.dtPipeSch.Rows[i]["Size"].ToString() + "'").Length <= 0)
                    {
                        DataRow NewRow = dt.NewRow();
                        NewRow["Size"] = StaticData.dtPipeSch.Rows[i]["Size"];
                        NewRow["Inch"] = StaticData.dtPipeSch.Rows[i]["Inch"];
                        dt.Rows.Add(NewRow);
                    }
                }
                DataRow NewRow1 = dt.NewRow();
                NewRow1["Inch"] = "请选择";
                // In inch mode the placeholder's value is "0" while "请选择" is displayed.
                NewRow1["Size"] = "0";
                dt.Rows.InsertAt(NewRow1, 0);
                Lup.Properties.DataSource = dt;
                Lup.Properties.ValueMember = "Size";
                Lup.Properties.DisplayMember = "Inch";
                Lup.ItemIndex = 0;
                SetLookUpEdit(Lup);
            }
            // A previously held size is put back after the rebuild. If it is not in the new list,
            // the editor holds a value with no matching row.
            if (text != "")
            {
                Lup.EditValue = text;
            }
        }

        public static void BindGdSch(LookUpEdit Lup, string Size)
        {
            // Lists the Sch values of every dtPipeSch row with the given Size, in table order and
            // without removing duplicates, after a "请选择" row.
            DataRow[] dr = StaticData.dtPipeSch.Select("[Size]='" + Size + "'");
            DataTable dt = new DataTable();
            dt.Columns.Add("Sch");
            DataRow row = dt.NewRow();
            row["Sch"] = "请选择";
            dt.Rows.InsertAt(row, 0);
            for (int i2 = 0; i2 < dr.Length; i2++)
            {
                DataRow NewRow = dt.NewRow();
                NewRow["Sch"] = dr[i2]["Sch"];
                dt.Rows.Add(NewRow);
            }
            Lup.Properties.DataSource = dt;
            Lup.Properties.ValueMember = "Sch";
            Lup.Properties.DisplayMember = "Sch";
            Lup.ItemIndex = 0;
            SetLookUpEdit(Lup);
        }
        #endregion

        #region LookUpEdit
        /// <summary>
        /// Configures a grid-embedded lookup for immediate, auto-filtering popups. It adds a column
        /// for DisplayMember without removing existing columns, so it relies on DisplayMember being
        /// set first.
        /// </summary>
        public static void SetLookUpEdit(RepositoryItemLookUpEdit Lup)
        {
            Lup.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            Lup.Properties.ImmediatePopup = true;
            // AutoSearchColumnIndex is set to 1 in every overload here, while each popup gets
            // exactly one added column.
            Lup.Properties.AutoSearchColumnIndex = 1;
            Lup.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoFilter;

            Lup.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo(Lup.Properties.DisplayMember));
            Lup.NullText = "";
        }

        /// <summary>
        /// 设置查询下拉弹出
        /// </summary>
        /// <param name="Lup"></param>
        public static void SetLookUpEdit(LookUpEdit Lup)
        {
            Lup.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            Lup.Properties.ImmediatePopup = true;
            Lup.Properties.AutoSearchColumnIndex = 1;
            Lup.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoFilter;

            // Only the first column is removed before a new one is added. Because every bind in
            // this class goes through here, a popup built only by this method keeps a single
            // column for the current DisplayMember.
            if (Lup.Properties.Columns.Count > 0)
            {
                Lup.Properties.Columns.RemoveAt(0);
            }

            Lup.Properties.NullText = "";
            Lup.Properties.ShowHeader = false;
            Lup.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo(Lup.Properties.DisplayMember));
            // The popup is at least as wide as the editor minus 16 pixels and at least 100 pixels
            // high. For example, a 200-pixel-wide editor gives a minimum of 184 by 100.
            Lup.Properties.PopupFormMinSize = new Size(Lup.Size.Width - 16, 100 );
            Lup.Properties.ShowFooter = false;
            Lup.Properties.ShowHeader = false;
        }

        /// <summary>
        /// 设置查询下拉弹出
        /// </summary>
        /// <param name="Lup"></param>
        public static void SetLookUpEdit(SearchLookUpEdit Lup)
        {
            Lup.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            Lup.Properties.ImmediatePopup = true;
            Lup.Properties.NullText = "";

            // The data source must be a DataTable; a DataView or other source makes this cast
            // throw InvalidCastException, and SetLookUpEditDataView handles the DataView case.
            DataTable dt = (DataTable)Lup.Properties.DataSource;
            Lup.Properties.View.Columns.Clear();
            // Every column except the value column becomes a visible grid column. For dtDwq, for
            // example, all fields are shown except ID, and BestFitColumns then sizes them to their
            // content.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (dt.Columns[i].ColumnName != Lup.Properties.ValueMember)
                {
                    Lup.Properties.View.Columns.AddVisible(dt.Columns[i].ColumnName);
                }
            }
            Lup.Properties.View.BestFitColumns();
        }

        /// <summary>
        /// Variant for a DataView source. Besides the value column it hides columns whose names
        /// occur in FilterColumn.
        /// </summary>
        public static void SetLookUpEditDataView(SearchLookUpEdit Lup, string FilterColumn)
        {
            Lup.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            Lup.Properties.ImmediatePopup = true;
            Lup.Properties.NullText = "";

            DataView dt = (DataView)Lup.Properties.DataSource;
            Lup.Properties.View.Columns.Clear();
            for (int i = 0; i < dt.Table.Columns.Count; i++)
            {
                // The test is a substring check on FilterColumn. With "阀门类型", both a column of
                // that exact name and a column named "类型" would be hidden.
                if (dt.Table.Columns[i].ColumnName != Lup.Properties.ValueMember && !FilterColumn.Contains(dt.Table.Columns[i].ColumnName))
                {
                    Lup.Properties.View.Columns.AddVisible(dt.Table.Columns[i].ColumnName);
                }
            }
            Lup.Properties.View.BestFitColumns();
        }
        #endregion

        #region 绑定表格查询下拉弹出
        /// <summary>
        /// Shows the cached StaticData.dtDwq in an 800×400 popup grid, storing ID and displaying
        /// the 型号 column. SetLookUpEdit then builds the grid columns from that table.
        /// </summary>
        public static void BindSearchLookUpEditDwq(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtDwq;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SLup.Properties.PopupFormSize = new Size(800, 400);
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditDcf(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtDcf;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SLup.Properties.PopupFormSize = new Size(800, 400);
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditQdZxq(SearchLookUpEdit SLup, LookUpEdit LupFmLx)
        {
            // The value is cleared before the source changes, so a selection from the previous
            // valve type does not remain once the filter changes.
            SLup.EditValue = null;
            // DefaultView is shared by every user of StaticData.dtQdZxq. The RowFilter set below
            // therefore also applies to anything else bound to that view.
            DataView dt = StaticData.dtQdZxq.DefaultView;
            SLup.Properties.DataSource = dt;
            // The filter keeps rows whose 阀门类型 contains the other editor's value. That editor must
            // hold a non-null EditValue, otherwise ToString throws NullReferenceException.
            dt.RowFilter = "阀门类型 like '%" + LupFmLx.EditValue.ToString() + "%'";
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SLup.Properties.PopupFormSize = new Size(800, 400);
            // The 阀门类型 column is hidden in the popup because every shown row already matches it.
            SetLookUpEditDataView(SLup, "阀门类型");
        }

        public static void BindSearchLookUpEditQdJxcZxq(SearchLookUpEdit SLup, LookUpEdit LupFmXh)
        {
            SLup.EditValue = null;
            DataView dt = StaticData.dtQdJxcZxq.DefaultView;
            SLup.Properties.DataSource = dt;
            // Same filtering as BindSearchLookUpEditQdZxq but on StaticData.dtQdJxcZxq's shared
            // DefaultView, keyed by the LupFmXh editor's value.
            dt.RowFilter = "阀门类型 like '%" + LupFmXh.EditValue.ToString() + "%'";
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SLup.Properties.PopupFormSize = new Size(800, 400);
            SetLookUpEditDataView(SLup, "阀门类型");
        }

        public static void BindSearchLookUpEditDdZxq(SearchLookUpEdit SLup)
        {
            // Columns are cleared here before binding as well. SetLookUpEdit clears them again
            // before re-adding.
            SLup.Properties.View.Columns.Clear();
            SLup.Properties.DataSource = StaticData.dtDdZxq;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SLup.Properties.PopupFormSize = new Size(800, 400);
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditCqg(SearchLookUpEdit SLup)
        {
            // The Cqg list displays its 容量 column and keeps the default popup size, unlike the
            // 800×400 type lists.
            SLup.Properties.DataSource = StaticData.dtCqg;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "容量";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditFwbsq(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtFwbsq;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditJyf(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtJyf;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditKpf(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtKpf;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditQkf(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtQkf;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditXwKg(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtXwKg;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditFdq(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtFdq;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditSlxh(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtSlXh;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditBwf(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtBwf;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SetLookUpEdit(SLup);
        }

        public static void BindSearchLookUpEditZlsZxq(SearchLookUpEdit SLup)
        {
            SLup.Properties.DataSource = StaticData.dtZlsZxq;
            SLup.Properties.ValueMember = "ID";
            SLup.Properties.DisplayMember = "型号";
            SLup.Properties.PopupFormSize = new Size(800, 400);
            SetLookUpEdit(SLup);
        }
        #endregion

        /// <summary>
        /// 根据上级目录ID获取信息
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="Lup"></param>
        public static void BindLookUpEdit(LookUpEdit Lup, int ParentID)
        {
            // Queries the database directly, unlike the Type-based overloads that read the cache.
            // Children of the parent are ordered by xh and then by name, the first becomes the
            // value, and no placeholder row is added.
            DataTable dt = Comm.ExecuteDataTable("SELECT ID,Name AS 名称 FROM SysBaseData where   ParentID=" + ParentID + " order by xh,Name");
            Lup.Properties.DataSource = dt;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "名称";
            if (dt.Rows.Count > 0)
            {
                Lup.EditValue = Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["ID"].ToString());
            }
            SetLookUpEdit(Lup);
        }
        /// <summary>
        /// 根据上级目录ID获取信息
        /// </summary>
        /// <param name="ParentID">上级目录ID</param>
        /// <param name="Lup"></param>
        public static void BindLookUpEdit(LookUpEdit Lup, string Type, int ParentID)
        {
            // Same as the ParentID-only overload but also filtered by type. The type is inlined
            // with single quotes doubled, so a name such as O'Ring stays inside the string
            // literal.
            DataTable dt = Comm.ExecuteDataTable("SELECT ID,Name AS 名称 FROM SysBaseData where   ParentID=" + ParentID + "  and type='" + (Type ?? "").Replace("'", "''") + "' order by xh,Name");
            Lup.Properties.DataSource = dt;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "名称";
            if (dt.Rows.Count > 0)
            {
                Lup.EditValue = Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["ID"].ToString());
            }
            SetLookUpEdit(Lup);
        }
        /// <summary>
        /// 根据上级目录ID获取下级目录信息
        /// </summary>
        /// <param name="ParentID">上级目录ID</param>
        /// <param name="Lup"></param>
        public static void BindKj(LookUpEdit Lup, int ParentID)
        {
            // The current selection is kept so it can be restored if it still exists among the new
            // parent's children.
            string OldValue = "";
            OldValue = Comm.IsNullOrEmptyReturnEmpty(Lup.EditValue);
            DataTable dt = new DataTable();
            if (ParentID != 0)
            {
                dt = Comm.ExecuteDataTable("SELECT ID,Name AS 名称,InCh AS 英寸 FROM SysBaseData where   ParentID=" + ParentID + " order by xh,Name");
            }
            else
            {
                // With ParentID 0 the query returns no rows but keeps the same columns, so the
                // placeholder row below can still fill ID, 名称 and 英寸.
                dt = Comm.ExecuteDataTable("SELECT ID,Name AS 名称,InCh AS 英寸 FROM SysBaseData where 1=0 order by xh,Name");
            }
            DataRow NewRow = dt.NewRow();
            NewRow["ID"] = 0;
            NewRow["名称"] = "请选择";
            NewRow["英寸"] = "请选择";
            dt.Rows.InsertAt(NewRow, 0);
            Lup.Properties.DataSource = dt;
            // The placeholder is always at index 0, so the value starts as 0 before the display
            // member is chosen.
            Lup.EditValue = Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["ID"]);
            // In inch mode the 英寸 column is shown, otherwise 名称. ID is the value in both cases.
            if (StaticData.CcDwType == StaticData.SqlCcDwType.inch)
            {
                Lup.Properties.ValueMember = "ID";
                Lup.Properties.DisplayMember = "英寸";
                SetLookUpEdit(Lup);
            }
            else
            {
                Lup.Properties.ValueMember = "ID";
                Lup.Properties.DisplayMember = "名称";
                SetLookUpEdit(Lup);
            }
            // The old value is restored only if it is not empty or zero. If the control then shows
            // no text, the ID is not among the new children and the value falls back to the
            // placeholder's 0.
            if (!Comm.IsNullOrEmptyZero(OldValue))
            {
                Lup.EditValue = Comm.IsNullOrEmptyReturnZero(OldValue);
                if (Lup.Text == "")
                {
                    Lup.EditValue = Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["ID"]);
                }
            }
        }
        /// <summary>
        /// 根据类型获取层级信息
        /// </summary>
        /// <param name="Lup"></param>
        /// <param name="_Type"></param>
        public static void BindLookUpEdit(RepositoryItemLookUpEdit Lup, string _Type)
        {
            // All rows of the type are loaded flat. The tree is then built from ParentID 0
            // downward, so rows whose ParentID chain does not lead to 0 never appear in the list.
            DataTable dtdata = Comm.ExecuteDataTable("SELECT ID,Name,xh,Demo,ParentID,Type,AutoCZ,Price FROM SysBaseData where Type='" + (_Type ?? "").Replace("'", "''") + "'");

            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("名称", typeof(string));
            // A blank row with ID 0 heads the list, so the grid cell can be set back to "nothing
            // selected".
            DataRow NewRow = dt.NewRow();
            NewRow["ID"] = 0;
            NewRow["名称"] = "";
            dt.Rows.Add(NewRow);

            // Starts at level 1, so top-level names have no indent and each deeper level adds two
            // spaces.
            GetLookUpEditNext(0, dtdata, ref dt, 1);

            Lup.NullText = "";
            Lup.Properties.DataSource = dt;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "名称";
            SetLookUpEdit(Lup);
        }
        /// <summary>
        /// 根据上级目录ID获取信息
        /// </summary>
        /// <param name="ParentID">上级目录ID</param>
        /// <param name="Lup"></param>
        public static void BindLookUpEdit(RepositoryItemLookUpEdit Lup, string _Type, int ParentID)
        {
            // Unlike the previous overload, this lists only the direct children of ParentID of the
            // given type, with no indentation or blank row.
            DataTable dtdata = Comm.ExecuteDataTable("SELECT ID,Name AS 名称 FROM SysBaseData where Type='" + (_Type ?? "").Replace("'", "''") + "' AND ParentID=" + ParentID);
            Lup.Properties.DataSource = dtdata;
            Lup.Properties.ValueMember = "ID";
            Lup.Properties.DisplayMember = "名称";
            SetLookUpEdit(Lup);
        }

        /// <summary>
        /// 获取供入库使用序号ID
        /// </summary>
        /// <param name="ParentID"></param>
        /// <returns></returns>
        public static string GetMaxXh(int ParentID, string type)
        {
            // The type is passed as an OleDb parameter while ParentID is formatted into the SQL as
            // an integer.
            OleDbParameter[] parameters = {
					new OleDbParameter("@TYPE", OleDbType.VarWChar)			};
            parameters[0].Value = type ?? "";
            // The next sequence number is the largest XH among siblings of the same parent and
            // type plus one. For example, a highest XH of 4 returns "5". The result is returned as
            // a string.
            return Convert.ToString(Comm.IsNullOrEmptyReturnZero(Comm.ExecuteScalar(String.Format("SELECT  MAX(XH) FROM SysBaseData WHERE ParentID={0} AND TYPE=@TYPE", ParentID), parameters)) + 1);
        }

        public static int GetMaxID()
        {
            // The next ID is the table-wide MAX(ID) plus one, so 41 gives 42. Add reads it at
            // insert time rather than relying on an identity column.
            return Comm.IsNullOrEmptyReturnZero(Comm.ExecuteScalar(String.Format("SELECT  MAX(ID) FROM SysBaseData"), null)) + 1;
        }

        /// <summary>
        /// Depth-first walk: each child row is appended immediately before its own descendants, so
        /// the flat list reads like an outline. The ParentID links in dt must form a tree without
        /// cycles, otherwise the recursion never ends.
        /// </summary>
        public static void GetLookUpEditNext(int ParentID, DataTable dt, ref DataTable dtReturn, int Level)
        {
            DataRow[] dr1 = dt.Select(String.Format("ParentID={0}", ParentID));
            string Leve = "";
            // Builds 2×(Level−1) spaces. Level 1 gives "", and level 3 gives four spaces.
            for (int i = 0; i < Level - 1; i++)
            {
                Leve = Leve + "  ";
            }
            for (int i = 0; i < dr1.Length; i++)
            {
                DataRow NewRow = dtReturn.NewRow();
                NewRow["ID"] = dr1[i]["ID"];
                // Only the ID and the indented name are copied. For example, a row "阀体" (ID 5,
                // parent 0) followed by its child "阀盖" (parent 5) gives "阀体" and then "  阀盖".
                NewRow["名称"] = Leve + dr1[i]["Name"];
                dtReturn.Rows.Add(NewRow);
                int _Level = Level + 1;
                GetLookUpEditNext(Comm.IsNullOrEmptyReturnZero(dr1[i]["ID"].ToString()), dt, ref dtReturn, _Level);
            }
        }


        /// <summary>
        /// 添加一条数据
        /// </summary>
        public static bool Add(SysBaseData model)
        {
            try
            {
                // AutoCZ is written as 0 or 1. SetValue reads back both "1" and "true" as true.
                int auto = 0;
                if (model.AutoCZ)
                {
                    auto = 1;
                }
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into SysBaseData(");
                strSql.Append("ID,Name,ParentID,Type,XH,DEMO,AUTOCZ,Price)");
                strSql.Append(" values (");
                // ID, ParentID, xh, the AutoCZ flag and Price are inlined as numbers. Only the
                // three text fields go through parameters.
                strSql.Append(GetMaxID() + ",@Name," + model.ParentID + ",@Type," + model.xh + ",@Demo," + auto + "," + model.Price + ")");
                // OleDb binds parameters by position, not by name. This array must therefore
                // follow the order of the placeholders in the SQL: Name, Type, Demo.
                OleDbParameter[] parameters = {
					new OleDbParameter("@Name", OleDbType.VarWChar),
					new OleDbParameter("@Type", OleDbType.VarWChar),
					new OleDbParameter("@Demo", OleDbType.VarWChar)			};
                parameters[0].Value = model.Name ?? "";
                parameters[1].Value = model.Type ?? "";
                parameters[2].Value = model.Demo ?? "";
                // Success means at least one row was inserted.
                if (Comm.ExecuteNonQuery(strSql.ToString(), parameters) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any exception, including a duplicate-key or database error, is swallowed and
                // reported only as false.
                return false;
            }

        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static bool Update(SysBaseData model)
        {
            try
            {
                int auto = 0;
                if (model.AutoCZ)
                {
                    auto = 1;
                }
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update SysBaseData set ");
                strSql.Append("Name=@Name,");
                strSql.Append("xh=" + model.xh + ",");
                strSql.Append("Demo=@Demo,");
                strSql.Append("ParentID=" + model.ParentID + ",");
                strSql.Append("Type=@Type,");
                strSql.Append("AutoCZ=" + auto + ",");
                strSql.Append("Price=" + model.Price);
                strSql.Append(" where ID=" + model.ID + " ");
                // The positional order here is Name, Demo, Type, which matches the order of the
                // placeholders in the SET clause above. Reordering either side would swap the
                // stored values.
                OleDbParameter[] parameters = {
					new OleDbParameter("@Name", OleDbType.VarWChar),
					new OleDbParameter("@Demo", OleDbType.VarWChar),
					new OleDbParameter("@Type", OleDbType.VarWChar)			};
                parameters[0].Value = model.Name ?? "";
                parameters[1].Value = model.Demo ?? "";
                parameters[2].Value = model.Type ?? "";
                // Returns false when no row has the given ID as well as when the update throws.
                if (Comm.ExecuteNonQuery(strSql.ToString(), parameters) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool Delete(int ID)
        {

            // Unlike Add and Update, no exception is caught here, so database errors reach the
            // caller. Deleting a parent row does not touch its children.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from SysBaseData ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            if (Comm.ExecuteNonQuery(strSql.ToString(), parameters) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static SysBaseData GetModel(int ID)
        {

            // Reads the cached dtSysBase, not the database. Changes made by Add, Update or Delete
            // show up here only after that cache is reloaded.
            DataRow[] dr1 = StaticData.dtSysBase.Select("ID=" + ID);
            return SetValue(dr1);
        }
        public static SysBaseData SetValue(DataRow[] drs)
        {
            // Only the first row is used, and an empty array returns null. Callers of every
            // GetModel overload must handle null.
            if (drs.Length > 0)
            {


                SysBaseData model = new SysBaseData();
                // Empty ID, xh, ParentID, AutoCZ and Price cells leave the model's defaults in
                // place. A non-numeric ID or ParentID makes int.Parse throw FormatException.
                if (drs[0]["ID"].ToString() != "")
                {
                    model.ID = int.Parse(drs[0]["ID"].ToString());
                }
                model.Name = drs[0]["Name"].ToString();
                // Inch and R are read unconditionally, so the source rows must come from a table
                // that has those columns.
                model.Inch = drs[0]["Inch"].ToString();
                model.R = Comm.IsNullOrEmptyReturnDZero(drs[0]["R"].ToString());
                if (drs[0]["xh"].ToString() != "")
                {
                    model.xh = Comm.IsNullOrEmptyReturnDZero(drs[0]["xh"].ToString());
                }
                model.Demo = drs[0]["Demo"].ToString();
                if (drs[0]["ParentID"].ToString() != "")
                {
                    model.ParentID = int.Parse(drs[0]["ParentID"].ToString());
                }
                model.Type = drs[0]["Type"].ToString();
                if (drs[0]["AutoCZ"].ToString() != "")
                {
                    // "1", and "true" in any letter case, mean true. Any other non-empty text,
                    // such as "0" or "False", gives false.
                    if (drs[0]["AutoCZ"].ToString() == "1" || drs[0]["AutoCZ"].ToString().ToLower() == "true")
                    {
                        model.AutoCZ = true;
                    }
                    else
                    {
                        model.AutoCZ = false;
                    }
                }
                if (drs[0]["Price"].ToString() != "")
                {
                    model.Price = Comm.IsNullOrEmptyReturnDZero(drs[0]["Price"].ToString());
                }
                return model;
            }
            return null;
        }
        public static SysBaseData GetModel(string Type, string Name)
        {

            // The name has its single quotes doubled, so names containing an apostrophe still
            // match. The type is inlined unchanged.
            DataRow[] dr1 = StaticData.dtSysBase.Select("Type='" + Type + "' AND Name='" + (Name ?? "").Replace("'", "''") + "'");
            return SetValue(dr1);
        }
        public static SysBaseData GetModel(string Type)
        {

            // Returns the first row of the type in the cache's table order, or null if the type
            // has none.
            DataRow[] dr1 = StaticData.dtSysBase.Select("Type='" + Type + "'");
            return SetValue(dr1);
        }
        public static SysBaseData GetModel(string Type, string Name, int ParentID)
        {

            // Adding the parent narrows the match to one branch, so the same name can exist under
            // different parents.
            DataRow[] dr1 = StaticData.dtSysBase.Select("Type='" + Type + "' AND Name='" + (Name ?? "").Replace("'", "''") + "' AND ParentID=" + ParentID);
            return SetValue(dr1);
        }
    }
}
