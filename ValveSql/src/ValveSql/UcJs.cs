/*
 * Builds the valve sizing screen in code and connects it to the base data lists, the SqlJs
 * calculation routines and the stored tag records. The constructor lays out six groups, and
 * BindData fills the lookups and hooks cascading handlers, so edits refill dependent lists or
 * derive medium properties for one flow case. BarJsXx computes every case that has a flow, picks
 * or checks the valve size from the largest Cv, then works out opening, velocity and noise per
 * case. BarSave and LoadWh move values between the controls and a WeiHao record chosen by WhID,
 * mapping the per-case boxes by reflection; the leak group is computed and saved on its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValveEnt;

namespace ValveSql
{
    /// <summary>
    /// 选型计算界面:介质、阀门、附件、计算结果、提示、泄漏;按流量工况(最大、正常、最小、任意)各一列
    /// </summary>
    public class UcJs : UserControl
    {
        /// <summary>
        /// 流量工况后缀,与StaticData.LlType及位号的…Max/…Zc/…Min/…Ry属性一致
        /// </summary>
        static readonly string[] LlTypeName = { "Max", "Zc", "Min", "Ry" };
        /// <summary>
        /// These are captions for the four case columns, indexed the same way as LlTypeName. Loops
        /// cast the index 0 to 3 straight to StaticData.LlType, so the order must follow Max=0
        /// through Ry=3.
        /// </summary>
        static readonly string[] LlTypeText = { "最大", "正常", "最小", "任意" };
        //界面显示的位号;复制/剪切的位号在StaticData.WhID
        public int WhID;
        //界面初始时各下拉的选择
        readonly Dictionary<Control, object> StartValues = new Dictionary<Control, object>();

        public GroupControl gpJz, gpFm, gpFj, gpJg, gpTs, gpXl;
        //介质
        public LookUpEdit LupJzLx, LupJzMc, LupJzLlDw, LupFqYlDw, LupFhYlDw, LupJzWdDw, LupYdNdDW, LupQtMdType;
        /// <summary>
        /// Each array holds one box per flow case, index 0 to 3 in LlTypeName order.
        /// </summary>
        public TextEdit[] txtJzLl, txtFqYlC, txtFhYlC, txtTemp, txtJzMd, txtYdNd, txtBhzqy, txtGrdC;
        //阀门、管道
        public LookUpEdit LupFmLx, LupFmXh, LupLltx, LupFtTJ, LupFtNj, lupKdMin, lupKdMax, LupGdCc, LupGdSch;
        public TextEdit txtBh, txtECv;
        public LabelControl LblTjNjCV;
        //附件
        public LookUpEdit LupZxqLx;
        public SearchLookUpEdit SLupZxqXh, SLupDwq, SLupDcf, SLupCqg, SLupFwbsq, SLupJyf, SLupKpf, SLupQkf, SLupXwKg, SLupFdq, SLupSlxh, SLupBwf, SLupZlsZxq;
        //计算结果、提示
        public TextEdit[] txtJsCv, txtK, txtLs, txtZs;
        public LabelControl[] lblMess, lblZsMess, lblMessV, lblLsMess;
        //泄漏
        public LookUpEdit LupXlDj, LupSyJz;
        public TextEdit txtSyYc, txtFzZj, txtXlECv, txtXll;
        public Button btnXlJs, btnXlSave;

        public UcJs()
        {
            Dock = DockStyle.Fill;
            AutoScroll = true;

            // Groups are placed at fixed positions in two columns of the scrolling control: the
            // left column at x 0, the right column at x 465.
            gpJz = Gp("gpJz", "介质参数", 0, 0, 460, 380);
            LupJzLx = Lup(gpJz, "LupJzLx", "介质类别", 0, 0);
            LupJzMc = Lup(gpJz, "LupJzMc", "介质名称", 1, 0);
            LupJzLlDw = Lup(gpJz, "LupJzLlDw", "流量单位", 0, 1);
            LupQtMdType = Lup(gpJz, "LupQtMdType", "密度类别", 1, 1);
            LupFqYlDw = Lup(gpJz, "LupFqYlDw", "阀前压力单位", 0, 2);
            LupFhYlDw = Lup(gpJz, "LupFhYlDw", "阀后压力单位", 1, 2);
            LupJzWdDw = Lup(gpJz, "LupJzWdDw", "温度单位", 0, 3);
            LupYdNdDW = Lup(gpJz, "LupYdNdDW", "粘度单位", 1, 3);
            // The captions row is placed just above the per-case rows and uses the same x
            // positions as Txts.
            Head(gpJz, 4);
            txtJzLl = Txts(gpJz, "txtJzLl", "介质流量", 5, false);
            txtFqYlC = Txts(gpJz, "txtFqYlC", "阀前压力", 6, false);
            txtFhYlC = Txts(gpJz, "txtFhYlC", "阀后压力", 7, false);
            txtTemp = Txts(gpJz, "txtTemp", "介质温度", 8, false);
            txtJzMd = Txts(gpJz, "txtJzMd", "介质密度", 9, false);
            txtYdNd = Txts(gpJz, "txtYdNd", "运动粘度", 10, false);
            txtBhzqy = Txts(gpJz, "txtBhzqy", "饱和蒸汽压", 11, false);
            // Superheat is not stored with the tag: CaseFields leaves it out and LoadWh blanks it.
            txtGrdC = Txts(gpJz, "txtGrdC", "过热度", 12, true);

            gpFm = Gp("gpFm", "阀门及管道", 465, 0, 460, 180);
            LupFmLx = Lup(gpFm, "LupFmLx", "阀门类型", 0, 0);
            LupFmXh = Lup(gpFm, "LupFmXh", "阀门型号", 1, 0);
            LupLltx = Lup(gpFm, "LupLltx", "流量特性", 0, 1);
            LupFtTJ = Lup(gpFm, "LupFtTJ", "公称通径", 1, 1);
            LupFtNj = Lup(gpFm, "LupFtNj", "阀座直径", 0, 2);
            lupKdMin = Lup(gpFm, "lupKdMin", "最小流量开度", 1, 2);
            lupKdMax = Lup(gpFm, "lupKdMax", "最大流量开度", 0, 3);
            LupGdCc = Lup(gpFm, "LupGdCc", "管道尺寸", 1, 3);
            LupGdSch = Lup(gpFm, "LupGdSch", "管道等级", 0, 4);
            // Wall thickness sits beside the pipe class lookup on row 4, using Lup's 28-pixel row
            // pitch by hand.
            Lbl(gpFm, "lblBh", "管道壁厚", 235, 24 + 4 * 28);
            txtBh = Txt(gpFm, "txtBh", 315, 20 + 4 * 28, 130, false);

            gpFj = Gp("gpFj", "附件", 465, 190, 460, 250);
            LupZxqLx = Lup(gpFj, "LupZxqLx", "执行机构类型", 0, 0);
            SLupZxqXh = SLup(gpFj, "SLupZxqXh", "执行器型号", 1, 0);
            SLupDwq = SLup(gpFj, "SLupDwq", "定位器", 0, 1);
            SLupDcf = SLup(gpFj, "SLupDcf", "电磁阀", 1, 1);
            SLupCqg = SLup(gpFj, "SLupCqg", "储气罐", 0, 2);
            SLupFwbsq = SLup(gpFj, "SLupFwbsq", "阀位变送器", 1, 2);
            SLupJyf = SLup(gpFj, "SLupJyf", "减压阀", 0, 3);
            SLupKpf = SLup(gpFj, "SLupKpf", "快排阀", 1, 3);
            SLupQkf = SLup(gpFj, "SLupQkf", "气控阀", 0, 4);
            SLupXwKg = SLup(gpFj, "SLupXwKg", "限位开关", 1, 4);
            SLupFdq = SLup(gpFj, "SLupFdq", "放大器", 0, 5);
            SLupSlxh = SLup(gpFj, "SLupSlxh", "手轮型号", 1, 5);
            SLupBwf = SLup(gpFj, "SLupBwf", "保位阀", 0, 6);
            SLupZlsZxq = SLup(gpFj, "SLupZlsZxq", "直连式执行器", 1, 6);

            gpJg = Gp("gpJg", "计算结果", 0, 390, 460, 190);
            LblTjNjCV = Lbl(gpJg, "LblTjNjCV", "额定Cv", 10, 24);
            txtECv = Txt(gpJg, "txtECv", 85, 20, 86, true);
            Head(gpJg, 1);
            txtJsCv = Txts(gpJg, "txtJsCv", "计算Cv", 2, true);
            txtK = Txts(gpJg, "txtK", "开度%", 3, true);
            txtLs = Txts(gpJg, "txtLs", "流速", 4, true);
            txtZs = Txts(gpJg, "txtZs", "噪音dB", 5, true);

            gpTs = Gp("gpTs", "提示", 0, 590, 460, 80);
            lblMess = new LabelControl[4];
            lblZsMess = new LabelControl[4];
            lblMessV = new LabelControl[4];
            lblLsMess = new LabelControl[4];
            // Each case gets a flow-state label pair and a velocity label pair, 112 pixels apart.
            // The value labels start empty; LoadWh shows a pair only when its text is non-empty.
            for (int i = 0; i < 4; i++)
            {
                lblMess[i] = Lbl(gpTs, "lblMess" + LlTypeName[i], LlTypeText[i] + "流态:", 10 + i * 112, 24);
                lblZsMess[i] = Lbl(gpTs, "lblZsMess" + LlTypeName[i], "", 62 + i * 112, 24);
                lblMessV[i] = Lbl(gpTs, "lblMessV" + LlTypeName[i], LlTypeText[i] + "流速:", 10 + i * 112, 50);
                lblLsMess[i] = Lbl(gpTs, "lblLsMess" + LlTypeName[i], "", 62 + i * 112, 50);
            }
            // It receives the whole tip group, so it runs only after all sixteen labels have been
            // added.
            Comm.ClearDataTs(gpTs);

            gpXl = Gp("gpXl", "泄漏计算", 465, 450, 460, 150);
            LupXlDj = Lup(gpXl, "LupXlDj", "泄漏等级", 0, 0);
            LupSyJz = Lup(gpXl, "LupSyJz", "试验介质", 1, 0);
            Lbl(gpXl, "lblSyYc", "试验压差kPa", 10, 24 + 28);
            txtSyYc = Txt(gpXl, "txtSyYc", 90, 20 + 28, 130, false);
            Lbl(gpXl, "lblFzZj", "阀座直径mm", 235, 24 + 28);
            txtFzZj = Txt(gpXl, "txtFzZj", 315, 20 + 28, 130, false);
            Lbl(gpXl, "lblXlECv", "额定Cv", 10, 24 + 56);
            txtXlECv = Txt(gpXl, "txtXlECv", 90, 20 + 56, 130, false);
            Lbl(gpXl, "lblXll", "泄漏量mL/min", 235, 24 + 56);
            txtXll = Txt(gpXl, "txtXll", 315, 20 + 56, 130, true);
            // The leak buttons work apart from the main calculation: btnXlJs only fills txtXll,
            // and btnXlSave stores just the leak inputs.
            btnXlJs = new Button { Name = "btnXlJs", Text = "泄漏计算", Location = new Point(90, 20 + 86), Width = 100 };
            btnXlSave = new Button { Name = "btnXlSave", Text = "保存泄漏", Location = new Point(200, 20 + 86), Width = 100 };
            btnXlJs.Click += btnXlJs_Click;
            btnXlSave.Click += btnXlSave_Click;
            gpXl.Controls.Add(btnXlJs);
            gpXl.Controls.Add(btnXlSave);

            // This must come last: it binds lists into every lookup built above, attaches the
            // change handlers and records the start values.
            BindData();
        }

        #region 界面构造
        GroupControl Gp(string name, string text, int x, int y, int w, int h)
        {
            GroupControl gp = new GroupControl { Name = name, Text = text, Location = new Point(x, y), Size = new Size(w, h) };
            Controls.Add(gp);
            return gp;
        }

        LabelControl Lbl(GroupControl gp, string name, string text, int x, int y)
        {
            LabelControl lbl = new LabelControl { Name = name, Text = text, Location = new Point(x, y), AutoSize = true };
            gp.Controls.Add(lbl);
            return lbl;
        }

        /// <summary>
        /// Location is the top-left corner. Callers pass a y 4 pixels above their label's y so that
        /// box and label line up.
        /// </summary>
        TextEdit Txt(GroupControl gp, string name, int x, int y, int w, bool ReadOnly)
        {
            TextEdit tet = new TextEdit { Name = name, Location = new Point(x, y), Width = w };
            tet.Properties.ReadOnly = ReadOnly;
            gp.Controls.Add(tet);
            return tet;
        }

        /// <summary>
        /// 标签+下拉,两列排列
        /// </summary>
        LookUpEdit Lup(GroupControl gp, string name, string text, int col, int row)
        {
            // Example: column 1, row 2 puts the label at (235, 80) and the editor at (315, 76).
            // The label's name is the editor's name with an lbl prefix.
            Lbl(gp, "lbl" + name, text, 10 + col * 225, 24 + row * 28);
            LookUpEdit lup = new LookUpEdit { Name = name, Location = new Point(90 + col * 225, 20 + row * 28), Width = 130 };
            gp.Controls.Add(lup);
            return lup;
        }

        SearchLookUpEdit SLup(GroupControl gp, string name, string text, int col, int row)
        {
            Lbl(gp, "lbl" + name, text, 10 + col * 225, 24 + row * 28);
            // Same grid as Lup, but with a searchable dropdown.
            SearchLookUpEdit slup = new SearchLookUpEdit { Name = name, Location = new Point(90 + col * 225, 20 + row * 28), Width = 130 };
            gp.Controls.Add(slup);
            return slup;
        }

        void Head(GroupControl gp, int row)
        {
            for (int i = 0; i < 4; i++)
            {
                // The captions land at x 85, 177, 269 and 361, the same x positions where Txts
                // places its boxes.
                Lbl(gp, "lblHead" + LlTypeName[i], LlTypeText[i], 85 + i * 92, 24 + row * 28);
            }
        }

        /// <summary>
        /// 每个流量工况一个文本框,名称为参数名+工况后缀
        /// </summary>
        TextEdit[] Txts(GroupControl gp, string name, string text, int row, bool ReadOnly)
        {
            Lbl(gp, "lbl" + name, text, 10, 24 + row * 28);
            TextEdit[] tets = new TextEdit[4];
            for (int i = 0; i < 4; i++)
            {
                // Example: the name txtJzLl gives txtJzLlMax, txtJzLlZc, txtJzLlMin and txtJzLlRy,
                // each 86 pixels wide on a 92-pixel pitch.
                tets[i] = Txt(gp, name + LlTypeName[i], 85 + i * 92, 20 + row * 28, 86, ReadOnly);
            }
            return tets;
        }
        #endregion

        #region 绑定基础数据及联动
        void BindData()
        {
            // Lists that depend on no other selection are bound here. Dependent lists are filled
            // by the handlers invoked below.
            SqlSysBaseData.BindLookUpEditNoSelect(LupJzLx, TsData.SysBaseJzLb);
            SqlSysBaseData.BindLookUpEditNoSelect(LupQtMdType, TsData.SysBaseQtJzMdType);
            SqlSysBaseData.BindLookUpEditNoSelect(LupFqYlDw, TsData.SysBasePressUnit);
            SqlSysBaseData.BindLookUpEditNoSelect(LupFhYlDw, TsData.SysBasePressUnit);
            SqlSysBaseData.BindLookUpEditNoSelect(LupJzWdDw, TsData.SysBaseTempUnit);
            SqlSysBaseData.BindLookUpEditNoSelect(LupYdNdDW, TsData.SysBaseYdNdDw);
            SqlSysBaseData.BindLookUpEdit(LupFmLx, TsData.SysBaseFmLx);
            SqlSysBaseData.BindLookUpEditNoSelect(lupKdMin, TsData.SysBaseMinKD);
            SqlSysBaseData.BindLookUpEditNoSelect(lupKdMax, TsData.SysBaseMaxKD);
            SqlSysBaseData.BindGdCc(LupGdCc);
            SqlSysBaseData.BindLookUpEdit(LupZxqLx, TsData.SysBaseZxjgLx);
            SqlSysBaseData.BindLookUpEditNoSelect(LupXlDj, TsData.SysBaseXldj);
            SqlSysBaseData.BindLookUpEditNoSelect(LupSyJz, TsData.SysBaseSyJz);
            SqlSysBaseData.BindSearchLookUpEditDwq(SLupDwq);
            SqlSysBaseData.BindSearchLookUpEditDcf(SLupDcf);
            SqlSysBaseData.BindSearchLookUpEditCqg(SLupCqg);
            SqlSysBaseData.BindSearchLookUpEditFwbsq(SLupFwbsq);
            SqlSysBaseData.BindSearchLookUpEditJyf(SLupJyf);
            SqlSysBaseData.BindSearchLookUpEditKpf(SLupKpf);
            SqlSysBaseData.BindSearchLookUpEditQkf(SLupQkf);
            SqlSysBaseData.BindSearchLookUpEditXwKg(SLupXwKg);
            SqlSysBaseData.BindSearchLookUpEditFdq(SLupFdq);
            SqlSysBaseData.BindSearchLookUpEditSlxh(SLupSlxh);
            SqlSysBaseData.BindSearchLookUpEditBwf(SLupBwf);
            SqlSysBaseData.BindSearchLookUpEditZlsZxq(SLupZlsZxq);

            // Handlers are attached only after the first binding. The Leave handlers go on all
            // four temperature and pressure boxes, and each one recovers its case index from the
            // sender.
            LupJzLx.EditValueChanged += LupJzLx_EditValueChanged;
            LupJzMc.EditValueChanged += LupJzMc_EditValueChanged;
            LupFmLx.EditValueChanged += LupFmLx_EditValueChanged;
            LupFmXh.EditValueChanged += LupFmXh_EditValueChanged;
            LupFtTJ.EditValueChanged += LupFtTJ_EditValueChanged;
            LupGdCc.EditValueChanged += LupGdCc_EditValueChanged;
            LupGdSch.EditValueChanged += LupGdSch_EditValueChanged;
            LupZxqLx.EditValueChanged += LupZxqLx_EditValueChanged;
            for (int i = 0; i < 4; i++)
            {
                txtTemp[i].Leave += txtTemp_Leave;
                txtFqYlC[i].Leave += txtFqYlC_Leave;
            }
            // The handlers are called directly with null arguments, which they never read, to fill
            // the dependent lists for the initial selections.
            LupJzLx_EditValueChanged(null, null);
            LupFmLx_EditValueChanged(null, null);
            LupGdCc_EditValueChanged(null, null);
            LupZxqLx_EditValueChanged(null, null);
            // Start values are taken after the cascade, so they reflect the lists the dependent
            // lookups actually hold. gpJg and gpTs contain no lookups.
            foreach (GroupControl gp in new[] { gpJz, gpFm, gpFj, gpXl })
            {
                foreach (Control c in gp.Controls)
                {
                    if (c is LookUpEditBase)
                    {
                        StartValues[c] = ((LookUpEditBase)c).EditValue;
                    }
                }
            }
        }

        /// <summary>
        /// 介质类别:184液体,185气体,186蒸汽
        /// </summary>
        int JzLx
        {
            // An empty selection yields 0, which every switch on JzLx sends to its default branch.
            get { return Comm.IsNullOrEmptyReturnZero(LupJzLx.EditValue); }
        }

        void LupJzLx_EditValueChanged(object sender, EventArgs e)
        {
            switch (JzLx)
            {
                // Gas and steam get their own medium names and flow units. Every other value,
                // including 0, falls back to the liquid lists.
                case 185:
                    SqlSysBaseData.BindQt(LupJzMc);
                    SqlSysBaseData.BindLookUpEditNoSelect(LupJzLlDw, TsData.SysBaseQtLlDw);
                    break;
                case 186:
                    SqlSysBaseData.BindZq(LupJzMc);
                    SqlSysBaseData.BindLookUpEditNoSelect(LupJzLlDw, TsData.SysBaseZqLlDw);
                    break;
                default:
                    SqlSysBaseData.BindYt(LupJzMc);
                    SqlSysBaseData.BindLookUpEditNoSelect(LupJzLlDw, TsData.SysBaseYtLlDw);
                    break;
            }
        }

        /// <summary>
        /// 换介质时清空密度和粘度
        /// </summary>
        void LupJzMc_EditValueChanged(object sender, EventArgs e)
        {
            // ClearType is global, so it is narrowed to Md only for this one clear and then set
            // back to All. Later ClearData calls are therefore unaffected.
            StaticData.ClearType = StaticData.SqlClearType.Md;
            Comm.ClearData(gpJz);
            StaticData.ClearType = StaticData.SqlClearType.All;
        }

        void LupFmLx_EditValueChanged(object sender, EventArgs e)
        {
            // Models are filtered by ParentID equal to the chosen type id; no type selected gives
            // ParentID=0.
            SqlSysBaseData.BindLookUpEditNoSelect(LupFmXh, TsData.txtfmxh, "ParentID=" + Comm.IsNullOrEmptyReturnZero(LupFmLx.EditValue));
            // One actuator kind filters its model list by the valve type lookup, so that list is
            // rebuilt whenever the type changes.
            LupZxqLx_EditValueChanged(null, null);
        }

        void LupFmXh_EditValueChanged(object sender, EventArgs e)
        {
            int FmXh = Comm.IsNullOrEmptyReturnZero(LupFmXh.EditValue);
            // The flow characteristic and nominal size lists are both children of the model id.
            // The seat diameter list is then rebuilt for whatever nominal size is now selected.
            SqlSysBaseData.BindLookUpEditNoSelect(LupLltx, TsData.SysBaseLlTx, "ParentID=" + FmXh);
            SqlSysBaseData.BindLookUpEdit(LupFtTJ, TsData.txtGcTjNj, "ParentID=" + FmXh);
            LupFtTJ_EditValueChanged(null, null);
        }

        void LupFtTJ_EditValueChanged(object sender, EventArgs e)
        {
            SqlSysBaseData.BindKj(LupFtNj, Comm.IsNullOrEmptyReturnZero(LupFtTJ.EditValue));
        }

        void LupGdCc_EditValueChanged(object sender, EventArgs e)
        {
            // The pipe class list is keyed by the pipe size text, not by an int id.
            SqlSysBaseData.BindGdSch(LupGdSch, Comm.IsNullOrEmptyReturnEmpty(LupGdCc.EditValue));
        }

        /// <summary>
        /// 管道等级给出壁厚
        /// </summary>
        void LupGdSch_EditValueChanged(object sender, EventArgs e)
        {
            DataRow dr = PipeRow();
            // When no pipe table row matches, the thickness box is cleared.
            txtBh.Text = dr == null ? "" : dr["Bh"].ToString();
        }

        DataRow PipeRow()
        {
            // Both keys are compared as quoted strings, e.g. Size='4' and Sch='40'. If several
            // rows match, the first is used.
            DataRow[] drs = StaticData.dtPipeSch.Select("Size='" + Comm.IsNullOrEmptyReturnEmpty(LupGdCc.EditValue) + "' and Sch='" + Comm.IsNullOrEmptyReturnEmpty(LupGdSch.EditValue) + "'");
            return drs.Length > 0 ? drs[0] : null;
        }

        /// <summary>
        /// 执行器型号随执行机构类型:气动薄膜按阀门类型,气动角行程按阀门型号,电动用电动执行器
        /// </summary>
        void LupZxqLx_EditValueChanged(object sender, EventArgs e)
        {
            // Each case passes a different source lookup: one filters by valve type, one by valve
            // model, and two values share the electric list. Any other value, including 0, leaves
            // SLupZxqXh unchanged.
            switch (Comm.IsNullOrEmptyReturnZero(LupZxqLx.EditValue))
            {
                case 764:
                    SqlSysBaseData.BindSearchLookUpEditQdZxq(SLupZxqXh, LupFmLx);
                    break;
                case 908:
                    SqlSysBaseData.BindSearchLookUpEditQdJxcZxq(SLupZxqXh, LupFmXh);
                    break;
                case 765:
                case 909:
                    SqlSysBaseData.BindSearchLookUpEditDdZxq(SLupZxqXh);
                    break;
            }
        }

        /// <summary>
        /// 温度变化:水查饱和蒸汽压、密度和粘度;气体算参比密度;蒸汽无压力时取饱和压力,再算密度
        /// </summary>
        void txtTemp_Leave(object sender, EventArgs e)
        {
            // The sender's position in txtTemp gives the case index. The handler is attached only
            // to those boxes, so the index is always found.
            int i = Array.IndexOf(txtTemp, sender);
            // A blank temperature changes nothing, leaving the other boxes as typed.
            if (txtTemp[i].Text.Trim() == "")
            {
                return;
            }
            switch (JzLx)
            {
                case 185:
                    QtCzMd(i);
                    break;
                case 186:
                    // For steam, a missing pressure is first filled from the temperature. The
                    // following check then sees the new text, so density is derived in the same
                    // pass, or skipped if no pressure could be found.
                    if (txtFqYlC[i].Text.Trim() == "")
                    {
                        SqlJs.GetPressByTemp(txtTemp[i], LupJzWdDw, txtFqYlC[i], LupFqYlDw);
                    }
                    if (txtFqYlC[i].Text.Trim() != "")
                    {
                        SqlJs.FqYlZqYz(txtFqYlC[i], txtTemp[i], txtJzMd[i], txtGrdC[i], LupFqYlDw, LupJzWdDw, (StaticData.LlType)i);
                    }
                    break;
                default:
                    // Only the medium whose displayed name equals TsData.WaterName gets property
                    // lookups; other liquids keep their typed values.
                    if (LupJzMc.Text == TsData.WaterName)
                    {
                        // The old saturation pressure is blanked before JsBhzqy, which receives
                        // that same box.
                        txtBhzqy[i].Text = "";
                        SqlJs.JsBhzqy(txtTemp[i], txtJzMd[i], txtFqYlC[i], LupFqYlDw, LupJzWdDw, (StaticData.LlType)i, txtBhzqy[i]);
                        SqlJs.GetNdByTemp(txtTemp[i], LupJzWdDw, LupYdNdDW, txtYdNd[i], txtJzMd[i]);
                    }
                    break;
            }
        }

        /// <summary>
        /// 阀前压力变化:气体算参比密度;蒸汽无温度时取饱和温度,再算密度
        /// </summary>
        void txtFqYlC_Leave(object sender, EventArgs e)
        {
            // This mirrors txtTemp_Leave with pressure and temperature swapped. Liquids have no
            // branch here, so leaving a liquid pressure box changes nothing.
            int i = Array.IndexOf(txtFqYlC, sender);
            if (txtFqYlC[i].Text.Trim() == "")
            {
                return;
            }
            switch (JzLx)
            {
                case 185:
                    QtCzMd(i);
                    break;
                case 186:
                    if (txtTemp[i].Text.Trim() == "")
                    {
                        SqlJs.GetTempByPress(txtFqYlC[i], LupFqYlDw, txtTemp[i], LupJzWdDw);
                    }
                    if (txtTemp[i].Text.Trim() != "")
                    {
                        SqlJs.FqYlZqYz(txtFqYlC[i], txtTemp[i], txtJzMd[i], txtGrdC[i], LupFqYlDw, LupJzWdDw, (StaticData.LlType)i);
                    }
                    break;
            }
        }

        /// <summary>
        /// 参比密度(49):由气体的标况密度算工况密度
        /// </summary>
        void QtCzMd(int i)
        {
            // The gas row is found by medium id. Density is converted only for the density type
            // named above, when the row exists and both temperature and pressure of this case are
            // filled; otherwise the density box is left alone.
            DataRow[] drs = StaticData.dtQtCs.Select("ID=" + Comm.IsNullOrEmptyReturnZero(LupJzMc.EditValue));
            if (Comm.IsNullOrEmptyReturnZero(LupQtMdType.EditValue) == 49 && drs.Length > 0 && txtTemp[i].Text.Trim() != "" && txtFqYlC[i].Text.Trim() != "")
            {
                SqlJs.GetCzMd(Comm.IsNullOrEmptyReturnDZero(drs[0]["StandardDensity"].ToString()), txtFqYlC[i], txtTemp[i], txtJzMd[i], LupFqYlDw, LupJzWdDw);
            }
        }
        #endregion

        #region 计算
        /// <summary>
        /// 计算:各有流量的工况算Kv,再选口径(或按选定口径取额定Cv)、开度、流速、噪音
        /// </summary>
        public void BarJsXx()
        {
            // Calculation state is reset first, then the tips, the rated Cv label colour and all
            // four result boxes are cleared, so nothing from a previous run remains visible.
            SqlJs.JsCsh();
            Comm.ClearDataTs(gpTs);
            LblTjNjCV.ResetBackColor();
            for (int i = 0; i < 4; i++)
            {
                txtJsCv[i].Text = txtK[i].Text = txtLs[i].Text = txtZs[i].Text = "";
                txtK[i].ResetBackColor();
            }
            // Any characteristic text other than 线性, including empty, is treated as equal
            // percentage.
            StaticData.LltxType = LupLltx.Text == "线性" ? StaticData.SqlLltxType.Xx : StaticData.SqlLltxType.Db;
            SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFmLx.EditValue));
            // IsKv is true only when the valve type's Demo text contains kv in any letter case. A
            // type that is not found gives false.
            StaticData.IsKv = sbd != null && sbd.Demo.ToLower().Contains("kv");

            //选定阀座直径时取其额定Cv,否则自动选口径
            bool IsHaveEdCv = !Comm.IsNullOrEmptyZero(LupFtNj.EditValue) && SqlJs.JsEdCv(LupFmXh, LupLltx, LupFtTJ, LupFtNj, txtECv, LblTjNjCV);
            // IsHaveEdCv is true only when a seat diameter is chosen and JsEdCv succeeds; without
            // a seat, JsEdCv is not called at all. Otherwise old results are cleared and EdCv is
            // zeroed, so the size will be picked automatically below.
            if (!IsHaveEdCv)
            {
                StaticData.ClearType = StaticData.SqlClearType.All;
                Comm.ClearData(gpJg);
                StaticData.EdCv = 0;
            }

            // iMax holds the index of the case with the largest Cv so far; -1 means no case with a
            // flow has been seen.
            int iMax = -1;
            for (int i = 0; i < 4; i++)
            {
                // Cases with a blank flow are skipped here and in the second loop, so they get no
                // results.
                if (txtJzLl[i].Text.Trim() == "")
                {
                    continue;
                }
                StaticData.LlType LlType = (StaticData.LlType)i;
                bool IsSuss;
                switch (JzLx)
                {
                    case 185:
                        IsSuss = SqlJs.JsQtKv(txtTemp[i], txtJzMd[i], txtFqYlC[i], LupFqYlDw, LupJzWdDw, LupJzMc, LupFmXh, txtFhYlC[i], LupFhYlDw, LupJzLlDw, txtJzLl[i], txtJsCv[i], LlType,
                            LupQtMdType, txtJzMd[i], lblMess[i], lblZsMess[i], LupGdCc, LupFtTJ, LupFtNj, LupFmLx);
                        break;
                    case 186:
                        // Steam succeeds only if its Kv step succeeds and IsGrzq then passes.
                        // Because of &&, IsGrzq is not called when the Kv step fails.
                        IsSuss = SqlJs.JsZqKv(txtTemp[i], txtJzMd[i], txtFqYlC[i], LupFqYlDw, LupJzWdDw, LupJzMc, LupFmXh, txtFhYlC[i], LupFhYlDw, LupJzLlDw, txtJzLl[i], txtJsCv[i], LlType,
                            LupQtMdType, txtJzMd[i], lblMess[i], lblZsMess[i], LupGdCc, LupFtTJ, LupFtNj, LupFmLx)
                            && SqlJs.IsGrzq(txtFqYlC[i], txtTemp[i], txtGrdC[i], LupFqYlDw, LupJzWdDw, LlType);
                        break;
                    default:
                        IsSuss = SqlJs.JsYtKv(txtTemp[i], txtJzMd[i], txtFqYlC[i], LupFqYlDw, LupJzWdDw, LupJzMc, LupFmLx, LupFmXh, txtFhYlC[i], LupFhYlDw, LupJzLlDw, txtJzLl[i], txtJsCv[i], LlType,
                            txtBhzqy[i], txtYdNd[i], LupYdNdDW, LupGdCc, LupFtTJ, LupFtNj);
                        break;
                }
                // The first failing case stops the whole run with JsSuss false. Later cases are
                // not computed, and BarSave will refuse to save.
                if (!IsSuss)
                {
                    StaticData.JsSuss = false;
                    return;
                }
                // StaticData.Cv holds the value just computed for this case. Example: Max blank,
                // Zc 12, Min 3 gives iMax 1, and Min does not replace it. Ties keep the earlier
                // case because the test is strictly greater.
                if (iMax < 0 || StaticData.Cv > StaticData.MaxJsCv)
                {
                    StaticData.MaxJsCv = StaticData.Cv;
                    iMax = i;
                }
            }
            // No case had a flow, so the run ends with a warning and JsSuss false.
            if (iMax < 0)
            {
                SqlMessageBox.MsgBoxWarning(TsData.JzLlEmpty);
                StaticData.JsSuss = false;
                return;
            }

            //按最大计算Cv选口径,选中的公称通径和阀座直径回填
            if (!IsHaveEdCv)
            {
                // The size is chosen from the case with the largest Cv. On failure, the Ts8
                // warning is shown and the velocity and noise pass is skipped.
                if (!SqlJs.JsYtK(LupFmXh, txtECv, txtJsCv[iMax], txtK[iMax], lupKdMin, lupKdMax, LblTjNjCV, LupFtTJ, LupFtNj, false, false, (StaticData.LlType)iMax))
                {
                    SqlMessageBox.MsgBoxWarning(TsData.Ts8);
                    return;
                }
                // When a size was found, the nominal size is looked up by name under the valve
                // model and selected, which rebinds the seat list through LupFtTJ's change
                // handler. Only after that is the seat diameter found under that nominal size
                // selected, or 0 if none is found.
                if (StaticData.GetKjSuss)
                {
                    SysBaseData tj = SqlSysBaseData.GetModel(TsData.txtGcTjNj, StaticData.FtTj, Comm.IsNullOrEmptyReturnZero(LupFmXh.EditValue));
                    if (tj != null)
                    {
                        LupFtTJ.EditValue = tj.ID;
                        SysBaseData nj = SqlSysBaseData.GetModel(TsData.SysBaseFzZj, StaticData.FxKj, tj.ID);
                        LupFtNj.EditValue = nj == null ? 0 : nj.ID;
                    }
                }
            }
            else
            {
                //选定口径时,噪音按选定的公称通径
                SysBaseData tj = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtTJ.EditValue));
                // On this path FtTj and FtTjInch come from the selected nominal size, and are
                // blank if it is not found.
                StaticData.FtTj = tj == null ? "" : tj.Name;
                StaticData.FtTjInch = tj == null ? "" : tj.Inch;
            }

            // These values are read after any automatic selection above, so velocity and noise use
            // the final size.
            double Kj = Comm.IsNullOrEmptyReturnDZeroKj(LupFtTJ.Text);
            double bh = Comm.IsNullOrEmptyReturnDZero(txtBh.Text);
            for (int i = 0; i < 4; i++)
            {
                if (txtJzLl[i].Text.Trim() == "")
                {
                    continue;
                }
                StaticData.LlType LlType = (StaticData.LlType)i;
                // This pass calls JsYtK with its second flag true, unlike the sizing call. A
                // failure returns with no message here and leaves the later cases without results.
                if (!SqlJs.JsYtK(LupFmXh, txtECv, txtJsCv[i], txtK[i], lupKdMin, lupKdMax, LblTjNjCV, LupFtTJ, LupFtNj, false, true, LlType))
                {
                    return;
                }
                // In each branch velocity is computed before noise. Gas and steam noise take the
                // medium and temperature, while liquid noise receives the flow-state labels.
                switch (JzLx)
                {
                    case 185:
                        SqlJs.JsQtLs(txtJzLl[i], LupJzLlDw, LupJzMc, LupFqYlDw, txtFqYlC[i], LupFhYlDw, txtFhYlC[i], LupJzWdDw, txtTemp[i], LupQtMdType, txtJzMd[i], Kj, txtLs[i], LlType, lblMessV[i], lblLsMess[i]);
                        SqlJs.JsQtZs(LupFmXh, LlType, LupJzMc, bh, txtZs[i], txtTemp[i], LupJzWdDw);
                        break;
                    case 186:
                        SqlJs.JsZqLs(txtJzLl[i], LupJzLlDw, txtJzMd[i], Kj, txtLs[i], lblMessV[i], lblLsMess[i], LlType);
                        SqlJs.JsZqZs(LupFmXh, LlType, LupJzMc, bh, txtZs[i], txtTemp[i], LupJzWdDw);
                        break;
                    default:
                        SqlJs.JsYtLs(txtJzLl[i], LupJzLlDw, Kj, txtJzMd[i], txtLs[i], lblMessV[i], lblLsMess[i], LlType);
                        SqlJs.JsYtZs(LupFmXh, LlType, bh, txtZs[i], lblMess[i], lblZsMess[i]);
                        break;
                }
            }
        }
        #endregion

        #region 位号保存及读取
        /// <summary>
        /// 各工况文本框与位号属性前缀的对应
        /// </summary>
        object[][] CaseFields
        {
            // A new array is built on every read. Each entry pairs a WeiHao property prefix with
            // the four boxes it maps to.
            get
            {
                return new object[][] {
                    new object[] { "JzLl", txtJzLl }, new object[] { "FqYl", txtFqYlC }, new object[] { "FhYl", txtFhYlC },
                    new object[] { "JzWd", txtTemp }, new object[] { "JzMd", txtJzMd }, new object[] { "YdNd", txtYdNd },
                    new object[] { "Bhzqy", txtBhzqy }, new object[] { "JsCv", txtJsCv }, new object[] { "Kd", txtK },
                    new object[] { "Ls", txtLs }, new object[] { "Zs", txtZs } };
            }
        }

        static string Join(string[] values)
        {
            return string.Join(",", values);
        }

        static string Join(double value)
        {
            // A single value is repeated in all four slots, e.g. 2.5 becomes 2.5,2.5,2.5,2.5 under
            // the current culture's number format.
            return Join(new string[] { value.ToString(), value.ToString(), value.ToString(), value.ToString() });
        }

        static string Join(LabelControl[] lbls)
        {
            // Label texts are joined in case order, so part i belongs to LlTypeName[i].
            return Join(Array.ConvertAll(lbls, l => l.Text));
        }

        /// <summary>
        /// 保存:当前位号加界面值和计算结果
        /// </summary>
        public void BarSave()
        {
            // Saving needs a loaded tag and a run that did not fail. The record is then fetched by
            // WhID and overwritten field by field.
            if (WhID == 0)
            {
                SqlMessageBox.MsgBoxWarning(TsData.PleaseSelectNode);
                return;
            }
            if (!StaticData.JsSuss)
            {
                SqlMessageBox.MsgBoxWarning(TsData.CannotSave);
                return;
            }
            WeiHao wh = SqlJs.GetWeiHao(WhID);
            wh.WhID = WhID;
            foreach (object[] f in CaseFields)
            {
                for (int i = 0; i < 4; i++)
                {
                    // WeiHao needs a writable string property for every prefix and suffix pair,
                    // e.g. JzLl plus Max gives JzLlMax. If one is missing, GetProperty returns
                    // null and the call throws.
                    typeof(WeiHao).GetProperty((string)f[0] + LlTypeName[i]).SetValue(wh, ((TextEdit[])f[1])[i].Text.Trim(), null);
                }
            }
            wh.JzLx = Comm.IsNullOrEmptyReturnEmpty(LupJzLx.EditValue);
            wh.JzMc = Comm.IsNullOrEmptyReturnEmpty(LupJzMc.EditValue);
            wh.JzLlDw = Comm.IsNullOrEmptyReturnEmpty(LupJzLlDw.EditValue);
            wh.FqYlDw = Comm.IsNullOrEmptyReturnEmpty(LupFqYlDw.EditValue);
            wh.FhYlDw = Comm.IsNullOrEmptyReturnEmpty(LupFhYlDw.EditValue);
            wh.JzWdDw = Comm.IsNullOrEmptyReturnEmpty(LupJzWdDw.EditValue);
            wh.YdNdDw = Comm.IsNullOrEmptyReturnEmpty(LupYdNdDW.EditValue);
            wh.FmLx = Comm.IsNullOrEmptyReturnEmpty(LupFmLx.EditValue);
            wh.FmXh = Comm.IsNullOrEmptyReturnEmpty(LupFmXh.EditValue);
            wh.LlTx = Comm.IsNullOrEmptyReturnEmpty(LupLltx.EditValue);
            wh.GcTj = Comm.IsNullOrEmptyReturnEmpty(LupFtTJ.EditValue);
            wh.FxNj = Comm.IsNullOrEmptyReturnEmpty(LupFtNj.EditValue);
            wh.KdSetMin = Comm.IsNullOrEmptyReturnEmpty(lupKdMin.EditValue);
            wh.KdSetMax = Comm.IsNullOrEmptyReturnEmpty(lupKdMax.EditValue);
            wh.GdCc = Comm.IsNullOrEmptyReturnEmpty(LupGdCc.EditValue);
            wh.GdGg = Comm.IsNullOrEmptyReturnEmpty(LupGdSch.EditValue);
            wh.Bh = txtBh.Text.Trim();
            // Wj is copied from the same pipe table row that supplies the thickness; when no row
            // matches, an empty string is stored.
            DataRow dr = PipeRow();
            wh.Wj = dr == null ? "" : dr["Wj"].ToString();
            wh.ECv = txtECv.Text.Trim();
            // Global options are stored by enum name, e.g. PressIn or mm.
            wh.RdFhYc = StaticData.FhycType.ToString();
            wh.RdCcDw = StaticData.CcDwType.ToString();
            wh.Ljyl = StaticData.LjYl.ToString();
            wh.ZxqLx = Comm.IsNullOrEmptyReturnEmpty(LupZxqLx.EditValue);
            wh.ZxqXh = Comm.IsNullOrEmptyReturnEmpty(SLupZxqXh.EditValue);
            wh.Dwq = Comm.IsNullOrEmptyReturnEmpty(SLupDwq.EditValue);
            wh.Dcf = Comm.IsNullOrEmptyReturnEmpty(SLupDcf.EditValue);
            wh.CqG = Comm.IsNullOrEmptyReturnEmpty(SLupCqg.EditValue);
            wh.Fwbsq = Comm.IsNullOrEmptyReturnEmpty(SLupFwbsq.EditValue);
            wh.JyF = Comm.IsNullOrEmptyReturnEmpty(SLupJyf.EditValue);
            wh.Kpf = Comm.IsNullOrEmptyReturnEmpty(SLupKpf.EditValue);
            wh.Qkf = Comm.IsNullOrEmptyReturnEmpty(SLupQkf.EditValue);
            wh.XwKg = Comm.IsNullOrEmptyReturnEmpty(SLupXwKg.EditValue);
            wh.Fdq = Comm.IsNullOrEmptyReturnEmpty(SLupFdq.EditValue);
            wh.Slxh = Comm.IsNullOrEmptyReturnEmpty(SLupSlxh.EditValue);
            wh.BwF = Comm.IsNullOrEmptyReturnEmpty(SLupBwf.EditValue);
            wh.ZlsZxq = Comm.IsNullOrEmptyReturnEmpty(SLupZlsZxq.EditValue);
            XlToWh(wh);
            //计算结果,"最大,正常,最小,任意"
            wh.FLP = Join(StaticData.Flps);
            wh.KC = Join(StaticData.Kc);
            wh.DPC = Join(StaticData.PcTs);
            wh.DPT = Join(StaticData.PtTs);
            wh.Dip = Join(StaticData.Dps);
            wh.FF = Join(StaticData.FFs);
            wh.FP = Join(StaticData.Fps);
            wh.VV = Join(StaticData.Vvs);
            wh.PV = Join(StaticData.Pvs);
            wh.PC = Join(StaticData.LjYl);
            wh.REV = Join(StaticData.Revs);
            wh.XTP = Join(StaticData.Xtps);
            wh.X = Join(StaticData.Xs);
            wh.Y = Join(StaticData.ys);
            wh.Z = Join(StaticData.YsbXs);
            wh.K = Join(StaticData.K);
            wh.ZsMess = Join(lblZsMess);
            wh.LsMess = Join(lblLsMess);
            // The JSON save runs after the record save and is keyed by the same tag id.
            SqlJs.SaveWeiHao(wh);
            Comm.SaveJson(wh.WhID);
        }

        /// <summary>
        /// 位号未保存的选择显示为界面初始时的选择,不留上一位号的选择
        /// </summary>
        void SetValue(LookUpEditBase lup, string value)
        {
            // An empty stored value restores the start value. Otherwise the text is converted to
            // an int id, e.g. "17" becomes 17, so this suits only lookups whose keys are ints.
            lup.EditValue = Comm.IsNullOrEmpty(value) ? StartValues[lup] : Comm.IsNullOrEmptyReturnZero(value);
        }

        /// <summary>
        /// 树上选中节点:位号("项目ID:位号ID")读入界面,其他节点界面只读
        /// </summary>
        public void tl_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // A null node is handled like a non-tag node, since the empty ID has no colon.
            LoadWh(e.Node == null ? "" : Comm.IsNullOrEmptyReturnEmpty(e.Node.GetValue("ID")));
        }

        public void LoadWh(string ID)
        {
            //WhID选中项目时不动
            bool IsWh = ID.Contains(":");
            // The medium, valve and leak groups are locked for non-tag nodes; the accessory group
            // is left as it is.
            Comm.SetReadOnly(gpJz, !IsWh);
            Comm.SetReadOnly(gpFm, !IsWh);
            Comm.SetReadOnly(gpXl, !IsWh);
            if (!IsWh)
            {
                return;
            }
            StaticData.JsSuss = false;
            // The tag id is the part after the first colon, e.g. 3:17 gives 17. JsSuss was reset
            // just above, so BarSave refuses until the loaded tag is recalculated.
            WhID = Comm.IsNullOrEmptyReturnZero(ID.Split(':')[1]);
            WeiHao wh = SqlJs.GetWeiHao(WhID);
            StaticData.ClearType = StaticData.SqlClearType.All;
            // Groups are cleared before any value is set. Lookups are then set parent first (type,
            // model, size, seat; pipe size before class; actuator kind before model), so each
            // change handler has refilled the child list before the child's value is applied.
            Comm.ClearData(gpJz);
            Comm.ClearData(gpFm);
            Comm.ClearData(gpJg);
            Comm.ClearData(gpXl);
            Comm.ClearDataTs(gpTs);
            SetValue(LupJzLx, wh.JzLx);
            SetValue(LupJzMc, wh.JzMc);
            SetValue(LupJzLlDw, wh.JzLlDw);
            SetValue(LupFqYlDw, wh.FqYlDw);
            SetValue(LupFhYlDw, wh.FhYlDw);
            SetValue(LupJzWdDw, wh.JzWdDw);
            SetValue(LupYdNdDW, wh.YdNdDw);
            SetValue(LupFmLx, wh.FmLx);
            SetValue(LupFmXh, wh.FmXh);
            SetValue(LupLltx, wh.LlTx);
            SetValue(LupFtTJ, wh.GcTj);
            SetValue(LupFtNj, wh.FxNj);
            SetValue(lupKdMin, wh.KdSetMin);
            SetValue(lupKdMax, wh.KdSetMax);
            // Pipe size and class keys are strings, so they bypass SetValue's int conversion.
            LupGdCc.EditValue = Comm.IsNullOrEmpty(wh.GdCc) ? StartValues[LupGdCc] : wh.GdCc;
            LupGdSch.EditValue = Comm.IsNullOrEmpty(wh.GdGg) ? StartValues[LupGdSch] : wh.GdGg;
            // Thickness is set after LupGdSch, whose handler fills it from the pipe table, so the
            // stored value wins.
            txtBh.Text = wh.Bh;
            txtECv.Text = wh.ECv;
            SetValue(LupZxqLx, wh.ZxqLx);
            SetValue(SLupZxqXh, wh.ZxqXh);
            SetValue(SLupDwq, wh.Dwq);
            SetValue(SLupDcf, wh.Dcf);
            SetValue(SLupCqg, wh.CqG);
            SetValue(SLupFwbsq, wh.Fwbsq);
            SetValue(SLupJyf, wh.JyF);
            SetValue(SLupKpf, wh.Kpf);
            SetValue(SLupQkf, wh.Qkf);
            SetValue(SLupXwKg, wh.XwKg);
            SetValue(SLupFdq, wh.Fdq);
            SetValue(SLupSlxh, wh.Slxh);
            SetValue(SLupBwf, wh.BwF);
            SetValue(SLupZlsZxq, wh.ZlsZxq);
            SetValue(LupXlDj, wh.XlDj);
            SetValue(LupSyJz, wh.SyJz);
            txtSyYc.Text = wh.SyYc;
            txtFzZj.Text = wh.FzZj;
            txtXlECv.Text = wh.XlECv;
            // The leak amount is not part of the record, so it is blanked.
            txtXll.Text = "";
            // Per-case texts are filled last, after the handlers above have run, so the density
            // clearing triggered by LupJzMc cannot wipe them. Every mapped property must be a
            // string for the cast.
            foreach (object[] f in CaseFields)
            {
                for (int i = 0; i < 4; i++)
                {
                    ((TextEdit[])f[1])[i].Text = (string)typeof(WeiHao).GetProperty((string)f[0] + LlTypeName[i]).GetValue(wh, null);
                }
            }
            // Stored messages are split on commas, and missing parts give empty labels. Example: a
            // two-part string fills Max and Zc and leaves Min and Ry empty and hidden.
            string[] ZsMess = Comm.IsNullOrEmptyReturnEmpty(wh.ZsMess).Split(','), LsMess = Comm.IsNullOrEmptyReturnEmpty(wh.LsMess).Split(',');
            for (int i = 0; i < 4; i++)
            {
                txtGrdC[i].Text = "";
                lblZsMess[i].Text = i < ZsMess.Length ? ZsMess[i] : "";
                lblLsMess[i].Text = i < LsMess.Length ? LsMess[i] : "";
                lblMess[i].Visible = lblZsMess[i].Visible = lblZsMess[i].Text != "";
                lblMessV[i].Visible = lblLsMess[i].Visible = lblLsMess[i].Text != "";
            }
        }
        #endregion

        #region 泄漏
        /// <summary>
        /// 界面上的泄漏参数;试验压力P1 = 100 + 试验压差(kPa),额定Cv未填时用计算结果的额定Cv
        /// </summary>
        XlData GetXlData()
        {
            XlData xld = new XlData();
            xld.Cv = Comm.IsNullOrEmptyReturnDZero(txtXlECv.Text.Trim() != "" ? txtXlECv.Text : txtECv.Text);
            // Without a pressure difference, Yc keeps XlData's initial value, and that value still
            // feeds P1. Example: 350 gives P1 = 450.
            if (txtSyYc.Text.Trim() != "")
            {
                xld.Yc = Comm.IsNullOrEmptyReturnDZero(txtSyYc.Text);
            }
            xld.P1 = 100 + xld.Yc;
            xld.D = Comm.IsNullOrEmptyReturnDZero(txtFzZj.Text);
            // Only the gas enum value selects gas; any other id, including no selection, means
            // water.
            xld._SyJz = Comm.IsNullOrEmptyReturnZero(LupSyJz.EditValue) == (int)XlData.SyJz.Qt ? XlData.SyJz.Qt : XlData.SyJz.Water;
            int XlDj = Comm.IsNullOrEmptyReturnZero(LupXlDj.EditValue);
            // Only ids defined in XlData.XlDJ are cast; any other id leaves the class at its
            // initial value.
            if (Enum.IsDefined(typeof(XlData.XlDJ), XlDj))
            {
                xld._XlDJ = (XlData.XlDJ)XlDj;
            }
            return xld;
        }

        void XlToWh(WeiHao wh)
        {
            // Only the leak inputs are copied; the computed leak amount in txtXll is never stored.
            wh.XlECv = txtXlECv.Text.Trim();
            wh.XlDj = Comm.IsNullOrEmptyReturnEmpty(LupXlDj.EditValue);
            wh.SyYc = txtSyYc.Text.Trim();
            wh.FzZj = txtFzZj.Text.Trim();
            wh.SyJz = Comm.IsNullOrEmptyReturnEmpty(LupSyJz.EditValue);
        }

        public void btnXlJs_Click(object sender, EventArgs e)
        {
            // The result is only displayed, using default ToString formatting.
            txtXll.Text = SqlJs.JsXlz(GetXlData()).ToString();
        }

        public void btnXlSave_Click(object sender, EventArgs e)
        {
            // Unlike BarSave, this does not require a successful calculation. It refetches the
            // record and passes it to SaveXlInfo with only the leak fields updated.
            if (WhID == 0)
            {
                SqlMessageBox.MsgBoxWarning(TsData.PleaseSelectNode);
                return;
            }
            WeiHao wh = SqlJs.GetWeiHao(WhID);
            wh.WhID = WhID;
            XlToWh(wh);
            SqlJs.SaveXlInfo(wh);
        }
        #endregion
    }
}
