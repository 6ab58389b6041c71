using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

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
            Comm.tl = tl;
            Comm.BindTree(tl);
            popupOper = new SqlPopupMenuOper(popupMenu, tl);

            splitMain.Dock = DockStyle.Fill;
            splitMain.FixedPanel = FixedPanel.Panel1;
            Load += (s, e) => splitMain.SplitterDistance = 260;
            splitMain.Panel1.Controls.Add(tl);
            //右边选型界面:计算、保存,树上选中位号时读入
            ucJs = new UcJs();
            splitMain.Panel2.Controls.Add(ucJs);
            BarJsXx.ItemClick += (s, e) => ucJs.BarJsXx();
            BarSave.ItemClick += (s, e) => ucJs.BarSave();
            tl.FocusedNodeChanged += ucJs.tl_FocusedNodeChanged;
            ucJs.tl_FocusedNodeChanged(tl, new FocusedNodeChangedEventArgs(tl.FocusedNode));

            progressBar.Dock = DockStyle.Bottom;
            new SqlprogressBarControlOper(progressBar);

            Controls.Add(splitMain);
            Controls.Add(progressBar);
            Controls.Add(bar);
        }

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
            string ids = SqlTreeListOper.GetCheckedNiodes(tl);
            if (ids == "")
            {
                SqlMessageBox.MsgBox(TsData.PleaseSelectWh);
            }
            else if (SqlMessageBox.MsgBoxYesNo("是:打印规格书(每个位号一页)\n否:打印明细表") == DialogResult.Yes)
            {
                SqlPrint.P(ids);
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
            string ids = SqlTreeListOper.GetCheckedNiodes(tl);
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
        /// 勾选位号的数据表,ID换成名称,列名同Excel表头
        /// </summary>
        public static DataTable GetDcData(string ids)
        {
            string[] id = ids.Split(',');
            OleDbParameter[] parms = new OleDbParameter[id.Length];
            for (int i = 0; i < id.Length; i++)
            {
                parms[i] = new OleDbParameter("@WhID" + i, Comm.IsNullOrEmptyReturnZero(id[i]));
            }
            DataTable dt = Comm.ExecuteDataTable("Select Weihao as 位号,WhName as 位号名称,JzLx,JzLx as 介质类型,JzMc as 介质名称,FmLx as 阀门类型,FmXh as 阀门型号,LlTx as 流量特性,"
                + "RdCcDw as 尺寸单位,GcTj as 公称通径,FxNj as 阀座直径,JzLlDw as 介质流量单位,JzLlMax as 最大介质流量,JzLlZc as 正常介质流量,JzLlMin as 最小介质流量,"
                + "JsCvMax as 最大计算CV,XlDj as 泄漏等级 from Weihao where WhID in (" + string.Join(",", Array.ConvertAll(id, x => "?")) + ") order by WhID", parms);
            SqlPrint.UpdateJzMcData(dt, TsData.PJzMc);
            dt.Columns.Remove("JzLx");
            foreach (string c in new[] { TsData.PJzLx, TsData.PFmLx, TsData.PFmXh, TsData.PLlTx, TsData.PJzLlDw, TsData.PXlDj })
            {
                SqlPrint.UpdateSysBaseData(dt, c);
            }
            SqlPrint.UpdateSysBaseKjData(dt, TsData.PGcTj);
            SqlPrint.UpdateSysBaseKjData(dt, TsData.PFxNj);
            return dt;
        }

        /// <summary>
        /// 导入Excel:读入所选文件的第一个工作表
        /// </summary>
        void BarDrExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "excel文件|*.xls;*.xlsx";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                NPOI.SS.UserModel.ISheet sheet = new NPOIExcelHelper().ReadExeclFile(ofd.FileName);
                if (sheet != null)
                {
                    SqlMessageBox.MsgBox(sheet.SheetName + ":" + sheet.LastRowNum + "行");
                }
            }
        }
    }
}
