/*
 * Builds the main valve-selection window: a toolbar on top, a project tree on the left, the
 * selection panel (UcJs) on the right and a progress bar at the bottom. Toolbar clicks go to the
 * tree's popup-menu operations, the selection panel, printing, and Excel export or import. The
 * tree is also published through the static Comm.tl. Level-1 nodes are projects and level-2 nodes
 * are the tags under them, and several handlers check these levels before acting.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using NPOI.SS.UserModel;
using ValveEnt;

namespace ValveSql
{
    /// <summary>
    /// 主窗体:左边项目/位号树(右键菜单),右边选型界面,上方工具栏,下方进度条
    /// </summary>
    public class FrmMain : Form
    {
        public BarManager barManager = new BarManager();
        public Bar bar = new Bar();
        public BarButtonItem BarNew, BarSave, BarDel, BarJsXx, BarPrint, BarDcExcel, BarDrExcel, BarRefresh, BarClose;
        public TreeList tl = new TreeList();
        public PopupMenu popupMenu = new PopupMenu();
        public SqlPopupMenuOper popupOper;
        public SplitContainer splitMain = new SplitContainer();
        public UcJs ucJs;
        public ProgressBarControl progressBar = new ProgressBarControl();

        public FrmMain()
        {
            Text = "调节阀选型";
            Size = new Size(1200, 800);
            StartPosition = FormStartPosition.CenterScreen;

            //工具栏图片占位
            if (Comm._SmallImgC == null)
            {
                // The shared image collections are filled with blank 16 and 32 pixel bitmaps only
                // the first time, so later forms reuse them.
                Comm._SmallImgC = new DevExpress.Utils.ImageCollection();
                Comm._BigImgC = new DevExpress.Utils.ImageCollection();
                for (int i = 0; i < 75; i++)
                {
                    Comm._SmallImgC.Images.Add(new Bitmap(16, 16));
                    Comm._BigImgC.Images.Add(new Bitmap(32, 32));
                }
            }
            BarNew = AddBarItem("BarNew", "新增项目");
            BarSave = AddBarItem("BarSave", "保存");
            BarDel = AddBarItem("BarDel", "删除");
            BarJsXx = AddBarItem("BarJsXx", "计算");
            BarPrint = AddBarItem("BarPrint", "打印");
            BarDcExcel = AddBarItem("BarDcExcel", "导出Excel");
            BarDrExcel = AddBarItem("BarDrExcel", "导入Excel");
            BarRefresh = AddBarItem("BarRefresh", "刷新");
            //基础数据维护
            AddBarItem("BarSysBase", "基础数据").ItemClick += (s, e) => { using (FrmSysBaseData frm = new FrmSysBaseData()) frm.ShowDialog(this); };
            BarClose = AddBarItem("BarClose", "关闭");
            new SqlbarManagerOper(barManager, StaticData.SqlImageType.Small);
            BarNew.ItemClick += (s, e) => SqlPopupMenuOper.NewItem(tl);
            BarDel.ItemClick += BarDel_ItemClick;
            BarDcExcel.ItemClick += BarDcExcel_ItemClick;
            BarPrint.ItemClick += BarPrint_ItemClick;
            BarDrExcel.ItemClick += BarDrExcel_ItemClick;
            BarRefresh.ItemClick += (s, e) => Comm.BindTree(tl);
            BarClose.ItemClick += (s, e) => Close();

            //左边树、右键菜单
            tl.Dock = DockStyle.Fill;
            // Comm.tl is set before the first bind so that code outside the form, such as
            // Program.Main, can reach the tree.
            Comm.tl = tl;
            Comm.BindTree(tl);
            popupOper = new SqlPopupMenuOper(popupMenu, tl);

            splitMain.Dock = DockStyle.Fill;
            splitMain.FixedPanel = FixedPanel.Panel1;
            // The splitter distance is applied on Load, once the form has its size; with Panel1
            // fixed, the tree keeps that width when the form is resized.
            Load += (s, e) => splitMain.SplitterDistance = 260;
            splitMain.Panel1.Controls.Add(tl);
            //右边选型界面:计算、保存,树上选中位号时读入
            ucJs = new UcJs();
            splitMain.Panel2.Controls.Add(ucJs);
            BarJsXx.ItemClick += (s, e) => ucJs.BarJsXx();
            BarSave.ItemClick += (s, e) => ucJs.BarSave();
            tl.FocusedNodeChanged += ucJs.tl_FocusedNodeChanged;
            // The handler is attached after the tree is bound, so it is called once by hand to
            // load whatever node is focused at start.
            ucJs.tl_FocusedNodeChanged(tl, new FocusedNodeChangedEventArgs(tl.FocusedNode));

            progressBar.Dock = DockStyle.Bottom;
            new SqlprogressBarControlOper(progressBar);

            // Docking is laid out from the last added control backwards, so the bottom progress
            // bar is placed before the fill split takes the remaining space.
            Controls.Add(splitMain);
            Controls.Add(progressBar);
            Controls.Add(bar);
        }

        /// <summary>
        /// Each item is registered with the manager and appended to the bar, so the order of calls
        /// is the order on the toolbar.
        /// </summary>
        BarButtonItem AddBarItem(string name, string caption)
        {
            BarButtonItem bb = new BarButtonItem();
            bb.Name = name;
            bb.Caption = caption;
            barManager.Items.Add(bb);
            bar.AddItem(bb);
            return bb;
        }

        /// <summary>
        /// 删除选中的位号(同右键菜单"删除位号")
        /// </summary>
        void BarDel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only tag nodes are deleted, through the same handler as the context menu; a focused
            // project or no focus does nothing.
            if (tl.FocusedNode != null && tl.FocusedNode.Level == 2)
            {
                popupOper.BarDelFile_ItemClick(sender, e);
            }
        }

        /// <summary>
        /// 打印勾选的位号:是=规格书(每个位号一页),否=明细表(每个位号一行);文件存到Template目录并打开
        /// </summary>
        void BarPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            // GetCheckedNodes gives the checked tag IDs joined by commas, or an empty string when
            // none is checked.
            string ids = SqlTreeListOper.GetCheckedNodes(tl);
            if (ids == "")
            {
                SqlMessageBox.MsgBox(TsData.PleaseSelectWh);
            }
            else if (SqlMessageBox.MsgBoxYesNo("是:打印规格书(每个位号一页)\n否:打印明细表") == DialogResult.Yes)
            {
                SqlPrint.PrintDatasheets(ids);
            }
            else
            {
                SqlPrint.ToExeclByTemp(ids);
            }
        }

        /// <summary>
        /// 导出Excel:有勾选的位号时导出其数据表,否则导出树
        /// </summary>
        void BarDcExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            string ids = SqlTreeListOper.GetCheckedNodes(tl);
            if (ids == "")
            {
                Comm.ToExecl(tl);
            }
            else
            {
                new NPOIExcelHelper().DataToExcel(GetDcData(ids), "导出Excel");
            }
        }

        /// <summary>
        /// 存基础数据ID的列:导出时换成名称(尺寸列按尺寸单位),导入时换回ID
        /// </summary>
        static readonly string[] SysBaseColumns = { TsData.PJzLx, TsData.PFmLx, TsData.PFmXh, TsData.PLlTx, TsData.PJzLlDw, TsData.PXlDj };
        static readonly string[] SysBaseKjColumns = { TsData.PGcTj, TsData.PFxNj };

        /// <summary>
        /// 勾选位号的数据表,ID换成名称,列名同Excel表头
        /// </summary>
        public static DataTable GetDcData(string ids)
        {
            // Each ID becomes a positional OleDb parameter, because OleDb matches ? placeholders
            // by order and not by the @WhID names. For "3,7" the clause is in (?,?) with values 3
            // and 7, and an empty piece becomes 0.
            string[] id = ids.Split(',');
            OleDbParameter[] parms = new OleDbParameter[id.Length];
            for (int i = 0; i < id.Length; i++)
            {
                parms[i] = new OleDbParameter("@WhID" + i, Comm.IsNullOrEmptyReturnZero(id[i]));
            }
            // JzLx is selected twice, raw and under a header alias, and the raw column is dropped
            // once UpdateJzMcData has run. The update loops below pass TsData constants as column
            // names, so the aliases must match them.
            DataTable dt = Comm.ExecuteDataTable("Select Weihao as 位号,WhName as 位号名称,JzLx,JzLx as 介质类型,JzMc as 介质名称,FmLx as 阀门类型,FmXh as 阀门型号,LlTx as 流量特性,"
                + "RdCcDw as 尺寸单位,GcTj as 公称通径,FxNj as 阀座直径,JzLlDw as 介质流量单位,JzLlMax as 最大介质流量,JzLlZc as 正常介质流量,JzLlMin as 最小介质流量,"
                + "JsCvMax as 最大计算CV,XlDj as 泄漏等级 from Weihao where WhID in (" + string.Join(",", Array.ConvertAll(id, x => "?")) + ") order by WhID", parms);
            SqlPrint.UpdateJzMcData(dt, TsData.PJzMc);
            dt.Columns.Remove("JzLx");
            foreach (string c in SysBaseColumns)
            {
                SqlPrint.UpdateSysBaseData(dt, c);
            }
            foreach (string c in SysBaseKjColumns)
            {
                SqlPrint.UpdateSysBaseKjData(dt, c);
            }
            return dt;
        }

        /// <summary>
        /// 导入Excel:所选文件第一个工作表的首行为位号字段的标题,其后每行为焦点项目的一个位号,
        /// 按位号名称找到(没有则新增),读出原值,盖上该行的值(名称换回ID),导入保存,最后重新绑定树
        /// </summary>
        void BarDrExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A focused tag stands for its parent project; if that doesn't lead to a level-1 node,
            // the import stops.
            TreeListNode item = tl.FocusedNode != null && tl.FocusedNode.Level == 2 ? tl.FocusedNode.ParentNode : tl.FocusedNode;
            if (item == null || item.Level != 1)
            {
                SqlMessageBox.MsgBox("请选择项目!");
                return;
            }
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "excel文件|*.xls;*.xlsx";
            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            ISheet sheet = new NPOIExcelHelper().ReadExeclFile(ofd.FileName);
            if (sheet == null || sheet.GetRow(0) == null)
            {
                return;
            }
            // Header cells are mapped to WeiHao properties through Field, and unknown headers are
            // dropped. Each entry keeps its column index, its trimmed caption and its property.
            var fields = sheet.GetRow(0).Cells.Select(c => new { c.ColumnIndex, Caption = c.ToString().Trim(), Field = Field(c.ToString().Trim()) }).Where(f => f.Field != null).ToList();
            // LastRowNum is the zero-based index of the last row, hence <=; row 0 is the header.
            for (int r = 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                // A missing row yields empty text, and a missing cell converts to an empty string,
                // so Trim never sees null.
                Func<int, string> cell = i => row == null ? "" : Convert.ToString(row.GetCell(i)).Trim();
                // The name comes from the column mapped to WhName; rows without a name, or sheets
                // without such a column, are skipped.
                string name = fields.Where(f => f.Field.Name == "WhName").Select(f => cell(f.ColumnIndex)).FirstOrDefault();
                if (Comm.IsNullOrEmpty(name))
                {
                    continue;
                }
                // The tag is looked up by project ID and name; when it is absent, NewFile creates
                // it under the project and its returned ID is used.
                DataTable dt = Comm.ExecuteDataTable("Select WhID from Weihao where ItemID=? and WhName=?",
                    new[] { new OleDbParameter("@ItemID", Comm.IsNullOrEmptyReturnZero(item.GetValue("ID").ToString())), new OleDbParameter("@WhName", name) });
                int whid = dt.Rows.Count > 0 ? Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["WhID"].ToString()) : SqlPopupMenuOper.NewFile(item, name);
                // Loading the stored tag first means columns missing from the sheet keep their
                // current values.
                WeiHao wh = SqlJs.GetWeiHao(whid);
                wh.WhID = whid;
                foreach (var f in fields)
                {
                    string v = cell(f.ColumnIndex);
                    // Fields are applied in header order, so if the JzLx column comes before the
                    // medium-name column, the type that picks the liquid or gas table is already
                    // the imported one. Other base-data columns resolve against dtSysBase, and the
                    // rest are stored as read.
                    DataTable ids = f.Caption == TsData.PJzMc ? (Comm.IsNullOrEmptyReturnZero(wh.JzLx) == 184 ? StaticData.dtLiquid : StaticData.dtGas)
                        : SysBaseColumns.Concat(SysBaseKjColumns).Contains(f.Caption) ? StaticData.dtSysBase : null;
                    if (ids != null)
                    {
                        // Single quotes are doubled so that a name such as O'Ring stays a valid
                        // DataTable.Select literal.
                        DataRow[] dr = ids.Select((ids == StaticData.dtSysBase ? "Name" : "FluidName") + "='" + v.Replace("'", "''") + "'");
                        //同名的基础数据取上级为该位号所选阀门类型/型号/公称通径的一条
                        DataRow own = ids == StaticData.dtSysBase ? dr.FirstOrDefault(x => new[] { wh.FmLx, wh.FmXh, wh.GcTj }.Contains(x["ParentID"].ToString())) : null;
                        // When no row matches, the field gets an empty string.
                        v = (own ?? dr.FirstOrDefault())?["ID"].ToString() ?? "";
                    }
                    // Double properties are parsed, with empty text giving zero; everything else
                    // is set as a string, so mapped properties must be string or double or
                    // SetValue throws.
                    f.Field.SetValue(wh, f.Field.PropertyType == typeof(double) ? (object)Comm.IsNullOrEmptyReturnDZero(v) : v);
                }
                SqlJs.SaveWeiHaoDr(wh);
            }
            Comm.BindTree(tl);
        }

        /// <summary>
        /// 标题对应的位号字段:TsData中该标题的常量名为"P"+字段名;没有为null
        /// </summary>
        static PropertyInfo Field(string caption)
        {
            // A caption equal to the value of TsData.PGcTj gives the constant name PGcTj and so
            // WeiHao.GcTj, looked up ignoring case; constants with no matching property are passed
            // over.
            return typeof(TsData).GetFields().Where(f => f.Name.StartsWith("P") && caption.Equals(f.GetValue(null)))
                .Select(f => typeof(WeiHao).GetProperty(f.Name.Substring(1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase))
                .FirstOrDefault(p => p != null);
        }
    }
}
