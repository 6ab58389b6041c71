using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static System.Math;

namespace ValveSql.Tests
{
    /// <summary>The sizing screen with the shipped reference data; expected values worked out by hand from the formulas in SqlJs.</summary>
    public class SizingTests : IDisposable
    {
        readonly List<string> messages = new List<string>();
        readonly Func<string, MessageBoxIcon, MessageBoxButtons, DialogResult> show = SqlMessageBox.Show;
        readonly FrmMain frm;
        readonly UcJs uc;

        public SizingTests()
        {
            TestDb.Fresh();
            SqlMessageBox.Show = (text, icon, buttons) => { messages.Add(text); return DialogResult.Yes; };
            frm = new FrmMain();
            uc = frm.ucJs;
            uc.LoadWh("1:1");
        }

        public void Dispose()
        {
            SqlMessageBox.Show = show;
            frm.Dispose();
        }

        /// <summary>Fills the editors of one flow case (0 = max) and of the valve: model ZJHP (FL 0.9, Kc 0.65, xT 0.72, R 50), pressures in Bar(A), deg.C, cSt, opening 10..90.</summary>
        void Case(int jzLx, string p1, string p2, string temp, string flow, string pipe, string sch)
        {
            uc.LupJzLx.EditValue = jzLx;
            uc.LupFmLx.EditValue = 101;
            uc.LupJzWdDw.EditValue = 11;
            uc.LupYdNdDW.EditValue = 510;
            uc.LupQtMdType.EditValue = 50;
            uc.lupKdMin.EditValue = 32;
            uc.lupKdMax.EditValue = 35;
            uc.LupFqYlDw.EditValue = uc.LupFhYlDw.EditValue = 6;
            uc.LupGdCc.EditValue = pipe;
            uc.LupGdSch.EditValue = sch;
            uc.txtFqYlC[0].Text = p1;
            uc.txtFhYlC[0].Text = p2;
            uc.txtTemp[0].Text = temp;
            uc.txtJzLl[0].Text = flow;
        }

        static void Leave(Control c)
        {
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void WaterIsSizedSavedAndReloaded()
        {
            Case(184, "10", "6", "20", "10", "DN25", "SCH40");
            Leave(uc.txtTemp[0]);
            // 20 °C row: V1 0.0010018 → 1/V1/1000 = 0.998 → 1 g/cm3; Pv 0.023 Bar; 1.002 cP / 1 in cSt
            Assert.Equal("1", uc.txtJzMd[0].Text);
            Assert.Equal("0.023", uc.txtBhzqy[0].Text);
            Assert.Equal("1.002", uc.txtYdNd[0].Text);
            uc.BarJsXx();
            Assert.Empty(messages);
            // Pv 2.3 kPa, Pc 22064 kPa: FF = 0.96 - 0.28·√(2.3/22064) → 0.96; ΔP 400 < FL²(P1 - FF·Pv) = 808.2: not choked
            Assert.True(400 < 0.81 * (1000 - 0.96 * 2.3));
            double kv = Round(10 * 10 * Sqrt(1.0 / 400), 2); // 5
            double cv = Round(1.156 * kv, 2); // 5.78; Re = 49490·10/(√5·1.002) > 40000: no correction
            Assert.Equal(cv.ToString(), uc.txtJsCv[0].Text);
            Assert.Equal(kv.ToString(), StaticData.Kvs[0]);
            // rated Cv band Cv·10^(0.1·lg50) .. Cv·10^(0.9·lg50) = 8.5 .. 195 → smallest ZJHP seat: 25 (11) in DN25
            Assert.Equal("11", uc.txtECv.Text);
            Assert.Equal("DN25", uc.LupFtTJ.Text);
            Assert.Equal("25", uc.LupFtNj.Text);
            Assert.Equal(Round((1 - Log10(11 / cv) / Log10(50)) * 100, 2).ToString(), uc.txtK[0].Text); // 83.55
            Assert.Equal(Round(354 * 10 / 25.0 / 25, 2).ToString(), uc.txtLs[0].Text); // 5.66
            // ΔP 400 ≤ Kc(P1 - Pv) = 648.5: normal flow; wall 3.38 mm
            double spl = Round(10 * Log10(1.16 * kv) + 20 * Log10(0.01 * 400) - 30 * Log10(3.38) + 70, 2); // 73.81
            Assert.Equal(spl.ToString(), uc.txtZs[0].Text);
            Assert.Equal("正常流动", uc.lblZsMess[0].Text);

            uc.SLupDwq.EditValue = 1;
            Comm.ExecuteNonQuery("Update Weihao set Weihao='FV-101', KhName='客户甲' where WhID=1", null);
            uc.BarSave();
            Assert.Equal(new[] { "保存成功" }, messages);
            Assert.Equal("FV-101|客户甲", string.Join("|", Comm.ExecuteDataTable("Select Weihao, KhName from Weihao where WhID=1").Rows[0].ItemArray));
            // the datasheet prints the entered outlet pressure
            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Template")) Directory.Delete(AppDomain.CurrentDomain.BaseDirectory + "Template", true);
            SqlPrint.PrintDatasheets("1");
            var cells = ExcelTests.Cells(ExcelTests.Written().GetSheetAt(0)).ToList();
            Assert.DoesNotContain(cells, c => c.ToString().Contains("#"));
            Assert.Equal("6", cells.First(c => c.ColumnIndex == 0 && c.ToString() == "阀后压力").Row.GetCell(1).ToString());
            // a tag never saved shows the screen's start choices, not this tag's, and is sized on them
            uc.LoadWh("1:2");
            Assert.Equal("|请选择|请选择||请选择|请选择||10|90|Mpa(G)", string.Join("|", uc.txtJsCv[0].Text, uc.LupGdCc.Text, uc.LupGdSch.Text, uc.txtBh.Text,
                uc.LupFtTJ.Text, uc.LupFtNj.Text, uc.SLupDwq.Text, uc.lupKdMin.Text, uc.lupKdMax.Text, uc.LupFqYlDw.Text));
            uc.LupFqYlDw.EditValue = uc.LupFhYlDw.EditValue = 6;
            for (int i = 0; i < 3; i++)
            {
                uc.txtJzLl[i].Text = new[] { "100", "60", "20" }[i];
                uc.txtFqYlC[i].Text = "10";
                uc.txtFhYlC[i].Text = (6 + i).ToString();
                uc.txtTemp[i].Text = "20";
                Leave(uc.txtTemp[i]);
            }
            uc.BarJsXx();
            Assert.Equal("110|DN80|80|83.55|74.17|51.27", string.Join("|", uc.txtECv.Text, uc.LupFtTJ.Text, uc.LupFtNj.Text, uc.txtK[0].Text, uc.txtK[1].Text, uc.txtK[2].Text));
            uc.LoadWh("1:1");
            Assert.Equal(cv.ToString(), uc.txtJsCv[0].Text);
            Assert.Equal("10|6|20|1|1.002|0.023|83.55|5.66|73.81|11", string.Join("|", uc.txtJzLl[0].Text, uc.txtFhYlC[0].Text, uc.txtTemp[0].Text,
                uc.txtJzMd[0].Text, uc.txtYdNd[0].Text, uc.txtBhzqy[0].Text, uc.txtK[0].Text, uc.txtLs[0].Text, uc.txtZs[0].Text, uc.txtECv.Text));
            Assert.Equal("水|Bar(A)|ZJHP|DN25|25|DN25|SCH40|3.38|正常流动|DWQ-01", string.Join("|", uc.LupJzMc.Text, uc.LupFqYlDw.Text, uc.LupFmXh.Text,
                uc.LupFtTJ.Text, uc.LupFtNj.Text, uc.LupGdCc.Text, uc.LupGdSch.Text, uc.txtBh.Text, uc.lblZsMess[0].Text, uc.SLupDwq.Text));
            Assert.True(System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/json/示例项目/FV-101.cv"));
        }

        [Fact]
        public void WaterWithNoBodySizeChosenIsSizedOrRefused()
        {
            Case(184, "10", "6", "20", "10", "DN25", "SCH40");
            Leave(uc.txtTemp[0]);
            uc.LupFtTJ.EditValue = null; // body size cleared
            uc.BarJsXx();
            Assert.Equal("11|DN25|25", uc.txtECv.Text + "|" + uc.LupFtTJ.Text + "|" + uc.LupFtNj.Text);
            // 1000 m3/h: Cv 578, band 855 .. 19500 above every ZJHP rated Cv (at most 110): no size
            uc.LupFtTJ.EditValue = null;
            uc.txtJzLl[0].Text = "1000";
            uc.BarJsXx();
            Assert.Equal(TsData.Ts8, messages.Last());
            Assert.False(SqlJs.JsYtK(uc.LupFmXh, uc.txtECv, uc.txtJsCv[0], uc.txtK[0], uc.lupKdMin, uc.lupKdMax, uc.LblTjNjCV, uc.LupFtTJ, uc.LupFtNj, false, false, StaticData.LlType.Max));
        }

        [Fact]
        public void ChokedWaterInALargerPipeIsCorrectedByFlpOnce()
        {
            Case(184, "10", "1", "20", "10", "DN50", "SCH40"); // ΔP 900 > FL²(P1 - FF·Pv) = 808.2: choked
            uc.LupFtTJ.EditValue = 114; // DN25, seat 25 (11) in a DN50 pipe
            uc.LupFtNj.EditValue = 115;
            Leave(uc.txtTemp[0]);
            uc.BarJsXx();
            // FLP = FL/√(1 + FL²·(ζ1 + ζB1)/0.00214·(11/25²)²), d/D 0.5 → 0.84; Kv = Q/(N1·FLP)·√(ρ/(P1 - FF·Pv))
            double flp = Round(0.9 / Sqrt(1 + 0.81 * (0.5 * Pow(1 - 0.25, 2) + 1 - 0.0625) / 0.00214 * Pow(11 / 625.0, 2)), 2);
            Assert.Equal(flp.ToString(), StaticData.Flps[0]);
            double kv = Round(10 * 10 * Sqrt(1 / (0.81 * (1000 - 0.96 * 2.3))), 2); // 3.52 = Q/(N1·FL)·√…
            Assert.Equal(Round(kv * 0.9 / flp, 2).ToString(), StaticData.Kvs[0]); // 3.77
            // the saved tag's FLP, worked out again after a reset, from its own model and rated Cv
            uc.BarSave();
            SqlJs.JsCsh();
            Assert.Equal(flp.ToString(), SqlJs.GetFlp(Comm.ExecuteDataTable("Select * from Weihao where WhID=1").Rows[0]));
        }

        [Fact]
        public void IncipientCavitationNoiseRisesFromTheNormalLevel()
        {
            Case(184, "10", "2.5", "20", "10", "DN25", "SCH40"); // Kc(P1 - Pv) = 648.5 < ΔP 750 < FL²(P1 - Pvc) = 808.2
            uc.LupFtTJ.EditValue = 114;
            uc.LupFtNj.EditValue = 115;
            Leave(uc.txtTemp[0]);
            uc.BarJsXx();
            Assert.Equal("初始空化", uc.lblZsMess[0].Text);
            double kv = Round(10 * 10 * Sqrt(1 / 750.0), 2); // 3.65
            // + 5·(ΔP/(P1 - Pv) - Kc)/(FL² - Kc)·lg(0.145·(P2 - Pv)), 0 at the onset as the flashing term
            double term = 5 * (750 / (1000 - 2.3) - 0.65) / (0.81 - 0.65) * Log10(0.145 * (250 - 2.3));
            Assert.Equal(Round(10 * Log10(1.16 * kv) + 20 * Log10(0.01 * 750) + term - 30 * Log10(3.38) + 70, 2).ToString(), uc.txtZs[0].Text); // 82.85
        }

        [Fact]
        public void AirIsSized()
        {
            Case(185, "5", "4", "20", "1000", "DN50", "SCH40"); // air, Nm3/h, density kind 50 (default)
            uc.txtJzMd[0].Text = "1.293";
            uc.BarJsXx();
            Assert.Empty(messages);
            // x = 100/500 = 0.2 < Fk·xT = 1.4/1.4·0.72: not choked; y = 1 - x/(3·0.72) → 0.9074
            double y = Round(1 - 0.2 / (3 * 0.72), 4);
            double kv = 1000 / (5.19 * 500 * y) * Sqrt(293.15 * 1.293 * 1 / 0.2);
            double cv = Round(1.156 * kv, 2); // 21.37 → band 31.6 .. 722: seat 50 (44) in DN50
            Assert.Equal(Round(kv, 2).ToString(), StaticData.Kvs[0]); // 18.49
            Assert.Equal(cv.ToString(), uc.txtJsCv[0].Text);
            Assert.Equal("正常流动", uc.lblZsMess[0].Text);
            Assert.Equal("44|DN50|50", uc.txtECv.Text + "|" + uc.LupFtTJ.Text + "|" + uc.LupFtNj.Text);
            Assert.Equal(Round((1 - Log10(44 / cv) / Log10(50)) * 100, 2).ToString(), uc.txtK[0].Text); // 81.54
            Assert.Equal(Round(132 * 1000 * 293.15 / (50 * 50 * 400) / 340, 2).ToString(), uc.txtLs[0].Text); // 0.11
            // p1/p2 = 1.25 → row 1.4, column FL=9: 4.76E-05; wall 3.91 mm
            double spl = Round(10 * Log10(30 * Round(kv, 2) * 0.9 * 500 * 400 * 50 * 50 * 4.76E-05 * 293.15 / Pow(3.91, 3)), 2); // 77.65
            Assert.Equal(spl.ToString(), uc.txtZs[0].Text);
            // again with DN50 now chosen (no reducer): the same noise from the chosen body size
            uc.BarJsXx();
            Assert.Equal(spl.ToString(), uc.txtZs[0].Text);
            // and with no pipe size chosen: no reducer, the same Kv
            uc.LupGdCc.EditValue = null;
            uc.BarJsXx();
            Assert.Equal(Round(kv, 2).ToString(), StaticData.Kvs[0]);
        }

        [Fact]
        public void SteamIsSizedAndThenCorrectedForTheReducer()
        {
            Case(186, "10", "8", "200", "1000", "DN80", "SCH40"); // steam, kg/h
            uc.txtJzMd[0].Text = "4.86";
            uc.BarJsXx();
            Assert.Empty(messages);
            // Fk = 1.34/1.4, x = 0.2 < Fk·0.72; y = 1 - x/(3·Fk·0.72) → 0.9033; Kv = W/(3.16·y)·√(1/(x·P1·ρ))
            double fk = 1.34 / 1.4, y = Round(1 - 0.2 / (3 * fk * 0.72), 4);
            double kv = Round(1000 / (3.16 * y) * Sqrt(1 / (0.2 * 1000 * 4.86)), 2); // 11.24
            double cv = Round(1.156 * kv, 2); // 12.99 → band 19.2 .. 439: seat 40 (27.5) in DN50
            Assert.Equal(kv.ToString(), StaticData.Kvs[0]);
            Assert.Equal("27.5|DN50|40", uc.txtECv.Text + "|" + uc.LupFtTJ.Text + "|" + uc.LupFtNj.Text);
            Assert.Equal(Round((1 - Log10(27.5 / cv) / Log10(50)) * 100, 2).ToString(), uc.txtK[0].Text); // 80.83
            Assert.Equal(Round(354 * 1000 / 4.86 / (50 * 50 * 340), 2).ToString(), uc.txtLs[0].Text); // 0.09
            // superheat 200 - 179.89 (10 Bar) → 20.1; wall 5.49 mm
            Assert.Equal("20.1", uc.txtGrdC[0].Text);
            double spl = Round(10 * Log10(6.8E3 * kv * 0.9 * 1000 * 800 * 50 * 50 * 4.76E-05 * Pow(1 + 0.00126 * 20.1, 6) / Pow(5.49, 3)), 2); // 76.63
            Assert.Equal(spl.ToString(), uc.txtZs[0].Text);

            // again with DN50/40 now chosen in a DN80 pipe: Fp, xTP and yp correct Kv
            uc.BarJsXx();
            double r = 50.0 * 50 / (80 * 80), c = 27.5 / (50 * 50);
            double fp = Round(1 / Sqrt(1 + 1.5 * Pow(1 - r, 2) / 0.00214 * c * c), 2); // 0.98
            double xtp = Round(0.72 / (fp * fp) / Sqrt(1 + 0.72 / 0.00241 * (0.5 * Pow(1 - r, 2) + 1 - r * r) * c * c), 4); // 0.7361
            double yp = 1 - 0.2 / (3 * fk * xtp);
            Assert.Equal(Round(1000 / (3.16 * yp * fp) * Sqrt(1 / (0.2 * 1000 * 4.86)), 2).ToString(), StaticData.Kvs[0]); // 11.44
            Assert.Equal(xtp.ToString(), StaticData.Xtps[0]);
        }

        [Fact]
        public void FlashingNoiseOfTheMaxCaseUsesItsOwnOutletPressure()
        {
            Case(184, "10", "1", "20", "10", "DN25", "SCH40"); // ΔP 900 > FL²(P1 - FF·Pv) = 808: flashing
            uc.LupFtTJ.EditValue = 114; // DN25, seat 25: no reducer
            uc.LupFtNj.EditValue = 115;
            uc.txtJzMd[0].Text = uc.txtJzMd[1].Text = "1";
            uc.txtYdNd[0].Text = uc.txtYdNd[1].Text = "1.002";
            uc.txtBhzqy[0].Text = uc.txtBhzqy[1].Text = "0.023";
            uc.BarJsXx();
            string alone = uc.txtZs[0].Text;
            Assert.Equal("闪蒸空化", uc.lblZsMess[0].Text);
            // a normal case at P2 5 Bar(A), sized after it, leaves the max case's noise as it was
            uc.txtFqYlC[1].Text = "10";
            uc.txtFhYlC[1].Text = "5";
            uc.txtTemp[1].Text = "20";
            uc.txtJzLl[1].Text = "10";
            uc.BarJsXx();
            Assert.Equal("正常流动", uc.lblZsMess[1].Text);
            Assert.Equal(alone, uc.txtZs[0].Text);
        }

        [Fact]
        public void EmptyTemperatureIsRefused()
        {
            Case(184, "10", "6", "", "10", "DN25", "SCH40");
            uc.txtJzMd[0].Text = "1";
            uc.txtYdNd[0].Text = "1";
            uc.BarJsXx();
            Assert.Equal(new[] { "请输入介质温度！" }, messages);
            Assert.Equal("", uc.txtJsCv[0].Text);
            Assert.Equal("", uc.txtK[0].Text);
            Assert.False(StaticData.JsSuss);
        }

        [Fact]
        public void SeatLeakageOfClassIVWithWaterAndWithAir()
        {
            uc.LupXlDj.EditValue = 714;
            uc.txtSyYc.Text = "350"; // P1 = 450 kPa
            uc.txtXlECv.Text = "11";
            uc.txtFzZj.Text = "25";
            uc.LupSyJz.EditValue = 718;
            uc.btnXlJs_Click(null, null);
            // ΔP 350 < 0.9²·(450 - 2.2464): Q = 0.1·Cv/1.156·√ΔP; class IV 1E-4·Q m3/h in mL/min
            Assert.Equal(Round(1E-4 * 0.1 * 11 / 1.156 * Sqrt(350) * 1E6 / 60, 3).ToString(), uc.txtXll.Text); // 29.67
            uc.LupSyJz.EditValue = 719;
            uc.btnXlJs_Click(null, null);
            // x = 350/450 ≥ 0.72: Q = 0.19·√0.72·(1 - x/2.16)·P1·Cv/1.156
            double x = 350.0 / 450;
            Assert.Equal(Round(1E-4 * 0.19 * Sqrt(0.72) * (1 - x / 2.16) * 450 * 11 / 1.156 * 1E6 / 60, 3).ToString(), uc.txtXll.Text); // 736.275
            uc.btnXlSave_Click(null, null);
            Assert.Equal(new[] { "保存成功" }, messages);
            uc.LoadWh("1:1");
            Assert.Equal("Ⅳ|空气|350|25|11", string.Join("|", uc.LupXlDj.Text, uc.LupSyJz.Text, uc.txtSyYc.Text, uc.txtFzZj.Text, uc.txtXlECv.Text));
        }
    }
}
