/*
 * Sizes control valves for liquid, steam and gas. The methods read DevExpress editors, convert
 * pressure, temperature and flow into the units the formulas expect, and compute Kv or Cv, valve
 * opening, velocity, noise and seat leakage. Most results are kept twice: as a scalar such as
 * StaticData.Kv, and as a string in a per-flow-case array such as Kvs indexed by (int)LlType.
 * Later steps, such as the Reynolds correction and noise, read those array slots back, so they
 * depend on the Kv routines having run first for the same flow case. JsCsh resets this shared
 * state. Saturation, viscosity and Reynolds factors are interpolated linearly from lookup tables,
 * some queried through Comm.ExecuteDataTable and some cached in StaticData. The last part builds
 * UPDATE statements for a Weihao record, reads one back into a WeiHao object, and computes
 * leakage.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Data;
using ValveEnt;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.Data;
using DevExpress.Utils;
using System.Drawing;


namespace ValveSql
{
    /// <summary>
    /// Every member is static, and the methods share state only through StaticData and the editors
    /// passed in. Flow cases differ only by the LlType index used for the array slots. Two flow
    /// cases computed one after another therefore overwrite the same scalar fields, such as P1, Dp
    /// and Kv, and only the slots keep each case apart.
    /// </summary>
    public class SqlJs
    {
        #region 阀门计算

        /// <summary>
        /// 判断选择是否为蒸汽
        /// </summary>
        /// <param name="txtYl"></param>
        /// <param name="TxtWd"></param>
        /// <param name="txtGrdC"></param>
        /// <param name="LupFqYlDw"></param>
        /// <param name="LupJzWdDw"></param>
        /// <returns></returns>
        public static bool IsGrzq(DevExpress.XtraEditors.TextEdit txtYl, DevExpress.XtraEditors.TextEdit TxtWd, DevExpress.XtraEditors.TextEdit txtGrdC, 
        DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.LookUpEdit LupJzWdDw, StaticData.LlType LlType)
        {            
            // The temperature is converted to °C and then compared with the saturation temperature
            // at the upstream pressure. Steam is accepted only when it is at or above saturation,
            // so the superheat is never negative.
            double dbWd = TempZh(LupJzWdDw.Text,Comm.IsNullOrEmptyReturnDZero(TxtWd.Text));
            // The saturation temperature is read from the Press table using the upstream pressure
            // in Bar(A). GetTempByPress converts the pressure from the same two editors on its
            // own, so txtYl and LupFqYlDw are read and converted a second time here. The returned
            // value is already rounded to 3 places.
            double dbBhWd = GetTempByPress(txtYl, LupFqYlDw)   ;
            #region 输入条件不成立
            // -9999999 is the sentinel GetTempByPress returns when the pressure cannot be
            // bracketed by the Press table.
            if (dbBhWd == -9999999)//输入条件不成立
            {
                // Both refusals return false before anything is stored, so StaticData.Tsh and the
                // Tshs slot for this flow case keep whatever an earlier call left there. A caller
                // that goes on to the steam noise would then read the older superheat.
                SqlMessageBox.MsgBoxWarning("输入条件不成立,无法选择密度!");
                return false;
            }
            // Example: a medium at 200 °C against a saturation temperature of 179.9 °C passes this
            // test. At 170 °C the second warning, that the medium is no longer steam, is raised
            // and false is returned.
            if (dbWd < dbBhWd)
            {
                SqlMessageBox.MsgBoxWarning("输入条件不成立,介质状态已不是蒸汽,无法选择密度!");
                return false;
            }
            #endregion

            // Superheat is rounded to 0.1 and stored per flow case. JsZqZs later reads it back
            // from Tshs, so this must run before the steam noise is computed.
            StaticData.Tsh = Math.Round(dbWd - dbBhWd, 1);    //确定介质过热度
            // The slot holds the superheat as text. JsZqZs parses it back with the zero-default
            // helper, so the stored form has to be a plain number string.
            StaticData.Tshs[(int)LlType] = StaticData.Tsh.ToString();

            if (txtGrdC != null)
            {
                // txtGrdC may be null, in which case only the stored superheat is produced.
                // Example: 200 °C against 179.9 °C writes 20.1 into the box, the same value that
                // was put into Tsh.
                txtGrdC.Text = Convert.ToString(Math.Round(dbWd - dbBhWd, 1));
            }
            return true;
        }

        /// <summary>
        /// 计算蒸汽介质密度
        /// </summary>
        /// <param name="txtYl"></param>
        /// <param name="TxtWd"></param>
        /// <param name="TxtJzMd"></param>
        /// <param name="txtGrdC"></param>
        /// <param name="LupFqYlDw"></param>
        /// <param name="LupJzWdDw"></param>
        public static void FqYlZqYz(DevExpress.XtraEditors.TextEdit txtYl, DevExpress.XtraEditors.TextEdit TxtWd, DevExpress.XtraEditors.TextEdit TxtJzMd, 
            DevExpress.XtraEditors.TextEdit txtGrdC, DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.LookUpEdit LupJzWdDw, StaticData.LlType LlType)
        {
            // The pressure and temperature are tested on EditValue before any conversion. When
            // either is missing, a warning is raised and the method ends without touching the
            // density box or the superheat fields.
            if (Comm.IsNullOrEmpty(txtYl.EditValue))
            {
                SqlMessageBox.MsgBoxWarning("请输入阀前压力！");
                return;
            }
            if (Comm.IsNullOrEmpty(TxtWd.EditValue))
            {
                SqlMessageBox.MsgBoxWarning("请输入介质温度！");
                return;
            }
            // Both values are converted here to Bar(A) and °C. IsGrzq below converts the same
            // editors again on its own to find the saturation temperature.
            double dbYl = PressZh(LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtYl.Text));   //阀前压力Bar(A)
            double dbWd = TempZh(LupJzWdDw.Text, Comm.IsNullOrEmptyReturnDZero(TxtWd.Text));     //介质温度℃

            // This call must run first. It both validates that the medium is steam and stores the
            // superheat. If it returns false, the density box is left unchanged.
            bool isSerTemp = IsGrzq(txtYl, TxtWd, txtGrdC, LupFqYlDw, LupJzWdDw, LlType);
            // Density is written only when IsGrzq accepted the medium as steam. On refusal the
            // density box keeps its previous text, and IsGrzq has already shown the reason.
            if (isSerTemp)
            {
                // The steam density correlation works in kelvin and MPa(A). tr and pr are reduced
                // by the critical values 647.3 K and 22.12 MPa.
                double dbWdk = dbWd + 273.15;  //介质温度转k
                // Example: 200 °C and 10 Bar(A) give dbWdk 473.15 K and dbYlMpa 1.0. The next two
                // lines then give tr ≈ 0.731 and pr ≈ 0.0452.
                double dbYlMpa = dbYl / 10;     //Bar(A)转Mpa(A)

                //工业计算公式
                //密度公式参数定义
                double tr = dbWdk / 647.3;  //密度公式参数1
                // tr and pr are the only inputs to the correlation below. Every coefficient c1 to
                // c7 is a function of these two numbers and of delta, which is itself derived from
                // tr.
                double pr = dbYlMpa / 22.12;    //密度公式参数2

                // c2 is a quadratic in tr. It is used only as the divisor of pr inside c5, where
                // it sets the scale at which the tenth-power term starts to grow.
                double c2 = 15.74373327 + -34.17061978 * tr + 19.31380707 * Math.Pow(tr, 2);
                // delta = e^(0.7633333333 (1 − tr)) equals 1 at tr 1 and grows as the temperature
                // falls below the reference. Every later term uses powers of delta and pr.
                double delta = Math.Exp(0.7633333333 * (1 - tr));
                // c3 starts with 4.260321148·tr/pr, and the terms after it rise in powers of pr.
                // At low pressure that first term dominates c1, so the density 1/(0.00317·c1)
                // comes out roughly proportional to pr/tr.
                double c3 = (4.260321148 * tr / pr) - 0.066703759 * Math.Pow(delta, 13) - 1.388983801 * Math.Pow(delta, 3) -
                 2 * pr * (0.08390104328 * Math.Pow(delta, 18) + 0.02614670893 * Math.Pow(delta, 2) - 0.03373439453 * delta) - 3 * Math.Pow(pr, 2) * (0.4520918904 * Math.Pow(delta, 18) + 0.1069036614 * Math.Pow(delta, 10)) -
                 4 * Math.Pow(pr, 3) * (-0.5975336707 * Math.Pow(delta, 25) - 0.08847535804 * Math.Pow(delta, 14)) - 5 * Math.Pow(pr, 4) * (0.5958051609 * Math.Pow(delta, 32) - 0.5159303373 * Math.Pow(delta, 28) + 0.2075021122 * Math.Pow(delta, 24));
                // c4, c6 and c7 have the same shape: a negative power of pr times a polynomial in
                // delta, multiplied by a bracket raised to the power −2. All three are subtracted
                // from c3 when c1 is formed.
                double c4 = 6 * Math.Pow(pr, -7) * (0.006552390126 * Math.Pow(delta, 24) + 0.0005770218649 * Math.Pow(delta, 14)) * Math.Pow(Math.Pow(pr, -6) + -0.8532322921 * Math.Pow(delta, 54) + 0.3460208861 * Math.Pow(delta, 27), -2);
                // c5 scales with (pr/c2)^10, so it stays small while pr is small compared with c2.
                // It is the only coefficient added to c3 in c1.
                double c5 = 11 * Math.Pow(pr / c2, 10) * (193.6587558 + -1388.522425 * delta + 4126.607219 * Math.Pow(delta, 2) + -6508.211677 * Math.Pow(delta, 3) + 5745.984054 * Math.Pow(delta, 4) + -2693.088365 * Math.Pow(delta, 5) + 523.5718623 * Math.Pow(delta, 6));
                double c6 = 4 * Math.Pow(pr, -5) * (0.1190610271 * Math.Pow(delta, 12) + -0.09867174132 * Math.Pow(delta, 11)) * Math.Pow(Math.Pow(pr, -4) - 0.4006073948 * Math.Pow(delta, 14), -2);
                double c7 = 5 * Math.Pow(pr, -6) * (0.1683998803 * Math.Pow(delta, 24) + -0.05809438001 * Math.Pow(delta, 18)) * Math.Pow(Math.Pow(pr, -5) - 0.08636081627 * Math.Pow(delta, 19), -2);
                // c1 combines the series with fixed signs: c3 and c5 are added, and c4, c6 and c7
                // are subtracted. The sign of each term comes from this line and not from the
                // coefficients themselves.
                double c1 = c3 - c4 + c5 - c6 - c7;
                // The result of the correlation is the reciprocal of 0.00317 × c1, giving a
                // density in kg/m3, which is rounded to 2 places for display.
                double s = Math.Pow(0.00317 * c1, -1);   //Kg/m3
                // The box receives the value rounded to 2 places. Callers that read the density
                // back from TxtJzMd, such as the steam Kv routine, work with this rounded figure
                // and not with s.
                TxtJzMd.Text = Math.Round(s, 2).ToString();
            }            
        }

        /// <summary>
        /// 根据压力给介质状态和温度
        /// </summary>
        /// <param name="txtYl"></param>
        /// <param name="LupFqYlDw"></param>
        public static double GetTempByPress(DevExpress.XtraEditors.TextEdit txtYl, DevExpress.XtraEditors.LookUpEdit LupFqYlDw)
        {
            // Stays at the sentinel -9999999 when there is no exact row and the pressure falls
            // outside the table range. Callers test for this exact value.
            double dbWd = -9999999;
            // PressZh rounds the pressure to 3 places, and that rounded double is then
            // concatenated into the SQL text. An exact-match row is found only when the stored
            // Press value equals that printed number.
            double dbYl = PressZh(LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtYl.Text));   //阀前压力Bar(A)
            //判断这个压力是否存在
            DataTable dtPress = Comm.ExecuteDataTable("Select * from Press where Press=" + dbYl);
            // Only the first returned row is read. If the table holds the same pressure more than
            // once, the other rows are ignored.
            if (dtPress.Rows.Count > 0)
            {
                dbWd = Comm.IsNullOrEmptyReturnDZero(dtPress.Rows[0]["temp"].ToString());
            }
            else  //不存在就去找
            {
                // Ordering ascending with TOP 1 returns the smallest tabulated pressure above
                // dbYl. The next query orders descending to return the largest pressure below it,
                // so the two rows bracket the input.
                DataTable dtUp = Comm.ExecuteDataTable("Select top 1 * from Press where Press>" + dbYl + " order by Press");
                DataTable dtDown = Comm.ExecuteDataTable("Select top 1 * from Press where Press<" + dbYl + " order by Press desc");
                // No extrapolation from a single neighbour is attempted. Both queries must return
                // a row, otherwise dbWd keeps its initial value.
                if (dtUp.Rows.Count > 0 && dtDown.Rows.Count > 0)
                {
                    // The Key variables hold pressures and the Value variables hold temperatures.
                    // The interpolation therefore runs along pressure and returns a temperature.
                    double dbUpKey = Comm.IsNullOrEmptyReturnDZero(dtUp.Rows[0]["Press"].ToString());
                    double dbUpValue = Comm.IsNullOrEmptyReturnDZero(dtUp.Rows[0]["temp"].ToString());
                    double dbDownKey = Comm.IsNullOrEmptyReturnDZero(dtDown.Rows[0]["Press"].ToString());
                    double dbDownValue = Comm.IsNullOrEmptyReturnDZero(dtDown.Rows[0]["temp"].ToString());

                    // Linear interpolation between the neighbouring pressures. Example: keys 10
                    // and 12 Bar with temperatures 179.9 and 187.9, and dbYl 11, give 183.9 °C.
                    dbWd = (dbYl - dbDownKey) / (dbUpKey - dbDownKey) * (dbUpValue - dbDownValue) + dbDownValue;
                }                
            }
            // Rounding a failure sentinel to 3 places leaves it unchanged, so the equality test in
            // the callers still works.
            return Math.Round(dbWd, 3);
        }

        /// <summary>
        /// 根据压力给介质状态和温度
        /// </summary>
        /// <param name="txtYl"></param>
        /// <param name="LupFqYlDw"></param>
        /// <param name="txtTemp"></param>
        /// <param name="LupTempUnit"></param>
        public static void GetTempByPress(DevExpress.XtraEditors.TextEdit txtYl, DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.LookUpEdit LupTempUnit)
        {
            // This overload is the UI entry point. It uses the numeric lookup in °C, rejects the
            // sentinel with a warning, and otherwise writes the result in the unit shown in
            // LupTempUnit.
            double dbWd = GetTempByPress(txtYl, LupFqYlDw);   //介质温度℃     
            if (dbWd == -9999999)//输入条件不成立
            {
                SqlMessageBox.MsgBoxWarning("输入条件不成立,无法获取温度!");
                return;
            }
            // TempCtoOtherZh converts the °C result for display. Example: a saturation temperature
            // of 100 °C with deg.F selected writes 212, and with deg.K selected writes 373.15.
            txtTemp.Text = TempCtoOtherZh(LupTempUnit.Text, dbWd).ToString();
        }

        /// <summary>
        /// 根据温度给压力
        /// </summary>
        /// <param name="txtTemp"></param>
        /// <param name="LupJzWdDw"></param>
        public static double GetPressByTemp(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.LookUpEdit LupJzWdDw)
        {
            // This is the same sentinel as in GetTempByPress. It is returned unchanged when there
            // is no exact row and the temperature cannot be bracketed, and the UI overload below
            // tests for that exact value.
            double dbYl = -9999999;  
            // The temperature is normalised to °C at 3 places before the lookup, so the SQL
            // equality compares the Temp column against that rounded value.
            double dbWd = TempZh(LupJzWdDw.Text, Comm.IsNullOrEmptyReturnDZero(txtTemp.Text));   //介质温度℃
            
            // The exact match uses the Temp table in the database, while the fallback below uses
            // the cached StaticData.dtTemp. Both are expected to hold the same rows.
            string Sql = "Select * from Temp where Temp="+dbWd;
            DataTable dtTemp = Comm.ExecuteDataTable(Sql);
            if (dtTemp.Rows.Count > 0)
            {
                dbYl = Comm.IsNullOrEmptyReturnDZero(dtTemp.Rows[0]["Press"].ToString());
            }
            else  //不存在就去找
            {
                // DataTable.Select with a sort string returns the matching rows in that order.
                // Element 0 here is the nearest row above dbWd (ascending sort), and on the next
                // line the nearest row below (descending sort).
                DataRow[] drsUp = StaticData.dtTemp.Select("Temp>" + dbWd, "Temp");
                DataRow[] drsDown = StaticData.dtTemp.Select("Temp<" + dbWd, "Temp desc");

                // Both sides must have a row. A temperature at or beyond either end of the cached
                // table leaves dbYl at the sentinel.
                if (drsUp.Length > 0 && drsDown.Length > 0)
                {
                    double dbUpKey = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["Press"].ToString());
                    double dbUpValue = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["temp"].ToString());
                    double dbDownKey = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["Press"].ToString());
                    double dbDownValue = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["temp"].ToString());

                    // Interpolates saturation pressure linearly in temperature between the nearest
                    // rows. The value is returned unrounded, in Bar(A).
                    dbYl = (dbWd - dbDownValue) / (dbUpValue - dbDownValue) * (dbUpKey - dbDownKey) + dbDownKey;
                }
            }
            // Example: rows 100 °C / 1.013 and 110 °C / 1.433 with 104 °C give 1.013 + 0.4 × 0.42
            // = 1.181 Bar(A). An exact row is returned as stored, without rounding.
            return dbYl;
        }

        /// <summary>
        /// 根据温度给相应的粘度
        /// </summary>
        /// <param name="txtTemp"></param>
        /// <param name="LupJzWdDw"></param>
        public static void GetNdByTemp(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.LookUpEdit LupJzWdDw,
            DevExpress.XtraEditors.LookUpEdit LupYdNdDw, DevExpress.XtraEditors.TextEdit txtYdNd, DevExpress.XtraEditors.TextEdit txtJzMd)
        {
            // Only an empty temperature box is rejected here. The unit lookup and the density box
            // are not checked before the viscosity lookup runs.
            if (txtTemp.Text.Trim() == "")
            {
                SqlMessageBox.MsgBoxWarning("请输入介质温度！");
                return;
            }
            // The numeric overload returns the table viscosity at the temperature in °C. It
            // returns -9999999 when the temperature is missing from the table and cannot be
            // bracketed.
            double dbNd = GetNdByTemp(txtTemp, LupJzWdDw);
            if (dbNd == -9999999) //输入条件不成立
            {
                SqlMessageBox.MsgBox("运动粘度超过计算范围，无法计算！");
                return;
            }

            // Edit value 509 selects the unit in which the table value is shown as it is. Any
            // other unit divides by the density, and if the density box is empty the viscosity box
            // is left unchanged.
            if (Comm.IsNullOrEmptyReturnZero(LupYdNdDw.EditValue) == 509)
            {
                // With edit value 509 the table value is written as it is, rounded. Example: a
                // table value of 1.0016 is shown as 1.002.
                txtYdNd.Text = Math.Round(dbNd,3).ToString();
            }
            else
            {
                // For any other unit the viscosity is divided by the density box. When that box is
                // blank, nothing is written and txtYdNd keeps its earlier content.
                if (txtJzMd.Text.Trim() != "")
                {
                    // Example: 1.0016 divided by a density of 998.2 gives 0.001003, which is shown
                    // as 0.001 after rounding to 3 places.
                    txtYdNd.Text = Math.Round(dbNd / Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text), 3).ToString();
                }
            }
        }

        /// <summary>
        /// 根据温度给相应的粘度
        /// </summary>
        /// <param name="txtTemp"></param>
        /// <param name="LupJzWdDw"></param>
        public static double GetNdByTemp(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.LookUpEdit LupJzWdDw)
        {
            // The sentinel is kept when neither an exact Viscosity row nor a bracketing pair of
            // cached rows exists.
            double dbNd = -9999999;
            double dbWd = TempZh(LupJzWdDw.Text, Comm.IsNullOrEmptyReturnDZero(txtTemp.Text));   //介质温度℃

            // The exact match queries the Viscosity table, while the neighbours below come from
            // the cached StaticData.dtViscosity. Both use the columns Temperature and
            // DynamicViscosity.
            string Sql = "Select * from Viscosity where Temperature=" + dbWd;
            DataTable dtTemp = Comm.ExecuteDataTable(Sql);
            if (dtTemp.Rows.Count > 0)
            {
                dbNd = Comm.IsNullOrEmptyReturnDZero(dtTemp.Rows[0]["DynamicViscosity"].ToString());
            }
            else  //不存在就去找
            {
                DataRow[] drsUp = StaticData.dtViscosity.Select("Temperature>" + dbWd, "Temperature");
                DataRow[] drsDown = StaticData.dtViscosity.Select("Temperature<" + dbWd, "Temperature desc");

                if (drsUp.Length > 0 && drsDown.Length > 0)
                {
                    // Here the Key variables hold viscosity and the Value variables hold
                    // temperature, the reverse of the other lookups. The interpolation runs in
                    // temperature, which is the x axis.
                    double dbUpKey = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["DynamicViscosity"].ToString());
                    double dbUpValue = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["Temperature"].ToString());
                    double dbDownKey = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["DynamicViscosity"].ToString());
                    double dbDownValue = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["Temperature"].ToString());

                    // Example: rows 20 °C / 1.002 and 30 °C / 0.798 with 25 °C give 1.002 + 0.5 ×
                    // (0.798 − 1.002) = 0.9.
                    dbNd = (dbWd - dbDownValue) / (dbUpValue - dbDownValue) * (dbUpKey - dbDownKey) + dbDownKey;
                }
            }
            // The value is returned unrounded. Only the UI overload above rounds it, to 3 places,
            // when it writes the box.
            return dbNd;
        }

        /// <summary>
        /// 按雷诺数修正Kv
        /// </summary>
        public static void YtKvXz(DevExpress.XtraEditors.LookUpEdit LupFmxx, DevExpress.XtraEditors.TextEdit txtLl, DevExpress.XtraEditors.LookUpEdit LupLlDw, StaticData.LlType LlType,
            DevExpress.XtraEditors.LookUpEdit LupYdNdDw, DevExpress.XtraEditors.TextEdit txtYdNd, DevExpress.XtraEditors.TextEdit txtJzMd)
        {
            // GetRe also stores the rounded Reynolds number in StaticData.Rev and in the Revs slot
            // for this flow case, so that value is available even though only the raw number is
            // returned.
            double v = GetRe(LupFmxx, txtLl, LupLlDw, LlType, LupYdNdDw, txtYdNd,txtJzMd);
            // Rex is the table factor at v, interpolated between neighbours. Example: rows 1000 /
            // 0.9 and 2000 / 0.95 with v 1500 give 0.925, and a Kv of 10 then becomes 10 / 0.925 ≈
            // 10.81.
            double Rex = GetReXsByRe(v);
            
            // Kv is divided by the Reynolds correction factor. A factor of 1, the default when the
            // number is out of the table range, leaves Kv unchanged.
            StaticData.Kv = Math.Round(StaticData.Kv / Rex, 2);
            // The slot is rewritten with the corrected value, replacing what the Kv routine
            // stored. Later readers of Kvs, such as the noise step, see the Reynolds-corrected Kv.
            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
        }

        /// <summary>
        /// 雷诺数修正系数
        /// </summary>
        /// <param name="Re"></param>
        /// <returns></returns>
        public static double GetReXsByRe(double Re)
        {
            // Defaults to 1, meaning no correction, when Re lies outside the table and cannot be
            // bracketed.
            double Rex = 1;

            // The filter text uses the default string form of Re, so an exact match needs the
            // stored ReynoldsNumber to equal that printed double. Otherwise the bracketing rows
            // below are used.
            DataRow[] drs = StaticData.dtReynoldsCorrectionFactor.Select("ReynoldsNumber=" + Re);
            if (drs.Length > 0)
            {
                Rex = Comm.IsNullOrEmptyReturnDZero(drs[0]["FrFactor"].ToString());
            }
            else
            {
                // The rows above are sorted ascending and the rows below descending. Element 0 of
                // each array is therefore the closest table row on that side of Re.
                DataRow[] drsUp = StaticData.dtReynoldsCorrectionFactor.Select("ReynoldsNumber>" + Re, "ReynoldsNumber");
                DataRow[] drsDown = StaticData.dtReynoldsCorrectionFactor.Select("ReynoldsNumber<" + Re, "ReynoldsNumber desc");

                if (drsUp.Length > 0 && drsDown.Length > 0)
                {
                    // Here Key holds the correction factor and Value holds the Reynolds number.
                    // The interpolation runs along ReynoldsNumber and returns a factor.
                    double dbUpKey = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["FrFactor"].ToString());
                    double dbUpValue = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["ReynoldsNumber"].ToString());

                    double dbDownKey = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["FrFactor"].ToString());
                    double dbDownValue = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["ReynoldsNumber"].ToString());

                    Rex = (Re - dbDownValue) / (dbUpValue - dbDownValue) * (dbUpKey - dbDownKey) + dbDownKey;
                }
            }
            // The factor is returned unrounded. YtKvXz rounds the corrected Kv to 2 places after
            // dividing.
            return Rex;
        }

        /// <summary>
        /// 根据不同流道计算雷诺数
        /// </summary>
        /// <param name="LupFmxx"></param>
        /// <param name="txtLl"></param>
        /// <param name="LupLlDw"></param>
        /// <param name="LlType"></param>
        /// <param name="LupYdNdDw"></param>
        /// <param name="txtYdNd"></param>
        /// <param name="txtJzMd"></param>
        /// <returns></returns>
        public static double GetRe(DevExpress.XtraEditors.LookUpEdit LupFmxx, DevExpress.XtraEditors.TextEdit txtLl, DevExpress.XtraEditors.LookUpEdit LupLlDw, StaticData.LlType LlType,
            DevExpress.XtraEditors.LookUpEdit LupYdNdDw, DevExpress.XtraEditors.TextEdit txtYdNd, DevExpress.XtraEditors.TextEdit txtJzMd)
        {
            // v stays 0 when the valve-type ID has no dtSysBase row. Rev and the Revs slot are
            // then set to 0, and 0 is returned to the correction lookup.
            double v = 0.0;

            // dbNd starts as the viscosity typed into the box. It is replaced below only for unit
            // 509 when a density is present.
            double dbNd = Comm.IsNullOrEmptyReturnDZero(txtYdNd.Text);
            // For unit 509, the entered value is divided by the density before the Reynolds
            // formula. This branch runs under the opposite condition from GetNdByTemp.
            if (Comm.IsNullOrEmptyReturnZero(LupYdNdDw.EditValue) == 509)
            {
                // With unit 509 and a blank density box, the entered value is used unchanged.
                if (txtJzMd.Text.Trim() != "")
                {
                    dbNd =Math.Round( dbNd / Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text),3);
                }
            }

            // LupFmxx's edit value is the dtSysBase ID of the chosen valve type. The Demo text of
            // that row selects the constant: text containing One uses 70700, and anything else
            // uses 49490.
            DataRow[] drsCs = StaticData.dtSysBase.Select("ID=" + Comm.IsNullOrEmptyReturnZero(LupFmxx.EditValue).ToString());
            // Without a matching type row, the flow conversion below is skipped. In that case
            // YtLlDwZhm3h does not run and StaticData.YtDwGsType and JzLlDw are left as they were.
            if (drsCs.Length > 0)
            {

                // The flow rate is converted to m3/h, using the density for mass units. The
                // conversion also overwrites StaticData.YtDwGsType and JzLlDw.
                double dbLl = YtLlDwZhm3h(LupLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtLl.Text),Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text));  //流量                

                //判断计算流态
                if (drsCs[0]["Demo"].ToString().Contains("One"))
                {
                    // If this flow case has no Kv yet, it parses as 0, and v becomes infinite or
                    // NaN.
                    v = 70700 * dbLl / (Math.Pow(Comm.IsNullOrEmptyReturnDZero(StaticData.Kvs[(int)LlType].ToString()), 0.5) * dbNd);
                }
                else
                {
                    // Example: 10 m3/h, a stored Kv of 16 and a viscosity of 1 give 49490 × 10 /
                    // (4 × 1) = 123725. The Kv comes from this flow case's Kvs slot, so the Kv
                    // routine must have filled it first.
                    v = 49490 * dbLl / (Math.Pow(Comm.IsNullOrEmptyReturnDZero(StaticData.Kvs[(int)LlType].ToString()), 0.5) * dbNd);
                }
            }
            // Rev is rounded for display, but the unrounded v is returned for the correction
            // lookup.
            StaticData.Rev = Math.Round(v,StaticData.RevLen);
            StaticData.Revs[(int)LlType] = StaticData.Rev.ToString();
            // The unrounded v goes to GetReXsByRe, while the rounded copy lives in Rev and Revs.
            return v;
        }

        /// <summary>
        /// 由温度给出相应的压力
        /// </summary>
        public static void GetPressByTemp(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.LookUpEdit LupJzWdDw,
            DevExpress.XtraEditors.TextEdit txtFqYl, DevExpress.XtraEditors.LookUpEdit LupFqYlDw)
        {
            // Only an empty temperature is rejected. An unknown unit in LupJzWdDw falls through
            // TempZh unchanged and is treated as °C.
            if (txtTemp.Text.Trim() == "")
            {
                SqlMessageBox.MsgBoxWarning("请输入介质温度！");
                return;
            }
            double dbYl = GetPressByTemp(txtTemp, LupJzWdDw);   //饱和压力Bar(A)
            // The numeric overload returns -9999999 when the temperature cannot be matched or
            // bracketed. A warning is then raised and txtFqYl is left as it was.
            if (dbYl == -9999999)//输入条件不成立
            {
                SqlMessageBox.MsgBoxWarning("输入条件不成立,无法获取压力!");
                return;
            }
            // The pressure is looked up in Bar(A) and converted into the unit selected in
            // LupFqYlDw. Because PressBarToOtherZh has no default case, a unit text it does not
            // list writes 0.
            txtFqYl.Text = PressBarToOtherZh(LupFqYlDw.Text, dbYl).ToString();

        }

        /// <summary>
        ///计算参比密度 
        /// </summary>
        /// <param name="Mn3"></param>
        /// <param name="txtFqYlc"></param>
        /// <param name="txtTemp"></param>
        /// <param name="txtMd"></param>
        /// <param name="LupFqYlDw"></param>
        /// <param name="LupJzWdDw"></param>
        public static void GetCzMd(double Mn3, DevExpress.XtraEditors.TextEdit txtFqYlc, DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.TextEdit txtMd, DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.LookUpEdit LupJzWdDw)
        {
            // Text is compared with an empty string directly, without Trim. The message is
            // followed by moving focus to the missing box.
            if (txtFqYlc.Text == "")
            {
                SqlMessageBox.MsgBoxWarning("请输入阀前压力！");
                txtFqYlc.Focus();
                return;
            }
            if (txtTemp.Text == "")
            {
                SqlMessageBox.MsgBoxWarning("请输入介质温度！");
                txtTemp.Focus();
                return;
            }
            // The pressure reaches MPa(A) through PressUnitToOtherPressUint, which rounds to 3
            // places twice: once in Bar(A) and once in MPa(A).
            double fp1 = PressUnitToOtherPressUint(LupFqYlDw.Text, "Mpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFqYlc.Text));   //绝对压力
            double t = TempZh(LupJzWdDw.Text, Comm.IsNullOrEmptyReturnDZero(txtTemp.Text));   //介质温度℃
            // The absolute temperature divides the result, so a hotter medium gives a lower
            // density at the same pressure.
            double tk = t + 273.15;   //绝对介质温度
            // Converts the standard density Mn3 to density at the given pressure (MPa(A)) and
            // temperature (K). Example: Mn3 1.293, 0.1 MPa(A) and 273.15 K give 1.293 × 0.1 × 10 /
            // 1.01325 × 273.15 / 273.15, which is about 1.28.
            double md = (Mn3 * fp1 * 273.15 / 1.01325 * 10) / tk;
            // Only the box is written. No StaticData field receives the density here.
            txtMd.Text = Math.Round(md, 2).ToString();
        }

        /// <summary>
        /// 计算参比密度到标况密度
        /// </summary>
        /// <param name="Czmd"></param>
        /// <param name="Fqyl"></param>
        /// <param name="Temp"></param>
        /// <param name="FqYlDw"></param>
        /// <param name="JzWdDw"></param>
        public static double GetCzMdToStand(double Czmd ,double Fqyl, double Temp, string FqYlDw, string JzWdDw)
        {
            // Fqyl and Temp arrive as numbers together with their unit names. QtLlDwZh calls this
            // for density type 49, passing the pressure and temperature still in the units the
            // user entered.
            double fp1 = PressUnitToOtherPressUint(FqYlDw, "Mpa(A)", Fqyl);              //绝对压力                       
            // Temp is already a double, so the null-or-empty helper just passes it through before
            // the unit conversion.
            Temp = TempZh(JzWdDw, Comm.IsNullOrEmptyReturnDZero(Temp));                 //介质温度℃
            // Temp has been converted to °C above, so tk is in kelvin for the ratio below.
            double tk = Temp + 273.15;   //绝对介质温度
            double Mn3 = 0;
            // This is the inverse of GetCzMd. It turns a density at line conditions back into a
            // standard density.
            Mn3 = Czmd / fp1 / 273.15 * 1.01325 / 10 * tk;
            // Example: 1.28 at 0.1 MPa(A) and 0 °C gives 1.28 / 0.1 / 273.15 × 1.01325 / 10 ×
            // 273.15 ≈ 1.30, which reverses the GetCzMd example.
            return Math.Round(Mn3, 2);
        }
        
        /// <summary>
        ///计算饱和蒸汽压 
        /// </summary>
        /// <param name="txtTemp"></param>
        /// <param name="txtJzMdC"></param>
        /// <param name="txtFqYlC"></param>
        /// <param name="LupFqYlDw"></param>
        /// <param name="LupJzWdDw"></param>
        /// <param name="LlType"></param>
        /// <param name="txtBhzqy"></param>
        public static bool JsBhzqy(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.TextEdit txtJzMdC, DevExpress.XtraEditors.TextEdit txtFqYlC, 
            DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.LookUpEdit LupJzWdDw, StaticData.LlType LlType, DevExpress.XtraEditors.TextEdit txtBhzqy)
        {
            //判断有无输入
            if (Comm.IsNullOrEmpty(txtTemp.EditValue))
            {
                // Only the temperature is required. The upstream-pressure box may be empty, and in
                // that case the gas-phase test below is skipped through its Text condition.
                SqlMessageBox.MsgBoxWarning("请输入介质温度！");
                return false;
            }            
            // An empty saturation-pressure box means it is looked up from the temperature table
            // and written back to the box. A value the user typed is used as it is, and no density
            // is filled in for it.
            if (txtBhzqy.Text.Trim() == "")
            {
                // The lookup goes straight to the cached StaticData.dtTemp, unlike GetPressByTemp,
                // which first queries the Temp table in the database for an exact row.
                double dbWd = TempZh(LupJzWdDw.Text, Comm.IsNullOrEmptyReturnDZero(txtTemp.Text));   //介质温度℃
                DataRow[] drsTemp = StaticData.dtTemp.Select("Temp=" + dbWd);
                #region 计算
                if (drsTemp.Length > 0)
                {
                    // Press is rounded to 3 places and held in StaticData.Pv in Bar(A) until the
                    // unit change at the end of the method.
                    double s1Bhzqy = Math.Round(Comm.IsNullOrEmptyReturnDZero(drsTemp[0]["Press"].ToString()), 3);              //饱和蒸汽压
                    StaticData.Pv = s1Bhzqy;
                    // txtJzMdC may be null. JsYtKv passes null so that only the saturation
                    // pressure is produced and no density box is filled.
                    if (txtJzMdC != null)
                    {
                        // The density is derived from column V1 as 1/V1/1000. Example: V1 0.001043
                        // gives 958.8 / 1000 ≈ 0.96.
                        txtJzMdC.Text = Math.Round((1 / Comm.IsNullOrEmptyReturnDZero(drsTemp[0]["V1"].ToString())) / 1000, 2).ToString();                 //介质密度
                    }
                }
                else  //不存在就去找
                {
                    DataRow[] drsUp = StaticData.dtTemp.Select("Temp>" + dbWd, "Temp");
                    DataRow[] drsDown = StaticData.dtTemp.Select("Temp<" + dbWd, "Temp desc");

                    // A temperature outside the cached table cannot be bracketed on one side, and
                    // the else branch below then refuses the input.
                    if (drsUp.Length > 0 && drsDown.Length > 0)
                    {
                        double dbUpKey = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["Press"].ToString());
                        double dbUpValue = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["temp"].ToString());
                        double dbDownKey = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["Press"].ToString());
                        double dbDownValue = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["temp"].ToString());
                        double dbV1Down = Comm.IsNullOrEmptyReturnDZero(drsDown[0]["V1"].ToString());
                        double dbV1Up = Comm.IsNullOrEmptyReturnDZero(drsUp[0]["V1"].ToString());

                        // Interpolates saturation pressure linearly in temperature between the
                        // nearest rows above and below. Example: rows at 100 and 110 with
                        // pressures 1.013 and 1.433, and dbWd 105, give 1.013 + 0.5 × 0.42, which
                        // is 1.223 Bar(A).
                        double s1Bhzqy = Math.Round((dbWd - dbDownValue) / (dbUpValue - dbDownValue) * (dbUpKey - dbDownKey) + dbDownKey, 3);              //饱和蒸汽压
                        // V1 is interpolated with the same temperature fraction as the pressure,
                        // so the density and the saturation pressure come from one consistent
                        // point between the two rows.
                        double dbV1 = (dbWd - dbDownValue) / (dbUpValue - dbDownValue) * (dbV1Up - dbV1Down) + dbV1Down;
                        StaticData.Pv = s1Bhzqy;
                        if (txtJzMdC != null)
                        {
                            txtJzMdC.Text = Math.Round((1 / dbV1) / 1000, 2).ToString();                 //介质密度
                        }
                    }
                    else
                    {
                        // An out-of-range temperature returns false before anything is written to
                        // the box or to Pv, so the previous Pv remains.
                        SqlMessageBox.MsgBoxWarning("输入条件不成立,该介质温度超过范围,无法计算饱和蒸汽压!");
                        return false;
                    }
                }

                // The box receives the Bar(A) value whatever its label says, because Pv is still
                // in Bar(A) at this point.
                txtBhzqy.Text = StaticData.Pv.ToString(); 
                #endregion
            }
            else
            {
                // A typed value is also taken as Bar(A), because the conversion at the end always
                // starts from Bar(A).
                StaticData.Pv = Comm.IsNullOrEmptyReturnDZero(txtBhzqy.Text.Trim());
            }

            //判断为气态
            double dbYl = PressZh(LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFqYlC.Text));   //阀前压力Bar(A)
            // If the upstream pressure is below the saturation pressure, the medium has flashed to
            // gas, and liquid sizing is refused.
            if (!Comm.IsNullOrEmpty(StaticData.Pv) && !Comm.IsNullOrEmpty(txtFqYlC.Text) && dbYl < Comm.IsNullOrEmptyReturnDZero(StaticData.Pv))
            {
                // When refused, Pvs for this flow case is not updated, and JsYtKv stops on the
                // false result.
                SqlMessageBox.MsgBoxWarning("阀前压力小于饱和蒸汽压,介质为气态！");
                return false;
            }

            // MidPiu fixes Bar(A) as the source unit of the conversion below, matching how Pv was
            // filled in both branches above.
            string MidPiu = "Bar(A)";

            // Pv is held in Bar(A) up to this point, because the gas-phase check above compares it
            // with dbYl, which is also in Bar(A). It is converted to Kpa(A) only after that check.
            // Moving this line above the check would compare values in different units.
            StaticData.Pv = PressUnitToOtherPressUint(MidPiu, "Kpa(A)", StaticData.Pv);
            // Example: a Pv of 1.223 Bar(A) becomes 122.3 in Kpa(A). JsYtKv uses the scalar
            // StaticData.Pv for FF and Pvc, and JsYtZs reads this slot back for the noise.
            StaticData.Pvs[(int)LlType] = StaticData.Pv.ToString();

            return true;
        }
        
        #region 温度单位转化
        /// <summary>
        /// 温度转摄氏度
        /// </summary>
        /// <param name="TempUnit"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static double TempZh(string TempUnit, double temp)
        {
            double d = temp;
            if (TempUnit == "deg.C")
            {
                d = temp;
            }
            if (TempUnit == "deg.K")
            {
                // Kelvin input is shifted by 273.15. Example: 373.15 deg.K gives 100.
                d = temp - 273.15;
            }
            if (TempUnit == "deg.F")
            {
                // Example: 212 deg.F gives (212 − 32) / 1.8 = 100. The tests are separate ifs, not
                // else-ifs, but at most one of them can match a given string.
                d = (temp - 32) / 1.8;
            }
            // An unknown unit string falls through and is treated as °C. The result is rounded to
            // 3 places.
            return Math.Round(d, 3);
        }

        /// <summary>
        /// 摄氏度转为其他温度单位
        /// </summary>
        /// <param name="TempUnit"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static double TempCtoOtherZh(string TempUnit, double temp)
        {
            // This is the inverse of TempZh. An unknown unit string returns the °C value
            // unchanged, rounded to 3 places.
            double d = temp;
            if (TempUnit == "deg.C")
            {
                d = temp;
            }
            if (TempUnit == "deg.K")
            {
                d = temp + 273.15;
            }
            if (TempUnit == "deg.F")
            {
                // Example: 100 °C in deg.F gives 100 × 1.8 + 32 = 212, and in deg.K gives 373.15.
                d = temp * 1.8 + 32;
            }
            return Math.Round(d, 3);
        }

        /// <summary>
        /// 温度单位转化成其他温度单位
        /// </summary>
        /// <param name="TempUnit"></param>
        /// <param name="OtherTempUnit"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static double TempUnitToOtherUnitZH(string TempUnit, string OtherTempUnit, double temp)
        {
            // The conversion goes through °C and rounds at each step. Example: 212 deg.F to deg.K
            // gives 100 and then 373.15.
            temp = TempZh(TempUnit, temp);
            temp = TempCtoOtherZh(OtherTempUnit, temp);
            return temp;
        }
        #endregion

        #region 压力单位转化
        /// <summary>
        /// 压力转Bar(A)
        /// </summary>
        /// <param name="PressUnit"></param>
        /// <param name="Press"></param>
        /// <returns></returns>
        public static double PressZh(string PressUnit, double Press)
        {
            // An unrecognised unit string returns 0, not the input. Gauge units add one
            // atmosphere, 1.01325 bar. Example: 5 Bar(G) becomes 6.013 Bar(A).
            double d = 0;
            // Unit strings are matched exactly, including case and the (A) or (G) suffix. A label
            // spelled any other way gives 0, not the input.
            switch (PressUnit)
            {
                case "Mpa(A)":
                case "Mpa":
                    // Example: 1.5 Mpa(A) gives 15 Bar(A), and 1.5 Mpa(G) gives 15 + 1.01325,
                    // which rounds to 16.013.
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 10;
                    break;
                case "Mpa(G)":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 10 + 1.01325;
                    break;
                case "Kpa(A)":
                case "Kpa":
                    // Example: 250 Kpa(A) gives 2.5 Bar(A), and 250 Kpa(G) gives 3.513 after the
                    // offset and rounding.
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 0.01;
                    break;
                case "Kpa(G)":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 0.01 + 1.01325;
                    break;
                case "Bar(G)":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) + 1.01325;
                    break;
                case "Bar(A)":
                case "Bar":
                    // Bar(A) and Bar return the input as it is, rounded only by the final step.
                    d = Press;
                    break;
                case "Kgf/cm2(A)":
                case "Kgf/cm2":
                    // Kgf/cm2 uses 0.980681 Bar per unit. Example: 10 Kgf/cm2(A) gives 9.807
                    // Bar(A).
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 0.980681;
                    break;
                case "Kgf/cm2(G)":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 0.980681 + 1.01325;
                    break;
                case "Psi(A)":
                case "Psi":
                    // Psi uses 0.06896 Bar per unit. Example: 100 Psi(G) gives 6.896 + 1.01325 =
                    // 7.909 Bar(A) after rounding.
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 0.06896;
                    break;
                case "Psi(G)":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 0.06896 + 1.01325;
                    break;
                case "Pa(A)":
                case "Pa":
                    // Pa uses 0.00001 Bar per unit. Example: 101325 Pa(A) gives about 1.013
                    // Bar(A).
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 0.00001;
                    break;
                case "Pa(G)":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) * 0.00001 + 1.01325;
                    break;
            }
            // The 3-place rounding also applies to the gauge offset, so 0 Bar(G) returns about
            // 1.013 and very small absolute values in Pa can round to 0.
            return Math.Round(d, 3);
        }

        /// <summary>
        /// Bar(A)转为其他压力单位
        /// </summary>
        /// <param name="PressUnit"></param>
        /// <param name="Press"></param>
        /// <returns></returns>
        public static double PressBarToOtherZh(string PressUnit, double Press)
        {
            // This is the inverse of PressZh. An unknown unit returns 0. Gauge targets subtract
            // one atmosphere before scaling.
            double d = 0;
            switch (PressUnit)
            {
                case "Mpa(A)":
                case "Mpa":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) / 10;
                    break;
                case "Mpa(G)":
                    // Example: 16.013 Bar(A) to Mpa(G) gives (16.013 − 1.01325) / 10 ≈ 1.5, which
                    // reverses the PressZh example.
                    d = (Comm.IsNullOrEmptyReturnDZero(Press) - 1.01325) / 10;
                    break;
                case "Kpa(A)":
                case "Kpa":
                    // Dividing by 0.01 multiplies by 100. Example: 1.223 Bar(A) gives 122.3
                    // Kpa(A), the form in which Pv and P1 are stored.
                    d = Comm.IsNullOrEmptyReturnDZero(Press)/0.01;
                    break;
                case "Kpa(G)":
                    d = (Comm.IsNullOrEmptyReturnDZero(Press) - 1.01325)/0.01;
                    break;
                case "Bar(G)":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) - 1.01325;
                    break;
                case "Bar(A)":
                case "Bar":
                    d = Press;
                    break;
                case "Kgf/cm2(A)":
                case "Kgf/cm2":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) / 0.980681;
                    break;
                case "Kgf/cm2(G)":
                    d = (Comm.IsNullOrEmptyReturnDZero(Press) - 1.01325) / 0.980681;
                    break;
                case "Psi(A)":
                case "Psi":
                    d = Comm.IsNullOrEmptyReturnDZero(Press) / 0.06896;
                    break;
                case "Psi(G)":
                    d = (Comm.IsNullOrEmptyReturnDZero(Press) - 1.01325) / 0.06896;
                    break;
                case "Pa(A)":
                case "Pa":
                    // Example: 1 Bar(A) gives 100000 Pa(A), and 2.013 Bar(A) to Pa(G) gives about
                    // 100000 as well.
                    d = Comm.IsNullOrEmptyReturnDZero(Press) / 0.00001;
                    break;
                case "Pa(G)":
                    d = (Comm.IsNullOrEmptyReturnDZero(Press) - 1.01325) / 0.00001;
                    break;
            }
            return Math.Round(d, 3);
        }

        /// <summary>
        /// 压力单位转化成其他压力单位
        /// </summary>
        /// <param name="PressUnit"></param>
        /// <param name="ZhPressUnit"></param>
        /// <param name="Press"></param>
        /// <returns></returns>
        public static double PressUnitToOtherPressUint(string PressUnit, string ZhPressUnit, double Press)
        {
            // The conversion goes through Bar(A), and each step rounds to 3 places. Small values
            // in large units can therefore lose precision, for example Pa converted to MPa.
            Press = PressZh(PressUnit, Press);
            // Example: 5 Bar(G) to Kpa(A) first becomes 6.013 Bar(A) and then 601.3 Kpa(A). An
            // unknown source or target unit gives 0.
            Press = PressBarToOtherZh(ZhPressUnit,Press);
            return Press;
        }
        #endregion

        #region 流量转化
        /// <summary>
        /// 气体流量转化(自用)
        /// </summary>
        /// <param name="ZqLlUnit"></param>
        /// <param name="Ll"></param>
        /// <param name="Md"></param>
        /// <returns></returns>
        public static double ZqLlDwZh(string ZqLlUnit, double Ll, double Md)
        {
            // The result is a mass flow in kg/h. An unknown unit text leaves BzdLl at 0, and the
            // steam Kv then comes out as 0.
            double BzdLl = 0;
            switch (ZqLlUnit)
            {
                case "kg/h":
                    // kg/h is already the target unit and passes through unchanged.
                    BzdLl = Ll;
                    break;
                // Volume flow is turned into mass flow by multiplying by density. This case and
                // kg/h leave StaticData.YtDwGsType unchanged, unlike the other cases.
                case "m3/h": BzdLl = Ll * Md;
                    break;
                case "Ton/h":
                    // Example: 2 Ton/h gives 2000 kg/h, and 1000 Lb/h gives 0.454 × 1000 = 454
                    // kg/h.
                    BzdLl = Ll * 1000;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.weight;
                    StaticData.JzLlDw ="kg/h";
                    break;
                case "Lb/h": 
                    BzdLl = 0.454 * Ll;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.weight;
                    StaticData.JzLlDw = "kg/h";
                    break;
            }
            // The value is rounded to 4 places. JsZqKv, ZqKvxz and JsZqLs use it directly as the
            // mass flow W.
            return Math.Round(BzdLl,4);
        }

        /// <summary>
        /// 液体流量转化
        /// </summary>
        /// <param name="YtLlUnit"></param>
        /// <param name="Ll"></param>
        /// <returns></returns>
        public static double YtLlDwZh(string YtLlUnit, double Ll)
        {
            // The result is in m3/h for volume units and in kg/h for mass units. What it means
            // depends on the YtDwGsType that the same call sets.
            double BzdLl = 0;
            switch (YtLlUnit)
            {
                // Every case also records whether the flow is volume-based or mass-based. JsYtKv
                // picks its Kv formula from StaticData.YtDwGsType, so this call must come before
                // the switch there.
                case "m3/h": BzdLl = Ll;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                // Example: 500 L/h gives 0.5 m3/h, and 10 L/Min gives 10 × 60 / 1000 = 0.6 m3/h.
                case "L/h": BzdLl = Ll * Math.Pow(10, -3);
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                case "L/Min": BzdLl = Ll * 60 * Math.Pow(10, -3);
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                // GPM uses 0.227 m3/h per unit. Example: 100 GPM gives 22.7 m3/h.
                case "GPM": BzdLl = Ll * 0.227;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                case "kg/h": BzdLl = Ll;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.weight;
                    StaticData.JzLlDw = "kg/h";
                    break;
                case "Ton/h": BzdLl = Ll * 1000;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.weight;
                    StaticData.JzLlDw = "kg/h";
                    break;
                case "Lb/h": BzdLl = 0.454 * Ll;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.weight;
                    StaticData.JzLlDw = "kg/h";
                    break;
            }
            // An unknown unit leaves the result at 0 and leaves YtDwGsType and JzLlDw at whatever
            // an earlier call set.
            return Math.Round(BzdLl,4);
        }

        /// <summary>
        /// 气体流量转化(自用)
        /// </summary>
        /// <param name="LlUnit"></param>
        /// <param name="Ll"></param>
        /// <returns></returns>
        public static double QtLlDwZh(string LlUnit, double Ll, string JzMc, string FqYlDw, double Press, string TempDw, double Temp, string QtMdType, string JzMd)
        {
            // The result is in Nm3/h for every handled unit. An unknown unit returns 0.
            double BzdLl = 0;
            switch (LlUnit)
            {
                case "Nm3/h":
                    BzdLl = Ll;
                    break;
                case "m3/h":
                    // The pressure goes to Bar(A) and then to Kpa(A), so the 101.3 reference in
                    // the formula below is in kPa as well.
                    Press = PressZh(FqYlDw,Press);                    
                    Press = PressBarToOtherZh("Kpa(A)",Press);
                    Temp = TempZh(TempDw, Temp);
                    // Converts actual m3/h to Nm3/h using the ideal gas law, referenced to 101.3
                    // kPa and 273.15 K.
                    BzdLl = Press * Ll * 273.15 / (101.3 * (273.15 + Temp));
                    // Example: 100 m3/h at 202.6 kPa(A) and 0 °C gives 202.6 × 100 × 273.15 /
                    // (101.3 × 273.15) = 200 Nm3/h.
                    break;
                case "kg/h":
                case "Lb/h":
                    if (LlUnit == "Lb/h")
                    {
                        // Lb/h is first converted to kg/h with 0.454 and then shares the kg/h
                        // path, so both units reach the same density switch.
                        Ll = 0.454 * Ll;
                    }                    
                    // The density-type codes 49 to 52 are edit values of the density-type lookup.
                    // An unknown code leaves the flow at 0.
                    switch (Comm.IsNullOrEmptyReturnZero(QtMdType))
                    {
                        case 49: //参比密度
                        case 50: //在线运行密度
                            // Cases 49 and 50 share the division. Only code 49 converts the
                            // density to a standard value first.
                            if (Comm.IsNullOrEmptyReturnZero(QtMdType) == 49)
                            {
                                // For type 49, the entered density is converted to a standard
                                // density before dividing. The pressure and temperature are still
                                // in the units the user entered here.
                                JzMd = GetCzMdToStand(Comm.IsNullOrEmptyReturnDZero(JzMd), Press, Temp, FqYlDw, TempDw).ToString();
                            }
                            // Example: 1250 kg/h with a density of 1.25 gives 1000 Nm3/h.
                            BzdLl = Ll / Comm.IsNullOrEmptyReturnDZero(JzMd);
                            break;

                        case 51: //储存物质名称，这时介质密度应该是该气体的标况密度
                            // Case 51 divides by the StandardDensity of the named fluid from
                            // StaticData.dtQtCs instead of JzMd. An unknown fluid name leaves the
                            // flow at 0.
                            DataRow[] drCs = StaticData.dtQtCs.Select("FluidName='" + JzMc + "'");
                            if (drCs.Length > 0)
                            {
                                BzdLl = Ll /Comm.IsNullOrEmptyReturnDZero( drCs[0]["StandardDensity"]);
                            }
                            break;
                        case 52: //分子量计算，取22.4                            
                            // Molecular weight divided by 22.4 gives the standard density in
                            // kg/Nm3. Example: M 28 gives 1.25, so 1250 kg/h becomes 1000 Nm3/h.
                            BzdLl = Ll / (Comm.IsNullOrEmptyReturnDZero(JzMd) / 22.4);
                            break;
                    }
                    break;
            }
            // The value is rounded to 4 places. JsQtKv, QtKvxz and JsQtLs all use it as the gas
            // flow term in Nm3/h.
            return Math.Round(BzdLl,4);
        }

        /// <summary>
        /// 液体流量转化为m3/h
        /// </summary>
        /// <param name="YtLlUnit"></param>
        /// <param name="Ll"></param>
        /// <param name="Md"></param>
        /// <returns></returns>
        public static double YtLlDwZhm3h(string YtLlUnit, double Ll, double Md)
        {
            // Every handled unit returns m3/h and marks the flow as Volume. Mass units need the
            // density Md for that, and an unknown unit returns 0 and leaves the flags unchanged.
            double BzdLl = 0;
            switch (YtLlUnit)
            {
                case "m3/h": BzdLl = Ll;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                case "L/h": BzdLl = Ll * Math.Pow(10, -3);
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                case "L/Min": BzdLl = Ll * 60 * Math.Pow(10, -3);
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                case "GPM": BzdLl = Ll * 0.227;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                // Mass-to-volume conversion. The multiplication of Md by 1000 applies only to the
                // kg/h and Lb/h cases, while Ton/h divides by Md alone.
                case "kg/h": BzdLl = Ll / (Md * 1000);
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                // Example with Md 0.998: 998 kg/h gives 998 / 998 = 1 m3/h, and 0.998 Ton/h gives
                // 0.998 / 0.998 = 1 m3/h. Md is therefore read on a scale where 1 means 1000 kg
                // per m3.
                case "Ton/h": BzdLl = Ll / Md;
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
                case "Lb/h": BzdLl = 0.454 * Ll / (Md * 1000);
                    StaticData.YtDwGsType = StaticData.SqlYtDwGsType.Volume;
                    StaticData.JzLlDw = "m3/h";
                    break;
            }
            // This is used for the Reynolds number and the liquid velocity, which both need a
            // volume flow whatever unit the user chose.
            return Math.Round(BzdLl, 4);
        }
        #endregion         

        #region 液体阀门计算        
        /// <summary>
        /// 计算阀门开度
        /// </summary>
        /// <param name="LupFmxx"></param>
        /// <param name="txtECv"></param>
        /// <param name="txtJsCv"></param>
        /// <param name="txtK"></param>
        /// <returns></returns>
        public static bool JsYtK(DevExpress.XtraEditors.LookUpEdit LupFmxx,DevExpress.XtraEditors.TextEdit txtECv, DevExpress.XtraEditors.TextEdit txtJsCv, DevExpress.XtraEditors.TextEdit txtK,
            DevExpress.XtraEditors.LookUpEdit lupKdMin, DevExpress.XtraEditors.LookUpEdit lupKdMax, DevExpress.XtraEditors.LabelControl LblTjNjCV,
            DevExpress.XtraEditors.LookUpEdit LupFtTj, DevExpress.XtraEditors.LookUpEdit LupFtNj, bool IsSetV, bool IsHaveEdCv, StaticData.LlType LlType)
        {                       
            // The rangeability R comes from the selected valve type. It stays 0 when the type is
            // not found, and then the log10 and (R-1) divisions below break.
            ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFmxx.EditValue));
            // StaticData.R is reset first, so an R left by an earlier valve type does not carry
            // over when the new type has no record.
            StaticData.R = 0;
            if (sbd != null)
            {
                StaticData.R = sbd.R;
            }

            // dbkd holds the opening in percent. It is filled by whichever branch runs and rounded
            // to 2 places at the end.
            double dbkd = 0;           
            // IsHaveEdCv means a rated Cv already exists in txtECv, and the opening is computed
            // from it. Otherwise the rated-Cv table is searched for a size whose opening falls
            // inside the limits.
            if (IsHaveEdCv)
            {
                //选择的等百分比
                double ECVJSCV = Comm.IsNullOrEmptyReturnDZero(txtECv.Text) / Comm.IsNullOrEmptyReturnDZero(txtJsCv.Text);
                // ECVJSCV is rated over required. Both characteristic formulas use only this ratio
                // and R.
                dbkd = 0;
                // GetKjSuss is set true on this path, where the size search below does not run.
                StaticData.GetKjSuss = true;
                
                // LltxType Db selects the equal-percentage formulas in both branches, and any
                // other value takes the linear ones.
                if(StaticData.LltxType==StaticData.SqlLltxType.Db)
                {
                    // For equal-percentage characteristics, opening % = (1 − log10(rated/required)
                    // / log10 R) × 100. Example: R 50 with rated/required 50 gives 0 %, and a
                    // ratio of 1 gives 100 %.
                    dbkd = (1 - Math.Log10(ECVJSCV) / (Math.Log10(StaticData.R))) * 100;
                } 
                else 
                {
                    // For linear characteristics, opening % = (R − ratio) / ((R − 1) × ratio) ×
                    // 100. A ratio of 1 gives 100 %.
                    dbkd = (StaticData.R - ECVJSCV) / ((StaticData.R - 1) * ECVJSCV) * 100;
                }                
            }
            else
            {
                // The limits come from the lookup text in percent and are turned into fractions.
                // Example: 80 becomes 0.8.
                double dbKdMin = Comm.IsNullOrEmptyReturnDZero(lupKdMin.Text.Trim()) / 100;
                double dbKdMax = Comm.IsNullOrEmptyReturnDZero(lupKdMax.Text.Trim()) / 100;
                // ecvdb and ecvxx are the rated-to-required ratios at the maximum and minimum
                // opening.
                double ecvdb = 0, ecvxx = 0;
                if (StaticData.LltxType == StaticData.SqlLltxType.Db)
                {
                    // This inverts the characteristic at the allowed maximum and minimum opening.
                    // It gives the band of rated Cv whose opening for this required Cv falls
                    // inside the limits.
                    double dmd1 = (1 - (dbKdMax)) * Math.Log10(StaticData.R);
                    // Example: R 50 and a maximum opening of 0.9 give 10^(0.1 × 1.699) ≈ 1.48. A
                    // minimum opening of 0.1 then gives 10^(0.9 × 1.699) ≈ 33.8.
                    ecvdb = Math.Pow(10, dmd1); // 用计算出来的开度反取阻力比系数
                    dmd1 = (1 - (dbKdMin)) * Math.Log10(StaticData.R);
                    ecvxx = Math.Pow(10, dmd1); // 用计算出来的开度反取阻力比系数
                }
                else
                {
                    // This is the linear inverse. Example: R 50 and a maximum opening of 0.9 give
                    // 50 / (0.9 × 49 + 1) ≈ 1.11, and a minimum of 0.1 gives 50 / 5.9 ≈ 8.47.
                    ecvdb = StaticData.R / ((dbKdMax) * (StaticData.R - 1) + 1);
                    ecvxx = StaticData.R / ((dbKdMin) * (StaticData.R - 1) + 1);
                }               
                // Multiplying by the required Cv turns the ratios into a band of rated Cv. The
                // maximum-opening value is the lower edge of the band and the minimum-opening
                // value is the upper edge.
                double jazqlzdb = ecvdb * Comm.IsNullOrEmptyReturnDZero(txtJsCv.Text); // 最大开度对应的额定值
                double jazqlzxx = ecvxx * Comm.IsNullOrEmptyReturnDZero(txtJsCv.Text); // 最小开度对应的额定值

                string Sql = "";
                string dbmmz = "";
                string dbinch = "";
                // ecvzuidazhi keeps the chosen row's ECv and jazqlz its LCv. The equal-percentage
                // tail uses the first, and the linear tail the second.
                double ecvzuidazhi = 0, jazqlz = 0;
                DataRow[] drs;

                SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtTj.EditValue));
                if (StaticData.LltxType == StaticData.SqlLltxType.Db)//等百分比
                {
                    // Candidate sizes are rated-Cv rows of the chosen valve type within the band,
                    // ordered by ECv so that the smallest adequate size comes first.
                    drs = StaticData.dtRatedCv.Select("ECv>=" + jazqlzdb + " and ECv<=" + jazqlzxx + " and Type='" + LupFmxx.Text + "'", "ECv");
                }else//线性
                {
                    drs = StaticData.dtRatedCv.Select("LCv>=" + jazqlzdb + " and LCv<=" + jazqlzxx + " and Type='" + LupFmxx.Text + "'", "ECv");
                }
                // drs is in ascending sort order, so the branches below take the earliest suitable
                // row, the smallest rated value in the band.
                if (drs.Length > 0)
                {
                    // When a body size is already chosen, only candidates whose bore is a child of
                    // that body size are accepted. If none qualifies, the calculation fails.
                    if (!Comm.IsNullOrEmptyZero(LupFtTj.EditValue))
                    {
                        for (int i = 0; i < drs.Length; i++)
                        {
                            DataRow[] drscs = StaticData.dtSysBase.Select("ParentID=" + Comm.IsNullOrEmptyReturnZero(LupFtTj.EditValue) + " and Name='" + drs[i]["MmSize"].ToString() + "'");
                            if (drscs.Length > 0)
                            {
                                // The first qualifying candidate in sort order is kept, and the
                                // remaining candidates are not examined.
                                dbmmz = drs[i]["MmSize"].ToString();
                                dbinch = drs[i]["InchSize"].ToString();
                                ecvzuidazhi = Comm.IsNullOrEmptyReturnDZero(drs[i]["ECv"].ToString());
                                jazqlz = Comm.IsNullOrEmptyReturnDZero(drs[i]["LCv"].ToString());
                                break;
                            }
                        }
                        if(dbmmz=="")
                        {
                            // Both success flags are cleared on this failure, and txtECv and txtK
                            // are left untouched.
                            StaticData.GetKjSuss = false;
                            StaticData.JsSuss = false;
                            return false;
                        }
                    }
                    else
                    {
                        // With no body size chosen, the first row of the band is taken without any
                        // parent check.
                        dbmmz = drs[0]["MmSize"].ToString();
                        dbinch = drs[0]["InchSize"].ToString();
                        ecvzuidazhi = Comm.IsNullOrEmptyReturnDZero(drs[0]["ECv"].ToString());
                        jazqlz = Comm.IsNullOrEmptyReturnDZero(drs[0]["LCv"].ToString());
                    }
                }
                else if (drs.Length == 0)//计算看是否有大于计算流阻比的值
                {
                    // When no size fits the band, this falls back to the smallest rated Cv that
                    // still covers the minimum-opening requirement. If there is none, the
                    // calculation fails.
                    if (StaticData.LltxType == StaticData.SqlLltxType.Db)
                    {
                        drs = StaticData.dtRatedCv.Select(" Type='" + LupFmxx.Text + "' AND ECv>=" + jazqlzxx, "ECv");
                        if (drs.Length > 0)
                        {
                            dbmmz = drs[0]["MmSize"].ToString();
                            dbinch = drs[0]["InchSize"].ToString();
                            ecvzuidazhi = Comm.IsNullOrEmptyReturnDZero(drs[0]["ECv"].ToString());
                            jazqlz = Comm.IsNullOrEmptyReturnDZero(drs[0]["LCv"].ToString());
                        }
                    }
                    else
                    {
                        drs = StaticData.dtRatedCv.Select(" Type='" + LupFmxx.Text + "' AND LCv>=" + jazqlzxx, "LCv");
                        if (drs.Length > 0)
                        {
                            dbmmz = drs[0]["MmSize"].ToString();
                            dbinch = drs[0]["InchSize"].ToString();
                            ecvzuidazhi = Comm.IsNullOrEmptyReturnDZero(drs[0]["ECv"].ToString());
                            jazqlz = Comm.IsNullOrEmptyReturnDZero(drs[0]["LCv"].ToString());
                        }
                    }                    
                    if (dbmmz == "")
                    {
                        StaticData.GetKjSuss = false;
                        StaticData.JsSuss = false;
                        return false;
                    }
                }
                if (StaticData.LltxType == StaticData.SqlLltxType.Db)
                {
                    // The selected size replaces the rated Cv only when its rated Cv is larger
                    // than the value currently shown. The matching body size and bore are then
                    // located in dtSysBase.
                    if (ecvzuidazhi > Comm.IsNullOrEmptyReturnDZero(txtECv.Text))
                    {
                        // Without a body size, every child of the valve type is a candidate. With
                        // one, only that body-size row is searched.
                        Sql = "ParentID=" + Comm.IsNullOrEmptyReturnZero(LupFmxx.EditValue);
                        if (!Comm.IsNullOrEmptyZero(LupFtTj.EditValue))
                        {
                            Sql = "ID=" + Comm.IsNullOrEmptyReturnZero(LupFtTj.EditValue);
                        }
                        // Rows are walked in xh order, so the first body size that contains the
                        // bore sets FtTj and FtTjInch.
                        drs = StaticData.dtSysBase.Select(Sql, "xh");
                        // GetKjSuss starts false and becomes true only when the loop finds a
                        // match.
                        StaticData.GetKjSuss = false;
                        for (int i = 0; i < drs.Length; i++)
                        {
                            // A body-size row with children matches through a child named after
                            // the bore. A row with no children matches when its own name equals
                            // the bore.
                            DataRow[] drzt = StaticData.dtSysBase.Select("ParentID=" + Comm.IsNullOrEmptyReturnZero(drs[i]["ID"].ToString()));
                            if(drzt.Length>0)
                            {
                                drzt = StaticData.dtSysBase.Select("ParentID=" + Comm.IsNullOrEmptyReturnZero(drs[i]["ID"].ToString()) + " AND Name='" + dbmmz + "'");
                                if (drzt.Length > 0)
                                {
                                    StaticData.FtTj = drs[i]["Name"].ToString();
                                    StaticData.FtTjInch = drs[i]["Inch"].ToString();
                                    StaticData.GetKjSuss = true;
                                    break;
                                }
                            }
                            else if(drs[i]["Name"].ToString()==dbmmz)
                            {
                                StaticData.FtTj = drs[i]["Name"].ToString();
                                StaticData.FtTjInch = drs[i]["Inch"].ToString();
                                StaticData.GetKjSuss = true;
                                break;
                            }                            
                        }
                        // FxKj and FxKjInch are set even when no body size matched and GetKjSuss
                        // stayed false.
                        StaticData.FxKj = dbmmz;
                        StaticData.FxKjInch = dbinch;
                        // Highlights the label to show that the rated Cv was changed
                        // automatically.
                        LblTjNjCV.BackColor = System.Drawing.Color.FromArgb(0xFF, 0xE0, 0xC0);   //FFE0C0
                        // The box and EdCv are overwritten with the selected row's rated value, so
                        // a later JsFp or JsFlp uses this value.
                        txtECv.Text = ecvzuidazhi.ToString();
                        StaticData.EdCv = Comm.IsNullOrEmptyReturnDZero(txtECv.Text);
                    }
                    // The opening is computed from the selected row's ECv, even when the box
                    // already held a larger value and was not changed.
                    double ECvJsCv = ecvzuidazhi / Comm.IsNullOrEmptyReturnDZero(txtJsCv.Text); // 选等百分比
                    // Example: ECv 40 over a required 20 with R 50 gives (1 − 0.301 / 1.699) × 100
                    // ≈ 82.28 %.
                    dbkd = (1 - Math.Log10(ECvJsCv) / (Math.Log10(StaticData.R))) * 100;                    
                }
                else
                {
                    // The linear path mirrors the equal-percentage one using LCv, but it does not
                    // recolour LblTjNjCV.
                    if (jazqlz > Comm.IsNullOrEmptyReturnDZero(txtECv.Text))
                    {
                        Sql = "ParentID=" + Comm.IsNullOrEmptyReturnZero(LupFmxx.EditValue);
                        if (!Comm.IsNullOrEmptyZero(LupFtTj.EditValue))
                        {
                            Sql = "ID=" + Comm.IsNullOrEmptyReturnZero(LupFtTj.EditValue);
                        }
                        drs = StaticData.dtSysBase.Select(Sql, "xh");

                        StaticData.GetKjSuss = false;
                        for (int i = 0; i < drs.Length; i++)
                        {
                            DataRow[] drzt = StaticData.dtSysBase.Select("ParentID=" + Comm.IsNullOrEmptyReturnZero(drs[i]["ID"].ToString()));
                            if (drzt.Length > 0)
                            {
                                drzt = StaticData.dtSysBase.Select("ParentID=" + Comm.IsNullOrEmptyReturnZero(drs[i]["ID"].ToString()) + " AND Name='" + dbmmz + "'");
                                if (drzt.Length > 0)
                                {
                                    StaticData.FtTj = drs[i]["Name"].ToString();
                                    StaticData.FtTjInch = drs[i]["Inch"].ToString();
                                    StaticData.GetKjSuss = true;
                                    break;
                                }
                            }
                            else if (drs[i]["Name"].ToString() == dbmmz)
                            {
                                StaticData.FtTj = drs[i]["Name"].ToString();
                                StaticData.FtTjInch = drs[i]["Inch"].ToString();
                                StaticData.GetKjSuss = true;
                                break;
                            }
                        }
                        StaticData.FxKj = dbmmz;
                        StaticData.FxKjInch = dbinch;
                        txtECv.Text = jazqlz.ToString();
                        StaticData.EdCv = Comm.IsNullOrEmptyReturnDZero(txtECv.Text);
                    }
                    double ECvJsCv = jazqlz / Comm.IsNullOrEmptyReturnDZero(txtJsCv.Text); // 线性
                    // Example: LCv 40 over a required 20 with R 50 gives (50 − 2) / (49 × 2) × 100
                    // ≈ 48.98 %.
                    dbkd = (StaticData.R - ECvJsCv) / ((StaticData.R - 1) * ECvJsCv) * 100;
                }            
            }

            // The opening range is checked only when a rated Cv was given. For the automatic
            // sizing path, txtK is left blank and nothing is stored.
            dbkd = Math.Round(dbkd, 2);            
            txtK.Text = "";
            if (IsHaveEdCv)//只在计算开度限确定的时候使用
            {
                // Above 100 % the required Cv exceeds the rated Cv, because the ratio is below 1.
                // Below 0 % the ratio exceeds R. Both cases clear JsSuss and return false.
                if (dbkd > 100)
                {
                    SqlMessageBox.MsgBoxWarning("流量过大,无法选择口径!");
                    StaticData.JsSuss = false;
                    return false;
                }
                else if (dbkd < 0)
                {
                    SqlMessageBox.MsgBoxWarning("开度过小!");
                    StaticData.JsSuss = false;
                    return false;
                }
                // An opening inside 0 to 100 but outside the user's limits is shown highlighted,
                // not rejected.
                if (dbkd < Comm.IsNullOrEmptyReturnDZero(lupKdMin.Text) || dbkd > Comm.IsNullOrEmptyReturnDZero(lupKdMax.Text))
                {
                    txtK.BackColor = System.Drawing.Color.FromArgb(0xFF, 0xE0, 0xC0);   //FFE0C0
                }
                // The percentage is written to txtK and stored in the Kds slot for this flow case
                // only on this path.
                txtK.Text = dbkd.ToString();  
                StaticData.Kds[(int)LlType] = dbkd.ToString();
            }
            return true;
        }

        /// <summary>
        /// 储存额定流量系数
        /// </summary>
        /// <param name="LupFmXx"></param>
        /// <returns></returns>
        public static bool JsEdCv(DevExpress.XtraEditors.LookUpEdit LupFmXx, DevExpress.XtraEditors.LookUpEdit LupLltx, DevExpress.XtraEditors.LookUpEdit LupFtTj,
            DevExpress.XtraEditors.LookUpEdit LupFtNj, DevExpress.XtraEditors.TextEdit txtECv, DevExpress.XtraEditors.LabelControl LblTjNjCV)
        {
            // A rated Cv is returned only when the valve model, flow characteristic and bore are
            // all chosen and a rated-Cv row exists for that model and bore. Otherwise it returns
            // false and leaves the box unchanged.
            if (!Comm.IsNullOrEmptyZero(LupFmXx.EditValue) && !Comm.IsNullOrEmptyZero(LupLltx.EditValue) && !Comm.IsNullOrEmptyZero(LupFtNj.EditValue))
            {
                // The bore's dtSysBase Name is used as the MmSize key in dtRatedCv, so the bore
                // lookup must hold the same size text as the rated-Cv table.
                ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtNj.EditValue.ToString()));
                if (sbd != null)
                {
                    // Type is matched on the trimmed model text, and only the first matching row
                    // is read.
                    DataRow[] drsrcv = StaticData.dtRatedCv.Select("Type='" + LupFmXx.Text.Trim() + "' and  MmSize='" + sbd.Name + "'");
                    if (drsrcv.Length > 0)
                    {
                        // StaticData.LltxType decides between ECv and LCv, not the LupLltx box,
                        // which is tested only for being filled.
                        if (StaticData.LltxType == StaticData.SqlLltxType.Db)
                        {
                            txtECv.Text = drsrcv[0]["ECv"].ToString();
                        }
                        else
                        {
                            txtECv.Text = drsrcv[0]["LCv"].ToString();
                        }
                        StaticData.EdCv = Comm.IsNullOrEmptyReturnDZero(txtECv.Text);
                        return true;
                    }
                }
            }
            return false;
        }        

        /// <summary>
        /// 计算Kv
        /// </summary>
        /// <returns></returns>
        public static bool JsYtKv(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.TextEdit txtJzMdC, DevExpress.XtraEditors.TextEdit txtFqYlC,
            DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.LookUpEdit LupJzWdDw, DevExpress.XtraEditors.LookUpEdit LupJzMc,
            DevExpress.XtraEditors.LookUpEdit LupFmLx, DevExpress.XtraEditors.LookUpEdit LupFmXh, DevExpress.XtraEditors.TextEdit txtFhYlC, DevExpress.XtraEditors.LookUpEdit LupFhYlDw,
            DevExpress.XtraEditors.LookUpEdit LupJzLlDw, DevExpress.XtraEditors.TextEdit txtJzLl, DevExpress.XtraEditors.TextEdit txtJsCv, StaticData.LlType LlType, DevExpress.XtraEditors.TextEdit txtBhzqy,
            DevExpress.XtraEditors.TextEdit txtYdNd, DevExpress.XtraEditors.LookUpEdit LupYdNdDW,
            DevExpress.XtraEditors.LookUpEdit LupGdCc,
            DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj)
        {
            #region 输入
            // Each check raises a warning and returns false, and most of them focus the editor
            // concerned. Only the viscosity check also clears JsSuss.
            if (txtTemp.Text.Trim() == "")
            {
                txtTemp.Focus();
                SqlMessageBox.MsgBoxWarning("请输入介质温度！");
                return false;
            }
            if (txtJzMdC.Text.Trim() == "")
            {
                txtJzMdC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入介质密度！");
                return false;
            }
            if (txtFqYlC.Text.Trim() == "")
            {
                txtFqYlC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入阀前压力！");
                return false;
            }
            if (LupFqYlDw.Text.Trim() == "")
            {
                LupFqYlDw.Focus();
                SqlMessageBox.MsgBoxWarning("请选择阀前压力单位！");
                return false;
            }
            if (txtFhYlC.Text.Trim() == "")
            {
                txtFhYlC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入阀后压力！");
                return false;
            }
            if (LupFhYlDw.Text.Trim() == "")
            {
                LupFhYlDw.Focus();
                SqlMessageBox.MsgBoxWarning("请选择阀后压力单位！");
                return false;
            }
            if (LupJzLlDw.Text.Trim() == "")
            {
                LupJzLlDw.Focus();
                SqlMessageBox.MsgBoxWarning("介质流量单位不能为空！");
                return false;
            }
            if (txtYdNd.Text.Trim() == "")
            {
                txtYdNd.Focus();
                SqlMessageBox.MsgBoxWarning("粘度不能为空！");
                StaticData.JsSuss = false;
                return false;
            }
            if (LupJzWdDw.Text.Trim() == "")
            {
                SqlMessageBox.MsgBoxWarning("请选择介质温度单位！");
                return false;
            }
            if (LupJzMc.Text.Trim() == "")
            {
                LupJzMc.Focus();
                SqlMessageBox.MsgBoxWarning("请选择介质名称!");
                return false;
            }
            if (LupFmXh.Text.Trim() == "")
            {
                LupFmXh.Focus();
                SqlMessageBox.MsgBoxWarning("阀门型号不能为空！");
                return false;
            }
            // In PressIn mode, the second pressure box holds P2 and both are compared in Bar(A).
            // In ΔP mode, it holds the pressure drop, which must be positive.
            if (StaticData.FhycType == StaticData.SqlFhycType.PressIn)
            {
                // Both pressures go through PressZh, so gauge and absolute units are compared on
                // the same Bar(A) scale after the 1.01325 offset.
                if (PressZh(LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFqYlC.Text.Trim())) <= PressZh(LupFhYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFhYlC.Text.Trim())))
                {
                    txtFhYlC.Focus();
                    SqlMessageBox.MsgBoxWarning("阀前压力必须大于阀后压力!");
                    return false;
                }
            }
            else
            {
                // In ΔP mode the raw number is tested before any unit conversion, so the check is
                // on the value as typed.
                if (Comm.IsNullOrEmptyReturnDZero(txtFhYlC.Text.Trim()) <= 0)
                {
                    txtFhYlC.Focus();
                    SqlMessageBox.MsgBoxWarning("压差必须大于零");
                    return false;
                }
            }
            #endregion

            //饱和蒸汽压判定
            bool isSerTemp = JsBhzqy(txtTemp, null, txtFqYlC, LupFqYlDw, LupJzWdDw, LlType, txtBhzqy);
            // JsBhzqy stores Pv and the Pvs slot in Kpa(A) and refuses a medium whose upstream
            // pressure is below the saturation pressure. Its false result ends the sizing here.
            if (!isSerTemp)
            {
                return false;
            }

            //临界压力查询
            double dbLjYl = JsYtLjYl(Comm.IsNullOrEmptyReturnZero(LupJzMc.EditValue));

            // isSerTemp is always true at this point, because the false case has already returned.
            if (isSerTemp)
            {
                #region 液体计算
                // FF = 0.96 − 0.28 √(Pv/Pc), with both pressures in kPa(A). Example: Pv 10 and Pc
                // 22120 give about 0.95. A medium without a critical pressure makes Pc 0 and the
                // result infinite.
                StaticData.FF = Math.Round(0.96 - 0.28 * (Math.Pow(StaticData.Pv / dbLjYl, 0.5)), 2);      //FF液体临界压力比系数                
                StaticData.FFs[(int)LlType] = StaticData.FF.ToString();
                //计算参数准备
                StaticData.Pvc = StaticData.FF * StaticData.Pv;
                // Pvc is FF × Pv in Kpa(A). Example: FF 0.95 and Pv 10 give 9.5, which sets the
                // choked limit and later the full-cavitation threshold in JsYtZs.
                StaticData.Pvcs[(int)LlType] = StaticData.Pvc.ToString();
                // Fl must be loaded before the choked-flow threshold dbFz and before JsFlp, both
                // of which use it.
                GetFl(LupFmXh);
                // P1 is in Kpa(A), matching Pv and the critical pressure. It is rounded twice on
                // the way, through Bar(A) first.
                StaticData.P1 = PressUnitToOtherPressUint(LupFqYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFqYlC.Text));   //P1压力 Kpa(A)
                // Choked-flow threshold ΔPmax = Fl² (P1 − FF·Pv). Example: Fl 0.9, P1 1000 and
                // FF·Pv 50 give 769.5 kPa.
                double dbFz = Math.Pow(StaticData.Fl, 2) * (StaticData.P1 - StaticData.Pvc);

                if(StaticData.FhycType==StaticData.SqlFhycType.DeltaP)
                {
                    StaticData.Dp = PressUnitToOtherPressUint(LupFhYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFhYlC.Text));//DP压力 Kpa(A)
                    // In ΔP mode P2 follows from P1 − Dp, and otherwise Dp follows from P1 − P2.
                    // All three values are in Kpa(A).
                    StaticData.P2 = StaticData.P1 - StaticData.Dp;
                }
                else//是P2
                {
                    StaticData.P2 = PressUnitToOtherPressUint(LupFhYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFhYlC.Text));//P2压力 Kpa(A)
                    StaticData.Dp = StaticData.P1 - StaticData.P2;
                }                 
                // The three pressures are stored per flow case, and JsYtZs reads them back from
                // these slots.
                StaticData.P1s[(int)LlType] = StaticData.P1.ToString();
                StaticData.P2s[(int)LlType] = StaticData.P2.ToString();
                StaticData.Dps[(int)LlType] = StaticData.Dp.ToString();

                //根据管道管径与阀内径比求得Flp和Fp
                JsFlp(LupGdCc, LupFtTJ, LupFtNj, LlType);
                // JsFlp and JsFp only store factors in Flps and Fps. Kv is corrected later by
                // YtzslKvxz or YtFzslKvxz. Both factors use the current StaticData.EdCv, so they
                // depend on the rated Cv set last.
                JsFp(LupGdCc, LupFtTJ, LupFtNj, LlType);

                // The flow is choked when the drop reaches dbFz, and equality also counts as
                // choked.
                if (StaticData.Dp >= dbFz)//阻塞流动
                {
                    // YtLlDwZh sets YtDwGsType, which the switch reads next. An unknown flow unit
                    // leaves the type from an earlier call, and the flow is then 0.
                    StaticData.JzLl = YtLlDwZh(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text));  //流量
                    switch (StaticData.YtDwGsType)
                    {
                        case StaticData.SqlYtDwGsType.Volume:
                            // For choked flow, the limiting pressure drop dbFz replaces ΔP in the
                            // Kv formula. Example: 10 m3/h, density 1000 and dbFz 100 give 10 × 10
                            // × √10, about 316.23.
                            StaticData.Kv = Math.Round(10 * StaticData.JzLl * Math.Pow((Comm.IsNullOrEmptyReturnDZero(txtJzMdC.Text) / dbFz), 0.5), 2); //计算Kv
                            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
                            break;
                        case StaticData.SqlYtDwGsType.weight:
                            // This is the mass-flow form, Kv = 0.01 W / √(dbFz × density).
                            // Example: 10000 kg/h, dbFz 100 and density 1000 give 100 / 316.2 ≈
                            // 0.32.
                            StaticData.Kv = Math.Round((Math.Pow(10, -2) * StaticData.JzLl / (Math.Pow((dbFz * Comm.IsNullOrEmptyReturnDZero(txtJzMdC.Text)), 0.5))), 2); //计算Kv
                            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
                            break;
                    }                    
                    // The choked branch corrects with Flp and the non-choked branch with Fp.
                    YtzslKvxz(LlType, LupGdCc, LupFtTJ, LupFtNj);
                }
                else
                {
                    StaticData.JzLl = YtLlDwZh(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text));  //流量
                    switch (StaticData.YtDwGsType)
                    {
                        case StaticData.SqlYtDwGsType.Volume:
                            // Example: 10 m3/h, density 1 and Dp 100 give 10 × 10 × 1 / 10 = 10.
                            StaticData.Kv = Math.Round((10 * StaticData.JzLl * Math.Pow(Comm.IsNullOrEmptyReturnDZero(txtJzMdC.Text), 0.5) / (Math.Pow(StaticData.Dp, 0.5))), 2); //计算Kv
                            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
                            break;
                        case StaticData.SqlYtDwGsType.weight:
                            StaticData.Kv = Math.Round((Math.Pow(10, -2) * StaticData.JzLl / (Math.Pow((StaticData.Dp * Comm.IsNullOrEmptyReturnDZero(txtJzMdC.Text)), 0.5))), 2); //计算Kv
                            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
                            break;
                    }  

                    // The non-choked Kv is divided by Fp when the user accepts the pipe correction
                    // or has already accepted it in this run.
                    YtFzslKvxz(LlType, LupGdCc, LupFtTJ, LupFtNj);
                }

                #endregion
            }  

            //雷诺数修正
            YtKvXz(LupFmLx, txtJzLl, LupJzLlDw, LlType, LupYdNdDW, txtYdNd, txtJzMdC);     

            // The Reynolds correction runs after the pipe correction and reads the Kvs slot as
            // stored by then. IsKv then decides whether Cv equals Kv or is 1.156 × Kv.
            if(StaticData.IsKv)
            {
                StaticData.Cv = Math.Round((StaticData.Kv), 2);
                StaticData.Cvs[(int)LlType] = StaticData.Cv.ToString();
            }
            else
            {
                // Without Kv display, the reported value is Cv = 1.156 × Kv.
                StaticData.Cv = Math.Round((StaticData.Kv * 1.156), 2);
                StaticData.Cvs[(int)LlType] = StaticData.Cv.ToString();
            }

            StaticData.Kv = Math.Round((StaticData.Kv), 2);
            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();

            // The box shows Cv, which equals Kv when IsKv is set. Both the scalar and the Cvs slot
            // hold the same rounded number.
            txtJsCv.Text = StaticData.Cv.ToString();                 //计算Kv
            return true;
        }
        
        /// <summary>
        /// 根据管道管径与阀内径比求得Fp
        /// </summary>
        /// <returns></returns>
        public static void JsFp(DevExpress.XtraEditors.LookUpEdit LupGdCc, DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj, StaticData.LlType LlType)
        {
            // All three selections must be non-empty and non-zero. Otherwise Fp and the Fps slot
            // are set to 1.
            if (!Comm.IsNullOrEmptyZero(LupGdCc.EditValue) && !Comm.IsNullOrEmptyZero(LupFtTJ.EditValue) && !Comm.IsNullOrEmptyZero(LupFtNj.EditValue))
            {
                ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtTJ.EditValue));
                // Pipe size and valve bore come from the size names, parsed by the Kj helper.
                double dbFtj = Comm.IsNullOrEmptyReturnDZeroKj(sbd.Name);
                double dbGdnj = Comm.IsNullOrEmptyReturnDZeroKj(LupGdCc.EditValue.ToString());

                // The reducer correction applies only when the pipe is larger than the valve.
                // Otherwise Fp is 1.
                if (dbGdnj > dbFtj)
                {
                    // The resistance of the inlet and outlet reducers is 1.5(1 − (d/D)²)². The
                    // constants 0.0016 and 0.00214 are N2 for Kv and for Cv.
                    double dbZxs = 1.5 * Math.Pow((1 - Math.Pow(dbFtj / dbGdnj, 2)), 2);
                    double dbBDs = 0;
                    if (StaticData.IsKv)
                    {
                        // Example: d 50, D 80, EdCv 40 give (d/D)² = 0.39 and ζ = 1.5 × 0.61² ≈
                        // 0.557. With (40/2500)² = 0.000256, dbBDs ≈ 1 + 348 × 0.000256 ≈ 1.089,
                        // so Fp ≈ 0.96.
                        dbBDs = 1 + (dbZxs / 0.0016) * Math.Pow(Comm.IsNullOrEmptyReturnDZero(StaticData.EdCv) / Math.Pow(dbFtj, 2), 2);
                    } 
                    else 
                    {
                        dbBDs = 1 + (dbZxs / 0.00214) * Math.Pow(Comm.IsNullOrEmptyReturnDZero(StaticData.EdCv) / Math.Pow(dbFtj, 2), 2);
                    }
                    
                    // Fp is rounded to 2 places before being stored, and the correction divides Kv
                    // by this rounded value.
                    StaticData.Fp = Math.Round(1 / (Math.Pow(dbBDs, 0.5)), 2);
                    StaticData.Fps[(int)LlType] = StaticData.Fp.ToString();
                }
                else
                {
                    StaticData.Fp = 1;
                    StaticData.Fps[(int)LlType] = StaticData.Fp.ToString();
                }
            }
            else
            {
                StaticData.Fp = 1;
                StaticData.Fps[(int)LlType] = StaticData.Fp.ToString();
            }
        }

        /// <summary>
        /// 液体非阻塞流动 非阻塞流动
        /// </summary>
        /// <param name="LupGdCc"></param>
        /// <param name="LupFtTJ"></param>
        /// <param name="LupFtNj"></param>
        /// <param name="LlType"></param>
        public static void YtFzslKvxz(StaticData.LlType LlType, DevExpress.XtraEditors.LookUpEdit LupGdCc, DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj)
        {
            // The pipe correction applies only when all three selections exist and the pipe
            // diameter parsed from LupGdCc is larger than the body size.
            if (!Comm.IsNullOrEmptyZero(LupGdCc.EditValue) && !Comm.IsNullOrEmptyZero(LupFtTJ.EditValue) && !Comm.IsNullOrEmptyZero(LupFtNj.EditValue))
            {
                ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtTJ.EditValue));
                double dbFtj = Comm.IsNullOrEmptyReturnDZeroKj(sbd.Name);
                double dbGdnj = Comm.IsNullOrEmptyReturnDZeroKj(LupGdCc.EditValue.ToString());
                // IsXzTx is a session-wide tri-state. An empty value asks the user once, "1"
                // applies the correction without asking, and "0" skips it. JsCsh resets it to
                // empty.
                if (dbGdnj > dbFtj && StaticData.IsXzTx != "0")
                {
                    if ((StaticData.IsXzTx == "1") || (SqlMessageBox.MsgBoxYesNo("管道通径与阀门通径不一致,是否修正?") == System.Windows.Forms.DialogResult.Yes))
                    {
                        // The computed Fp and Flp are shown only on the first correction of a run.
                        if (StaticData.IsXzTx != "1")
                        {
                            SqlMessageBox.MsgBox("FP=" + StaticData.Fps[(int)LlType] + "  FLP=" + StaticData.Flps[(int)LlType]);
                        }
                        StaticData.IsXzTx = "1";
                        // Fps was filled by JsFp earlier in JsYtKv. Example: a Kv of 10 divided by
                        // 0.96 gives about 10.42.
                        if (!Comm.IsNullOrEmptyZero(StaticData.Fps[(int)LlType]))
                        {
                            StaticData.Kv = Math.Round(StaticData.Kv / (Comm.IsNullOrEmptyReturnDZero(StaticData.Fps[(int)LlType])), 2);
                            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
                        }
                    }
                    else
                    {
                        // A No answer is kept in IsXzTx, so later flow cases in the same run skip
                        // the question and the correction until JsCsh resets it.
                        StaticData.IsXzTx = "0";
                    }
                }
            }            
        }
        /// <summary>
        /// 计算FLP
        /// </summary>
        /// <param name="LupGdCc"></param>
        /// <param name="LupFtTJ"></param>
        /// <param name="LupFtNj"></param>
        public static void JsFlp(DevExpress.XtraEditors.LookUpEdit LupGdCc, DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj, StaticData.LlType LlType)
        {
            // The gating is the same as in JsFp. When it fails, Flp simply copies StaticData.Fl.
            if (!Comm.IsNullOrEmptyZero(LupGdCc.EditValue) && !Comm.IsNullOrEmptyZero(LupFtTJ.EditValue) && !Comm.IsNullOrEmptyZero(LupFtNj.EditValue))
            {
                ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtTJ.EditValue));
                double dbFtj = Comm.IsNullOrEmptyReturnDZeroKj(sbd.Name);
                double dbGdnj = Comm.IsNullOrEmptyReturnDZeroKj(LupGdCc.EditValue.ToString());
                if (dbGdnj > dbFtj)
                {
                    // Flp uses the upstream reducer resistance, 0.5(1 − (d/D)²)², plus the
                    // Bernoulli term 1 − (d/D)⁴.
                    double dbZxs = 0.5 * Math.Pow((1 - Math.Pow(dbFtj / dbGdnj, 2)), 2);
                    double dbXzg = 1 - Math.Pow(dbFtj / dbGdnj, 4);
                    double dbBDs = 0;
                    if(StaticData.IsKv)
                    {
                        // Example: Fl 0.9, d 50, D 80, EdCv 40 give ζ ≈ 0.186 + 0.847 = 1.033.
                        // Then 1 + 0.81 × 1.033 / 0.0016 × 0.000256 ≈ 1.134, so Flp ≈ 0.9 / 1.065
                        // ≈ 0.85.
                        dbBDs = Math.Round(StaticData.Fl / (Math.Pow(1 + (Math.Pow(StaticData.Fl, 2) * (dbZxs + dbXzg) / 0.0016) * Math.Pow(Comm.IsNullOrEmptyReturnDZero(StaticData.EdCv) / Math.Pow(dbFtj, 2), 2), 0.5)), 2);
                    }
                    else
                    {
                        dbBDs = Math.Round(StaticData.Fl / (Math.Pow(1 + (Math.Pow(StaticData.Fl, 2) * (dbZxs + dbXzg) / 0.00214) * Math.Pow(Comm.IsNullOrEmptyReturnDZero(StaticData.EdCv) / Math.Pow(dbFtj, 2), 2), 0.5)), 2);
                    }
                                        
                    // Flp is rounded to 2 places inside the expression above, and YtzslKvxz
                    // divides by this stored value.
                    StaticData.Flp = dbBDs;
                    StaticData.Flps[(int)LlType] = StaticData.Flp.ToString();
                }
                else
                {
                    // With no reducer, Flp equals Fl. Fl must therefore already be loaded by
                    // GetFl.
                    StaticData.Flp = StaticData.Fl;
                    StaticData.Flps[(int)LlType] = StaticData.Flp.ToString();
                }
            }
            else
            {
                StaticData.Flp = StaticData.Fl;
                StaticData.Flps[(int)LlType] = StaticData.Flp.ToString();
            }
        }

        /// <summary>
        /// 液体阻塞流动
        /// </summary>
        /// <param name="LupGdCc"></param>
        /// <param name="LupFtTJ"></param>
        /// <param name="LupFtNj"></param>
        public static void YtzslKvxz(StaticData.LlType LlType, DevExpress.XtraEditors.LookUpEdit LupGdCc, DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj)
        {
            // The same question and IsXzTx handling as YtFzslKvxz is used, so one answer covers
            // both the choked and the non-choked corrections.
            if (!Comm.IsNullOrEmptyZero(LupGdCc.EditValue) && !Comm.IsNullOrEmptyZero(LupFtTJ.EditValue) && !Comm.IsNullOrEmptyZero(LupFtNj.EditValue))
            {
                ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtTJ.EditValue));
                double dbFtj = Comm.IsNullOrEmptyReturnDZeroKj(sbd.Name);
                double dbGdnj = Comm.IsNullOrEmptyReturnDZeroKj(LupGdCc.EditValue.ToString());
                if (dbGdnj > dbFtj && StaticData.IsXzTx != "0")
                {
                    if ((StaticData.IsXzTx == "1") || (SqlMessageBox.MsgBoxYesNo("管道通径与阀门通径不一致,是否修正?") == System.Windows.Forms.DialogResult.Yes))
                    {
                        if (StaticData.IsXzTx != "1")
                        {
                            SqlMessageBox.MsgBox("FP=" + StaticData.Fps[(int)LlType] + "  FLP=" + StaticData.Flps[(int)LlType]);
                        }
                        StaticData.IsXzTx = "1";
                        if (!Comm.IsNullOrEmptyZero(StaticData.Flps[(int)LlType]))
                        {
                            // The choked Kv was found with Fl (ΔPmax = Fl²(P1 − FF·Pv)), so Flp takes Fl's place.
                            StaticData.Kv = Math.Round(StaticData.Kv * StaticData.Fl / (Comm.IsNullOrEmptyReturnDZero(StaticData.Flps[(int)LlType])), 2);
                            // Example: Kv 10, Fl 0.9 and Flp 0.85 give 10 × 0.9 / 0.85 ≈ 10.59.
                            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
                        }
                    }
                    else
                    {
                        StaticData.IsXzTx = "0";
                    }
                }
            }           
        }

        /// <summary>
        /// 计算液体临界压力
        /// </summary>
        /// <param name="JzMc"></param>
        /// <returns></returns>
        public static double JsYtLjYl(int JzMc)
        {
            double dbLjYl = 0;

            // The medium ID is the LupJzMc edit value. CriticalPress is read from the cached
            // liquid table StaticData.dtYtCs.
            DataRow[] drs = StaticData.dtYtCs.Select("ID=" + JzMc);
            if (drs.Length > 0)
            {
                dbLjYl = Comm.IsNullOrEmptyReturnDZero(drs[0]["CriticalPress"].ToString());
                // The critical pressure is stored in Bar(A) and returned in Kpa(A). It returns 0
                // when the medium is unknown.
                dbLjYl = PressUnitToOtherPressUint("Bar(A)","Kpa(A)",dbLjYl);
                // LjYl is updated only when a row is found, so for an unknown medium it keeps an
                // earlier value while 0 is returned.
                StaticData.LjYl = dbLjYl;                
            }

            // Example: 221.2 stored in Bar(A) returns 22120 in Kpa(A), the unit Pv uses in the FF
            // formula.
            return dbLjYl;
        }

        /// <summary>
        /// 根据阀门流态系数表修正系数
        /// </summary>
        /// <param name="LupFmXh"></param>
        public static void GetFl(DevExpress.XtraEditors.LookUpEdit LupFmXh)
        {
            // Fl is looked up by the model text on each call and kept in StaticData.Fl for JsFlp,
            // the choked threshold and the liquid noise.
            StaticData.Fl = GetDFL(LupFmXh.Text);
        }

        /// <summary>
        /// Reads Fl for a model name from the FlXt table through a database query, with quotes in
        /// the name doubled by SqlStr.
        /// </summary>
        public static double GetDFL(string FmXh)
        {
            // Uses 0.9 as the default when the valve model has no row in FlXt.
            double dbFl = 0.9;           
            DataTable dt = Comm.ExecuteDataTable("Select Fl from FlXt where ModelType='" + SqlStr(FmXh) + "'");
            if (dt.Rows.Count > 0)
            {
                // If the model appears more than once, only the first returned row is used.
                dbFl = Comm.IsNullOrEmptyReturnDZero(dt.Rows[0]["Fl"].ToString());
            }
            return dbFl;
        }

        /// <summary>
        /// Works on a DataRow with the columns GdCc, GcTj, FxNj, FmXh, ECv and FmLx. GcTj, FmXh and
        /// FmLx hold dtSysBase IDs that are resolved through GetModel.
        /// </summary>
        public static string GetFlp(DataRow dr)
        {
            // This repeats the JsFlp calculation from a saved record. It returns an empty string
            // when pipe size, body size or bore is missing, and plain Fl when there is no reducer.
            if (!Comm.IsNullOrEmptyZero(dr["GdCc"]) && !Comm.IsNullOrEmptyZero(dr["GcTj"].ToString()) && !Comm.IsNullOrEmptyZero(dr["FxNj"].ToString()))
            {
                ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(dr["GcTj"].ToString()));
                double dbFtj = Comm.IsNullOrEmptyReturnDZeroKj(sbd.Name);
                double dbGdnj = Comm.IsNullOrEmptyReturnDZeroKj(dr["GdCc"].ToString());
                // Fl, rated Cv and Kv/Cv come from the record, not from the last calculation.
                double dbFl = GetDFL(SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(dr["FmXh"].ToString()))?.Name);

                if (dbGdnj > dbFtj)
                {
                    double dbZxs = 0.5 * Math.Pow((1 - Math.Pow(dbFtj / dbGdnj, 2)), 2);
                    double dbXzg = 1 - Math.Pow(dbFtj / dbGdnj, 4);
                    double dbBDs = 0;
                    double dbEdCv = Comm.IsNullOrEmptyReturnDZero(dr["ECv"].ToString());
                    ValveEnt.SysBaseData lx = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(dr["FmLx"].ToString()));
                    // Kv or Cv is chosen from the valve type's Demo text, as in JsZqKv, instead of
                    // from StaticData.IsKv.
                    if (lx != null && lx.Demo.ToLower().Contains("kv"))
                    {
                        dbBDs = Math.Round(dbFl / (Math.Pow(1 + (Math.Pow(dbFl, 2) * (dbZxs + dbXzg) / 0.0016) * Math.Pow(dbEdCv / Math.Pow(dbFtj, 2), 2), 0.5)), 2);
                    }
                    else
                    {
                        dbBDs = Math.Round(dbFl / (Math.Pow(1 + (Math.Pow(dbFl, 2) * (dbZxs + dbXzg) / 0.00214) * Math.Pow(dbEdCv / Math.Pow(dbFtj, 2), 2), 0.5)), 2);
                    }

                    // The result is rounded to 2 places, as in JsFlp, and returned as text for
                    // display or storage.
                    return dbBDs.ToString();
                }
                else
                {
                    return dbFl.ToString();
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 计算液体流速
        /// </summary>
        /// <param name="txtJzLl"></param>
        /// <param name="LupJzLlDw"></param>
        /// <param name="Kj"></param>
        /// <param name="txtJzMd"></param>
        /// <param name="txtLs"></param>
        public static void JsYtLs(DevExpress.XtraEditors.TextEdit txtJzLl, DevExpress.XtraEditors.LookUpEdit LupJzLlDw, double Kj, DevExpress.XtraEditors.TextEdit txtJzMd,
                DevExpress.XtraEditors.TextEdit txtLs, DevExpress.XtraEditors.LabelControl LbMess, DevExpress.XtraEditors.LabelControl LbMessTs, StaticData.LlType LlType)
        {
            // The flow is turned into m3/h, using the density box for mass units.
            double dbLl = YtLlDwZhm3h(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text), Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text));          //流量

            // Liquid velocity in m/s is 354 × Q(m3/h) / d²(mm). Example: 10 m3/h through 25 mm
            // gives 5.66.
            double dbLs = 354 * dbLl / Math.Pow(Kj, 2);                                                   //液体流速公式

            // The warning labels are only made visible here. Nothing in this method hides them, so
            // a warning from an earlier call stays shown.
            if (dbLs > 12)
            {
                LbMess.Visible = true;
                LbMessTs.Visible = true;
                LbMessTs.Text = "流速过快";
                LbMessTs.ForeColor = Color.Red;
            }
            txtLs.Text = Math.Round(dbLs, 2).ToString();
            // Vvs receives the text shown in txtLs, already rounded to 2 places.
            StaticData.Vvs[(int)LlType] = txtLs.Text.Trim(); 
        }

        /// <summary>
        /// 计算蒸汽流速
        /// </summary>
        /// <param name="txtJzLl"></param>
        /// <param name="LupJzLlDw"></param>
        /// <param name="txtJzMd"></param>
        /// <param name="Kj"></param>
        /// <param name="txtLs"></param>
        public static void JsZqLs(DevExpress.XtraEditors.TextEdit txtJzLl, DevExpress.XtraEditors.LookUpEdit LupJzLlDw, DevExpress.XtraEditors.TextEdit txtJzMd, double Kj,
                DevExpress.XtraEditors.TextEdit txtLs, DevExpress.XtraEditors.LabelControl LbMess, DevExpress.XtraEditors.LabelControl LbMessTs, StaticData.LlType LlType)
        {
            // ZqLlDwZh returns kg/h, and dividing by the density box in the next line gives m3/h
            // for the velocity formula.
            double Flz = ZqLlDwZh(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text), Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text));            //流量
            // The mass flow is divided by density and related to the 340 m/s speed of sound, so
            // the result is a Mach-like ratio. A warning is shown above 0.35.
            double dbLs = Math.Round((354 * Flz * (1 / Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text))) / (Math.Pow(Kj, 2) * (340)), 2);                                     //气体公式
            // Example: 1000 kg/h, density 5 and Kj 50 give 354 × 200 / (2500 × 340) ≈ 0.08, below
            // the 0.35 warning limit.
            if (dbLs > 0.35)
            {
                LbMess.Visible = true;
                LbMessTs.Visible = true;
                LbMessTs.Text = "流速过快";
                LbMessTs.ForeColor = Color.Red;
            }
            txtLs.Text = dbLs.ToString();

            // Both the scalar and the slot hold the rounded ratio.
            StaticData.Vv = dbLs;
            StaticData.Vvs[(int)LlType] = dbLs.ToString();
        }

        /// <summary>
        /// 计算其他介质流速
        /// </summary>
        /// <param name="txtJzLl"></param>
        /// <param name="LupJzLlDw"></param>
        /// <param name="txtJzMd"></param>
        /// <param name="Kj"></param>
        /// <param name="txtLs"></param>
        public static void JsQtLs(DevExpress.XtraEditors.TextEdit txtJzLl, DevExpress.XtraEditors.LookUpEdit LupJzLlDw, DevExpress.XtraEditors.LookUpEdit LupJzMc,
            DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.TextEdit txtFqYl,
            DevExpress.XtraEditors.LookUpEdit LupFhYlDw, DevExpress.XtraEditors.TextEdit txtFhYl, DevExpress.XtraEditors.LookUpEdit LupJzWdDw,
            DevExpress.XtraEditors.TextEdit txtJzWd, DevExpress.XtraEditors.LookUpEdit LupQtMdType, DevExpress.XtraEditors.TextEdit txtJzMd, double Kj,
                DevExpress.XtraEditors.TextEdit txtLs, StaticData.LlType LlType, DevExpress.XtraEditors.LabelControl LbMess, DevExpress.XtraEditors.LabelControl LbMessTs)
        {
            // QtLlDwZh returns Nm3/h. The density type is passed as the text of LupQtMdType's edit
            // value.
            double Flz = QtLlDwZh(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text), LupJzMc.Text, LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFqYl.Text),
              LupJzWdDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzWd.Text), LupQtMdType.EditValue.ToString(),txtJzMd.Text);            //流量 

            // The gas velocity uses the P2 stored by the choked-flow check, in kPa(A), and the
            // temperature in K. It is also divided by 340.
            double dbLs = Math.Round((132 * Flz * TempUnitToOtherUnitZH(LupJzWdDw.Text, "deg.K", Comm.IsNullOrEmptyReturnDZero(txtJzWd.Text)))
                / (Math.Pow(Kj, 2) * Comm.IsNullOrEmptyReturnDZero(StaticData.P2s[(int)LlType])) / 340, 2);                  //气体公式
            // Example: 1000 Nm3/h at 293.15 K, Kj 50 and a stored P2 of 500 kPa give 132 × 1000 ×
            // 293.15 / (2500 × 500) / 340 ≈ 0.09.
            if (dbLs > 0.6)
            {
                LbMess.Visible = true;
                LbMessTs.Visible = true;
                LbMessTs.Text = "流速过快";
                LbMessTs.ForeColor = Color.Red;
            }
            txtLs.Text = dbLs.ToString();

            StaticData.Vv = dbLs;
            StaticData.Vvs[(int)LlType] = dbLs.ToString();
        }

        /// <summary>
        /// 液体噪音计算
        /// </summary>
        /// <param name="LupFmXh"></param>
        public static void JsYtZs(DevExpress.XtraEditors.LookUpEdit LupFmXh, StaticData.LlType LlType, 
            double bh, DevExpress.XtraEditors.TextEdit txtZs, DevExpress.XtraEditors.LabelControl LbMess, DevExpress.XtraEditors.LabelControl LbMessTs)
        {
            // A non-positive value of bh would make log10 invalid, so noise is not computed.
            if (bh <= 0)
            {
                return;
            }

            // Kc comes from the cached dtFLXT row of the model. When the model has no row, nothing
            // further is done and txtZs is left as it was.
            DataRow[] drs = StaticData.dtFLXT.Select("ModelType='" + LupFmXh.Text + "'");
            if (drs.Length > 0)
            {
                StaticData.Kc = Comm.IsNullOrEmptyReturnDZero(drs[0]["Kc"].ToString());
                // The noise calculation reads the values stored for this flow case, not the
                // globals, because a different flow case may have changed the globals after this
                // one was sized.
                StaticData.P1 = Comm.IsNullOrEmptyReturnDZero(StaticData.P1s[(int)LlType]);
                StaticData.P2 = Comm.IsNullOrEmptyReturnDZero(StaticData.P2s[(int)LlType]);
                StaticData.Dp = Comm.IsNullOrEmptyReturnDZero(StaticData.Dps[(int)LlType]);
                StaticData.Pvc = Comm.IsNullOrEmptyReturnDZero(StaticData.Pvcs[(int)LlType]);
                StaticData.Pv = Comm.IsNullOrEmptyReturnDZero(StaticData.Pvs[(int)LlType]);
                // PcT = Kc (P1 − Pv). Example: Kc 0.5, P1 1000 and Pv 10 give 495.
                StaticData.PcT = Math.Round(StaticData.Kc * (StaticData.P1 - StaticData.Pv), StaticData.PctLen); //Pct初生空化系数
                StaticData.PcTs[(int)LlType] = StaticData.PcT.ToString();
                // PtT uses StaticData.Fl as currently loaded, not a per-case value. Example: Fl
                // 0.9, P1 1000 and Pvc 9.5 give about 802.3.
                StaticData.PtT = Math.Round(Math.Pow(StaticData.Fl, 2) * (StaticData.P1 - StaticData.Pvc), StaticData.PtTLen);     //PtT全部空化系数
                StaticData.PtTs[(int)LlType] = StaticData.PtT.ToString();
                // Kv is read back from this flow case's slot, which already holds the pipe- and
                // Reynolds-corrected value.
                StaticData.Kv = Comm.IsNullOrEmptyReturnDZero(StaticData.Kvs[(int)LlType]);
                // The regimes follow Kc(P1−Pv) for the onset of cavitation and Fl²(P1−Pvc) for
                // full cavitation.
                if (StaticData.Dp <= StaticData.PcT)
                {
                    LbMess.Visible = true;
                    LbMessTs.Visible = true;
                    LbMessTs.Text = "正常流动";
                    LbMessTs.ForeColor = Color.Black;
                    //Lps噪音计算公式
                    StaticData.SPL = Math.Round(10 * Math.Log10(1.16 * StaticData.Kv) + 20 * Math.Log10(0.01 * StaticData.Dp) - 30 * Math.Log10(bh) + 70, 2);
                    StaticData.SPLs[(int)LlType] = StaticData.SPL.ToString();
                }
                else if (StaticData.Dp > StaticData.PcT && StaticData.Dp < StaticData.PtT)
                {
                    LbMess.Visible = true;
                    LbMessTs.Visible = true;
                    LbMessTs.Text = "初始空化";
                    LbMessTs.ForeColor = Color.Red;

                    //Lpt噪音计算公式
                    double dbDprLp = 5 * (StaticData.Dp / (StaticData.P1 - StaticData.Pv) - StaticData.Kc);  //ΔP/P1-Pv
                    dbDprLp = dbDprLp / (Math.Pow(StaticData.Fl, 2) - StaticData.Kc);			//ΔP/P1-Pv)/(Fl^2-Kc)
                    dbDprLp = dbDprLp * Math.Log10(0.145 * (StaticData.P2 - StaticData.Pv));
                    StaticData.SPL = Math.Round(10 * Math.Log10(1.16 * StaticData.Kv) + 20 * Math.Log10(0.01 * StaticData.Dp) + dbDprLp - 30 * Math.Log10(bh) + 70, 2);
                    StaticData.SPLs[(int)LlType] = StaticData.SPL.ToString();
                }
                else
                {
                    // A negative P2 − Pv gives a log10 of NaN, so it is clamped to 1, which adds 0
                    // to the log term.
                    double dbLp = 0.145 * (StaticData.P2 - StaticData.Pv);
                    if (dbLp < 0)
                    {
                        dbLp = 1;
                    }
                    LbMess.Visible = true;
                    LbMessTs.Visible = true;
                    LbMessTs.Text = "闪蒸空化";
                    LbMessTs.ForeColor = Color.Red;
                    //Lpc噪音计算公式
                    double dbDprLp = 5 * (StaticData.Dp / (StaticData.P1 - StaticData.Pv) - StaticData.Kc);  //ΔP/P1-Pv
                    dbDprLp = dbDprLp / (Math.Pow(StaticData.Fl, 2) - StaticData.Kc);             //ΔP/P1-Pv)/(Fl^2-Kc)
                    dbDprLp = dbDprLp * Math.Log10(dbLp);

                    // The flashing formula adds −5·log10(0.01 (Dp − PcT)) and uses 64 in place of
                    // 70.
                    StaticData.SPL = Math.Round(10 * Math.Log10(1.16 * StaticData.Kv) + 20 * Math.Log10(0.01 * StaticData.Dp) + dbDprLp - 30 * Math.Log10(bh) - 5 * Math.Log10(0.01 * (StaticData.Dp - StaticData.PcT)) + 64, 2);
                    StaticData.SPLs[(int)LlType] = StaticData.SPL.ToString();
                }
                // txtZs and SPL are written only when the model row exists, and SPLs gets the same
                // value for this flow case.
                txtZs.Text = StaticData.SPL.ToString();
            }
        }
        #endregion

        #region 气体噪音
        /// <summary>
        /// 气体噪音计算
        /// </summary>
        /// <param name="LupFmXh"></param>
        public static void JsQtZs(DevExpress.XtraEditors.LookUpEdit LupFmXh, StaticData.LlType LlType,
            DevExpress.XtraEditors.LookUpEdit LupJzMc, double bh, DevExpress.XtraEditors.TextEdit txtZs, DevExpress.XtraEditors.TextEdit txtJzWd, DevExpress.XtraEditors.LookUpEdit LupJzWdDw)
        {
            if (bh <= 0)
            {
                return;
            }

            double dbK = 0;

            // dbK is the Slg column for the named gas and stays 0 for an unknown gas, which adds
            // nothing to the level.
            DataRow[] drCs = StaticData.dtQtCs.Select("FluidName='" + LupJzMc.Text + "'");
            if (drCs.Length > 0)
            {
                dbK = Comm.IsNullOrEmptyReturnDZero(drCs[0]["Slg"].ToString());
            }


            drCs = StaticData.dtFLXT.Select("ModelType='" + LupFmXh.Text + "'");
            if (drCs.Length > 0)
            {
                StaticData.Kc = Comm.IsNullOrEmptyReturnDZero(drCs[0]["Kc"].ToString());
                StaticData.P1 = Comm.IsNullOrEmptyReturnDZero(StaticData.P1s[(int)LlType]);
                StaticData.P2 = Comm.IsNullOrEmptyReturnDZero(StaticData.P2s[(int)LlType]);
                StaticData.Kv = Comm.IsNullOrEmptyReturnDZero(StaticData.Kvs[(int)LlType]);
                double dbT = TempUnitToOtherUnitZH(LupJzWdDw.Text, "deg.K", Comm.IsNullOrEmptyReturnDZero(txtJzWd.Text));
                // Fl here is read from the same dtFLXT row and overwrites StaticData.Fl, so the
                // value loaded by GetFl is replaced for later steps.
                StaticData.Fl = Comm.IsNullOrEmptyReturnDZero(drCs[0]["Fl"].ToString());

                // Builds the column name in dtYxXl from Fl × 10, rounded. Example: Fl 0.9 selects
                // column "FL=9".
                string dbSZ = "FL=" + Math.Round((StaticData.Fl * 100) / 10, 0);

                // This is the ratio of the stored kPa(A) pressures. Example: 500 / 250 gives 2.
                double dbXL = StaticData.P1 / StaticData.P2;
                // The pressure ratio is compared as text. Rows are chosen for having a ratio
                // larger than P1/P2, and the first one is taken.
                DataRow[] drSpL = StaticData.dtYxXl.Select("[p1/p2]>'" + dbXL + "'", "[p1/p2]");
                if (drSpL.Length == 0)
                {
                    SqlMessageBox.MsgBox("阀前阀后压力比过大,不能计算噪声！");
                    return;
                }
                // sdb is the cell in the first row whose ratio exceeds dbXL, taken from the FL
                // column chosen above.
                double sdb = Comm.IsNullOrEmptyReturnDZero(drSpL[0][dbSZ].ToString());
                //管道通径
                double dbGdTj = Comm.IsNullOrEmptyReturnDZeroKj(StaticData.FtTj);
                // The pipe diameter comes from StaticData.FtTj, which the size search in JsYtK
                // sets. JsCsh clears it, so an unsized run feeds the helper an empty string.
                StaticData.SPL = Math.Round(10 * Math.Log10((30 * StaticData.Kv * StaticData.Fl * StaticData.P1 * StaticData.P2 * Math.Pow(dbGdTj, 2) * sdb * dbT) / Math.Pow(bh, 3)) + dbK, 2);
                txtZs.Text = StaticData.SPL.ToString();                
            }
        }

        /// <summary>
        /// 蒸汽噪音计算
        /// </summary>
        /// <param name="LupFmXh"></param>
        public static void JsZqZs(DevExpress.XtraEditors.LookUpEdit LupFmXh, StaticData.LlType LlType,
            DevExpress.XtraEditors.LookUpEdit LupJzMc, double bh, DevExpress.XtraEditors.TextEdit txtZs, DevExpress.XtraEditors.TextEdit txtJzWd, DevExpress.XtraEditors.LookUpEdit LupJzWdDw)
        {
            if (bh <= 0)
            {
                return;
            }
            
            // The superheat is taken from this flow case's Tshs slot, which IsGrzq wrote. It is
            // not taken from the scalar Tsh.
            StaticData.Tsh = Comm.IsNullOrEmptyReturnDZero(StaticData.Tshs[(int)LlType].ToString());    //过热度

            DataRow[] drCs = StaticData.dtFLXT.Select("ModelType='" + LupFmXh.Text + "'");
            if (drCs.Length > 0)
            {
                StaticData.Kc = Comm.IsNullOrEmptyReturnDZero(drCs[0]["Kc"].ToString());
                StaticData.P1 = Comm.IsNullOrEmptyReturnDZero(StaticData.P1s[(int)LlType]);
                StaticData.P2 = Comm.IsNullOrEmptyReturnDZero(StaticData.P2s[(int)LlType]);
                StaticData.Kv = Comm.IsNullOrEmptyReturnDZero(StaticData.Kvs[(int)LlType]);
                // The result of this conversion is not used.
                TempUnitToOtherUnitZH(LupJzWdDw.Text, "deg.K", Comm.IsNullOrEmptyReturnDZero(txtJzWd.Text));

                StaticData.Fl = Comm.IsNullOrEmptyReturnDZero(drCs[0]["Fl"].ToString());

                // The column is chosen the same way as in JsQtZs. Example: Fl 0.75 gives 7.5,
                // which Math.Round takes to the even value 8, so FL=8.
                string dbSZ = "FL=" + Math.Round((StaticData.Fl * 100) / 10, 0);

                double dbXL = StaticData.P1 / StaticData.P2;
                DataRow[] drSpL = StaticData.dtYxXl.Select("[p1/p2]>'" + dbXL + "'", "[p1/p2]");
                if (drSpL.Length == 0)
                {
                    SqlMessageBox.MsgBox("阀前阀后压力比过大,不能计算噪声！");
                    return;
                }
                double sdb = Comm.IsNullOrEmptyReturnDZero(drSpL[0][dbSZ].ToString());
                //管道通径
                double dbGdTj = Comm.IsNullOrEmptyReturnDZeroKj(StaticData.FtTj);
                // The superheat factor (1 + 0.00126 Tsh)⁶ raises the steam noise. Tsh comes from
                // IsGrzq.
                StaticData.SPL = Math.Round(10 * Math.Log10((6.8 * Math.Pow(10, 3) * StaticData.Kv * StaticData.Fl * StaticData.P1 * StaticData.P2 * Math.Pow(dbGdTj, 2) * sdb * Math.Pow(1 + 0.00126 * StaticData.Tsh, 6)) / Math.Pow(bh, 3)), 2);
                // Unlike JsQtZs, no Slg term is added and no temperature is multiplied in. The
                // constant is 6.8 × 10³.
                txtZs.Text = StaticData.SPL.ToString();
            }
        }
        #endregion

        #region 计算初始化及蒸汽临界压力
        //计算初始化
        public static void JsCsh()
        {
            // Resets every per-flow-case result. Each of the four array slots must be cleared, or
            // values from a previous run can reach the noise and save steps.
            StaticData.IsXzTx = "";
            // JsSuss starts true and is cleared by failing steps, such as the size search and the
            // opening limits in JsYtK.
            StaticData.JsSuss = true;

            StaticData.Pvs[(int)StaticData.LlType.Max] = "";
            StaticData.Pvs[(int)StaticData.LlType.Zc] = "";
            StaticData.Pvs[(int)StaticData.LlType.Min] = "";
            StaticData.Pvs[(int)StaticData.LlType.Ry] = "";

            StaticData.FxKj = "";
            StaticData.FxKjInch = "";
            StaticData.MaxJsCv = 0;

            //蒸汽
            StaticData.FF = 0;       //FF液体临界压力比系数
            StaticData.Pvc = 0;      //经过FF系数修正的蒸汽压力
            StaticData.Fl = 0;       //压力恢复系数
            //液体
            StaticData.Rev = 0;
            StaticData.Revs[(int)StaticData.LlType.Max] = "";
            StaticData.Revs[(int)StaticData.LlType.Zc] = "";
            StaticData.Revs[(int)StaticData.LlType.Min] = "";
            StaticData.Revs[(int)StaticData.LlType.Ry] = "";
            // Fp, Flp and Xtp are reset to 1, not to empty, so a case without correction divides
            // by 1.
            StaticData.Fp = 1;
            StaticData.Fps[(int)StaticData.LlType.Max] = "1";
            StaticData.Fps[(int)StaticData.LlType.Zc] = "1";
            StaticData.Fps[(int)StaticData.LlType.Min] = "1";
            StaticData.Fps[(int)StaticData.LlType.Ry] = "1";

            StaticData.Flp = 1;
            StaticData.Flps[(int)StaticData.LlType.Max] = "1";
            StaticData.Flps[(int)StaticData.LlType.Zc] = "1";
            StaticData.Flps[(int)StaticData.LlType.Min] = "1";
            StaticData.Flps[(int)StaticData.LlType.Ry] = "1";

            StaticData.Xtp = 0;
            StaticData.yp = 0;
            //通用
            StaticData.P1 = 0;
            StaticData.P1s[(int)StaticData.LlType.Max] = "";
            StaticData.P1s[(int)StaticData.LlType.Zc] = "";
            StaticData.P1s[(int)StaticData.LlType.Min] = "";
            StaticData.P1s[(int)StaticData.LlType.Ry] = "";

            StaticData.P2s[(int)StaticData.LlType.Max] = "";
            StaticData.P2s[(int)StaticData.LlType.Zc] = "";
            StaticData.P2s[(int)StaticData.LlType.Min] = "";
            StaticData.P2s[(int)StaticData.LlType.Ry] = "";

            StaticData.Dp = 0;            //压降
            StaticData.Dps[(int)StaticData.LlType.Max] = "";
            StaticData.Dps[(int)StaticData.LlType.Zc] = "";
            StaticData.Dps[(int)StaticData.LlType.Min] = "";
            StaticData.Dps[(int)StaticData.LlType.Ry] = "";

            StaticData.Kc = 0;           //与阀门流道数截面积及阀门状况属性有关的阻塞压力系数
            StaticData.P1 = 0;
            StaticData.P1s[(int)StaticData.LlType.Max] = "";
            StaticData.P1s[(int)StaticData.LlType.Zc] = "";
            StaticData.P1s[(int)StaticData.LlType.Min] = "";
            StaticData.P1s[(int)StaticData.LlType.Ry] = "";

            StaticData.P2 = 0;
            StaticData.P2s[(int)StaticData.LlType.Max] = "";
            StaticData.P2s[(int)StaticData.LlType.Zc] = "";
            StaticData.P2s[(int)StaticData.LlType.Min] = "";
            StaticData.P2s[(int)StaticData.LlType.Ry] = "";

            StaticData.PcT = 0;        //决定初期空化噪音的参数1
            StaticData.PcTs[(int)StaticData.LlType.Max] = "";
            StaticData.PcTs[(int)StaticData.LlType.Zc] = "";
            StaticData.PcTs[(int)StaticData.LlType.Min] = "";
            StaticData.PcTs[(int)StaticData.LlType.Ry] = "";

            StaticData.PtT = 0;        //决定全部空化噪音的参数
            StaticData.PtTs[(int)StaticData.LlType.Max] = "";
            StaticData.PtTs[(int)StaticData.LlType.Zc] = "";
            StaticData.PtTs[(int)StaticData.LlType.Min] = "";
            StaticData.PtTs[(int)StaticData.LlType.Ry] = "";

            StaticData.X = 0;
            StaticData.JzLl = 0;          //介质流量
            StaticData.JzLlDw = "";

            StaticData.K = 0;
            StaticData.Kv = 0;
            StaticData.Kvs[(int)StaticData.LlType.Max] = "";
            StaticData.Kvs[(int)StaticData.LlType.Zc] = "";
            StaticData.Kvs[(int)StaticData.LlType.Min] = "";
            StaticData.Kvs[(int)StaticData.LlType.Ry] = "";

            StaticData.Cv = 0;
            StaticData.Cvs[(int)StaticData.LlType.Max] = "";
            StaticData.Cvs[(int)StaticData.LlType.Zc] = "";
            StaticData.Cvs[(int)StaticData.LlType.Min] = "";
            StaticData.Cvs[(int)StaticData.LlType.Ry] = "";

            StaticData.Xtp = 1;
            StaticData.Xtps[(int)StaticData.LlType.Max] = "1";
            StaticData.Xtps[(int)StaticData.LlType.Zc] = "1";
            StaticData.Xtps[(int)StaticData.LlType.Min] = "1";
            StaticData.Xtps[(int)StaticData.LlType.Ry] = "1";

            StaticData.Pv = 0;
            StaticData.Pvs[(int)StaticData.LlType.Max] = "";
            StaticData.Pvs[(int)StaticData.LlType.Zc] = "";
            StaticData.Pvs[(int)StaticData.LlType.Min] = "";
            StaticData.Pvs[(int)StaticData.LlType.Ry] = "";

            StaticData.Fk = 0;
            StaticData.FkXt = 0;
            StaticData.Xt = 0;
            StaticData.y = 0;

            //液体           
            StaticData.LjYl = 0;          //临界压力
            // FtTj and FtTjInch supply the pipe diameter in the gas and steam noise, and are
            // refilled only by JsYtK.
            StaticData.FtTj = "";
            StaticData.FtTjInch = "";
            StaticData.FFs[(int)StaticData.LlType.Max] = "";
            StaticData.FFs[(int)StaticData.LlType.Zc] = "";
            StaticData.FFs[(int)StaticData.LlType.Min] = "";
            StaticData.FFs[(int)StaticData.LlType.Ry] = "";

            //噪音
            StaticData.SPL = 0;
            StaticData.SPLs[(int)StaticData.LlType.Max] = "";
            StaticData.SPLs[(int)StaticData.LlType.Zc] = "";
            StaticData.SPLs[(int)StaticData.LlType.Min] = "";
            StaticData.SPLs[(int)StaticData.LlType.Ry] = "";
            // Within this class, the Tshs slots cleared here are refilled only by IsGrzq.
            StaticData.Tsh = 0;
            StaticData.Tshs[(int)StaticData.LlType.Max] = "";
            StaticData.Tshs[(int)StaticData.LlType.Zc] = "";
            StaticData.Tshs[(int)StaticData.LlType.Min] = "";
            StaticData.Tshs[(int)StaticData.LlType.Ry] = "";
        }

        /// <summary>
        /// 判断气体阀门是不是阻塞流动
        /// </summary>
        public static bool JsQtIsZsl(DevExpress.XtraEditors.LookUpEdit LupJzMc, DevExpress.XtraEditors.LookUpEdit LupFmXx, DevExpress.XtraEditors.LookUpEdit LupFqYlDw,
            DevExpress.XtraEditors.TextEdit txtFqYl, DevExpress.XtraEditors.LookUpEdit LupFhYlDw, DevExpress.XtraEditors.TextEdit txtFhYl, StaticData.LlType LlType)
        {
            // The gas is matched by name in StaticData.dtQtCs, and K is its SpecificHeatRatio.
            DataRow[] drsSingle = StaticData.dtQtCs.Select("FluidName='" + LupJzMc.Text.Trim() + "'");
            if (drsSingle.Length > 0)
            {
                StaticData.K = Comm.IsNullOrEmptyReturnDZero(drsSingle[0]["SpecificHeatRatio"].ToString());
                // Fk = K / Kxs is the specific heat ratio factor. Multiplying it by Xt gives the
                // choked limit on the pressure-drop ratio.
                StaticData.Fk = StaticData.K / StaticData.Kxs;

                // Xt keeps its previous value when the model has no dtFLXT row, so FkXt is built
                // from an older Xt.
                DataRow[] drsCs = StaticData.dtFLXT.Select("ModelType='" + LupFmXx.Text.Trim() + "'");
                if (drsCs.Length > 0)
                {
                    StaticData.Xt = Comm.IsNullOrEmptyReturnDZero(drsCs[0]["Xt"].ToString());
                }
                StaticData.FkXt = StaticData.Fk * StaticData.Xt;

                // Neither branch runs for any other FhycType, and then P1, P2 and Dp keep their
                // earlier values.
                if (StaticData.FhycType == StaticData.SqlFhycType.PressIn)
                {
                    StaticData.P1 = PressUnitToOtherPressUint(LupFqYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFqYl.Text));   //P1压力 Kpa(A)
                    StaticData.P2 = PressUnitToOtherPressUint(LupFhYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFhYl.Text));   //P2压力 Kpa(A)
                    StaticData.Dp = StaticData.P1 - StaticData.P2;
                }
                else if (StaticData.FhycType == StaticData.SqlFhycType.DeltaP)
                {
                    StaticData.P1 = PressUnitToOtherPressUint(LupFqYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFqYl.Text));//P1压力 Kpa(A)
                    StaticData.Dp = PressUnitToOtherPressUint(LupFhYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFhYl.Text));  //DP压力 Kpa(A)      
                    StaticData.P2 = StaticData.P1 - StaticData.Dp;
                }
                StaticData.P1s[(int)LlType] = StaticData.P1.ToString();
                StaticData.P2s[(int)LlType] = StaticData.P2.ToString();
                StaticData.Dps[(int)LlType] = StaticData.Dp.ToString();

                // X = ΔP/P1 and y = 1 − X/(3 Fk Xt). Example: X 0.3 with FkXt 0.6 gives y 0.833.
                StaticData.X = Math.Round(StaticData.Dp / StaticData.P1, StaticData.XLen);         //X=P1-P2/P1的值
                StaticData.Xs[(int)LlType] = StaticData.X.ToString();
                StaticData.y = Math.Round(1 - StaticData.X / (3 * StaticData.FkXt), StaticData.yLen);        //y会被修正
                StaticData.ys[(int)LlType] = StaticData.y.ToString();

                #region 判断阻塞流动 非阻塞流动
                // Example: X 0.3 against FkXt 0.6 is not choked and returns false, while X 0.7 is
                // choked and returns true.
                if (StaticData.X < StaticData.FkXt)      //如果X<FkXt则为非阻塞流动
                {
                    return false;
                }
                else
                {
                    return true;
                }
                #endregion
            }
            else
            {
                // If the gas is not in dtQtCs, false is returned and none of P1, P2, X or y is
                // set.
                return false;
            }           
        }

        /// <summary>
        /// 判断蒸汽阀门是不是阻塞流动
        /// </summary>
        public static bool JsZqIsZsl(DevExpress.XtraEditors.LookUpEdit LupJzMc, DevExpress.XtraEditors.LookUpEdit LupFmXx, DevExpress.XtraEditors.LookUpEdit LupFqYlDw,
            DevExpress.XtraEditors.TextEdit txtFqYl, DevExpress.XtraEditors.LookUpEdit LupFhYlDw, DevExpress.XtraEditors.TextEdit txtFhYl, StaticData.LlType LlType)
        {            
            // Steam always uses the fixed specific heat ratio 1.34, not a value from the table.
            StaticData.K = 1.34;
            // The steps are the same as in JsQtIsZsl with K fixed, so this returns a result even
            // when the medium has no table row.
            StaticData.Fk = StaticData.K / StaticData.Kxs;

            DataRow[] drsCs = StaticData.dtFLXT.Select("ModelType='" + LupFmXx.Text.Trim() + "'");
            if (drsCs.Length > 0)
            {
                StaticData.Xt = Comm.IsNullOrEmptyReturnDZero(drsCs[0]["Xt"].ToString());
            }
            StaticData.FkXt = StaticData.Fk * StaticData.Xt;

            if (StaticData.FhycType == StaticData.SqlFhycType.PressIn)
            {
                StaticData.P1 = PressUnitToOtherPressUint(LupFqYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFqYl.Text));   //P1压力 Kpa(A)
                StaticData.P2 = PressUnitToOtherPressUint(LupFhYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFhYl.Text));   //P2压力 Kpa(A)
                StaticData.Dp = StaticData.P1 - StaticData.P2;
            }
            else if (StaticData.FhycType == StaticData.SqlFhycType.DeltaP)
            {
                StaticData.P1 = PressUnitToOtherPressUint(LupFqYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFqYl.Text));//P1压力 Kpa(A)
                StaticData.Dp = PressUnitToOtherPressUint(LupFhYlDw.Text, "Kpa(A)", Comm.IsNullOrEmptyReturnDZero(txtFhYl.Text));  //DP压力 Kpa(A)      
                StaticData.P2 = StaticData.P1 - StaticData.Dp;
            }
            StaticData.P1s[(int)LlType] = StaticData.P1.ToString();
            StaticData.P2s[(int)LlType] = StaticData.P2.ToString();
            StaticData.Dps[(int)LlType] = StaticData.Dp.ToString();

            // Example: P1 1000 and Dp 400 give X 0.4. With FkXt 0.6, y is 1 − 0.4 / 1.8 ≈ 0.778.
            StaticData.X = Math.Round(StaticData.Dp / StaticData.P1, StaticData.XLen);         //X=P1-P2/P1的值
            StaticData.Xs[(int)LlType] = StaticData.X.ToString();

            StaticData.y = Math.Round(1 - StaticData.X / (3 * StaticData.FkXt), StaticData.yLen);        //y会被修正
            StaticData.ys[(int)LlType] = StaticData.y.ToString();

            #region 判断阻塞流动 非阻塞流动
            if (StaticData.X < StaticData.FkXt)      //如果X<FkXt则为非阻塞流动
            {
                return false;
            }
            else
            {
                return true;
            }
            #endregion
        }

        /// <summary>
        /// 计算蒸汽
        /// </summary>
        /// <returns></returns>
        public static bool JsZqKv(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.TextEdit txtJzMdC, DevExpress.XtraEditors.TextEdit txtFqYlC,
            DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.LookUpEdit LupJzWdDw, DevExpress.XtraEditors.LookUpEdit LupJzMc,
            DevExpress.XtraEditors.LookUpEdit LupFmXh, DevExpress.XtraEditors.TextEdit txtFhYlC, DevExpress.XtraEditors.LookUpEdit LupFhYlDw,
            DevExpress.XtraEditors.LookUpEdit LupJzLlDw, DevExpress.XtraEditors.TextEdit txtJzLl, DevExpress.XtraEditors.TextEdit txtJsCv, StaticData.LlType LlType,
            DevExpress.XtraEditors.LookUpEdit LupQtMdType, DevExpress.XtraEditors.TextEdit txtJzMd, DevExpress.XtraEditors.LabelControl lblMess, DevExpress.XtraEditors.LabelControl lblMessTs,
            DevExpress.XtraEditors.LookUpEdit LupGdCc,
            DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj, DevExpress.XtraEditors.LookUpEdit LupFmLx)
        {
            #region 输入判断
            // The input checks match JsYtKv except that there is no viscosity test.
            if (txtTemp.Text.Trim() == "")
            {
                txtTemp.Focus();
                SqlMessageBox.MsgBoxWarning("请输入介质温度！");
                return false;
            }
            if (txtJzMdC.Text.Trim() == "")
            {
                txtJzMdC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入介质密度！");
                return false;
            }
            if (txtFqYlC.Text.Trim() == "")
            {
                txtFqYlC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入阀前压力！");
                return false;
            }
            if (LupFqYlDw.Text.Trim() == "")
            {
                LupFqYlDw.Focus();
                SqlMessageBox.MsgBoxWarning("请选择阀前压力单位！");
                return false;
            }
            if (txtFhYlC.Text.Trim() == "")
            {
                txtFhYlC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入阀后压力！");
                return false;
            }
            if (LupFhYlDw.Text.Trim() == "")
            {
                LupFhYlDw.Focus();
                SqlMessageBox.MsgBoxWarning("请选择阀后压力单位！");
                return false;
            }
            if (LupJzLlDw.Text.Trim() == "")
            {
                LupJzLlDw.Focus();
                SqlMessageBox.MsgBoxWarning("介质流量单位不能为空！");
                return false;
            }            
            if (LupJzWdDw.Text.Trim() == "")
            {
                SqlMessageBox.MsgBoxWarning("请选择介质温度单位！");
                return false;
            }
            if (LupJzMc.Text.Trim() == "")
            {
                LupJzMc.Focus();
                SqlMessageBox.MsgBoxWarning("请选择介质名称!");
                return false;
            }
            if (LupFmXh.Text.Trim() == "")
            {
                LupFmXh.Focus();
                SqlMessageBox.MsgBoxWarning("阀门型号不能为空！");
                return false;
            }
            if (StaticData.FhycType == StaticData.SqlFhycType.PressIn)
            {
                if (PressZh(LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFqYlC.Text.Trim())) <= PressZh(LupFhYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFhYlC.Text.Trim())))
                {
                    txtFhYlC.Focus();
                    SqlMessageBox.MsgBoxWarning("阀前压力必须大于阀后压力!");
                    return false;
                }
            }
            else
            {
                if (Comm.IsNullOrEmptyReturnDZero(txtFhYlC.Text.Trim()) <= 0)
                {
                    txtFhYlC.Focus();
                    SqlMessageBox.MsgBoxWarning("压差必须大于零");
                    return false;
                }
            }
            #endregion

            // Fl is loaded first, because the call to JsFlp inside ZqKvxz reads it.
            GetFl(LupFmXh);
            //流态系数获取
            bool isZsl = JsZqIsZsl(LupJzMc, LupFmXh, LupFqYlDw, txtFqYlC, LupFhYlDw, txtFhYlC,LlType);            

            //流量转换
            double dbLl = ZqLlDwZh(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text), Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text.Trim()));

            
            // Non-choked example: W 1000, y 0.833, X 0.3, P1 1000 and density 5 give 1000 / 2.632
            // × √(1/1500) ≈ 9.81.
            if (!isZsl)
            {
                lblMessTs.Visible = true;
                lblMess.Visible = true;
                lblMessTs.Text = "正常流动";
                lblMessTs.ForeColor = System.Drawing.Color.Black;
                


                // In this formula the density is in g/L, and W is the flow converted by ZqLlDwZh.
                StaticData.Kv = (dbLl / (3.16 * StaticData.y)) * Math.Pow(1 / (StaticData.X * StaticData.P1 * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text)), 0.5);
                //非阻塞流动Kv=W/(3.16*y)*[1/X*P1*（气体密度g/L）]的平方根

            }            
            else
            {
                lblMessTs.Visible = true;
                lblMess.Visible = true;
                lblMessTs.Text = "阻塞流动";
                // Choked example: W 1000, K 1.34, Xt 0.7, P1 1000 and density 5 give 561.8 ×
                // √(1/4690) ≈ 8.20.
                lblMessTs.ForeColor = System.Drawing.Color.Red;
                // The choked formula uses K·Xt, not Fk·Xt.
                StaticData.Kv = (dbLl / 1.78) * Math.Pow(1 / ((StaticData.K * StaticData.Xt) * StaticData.P1 * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text)), 0.5);     
                //阻塞流动Kv=W/1.78*[1/(K*Xt）*P1*（气体密度g/L）]的平方根
            }

            //蒸汽阀门管道修正
            ZqKvxz(LupJzLlDw, txtJzLl, LlType, txtJzMd, lblMess, lblMessTs, LupGdCc, LupFtTJ, LupFtNj);


            // Kv is shown when the valve type's Demo text contains "kv". Otherwise Cv = 1.156 Kv.
            ValveEnt.SysBaseData syd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFmLx.EditValue));
            if (syd != null && syd.Demo.ToLower().Contains("kv"))
            {
                StaticData.Cv = Math.Round(StaticData.Kv, 2);
                StaticData.Cvs[(int)LlType] = StaticData.Cv.ToString();
            }
            else
            {
                StaticData.Cv = Math.Round(StaticData.Kv * 1.156, 2);
                StaticData.Cvs[(int)LlType] = StaticData.Cv.ToString();
            }

            // Kv is rounded only now. The pipe correction in ZqKvxz stored an unrounded value in
            // Kvs, which is overwritten here.
            StaticData.Kv = Math.Round(StaticData.Kv, 2);
            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();

            txtJsCv.Text = StaticData.Cv.ToString();             //计算Kv
            return true;
        }

        /// <summary>
        /// This is the gas counterpart of JsZqKv. It validates the same inputs, runs JsQtIsZsl for
        /// X, y and the choke test, converts flow with QtLlDwZh, picks a Kv formula by density
        /// type, and then hands over to QtKvxz.
        /// </summary>
        public static bool JsQtKv(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.TextEdit txtJzMdC, DevExpress.XtraEditors.TextEdit txtFqYlC,
            DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.LookUpEdit LupJzWdDw, DevExpress.XtraEditors.LookUpEdit LupJzMc,
            DevExpress.XtraEditors.LookUpEdit LupFmXh, DevExpress.XtraEditors.TextEdit txtFhYlC, DevExpress.XtraEditors.LookUpEdit LupFhYlDw,
            DevExpress.XtraEditors.LookUpEdit LupJzLlDw, DevExpress.XtraEditors.TextEdit txtJzLl, DevExpress.XtraEditors.TextEdit txtJsCv, StaticData.LlType LlType,
            DevExpress.XtraEditors.LookUpEdit LupQtMdType, DevExpress.XtraEditors.TextEdit txtJzMd, DevExpress.XtraEditors.LabelControl lblMess, DevExpress.XtraEditors.LabelControl lblMessTs,
            DevExpress.XtraEditors.LookUpEdit LupGdCc,
            DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj, DevExpress.XtraEditors.LookUpEdit LupFmLx)
        {
            #region 输入判断
            if (txtTemp.Text.Trim() == "")
            {
                txtTemp.Focus();
                SqlMessageBox.MsgBoxWarning("请输入介质温度！");
                return false;
            }
            if (txtJzMdC.Text.Trim() == "")
            {
                txtJzMdC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入介质密度！");
                return false;
            }
            if (txtFqYlC.Text.Trim() == "")
            {
                txtFqYlC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入阀前压力！");
                return false;
            }
            if (LupFqYlDw.Text.Trim() == "")
            {
                LupFqYlDw.Focus();
                SqlMessageBox.MsgBoxWarning("请选择阀前压力单位！");
                return false;
            }
            if (txtFhYlC.Text.Trim() == "")
            {
                txtFhYlC.Focus();
                SqlMessageBox.MsgBoxWarning("请输入阀后压力！");
                return false;
            }
            if (LupFhYlDw.Text.Trim() == "")
            {
                LupFhYlDw.Focus();
                SqlMessageBox.MsgBoxWarning("请选择阀后压力单位！");
                return false;
            }
            if (LupJzLlDw.Text.Trim() == "")
            {
                LupJzLlDw.Focus();
                SqlMessageBox.MsgBoxWarning("介质流量单位不能为空！");
                return false;
            }            
            if (LupJzWdDw.Text.Trim() == "")
            {
                SqlMessageBox.MsgBoxWarning("请选择介质温度单位！");
                return false;
            }
            if (LupJzMc.Text.Trim() == "")
            {
                LupJzMc.Focus();
                SqlMessageBox.MsgBoxWarning("请选择介质名称!");
                return false;
            }
            if (LupFmXh.Text.Trim() == "")
            {
                LupFmXh.Focus();
                SqlMessageBox.MsgBoxWarning("阀门型号不能为空！");
                return false;
            }
            if (StaticData.FhycType == StaticData.SqlFhycType.PressIn)
            {
                if (PressZh(LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFqYlC.Text.Trim())) <= PressZh(LupFhYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFhYlC.Text.Trim())))
                {
                    txtFhYlC.Focus();
                    SqlMessageBox.MsgBoxWarning("阀前压力必须大于阀后压力!");
                    return false;
                }
            }
            else
            {
                if (Comm.IsNullOrEmptyReturnDZero(txtFhYlC.Text.Trim()) <= 0)
                {
                    txtFhYlC.Focus();
                    SqlMessageBox.MsgBoxWarning("压差必须大于零");
                    return false;
                }
            }
            #endregion

            //流态系数获取
            bool isZsl = JsQtIsZsl(LupJzMc, LupFmXh, LupFqYlDw, txtFqYlC, LupFhYlDw, txtFhYlC,LlType);

            //流量 
            double dbLl = QtLlDwZh(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text), LupJzMc.Text, LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFqYlC.Text),
              LupJzWdDw.Text, Comm.IsNullOrEmptyReturnDZero(txtTemp.Text), LupQtMdType.EditValue.ToString(), txtJzMd.Text.Trim());
            // Fl is loaded here for JsFlp inside QtKvxz. The gas formulas below use Xt, not Fl.
            GetFl(LupFmXh);
            // The absolute temperature in K enters every formula below, under the square root
            // together with the density.
            double dbWdk = TempUnitToOtherUnitZH(LupJzWdDw.Text, "deg.K",Comm.IsNullOrEmptyReturnDZero(txtTemp.Text));
            if (isZsl)
            {
                lblMess.Visible = true;
                lblMessTs.Visible = true;
                lblMessTs.Text = "阻塞流动";
                lblMessTs.ForeColor = Color.Red;
                // The density-type code picks the constant: 51 uses 2.58, 52 uses 13.9, and 50 and
                // 49 use 2.9. Any other code leaves Kv as it was. The YsbXs slot, loaded by
                // GetWeiHao, multiplies the temperature-density product.
                switch (Comm.IsNullOrEmptyReturnZero(LupQtMdType.EditValue))
                {
                    case 51: //气体分子量
                        StaticData.Kv = dbLl / (2.58 * StaticData.P1) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.K * StaticData.Xt), 0.5); //阻塞流动				
                        break;
                    case 52:
                        StaticData.Kv = dbLl / (13.9 * StaticData.P1) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.K * StaticData.Xt), 0.5); //阻塞流动	
                        break;
                    case 50:
                        StaticData.Kv = dbLl / (2.9 * StaticData.P1) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.K * StaticData.Xt), 0.5);     //阻塞流动	
                        break;
                    case 49: //参比密度
                        // For type 49, the standard density is converted to the density at P1
                        // (kPa(A)) and T (K) before the formula is applied.
                        double Md = Math.Round((Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * 1.01325 * 100 * dbWdk) / (StaticData.P1 * 273.15), 2);  //介质密度，单位g/L 转换成参比密度计算
                        StaticData.Kv = dbLl / (2.9 * StaticData.P1) * Math.Pow((dbWdk * Md * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.K * StaticData.Xt), 0.5);
                        break;
                }
            }
            else
            {
                lblMess.Visible = true;
                lblMessTs.Visible = true;
                lblMessTs.Text = "正常流动";
                lblMessTs.ForeColor = Color.Black;
                // The non-choked constants are 4.57, 24.6 and 5.19, each multiplied by P1 and y in
                // the divisor, with X under the root in place of K·Xt.
                switch (Comm.IsNullOrEmptyReturnZero(LupQtMdType.EditValue))
                {
                     case 51: //气体分子量
                        // Example for code 51 with YsbXs 1: W 1000, P1 500, y 0.9, T 300, value 29
                        // and X 0.2 give 1000 / 2056.5 × √43500 ≈ 101.4.
                        StaticData.Kv = (dbLl / (4.57 * StaticData.P1 * StaticData.y)) * Math.Pow(((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / StaticData.X), 0.5);//非阻塞流				
                        break;
                    case 52:
                        StaticData.Kv = (dbLl / (24.6 * StaticData.P1 * StaticData.y)) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / StaticData.X, 0.5); //非阻塞流动
                        break;
                    case 50:
                        StaticData.Kv = (dbLl / (5.19 * StaticData.P1 * StaticData.y)) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / StaticData.X, 0.5);//非阻塞流动	
                        break;
                    case 49: //参比密度
                        double Md = Math.Round((Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * 1.01325 * 100 * dbWdk) / (StaticData.P1 * 273.15), 2);  //介质密度，单位g/L 转换成参比密度计算
                        StaticData.Kv = (dbLl / (5.19 * StaticData.P1 * StaticData.y)) * Math.Pow((dbWdk * Md * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.X), 0.5);//非阻塞流动	
                        break;
                }
            }

            //气体阀门管道修正
            QtKvxz(txtTemp, txtFqYlC, LupFqYlDw, LupJzWdDw, LupJzMc, LupJzLlDw, txtJzLl, LlType, LupQtMdType, txtJzMd, lblMess, lblMessTs, LupGdCc, LupFtTJ, LupFtNj);


            // The Kv or Cv choice follows the valve type's Demo text, as in JsZqKv.
            ValveEnt.SysBaseData syd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFmLx.EditValue));
            if (syd != null && syd.Demo.ToLower().Contains("kv"))
            {
                StaticData.Cv = Math.Round(StaticData.Kv, 2);
                StaticData.Cvs[(int)LlType] = StaticData.Cv.ToString();
            }
            else
            {
                StaticData.Cv = Math.Round(StaticData.Kv * 1.156, 2);
                StaticData.Cvs[(int)LlType] = StaticData.Cv.ToString();
            }

            StaticData.Kv = Math.Round(StaticData.Kv, 2);
            StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();

            txtJsCv.Text = StaticData.Cv.ToString();             //计算Kv
            return true;
        }

        /// <summary>
        /// 气体管道修正
        /// </summary>
        /// <param name="LupGdCc"></param>
        /// <param name="LupFtTJ"></param>
        /// <param name="LupFtNj"></param>
        public static void QtKvxz(DevExpress.XtraEditors.TextEdit txtTemp, DevExpress.XtraEditors.TextEdit txtFqYlC, DevExpress.XtraEditors.LookUpEdit LupFqYlDw, DevExpress.XtraEditors.LookUpEdit LupJzWdDw,
            DevExpress.XtraEditors.LookUpEdit LupJzMc,
            DevExpress.XtraEditors.LookUpEdit LupJzLlDw, DevExpress.XtraEditors.TextEdit txtJzLl,StaticData.LlType LlType,
            DevExpress.XtraEditors.LookUpEdit LupQtMdType, DevExpress.XtraEditors.TextEdit txtJzMd, DevExpress.XtraEditors.LabelControl lblMess, DevExpress.XtraEditors.LabelControl lblMessTs,
            DevExpress.XtraEditors.LookUpEdit LupGdCc,
            DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj)
        {
            // The diameters default to 0 when no body-size record exists. The test 0 > 0 below
            // then keeps the correction off.
            double dbFtj = 0;
            double dbGdnj = 0;
            ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtTJ.EditValue));
            if (sbd != null)
            {
                dbFtj = Comm.IsNullOrEmptyReturnDZeroKj(sbd.Name);
                dbGdnj = Comm.IsNullOrEmptyReturnDZeroKj(LupGdCc.EditValue);
            }
            // Fp must be computed before Xtp below, which divides by the stored Fps².
            JsFp(LupGdCc, LupFtTJ, LupFtNj, LlType);
            // JsFlp fills Flp and Flps, while the formulas below use Fps and Fp.
            JsFlp(LupGdCc, LupFtTJ, LupFtNj, LlType);
            if (!Comm.IsNullOrEmptyZero(LupGdCc.EditValue) && !Comm.IsNullOrEmptyZero(LupFtTJ.EditValue) && !Comm.IsNullOrEmptyZero(LupFtNj.EditValue))
            {
                // The correction needs a pipe larger than the body size and no earlier No answer.
                // An earlier Yes, stored as "1", skips the question.
                if (dbGdnj > dbFtj && StaticData.IsXzTx != "0")
                {
                    if ((StaticData.IsXzTx == "1") || (SqlMessageBox.MsgBoxYesNo("管道通径与阀门通径不一致,是否修正?") == DialogResult.Yes))
                    {
                        double zxs = 0.5 * Math.Pow((1.0 - Math.Pow(dbFtj / dbGdnj, 2.0)), 2.0);
                        double xzg = 1.0 - Math.Pow((dbFtj / dbGdnj), 4.0);
                        double bds = 0;
                        if (StaticData.IsKv)
                        {
                            bds = 1.0 + (StaticData.Xt / (0.0018)) * (zxs + xzg) * Math.Pow((StaticData.EdCv / Math.Pow(dbFtj, 2.0)), 2.0);
                        }
                        else
                        {
                            bds = 1.0 + (StaticData.Xt / (0.00241)) * (zxs + xzg) * Math.Pow((StaticData.EdCv / Math.Pow(dbFtj, 2.0)), 2.0);
                        }                        
                        // Example: Xt 0.7, d 50, D 80, EdCv 40 with IsKv give 1 + 388.9 × 1.033 ×
                        // 0.000256 ≈ 1.103, so bds2 ≈ 0.952.
                        double bds2 = 1.0 / Math.Pow(bds, 0.5);
                        // Xtp = Xt/Fp² × 1/√(1 + Xt·ζ/N5·(C/d²)²). The chosen constant is 0.0018
                        // for Kv and 0.00241 for Cv.
                        double dbXt = Math.Round(StaticData.Xt / Math.Pow(Comm.IsNullOrEmptyReturnDZero(StaticData.Fps[(int)LlType]), 2.0) * bds2, StaticData.XtpLen);
                        // Example: with Fp 0.96 and bds2 0.952, Xtp ≈ 0.7 / 0.9216 × 0.952 ≈ 0.72.
                        StaticData.Xtp = dbXt;
                        StaticData.Xtps[(int)LlType] = StaticData.Xtp.ToString();
                        if (StaticData.IsXzTx != "1")
                        {
                            SqlMessageBox.MsgBox("XTP=" + StaticData.Xtp + " FP=" + StaticData.Fp);
                        }
                        StaticData.IsXzTx = "1";
                        // yp uses the corrected Xtp. Example: X 0.3, Fk 0.957 and Xtp 0.72 give 1
                        // − 0.3 / 2.067 ≈ 0.855.
                        StaticData.yp = 1 - StaticData.X / (3 * StaticData.Fk * dbXt);
                        #region 判断阻塞流动 非阻塞流
                        bool zsl = false;
                        // Choking is judged again against Fk × Xtp, and Kv is recomputed with Fp
                        // and yp.
                        if (StaticData.X < StaticData.Fk * dbXt)      //如果X<FkXt则为非阻塞流动
                        {
                            zsl = false;
                        }
                        else
                        {
                            zsl = true;
                        }
                        #endregion
                        //气体流量转换
                        double dbLl = QtLlDwZh(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text), LupJzMc.Text, LupFqYlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtFqYlC.Text),
                          LupJzWdDw.Text, Comm.IsNullOrEmptyReturnDZero(txtTemp.Text), LupQtMdType.EditValue.ToString(), txtJzMd.Text.Trim());
                        // The flow and temperature are converted again from the editors, not
                        // reused from JsQtKv, so the same inputs are read twice.
                        double dbWdk = TempUnitToOtherUnitZH(LupJzWdDw.Text, "deg.K",Comm.IsNullOrEmptyReturnDZero(txtTemp.Text));
                        if (zsl)
                        {
                            lblMess.Visible = true;
                            lblMessTs.Visible = true;
                            lblMessTs.Text = "阻塞流动";
                            lblMessTs.ForeColor = Color.Red;
                            // The constants are the same as in JsQtKv, with Fp added to the
                            // divisor and K·Xtp under the root.
                            switch (Comm.IsNullOrEmptyReturnZero(LupQtMdType.EditValue))
                            {
                                case 51: //气体分子量
                                    StaticData.Kv = dbLl / (2.58 * StaticData.P1 * StaticData.Fp) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.K * dbXt), 0.5); //阻塞流动				
                                    break;
                                case 52:
                                    StaticData.Kv = dbLl / (13.9 * StaticData.P1 * StaticData.Fp) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.K * dbXt), 0.5); //阻塞流动	
                                    break;
                                case 50:
                                    StaticData.Kv = dbLl / (2.9 * StaticData.P1* StaticData.Fp) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.K * dbXt), 0.5);     //阻塞流动	
                                    break;
                                case 49: //参比密度
                                    double Md = Math.Round((Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * 1.01325 * 100 * dbWdk) / (StaticData.P1 * 273.15), 2);  //介质密度，单位g/L 转换成参比密度计算
                                    StaticData.Kv = dbLl / (2.9 * StaticData.P1 * StaticData.Fp) * Math.Pow((dbWdk * Md * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.K * dbXt), 0.5);
                                    break;
                            }
                        }
                        else
                        {
                            lblMess.Visible = true;
                            lblMessTs.Visible = true;
                            lblMessTs.Text = "正常流动";
                            lblMessTs.ForeColor = Color.Black;
                            switch (Comm.IsNullOrEmptyReturnZero(LupQtMdType.EditValue))
                            {                                
                                case 51: //气体分子量
                                    StaticData.Kv = (dbLl / (4.57 * StaticData.P1 * StaticData.yp * StaticData.Fp)) * Math.Pow(((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / StaticData.X), 0.5);//非阻塞流				
                                    break;
                                case 52:
                                    StaticData.Kv = (dbLl / (24.6 * StaticData.P1 * StaticData.yp * StaticData.Fp)) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / StaticData.X, 0.5); //非阻塞流动
                                    break;
                                case 50:
                                    StaticData.Kv = (dbLl / (5.19 * StaticData.P1 * StaticData.yp * StaticData.Fp)) * Math.Pow((dbWdk * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / StaticData.X, 0.5);//非阻塞流动	
                                    break;
                                case 49: //参比密度
                                    double Md = Math.Round((Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text) * 1.01325 * 100 * dbWdk) / (StaticData.P1 * 273.15), 2);  //介质密度，单位g/L 转换成参比密度计算
                                    StaticData.Kv = (dbLl / (5.19 * StaticData.P1 * StaticData.yp * StaticData.Fp)) * Math.Pow((dbWdk * Md * Comm.IsNullOrEmptyReturnDOne(StaticData.YsbXs[(int)LlType])) / (StaticData.X), 0.5);//非阻塞流动	
                                    break;
                            }
                        }
                        // Only the slot is updated here, because StaticData.Kv already holds the
                        // new value. JsQtKv rounds both afterwards.
                        StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
                    }
                    else
                    {
                        // On No, Xtp falls back to Xt and yp is recomputed, but Kv keeps the
                        // uncorrected value from JsQtKv.
                        StaticData.IsXzTx = "0";
                        double dbXt = StaticData.Xt;
                        StaticData.Xtp = dbXt;
                        StaticData.Xtps[(int)LlType] = StaticData.Xtp.ToString();
                        StaticData.yp = 1 - StaticData.X / (3 * StaticData.Fk * dbXt);
                    }
                }
                else
                {
                    // When the pipe is not larger than the body size, or after an earlier No,
                    // there is no correction and Xtp equals Xt.
                    double dbXt = StaticData.Xt;
                    StaticData.Xtp = dbXt;
                    StaticData.Xtps[(int)LlType] = StaticData.Xtp.ToString();
                    StaticData.yp = 1 - StaticData.X / (3 * StaticData.Fk * dbXt);
                }
            }
            else
            {
                // Missing selections also leave Xtp equal to Xt and recompute yp from it.
                double dbXt = StaticData.Xt;
                StaticData.Xtp = dbXt;
                StaticData.Xtps[(int)LlType] = StaticData.Xtp.ToString();
                StaticData.yp = 1 - StaticData.X / (3 * StaticData.Fk * dbXt);
            }
        }

        /// <summary>
        /// 蒸汽管道修正
        /// </summary>
        /// <param name="LupGdCc"></param>
        /// <param name="LupFtTJ"></param>
        /// <param name="LupFtNj"></param>
        public static void ZqKvxz(DevExpress.XtraEditors.LookUpEdit LupJzLlDw, DevExpress.XtraEditors.TextEdit txtJzLl,StaticData.LlType LlType,
            DevExpress.XtraEditors.TextEdit txtJzMd, DevExpress.XtraEditors.LabelControl lblMess, DevExpress.XtraEditors.LabelControl lblMessTs,
            DevExpress.XtraEditors.LookUpEdit LupGdCc, DevExpress.XtraEditors.LookUpEdit LupFtTJ, DevExpress.XtraEditors.LookUpEdit LupFtNj)
        {            
            // Steam is corrected without asking. Unlike QtKvxz, there is no question and no test
            // of an earlier No, and IsXzTx is only ever set to "1" here.
            JsFp(LupGdCc, LupFtTJ, LupFtNj, LlType);
            JsFlp(LupGdCc, LupFtTJ, LupFtNj, LlType);

            if (!Comm.IsNullOrEmptyZero(LupGdCc.EditValue) && !Comm.IsNullOrEmptyZero(LupFtTJ.EditValue) && !Comm.IsNullOrEmptyZero(LupFtNj.EditValue))
            {
                ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(LupFtTJ.EditValue));
                if (sbd != null)
                {
                    double dbFtj = Comm.IsNullOrEmptyReturnDZeroKj(sbd.Name);
                    double dbGdnj = Comm.IsNullOrEmptyReturnDZeroKj(LupGdCc.EditValue.ToString());
                    if (dbGdnj > dbFtj)
                    {
                        double dbZxs = 0.5 * Math.Pow((1.0 - Math.Pow(dbFtj / dbGdnj, 2.0)), 2.0);
                        double dbXzg = 1.0 - Math.Pow((dbFtj / dbGdnj), 4.0);
                        double dbBDs = 0;
                        if (StaticData.IsKv)
                        {
                            dbBDs = 1.0 + (StaticData.Xt / (0.0018)) * (dbZxs + dbXzg) * Math.Pow((StaticData.EdCv / Math.Pow(dbFtj, 2.0)), 2.0);//Fz
                        }
                        else
                        {
                            dbBDs = 1.0 + (StaticData.Xt / (0.00241)) * (dbZxs + dbXzg) * Math.Pow((StaticData.EdCv / Math.Pow(dbFtj, 2.0)), 2.0);//Fz
                        }
                        
                        double dbBDs2 = 1.0 / Math.Pow(dbBDs, 0.5);
                        // Xtp is built as in QtKvxz, from the Fps slot that JsFp just filled.
                        double dbXt = Math.Round(StaticData.Xt / Math.Pow(Comm.IsNullOrEmptyReturnDZero(StaticData.Fps[(int)LlType]), 2.0) * dbBDs2, StaticData.XtpLen);//XT
                        StaticData.Xtp = dbXt;
                        StaticData.Xtps[(int)LlType] = StaticData.Xtp.ToString();
                        StaticData.IsXzTx = "1";
                        StaticData.yp = 1 - StaticData.X / (3 * StaticData.Fk * dbXt);
                        #region 判断阻塞流动 非阻塞流

                        bool zsl = false;
                        if (StaticData.X < StaticData.Fk*dbXt)      //如果X<FkXt则为非阻塞流动
                        {
                            zsl = false;
                        }
                        else
                        {
                            zsl = true;
                        }
                        #endregion
                        //流量转换
                        double dbLl = ZqLlDwZh(LupJzLlDw.Text, Comm.IsNullOrEmptyReturnDZero(txtJzLl.Text), Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text.Trim()));
                        // The formulas match JsZqKv, with Fp added, yp in place of y and K·Xtp in
                        // place of K·Xt.
                        if (!zsl)
                        {
                            //非阻塞流动
                            lblMess.Visible = true;
                            lblMessTs.Visible = true;
                          
                            lblMessTs.Text = "正常流动";
                            lblMessTs.ForeColor = System.Drawing.Color.Black;
                            StaticData.Kv = (dbLl / (3.16 * StaticData.yp * StaticData.Fp)) * Math.Pow(1 / (StaticData.X * StaticData.P1 * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text)), 0.5);
                        }
                         else
                        {
                            lblMess.Visible = true;
                            lblMessTs.Visible = true;
                            lblMessTs.Text = "阻塞流动";
                            lblMessTs.ForeColor = Color.Red;
                            StaticData.Kv = (dbLl / (1.78 * StaticData.Fp)) * Math.Pow(1 / ((StaticData.K * dbXt) * StaticData.P1 * Comm.IsNullOrEmptyReturnDZero(txtJzMd.Text)), 0.5);
                        }
                        StaticData.Kvs[(int)LlType] = StaticData.Kv.ToString();
                    }
                    else
                    {
                        double dbXt = StaticData.Xt;
                        StaticData.Xtp = dbXt;
                        StaticData.Xtps[(int)LlType] = StaticData.Xtp.ToString();
                        StaticData.yp = 1 - StaticData.X / (3 * StaticData.Fk * dbXt);
                    }
                }
                else
                {
                    double dbXt = StaticData.Xt;
                    StaticData.Xtp = dbXt;
                    StaticData.Xtps[(int)LlType] = StaticData.Xtp.ToString();
                    StaticData.yp = 1 - StaticData.X / (3 * StaticData.Fk * dbXt);
                }
            }
            else
            {
                double dbXt = StaticData.Xt;
                StaticData.Xtp = dbXt;
                StaticData.Xtps[(int)LlType] = StaticData.Xtp.ToString();
                StaticData.yp = 1 - StaticData.X / (3 * StaticData.Fk * dbXt);
            }
        }

        /// <summary>
        /// 保存维护记录
        /// </summary>
        /// <param name="wh"></param>
        public static void SaveWeiHao(ValveEnt.WeiHao wh)
        {
            // The two UPDATEs are not in a transaction. If the second one affects no rows, the
            // first is still applied.
            if (Comm.ExecuteNonQuery(GetWeiHaoSql(wh), null) > 0 && Comm.ExecuteNonQuery(GetWeiHaoJsSql(wh), null) > 0)
            {
                SqlMessageBox.MsgBox("保存成功");
            }
            else
            {
                SqlMessageBox.MsgBox("保存失败");
            }
        }
        /// <summary>
        /// 保存维护记录,dr导入
        /// </summary>
        /// <param name="wh"></param>
        public static void SaveWeiHaoDr(ValveEnt.WeiHao wh)
        {
            // Three UPDATEs run against the same WhID. && stops at the first one that affects no
            // rows, so the statements after it do not run.
            if (Comm.ExecuteNonQuery(GetWeiHaoSql(wh), null) > 0 && Comm.ExecuteNonQuery(GetWeiHaoJsSql(wh), null) > 0 && Comm.ExecuteNonQuery(GetWeiHaoItemSql(wh), null) > 0)
            {
                SqlMessageBox.MsgBox("保存成功");
            }
            else
            {
                SqlMessageBox.MsgBox("保存失败");
            }
        }

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlStr(object value)
        {
            // Doubles single quotes so that text can be placed inside a SQL string literal. Null
            // becomes an empty string.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Builds one UPDATE for the main sizing fields of the row with this WhID. Text values are
        /// quoted and escaped with SqlStr, while the four YsXs numbers and WhID are concatenated as
        /// numbers.
        /// </summary>
        public static string GetWeiHaoSql(ValveEnt.WeiHao wh)
        {
            System.Text.StringBuilder SubSql = new System.Text.StringBuilder();
            SubSql.Append("Update Weihao set JzLx='" + SqlStr(wh.JzLx) + "'"
        + ",JzMc='" + SqlStr(wh.JzMc) + "'"
        + ",JzMcSc='" + SqlStr(wh.JzMcSc) + "'"
        + ",GdCc='" + SqlStr(wh.GdCc) + "'"
        + ",GdGg='" + SqlStr(wh.GdGg) + "'"
        + ",Wj='" + SqlStr(wh.Wj) + "'"
        + ",Bh='" + SqlStr(wh.Bh) + "'"
        + ",JzLlDw='" + SqlStr(wh.JzLlDw) + "'"
        + ",JzLlMax='" + SqlStr(wh.JzLlMax) + "'"
        + ",JzLlZc='" + SqlStr(wh.JzLlZc) + "'"
        + ",JzLlMin='" + SqlStr(wh.JzLlMin) + "'"
        + ",JzLlRy='" + SqlStr(wh.JzLlRy) + "'"
        + ",FqYlDw='" + SqlStr(wh.FqYlDw) + "'"
        + ",FqYlMax='" + SqlStr(wh.FqYlMax) + "'"
        + ",FqYlZc='" + SqlStr(wh.FqYlZc) + "'"
        + ",FqYlMin='" + SqlStr(wh.FqYlMin) + "'"
        + ",FqYlRy='" + SqlStr(wh.FqYlRy) + "'"
        + ",FhYlDw='" + SqlStr(wh.FhYlDw) + "'"
        + ",FhYlMax='" + SqlStr(wh.FhYlMax) + "'"
        + ",FhYlZc='" + SqlStr(wh.FhYlZc) + "'"
        + ",FhYlMin='" + SqlStr(wh.FhYlMin) + "'"
        + ",FhYlRy='" + SqlStr(wh.FhYlRy) + "'"
        + ",JzWdDw='" + SqlStr(wh.JzWdDw) + "'"
        + ",JzWdMax='" + SqlStr(wh.JzWdMax) + "'"
        + ",JzWdMin='" + SqlStr(wh.JzWdMin) + "'"
        + ",JzWdZc='" + SqlStr(wh.JzWdZc) + "'"
        + ",JzWdRy='" + SqlStr(wh.JzWdRy) + "'"
        + ",JzMdDw='" + SqlStr(wh.JzMdDw) + "'"
        + ",JzMdMax='" + SqlStr(wh.JzMdMax) + "'"
        + ",JzMdMin='" + SqlStr(wh.JzMdMin) + "'"
        + ",JzMdZc='" + SqlStr(wh.JzMdZc) + "'"
        + ",JzMdRy='" + SqlStr(wh.JzMdRy) + "'"
        + ",YdNdDw='" + SqlStr(wh.YdNdDw) + "'"
        + ",YdNdMax='" + SqlStr(wh.YdNdMax) + "'"
        + ",YdNdMin='" + SqlStr(wh.YdNdMin) + "'"
        + ",YdNdZc='" + SqlStr(wh.YdNdZc) + "'"
        + ",YdNdRy='" + SqlStr(wh.YdNdRy) + "'"
        + ",FmLx='" + SqlStr(wh.FmLx) + "'"
        + ",FmXh='" + SqlStr(wh.FmXh) + "'"
        + ",LlTx='" + SqlStr(wh.LlTx) + "'"
        + ",GcTj='" + SqlStr(wh.GcTj) + "'"
        + ",FxNj='" + SqlStr(wh.FxNj) + "'"
        + ",RdYlDw='" + SqlStr(wh.RdYlDw) + "'"
        + ",RdCcDw='" + SqlStr(wh.RdCcDw) + "'"
        + ",RdFhYc='" + SqlStr(wh.RdFhYc) + "'"

        + ",ECv='" + SqlStr(wh.ECv) + "'"
        + ",JsCvMax='" + SqlStr(wh.JsCvMax) + "'"
        + ",JsCvMin='" + SqlStr(wh.JsCvMin) + "'"
        + ",JsCvZc='" + SqlStr(wh.JsCvZc) + "'"
        + ",JsCvRy='" + SqlStr(wh.JsCvRy) + "'"
        + ",KdMax='" + SqlStr(wh.KdMax) + "'"
        + ",KdMin='" + SqlStr(wh.KdMin) + "'"
        + ",KdRy='" + SqlStr(wh.KdRy) + "'"
        + ",KdZc='" + SqlStr(wh.KdZc) + "'"

        + ",ZsMax='" + SqlStr(wh.ZsMax) + "'"
        + ",ZsMin='" + SqlStr(wh.ZsMin) + "'"
        + ",ZsRy='" + SqlStr(wh.ZsRy) + "'"
        + ",ZsZc='" + SqlStr(wh.ZsZc) + "'"

        + ",LsMax='" + SqlStr(wh.LsMax) + "'"
        + ",LsMin='" + SqlStr(wh.LsMin) + "'"
        + ",LsRy='" + SqlStr(wh.LsRy) + "'"
        + ",LsZc='" + SqlStr(wh.LsZc) + "'"

        + ",BhzqyMax='" + SqlStr(wh.BhzqyMax) + "'"
        + ",BhzqyMin='" + SqlStr(wh.BhzqyMin) + "'"
        + ",BhzqyZc='" + SqlStr(wh.BhzqyZc) + "'"
        + ",BhzqyRy='" + SqlStr(wh.BhzqyRy) + "'"
        + ",BhzqyDw='" + SqlStr(wh.BhzqyDw) + "'"

        + ",KdSetMin='" + SqlStr(wh.KdSetMin) + "'"
        + ",KdSetMax='" + SqlStr(wh.KdSetMax) + "'"

        + ",Ljyl='" + SqlStr(wh.Ljyl) + "'"

        + ",GbYc='" + SqlStr(wh.GbYc) + "'"
        + ",FmZl='" + SqlStr(wh.FmZl) + "'"
        + ",XlDj='" + SqlStr(wh.XlDj) + "'"

        + ",GcYl='" + SqlStr(wh.GcYl) + "'"
        + ",LjFs='" + SqlStr(wh.LjFs) + "'"
        + ",FlBz='" + SqlStr(wh.FlBz) + "'"
        + ",FgLx='" + SqlStr(wh.FgLx) + "'"
        + ",Lx='" + SqlStr(wh.Lx) + "'"
        + ",NjZl='" + SqlStr(wh.NjZl) + "'"
        + ",Ft='" + SqlStr(wh.Ft) + "'"
        + ",Fg='" + SqlStr(wh.Fg) + "'"
        + ",Nx='" + SqlStr(wh.Nx) + "'"
        + ",Mfh='" + SqlStr(wh.Mfh) + "'"
        + ",Tl='" + SqlStr(wh.Tl) + "'"
        + ",Fz='" + SqlStr(wh.Fz) + "'"
        + ",ZxqLx='" + SqlStr(wh.ZxqLx) + "'"
        + ", ZxqXh='" + SqlStr(wh.ZxqXh) + "'"

        + ", Slxh='" + SqlStr(wh.Slxh) + "'"
        + " ,Dwq='" + SqlStr(wh.Dwq) + "'"
        + ",JyF='" + SqlStr(wh.JyF) + "'"
        + ",Dcf='" + SqlStr(wh.Dcf) + "'"
        + ",Fwbsq='" + SqlStr(wh.Fwbsq) + "'"
        + ",XwKg='" + SqlStr(wh.XwKg) + "'"
        + ",Fdq='" + SqlStr(wh.Fdq) + "'"
        + ",BwF='" + SqlStr(wh.BwF) + "'"
        + ",Qkf='" + SqlStr(wh.Qkf) + "'"
        + ",Kpf='" + SqlStr(wh.Kpf) + "'"
        + ",CqG='" + SqlStr(wh.CqG) + "'"
        + ",PdFl='" + SqlStr(wh.PdFl) + "'"
        + ",Dxt='" + SqlStr(wh.Dxt) + "'"
        + ",SrP='" + SqlStr(wh.SrP) + "'"
        + ",Lng='" + SqlStr(wh.Lng) + "'"
        + ",Jcj='" + SqlStr(wh.Jcj) + "'"
        + ",Zhj='" + SqlStr(wh.Zhj) + "'"
        + ",ZlsZxq='" + SqlStr(wh.ZlsZxq) + "'"
        + ",Sl='" + SqlStr(wh.Sl) + "'"
        + ",Fhz='" + SqlStr(wh.Fhz) + "'"
        + ", SjPress='" + SqlStr(wh.SjPress) + "'"
        + ",SjTemp='" + SqlStr(wh.SjTemp) + "'"
        + ",Mfmxs='" + SqlStr(wh.MfmXs) + "'"
        + ",Jgj='" + SqlStr(wh.Jgj) + "'"
        + ",Dp='" + SqlStr(wh.Dp) + "'"
        + ",YsXsMax=" + wh.YsXsMax + ",YsXsZc=" + wh.YsXsZc + ",YsXsMin=" + wh.YsXsMin + ",YsXsRy=" + wh.YsXsRy
        + " where WhID=" + wh.WhID);
            return SubSql.ToString();
        }
        /// <summary>
        /// Second UPDATE of the same row, covering the computed factors and the noise and velocity
        /// message texts.
        /// </summary>
        public static string GetWeiHaoJsSql(ValveEnt.WeiHao wh)
        {
            System.Text.StringBuilder SubSql = new System.Text.StringBuilder();
            SubSql.Append("Update Weihao set FLP='" + SqlStr(wh.FLP) + "'"
            + ",KC='" + SqlStr(wh.KC) + "'"
            + ",DPC='" + SqlStr(wh.DPC) + "'"
            + ",DPT='" + SqlStr(wh.DPT) + "'"
            + ",Dip='" + SqlStr(wh.Dip) + "'"
            + ",FF='" + SqlStr(wh.FF) + "'"
            + ",FP='" + SqlStr(wh.FP) + "'"
            + ",VV='" + SqlStr(wh.VV) + "'"
            + ",PV='" + SqlStr(wh.PV) + "'"
            + ",PC='" + SqlStr(wh.PC) + "'"
            + ",REV='" + SqlStr(wh.REV) + "'"
            + ",XTP='" + SqlStr(wh.XTP) + "'"
            + ",X='" + SqlStr(wh.X) + "'"
            + ",Y='" + SqlStr(wh.Y) + "'"
            + ",Z='" + SqlStr(wh.Z) + "'"
            + ",K='" + SqlStr(wh.K) + "'"
            + ",MO='" + SqlStr(wh.MO) + "'"
            + ",ZsMess='" + SqlStr(wh.ZsMess) + "'"
            + ",LsMess='" + SqlStr(wh.LsMess) + "'"
            + " where WhID=" + wh.WhID
            );

            return SubSql.ToString();
        }
        /// <summary>
        /// Third UPDATE, covering the item, customer and quotation fields. SaveWeiHaoDr and
        /// SaveWeiHaoBool run it, and SaveWeiHao does not.
        /// </summary>
        public static string GetWeiHaoItemSql(ValveEnt.WeiHao wh)
        {
            string SubSql = "Update Weihao set ItemName='" + SqlStr(wh.ItemName) + "'"
             + ",KhName='" + SqlStr(wh.KhName) + "'"
             + ",ZzYh='" + SqlStr(wh.ZzYh) + "'"
             + ",FmMc='" + SqlStr(wh.FmMc) + "'"
             + ",GdBh='" + SqlStr(wh.GdBh) + "'"
             + ",Weihao='" + SqlStr(wh.Weihao) + "'"
             + ",xh='" + SqlStr(wh.xh) + "'"
             + ",yongtu='" + SqlStr(wh.yongtu) + "'"
             + ",amount='" + SqlStr(wh.amount) + "'"
             + ",Country='" + SqlStr(wh.Country) + "'"
             + ",InquiryNo='" + SqlStr(wh.InquiryNo) + "'"
             + ",QuotationNo='" + SqlStr(wh.QuotationNo) + "'"
             + " where whID=" + wh.WhID;
            return SubSql;
        }
        /// <summary>
        /// Runs the same three statements as SaveWeiHaoDr, with the same short-circuit, and returns
        /// the result instead of showing a message.
        /// </summary>
        public static bool SaveWeiHaoBool(ValveEnt.WeiHao wh)
        {
            if (Comm.ExecuteNonQuery(GetWeiHaoSql(wh), null) > 0 && Comm.ExecuteNonQuery(GetWeiHaoJsSql(wh), null) > 0 && Comm.ExecuteNonQuery(GetWeiHaoItemSql(wh), null) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        //保存泄漏计算信息
        public static void SaveXlInfo(ValveEnt.WeiHao wh)
        {
            System.Text.StringBuilder SubSql = new System.Text.StringBuilder();
            // Only the leakage fields are updated. Success means at least one row matched WhID.
            SubSql.Append("Update Weihao set XlECv='" + SqlStr(wh.XlECv) + "'"
        + ",XlDj='" + SqlStr(wh.XlDj) + "'"
        + ",SyYc='" + SqlStr(wh.SyYc) + "'"
        + ",FzZj='" + SqlStr(wh.FzZj) + "'"
        + ",SyJz='" + SqlStr(wh.SyJz) + "'"
        + ",SyCx='" + SqlStr(wh.SyCx) + "'"
        + " where WhID=" + wh.WhID);
            if (Comm.ExecuteNonQuery(SubSql.ToString(), null) > 0)
            {
                SqlMessageBox.MsgBox("保存成功");
            }
            else
            {
                SqlMessageBox.MsgBox("保存失败");
            }
        }
        //获取维护记录
        public static ValveEnt.WeiHao GetWeiHao()
        {
            // Reads the record selected by StaticData.WhID.
            return GetWeiHao(StaticData.WhID);
        }
        //获取指定位号的维护记录
        public static ValveEnt.WeiHao GetWeiHao(int WhID)
        {
            // With no matching row, a new WeiHao with default fields is returned and the YsbXs
            // slots are left as they were.
            DataTable dt = Comm.ExecuteDataTable("Select * from Weihao where  WhID=" + WhID);
            ValveEnt.WeiHao wh = new ValveEnt.WeiHao();
            if (dt.Rows.Count > 0)
            {
                wh.Bh = dt.Rows[0]["Bh"].ToString();
                wh.FhYlDw = dt.Rows[0]["FhYlDw"].ToString();
                wh.FhYlMax = dt.Rows[0]["FhYlMax"].ToString();
                wh.FhYlMin = dt.Rows[0]["FhYlMin"].ToString();
                wh.FhYlRy = dt.Rows[0]["FhYlRy"].ToString();
                wh.FhYlZc = dt.Rows[0]["FhYlZc"].ToString();
                wh.FmLx = dt.Rows[0]["FmLx"].ToString();
                wh.FmXh = dt.Rows[0]["FmXh"].ToString();
                wh.FqYlDw = dt.Rows[0]["FqYlDw"].ToString();
                wh.KdSetMax = dt.Rows[0]["KdSetMax"].ToString();
                wh.KdSetMin = dt.Rows[0]["KdSetMin"].ToString();
                wh.FqYlMax = dt.Rows[0]["FqYlMax"].ToString();
                wh.FqYlMin = dt.Rows[0]["FqYlMin"].ToString();
                wh.FqYlRy = dt.Rows[0]["FqYlRy"].ToString();
                wh.FqYlZc = dt.Rows[0]["FqYlZc"].ToString();
                wh.FxNj = dt.Rows[0]["FxNj"].ToString();
                wh.JzMcSc = dt.Rows[0]["JzMcSc"].ToString();
                wh.GcTj = dt.Rows[0]["GcTj"].ToString();
                wh.GdCc = dt.Rows[0]["GdCc"].ToString();
                wh.GdGg = dt.Rows[0]["GdGg"].ToString();
                wh.JzLlDw = dt.Rows[0]["JzLlDw"].ToString();
                wh.JzLlMax = dt.Rows[0]["JzLlMax"].ToString();
                wh.JzLlMin = dt.Rows[0]["JzLlMin"].ToString();
                wh.JzLlRy = dt.Rows[0]["JzLlRy"].ToString();
                wh.JzLlZc = dt.Rows[0]["JzLlZc"].ToString();
                wh.JzLx = dt.Rows[0]["JzLx"].ToString();
                wh.JzMc = dt.Rows[0]["JzMc"].ToString();
                wh.JzMdDw = dt.Rows[0]["JzMdDw"].ToString();
                wh.JzMdMax = dt.Rows[0]["JzMdMax"].ToString();
                wh.JzMdMin = dt.Rows[0]["JzMdMin"].ToString();
                wh.JzMdRy = dt.Rows[0]["JzMdRy"].ToString();
                wh.JzMdZc = dt.Rows[0]["JzMdZc"].ToString();
                wh.JzWdDw = dt.Rows[0]["JzWdDw"].ToString();
                wh.JzWdMax = dt.Rows[0]["JzWdMax"].ToString();
                wh.JzWdMin = dt.Rows[0]["JzWdMin"].ToString();
                wh.JzWdRy = dt.Rows[0]["JzWdRy"].ToString();
                wh.JzWdZc = dt.Rows[0]["JzWdZc"].ToString();
                wh.BhzqyDw = dt.Rows[0]["BhzqyDw"].ToString();
                wh.BhzqyMax = dt.Rows[0]["BhzqyMax"].ToString();
                wh.BhzqyMin = dt.Rows[0]["BhzqyMin"].ToString();
                wh.BhzqyRy = dt.Rows[0]["BhzqyRy"].ToString();
                wh.BhzqyZc = dt.Rows[0]["BhzqyZc"].ToString();
                wh.YdNdDw = dt.Rows[0]["YdNdDw"].ToString();
                wh.YdNdMax = dt.Rows[0]["YdNdMax"].ToString();
                wh.YdNdMin = dt.Rows[0]["YdNdMin"].ToString();
                wh.YdNdRy = dt.Rows[0]["YdNdRy"].ToString();
                wh.YdNdZc = dt.Rows[0]["YdNdZc"].ToString();
                wh.LlTx = dt.Rows[0]["LlTx"].ToString();
                // DataRow lookup by column name falls back to case-insensitive matching, so wj and
                // mfmxs read the Wj and Mfmxs columns.
                wh.Wj = dt.Rows[0]["wj"].ToString();
                wh.RdFhYc = dt.Rows[0]["RdFhYc"].ToString();
                wh.RdCcDw = dt.Rows[0]["RdCcDw"].ToString();
                wh.RdYlDw = dt.Rows[0]["RdYlDw"].ToString();
                wh.ECv = dt.Rows[0]["ECv"].ToString();

                wh.JsCvMax = dt.Rows[0]["JsCvMax"].ToString();
                wh.JsCvMin = dt.Rows[0]["JsCvMin"].ToString();
                wh.JsCvRy = dt.Rows[0]["JsCvRy"].ToString();
                wh.JsCvZc = dt.Rows[0]["JsCvZc"].ToString();

                wh.KdMax = dt.Rows[0]["KdMax"].ToString();
                wh.KdMin = dt.Rows[0]["KdMin"].ToString();
                wh.KdRy = dt.Rows[0]["KdRy"].ToString();
                wh.KdZc = dt.Rows[0]["KdZc"].ToString();

                wh.ZsMax = dt.Rows[0]["ZsMax"].ToString();
                wh.ZsMin = dt.Rows[0]["ZsMin"].ToString();
                wh.ZsRy = dt.Rows[0]["ZsRy"].ToString();
                wh.ZsZc = dt.Rows[0]["ZsZc"].ToString();

                wh.LsMax = dt.Rows[0]["LsMax"].ToString();
                wh.LsMin = dt.Rows[0]["LsMin"].ToString();
                wh.LsRy = dt.Rows[0]["LsRy"].ToString();
                wh.LsZc = dt.Rows[0]["LsZc"].ToString();

                wh.SyYc = dt.Rows[0]["SyYc"].ToString();
                wh.SyJz = dt.Rows[0]["SyJz"].ToString();
                wh.SyCx = dt.Rows[0]["SyCx"].ToString();

                wh.XlECv = dt.Rows[0]["XlECv"].ToString();
                wh.XlDj = dt.Rows[0]["XlDj"].ToString();
                wh.FzZj = dt.Rows[0]["FzZj"].ToString();
                wh.GbYc = dt.Rows[0]["GbYc"].ToString();
                wh.FmZl = dt.Rows[0]["FmZl"].ToString();

                wh.GcYl = dt.Rows[0]["GcYl"].ToString();
                wh.LjFs = dt.Rows[0]["LjFs"].ToString();
                wh.FlBz = dt.Rows[0]["FlBz"].ToString();
                wh.MfmXs = dt.Rows[0]["mfmxs"].ToString();
                wh.FgLx = dt.Rows[0]["FgLx"].ToString();
                wh.Lx = dt.Rows[0]["Lx"].ToString();
                wh.NjZl = dt.Rows[0]["NjZl"].ToString();
                wh.Ft = dt.Rows[0]["Ft"].ToString();
                wh.Fg = dt.Rows[0]["Fg"].ToString();
                wh.Nx = dt.Rows[0]["Nx"].ToString();
                wh.Mfh = dt.Rows[0]["Mfh"].ToString();
                wh.Tl = dt.Rows[0]["Tl"].ToString();
                wh.Fz = dt.Rows[0]["Fz"].ToString();
                wh.ZxqLx = dt.Rows[0]["ZxqLx"].ToString();
                wh.ZxqXh = dt.Rows[0]["ZxqXh"].ToString();
                wh.Slxh = dt.Rows[0]["Slxh"].ToString();
                wh.XlDj = dt.Rows[0]["XlDj"].ToString();
                wh.Dwq = dt.Rows[0]["Dwq"].ToString();
                wh.JyF= dt.Rows[0]["JyF"].ToString();
                wh.Dcf= dt.Rows[0]["Dcf"].ToString();
                wh.XwKg= dt.Rows[0]["XwKg"].ToString();
                wh.Fwbsq= dt.Rows[0]["Fwbsq"].ToString();
                wh.Fdq= dt.Rows[0]["Fdq"].ToString();
                wh.BwF= dt.Rows[0]["BwF"].ToString();
                wh.Qkf= dt.Rows[0]["Qkf"].ToString();
                wh.Kpf= dt.Rows[0]["Kpf"].ToString();
                wh.CqG= dt.Rows[0]["CqG"].ToString();
                wh.PdFl= dt.Rows[0]["PdFl"].ToString();
                wh.Dxt= dt.Rows[0]["Dxt"].ToString();
                wh.SrP= dt.Rows[0]["SrP"].ToString();
                wh.Lng= dt.Rows[0]["Lng"].ToString();
                wh.Jcj= dt.Rows[0]["Jcj"].ToString();
                wh.Zhj= dt.Rows[0]["Zhj"].ToString();
                wh.ZlsZxq= dt.Rows[0]["ZlsZxq"].ToString();
                wh.Fhz= dt.Rows[0]["Fhz"].ToString();
                wh.Sl= dt.Rows[0]["Sl"].ToString();
                wh.SjTemp= dt.Rows[0]["SjTemp"].ToString();
                wh.SjPress=dt.Rows[0]["SjPress"].ToString();
                wh.Dp= dt.Rows[0]["DP"].ToString();
                wh.Jgj = dt.Rows[0]["Jgj"].ToString();

                // The YsXs values are numbers on WeiHao, and the text is parsed through the
                // one-default helper.
                wh.YsXsMax = Comm.IsNullOrEmptyReturnDOne(dt.Rows[0]["YsXsMax"].ToString());
                wh.YsXsMin = Comm.IsNullOrEmptyReturnDOne(dt.Rows[0]["YsXsMin"].ToString());
                wh.YsXsRy = Comm.IsNullOrEmptyReturnDOne(dt.Rows[0]["YsXsRy"].ToString());
                wh.YsXsZc = Comm.IsNullOrEmptyReturnDOne(dt.Rows[0]["YsXsZc"].ToString());
                // Indexes 0 to 3 correspond to the max, normal, min and additional flow cases, and
                // the same order is used in the other per-case arrays.
                StaticData.YsbXs[(int)StaticData.LlType.Max] = wh.YsXsMax.ToString();
                StaticData.YsbXs[(int)StaticData.LlType.Min] = wh.YsXsMin.ToString();
                StaticData.YsbXs[(int)StaticData.LlType.Ry] = wh.YsXsRy.ToString();
                StaticData.YsbXs[(int)StaticData.LlType.Zc] = wh.YsXsZc.ToString();

                wh.FLP = dt.Rows[0]["FLP"].ToString();
                wh.KC = dt.Rows[0]["KC"].ToString();
                wh.DPC = dt.Rows[0]["DPC"].ToString();
                wh.DPT = dt.Rows[0]["DPT"].ToString();
                wh.Dip = dt.Rows[0]["Dip"].ToString();
                wh.FF = dt.Rows[0]["FF"].ToString();
                wh.FP = dt.Rows[0]["FP"].ToString();
                wh.VV= dt.Rows[0]["VV"].ToString();
                wh.PV= dt.Rows[0]["PV"].ToString();
                wh.PC= dt.Rows[0]["PC"].ToString();
                wh.REV= dt.Rows[0]["REV"].ToString();
                wh.XTP= dt.Rows[0]["XTP"].ToString();
                wh.X= dt.Rows[0]["X"].ToString();
                wh.Y= dt.Rows[0]["Y"].ToString();
                wh.Z= dt.Rows[0]["Z"].ToString();
                wh.K= dt.Rows[0]["K"].ToString();
                wh.MO= dt.Rows[0]["MO"].ToString();
                wh.ZsMess= dt.Rows[0]["ZsMess"].ToString();
                wh.LsMess= dt.Rows[0]["LsMess"].ToString();

                wh.InquiryNo = dt.Rows[0]["InquiryNo"].ToString();
                wh.QuotationNo = dt.Rows[0]["QuotationNo"].ToString();

                wh.ItemName = dt.Rows[0]["ItemName"].ToString();
                wh.KhName = dt.Rows[0]["KhName"].ToString();
                wh.ZzYh = dt.Rows[0]["ZzYh"].ToString();
                wh.FmMc = dt.Rows[0]["FmMc"].ToString();
                wh.GdBh = dt.Rows[0]["GdBh"].ToString();
                wh.Weihao = dt.Rows[0]["Weihao"].ToString();
                wh.xh = dt.Rows[0]["xh"].ToString();
                wh.Ljyl = dt.Rows[0]["Ljyl"].ToString();
                wh.yongtu = dt.Rows[0]["yongtu"].ToString();
                wh.amount = dt.Rows[0]["amount"].ToString();
                wh.Country = dt.Rows[0]["Country"].ToString();
            }
            return wh;
        }

        //泄漏计算
        public static double JsXlz(ValveSql.XlData xld)
        {
            // The leak coefficient xllxs comes from the R field of the seat-diameter record looked
            // up by D, and is used only for class Ⅵ.
            ValveEnt.SysBaseData sbd = SqlSysBaseData.GetModel("阀座直径", xld.D.ToString());
            if (sbd != null)
            {
                xld.xllxs = Comm.IsNullOrEmptyReturnDZero(sbd.R);
            }
            //水
            if (xld._SyJz == ValveSql.XlData.SyJz.Water)
            {
                // For water, the constant 2.2464 is subtracted from P1 as the vapour-pressure
                // term, with Fl fixed at 0.9.
                double dbLjYl = Math.Pow(0.9, 2) * (xld.P1 - 2.2464);
                //公式只分两种情况
                if (xld.Yc < dbLjYl)
                {
                    // Below the limit the drop Yc is used, and at or above it P1 − 2.2464 with
                    // 0.09 in place of 0.1. Example: Cv 11.56 and Yc 4 give 0.1 × 10 × 2 = 2.
                    xld.Q = ((0.1 * xld.Cv) / 1.156) * Math.Pow(xld.Yc / 1, 0.5);
                }
                else
                {
                    xld.Q = ((0.09) * xld.Cv / 1.156) * Math.Pow((xld.P1 - 2.2464) / 1, 0.5);
                }
                switch (xld._XlDJ)
                {
                    case ValveSql.XlData.XlDJ.Ⅱ:
                        // Class Ⅱ uses 0.005 of Q. Example: Q 2 gives 0.01, which becomes 0.01 ×
                        // 1000000 / 60 ≈ 166.67 after the conversion.
                        xld.Xll = 0.005 * xld.Q;
                        // Converts m3/h to mL/min by multiplying by 10⁶ and dividing by 60.
                        xld.Xll = Math.Round(xld.Xll * 1000000 / 60, xld.XllLen);
                        break;
                    case ValveSql.XlData.XlDJ.Ⅲ:
                        xld.Xll = 0.001 * xld.Q;
                        xld.Xll = Math.Round(xld.Xll * 1000000 / 60, xld.XllLen);
                        break;
                    case ValveSql.XlData.XlDJ.Ⅳ:
                        xld.Xll = 0.0001 * xld.Q;
                        xld.Xll = Math.Round(xld.Xll * 1000000 / 60, xld.XllLen);
                        break;
                    case ValveSql.XlData.XlDJ.Ⅴ:
                        // Class Ⅴ for water does not use Q. It is 1.8 × 10⁻⁷ × Yc × D, and it is
                        // scaled by 1000/60 instead of 1000000/60.
                        xld.Xll = 1.8 * Math.Pow(10, -7) * xld.Yc * xld.D;
                        xld.Xll = Math.Round(xld.Xll * 1000 / 60, xld.XllLen);
                        break;
                }
            }
            else
            {
                //其他
                xld._SyJz = XlData.SyJz.Qt;
                // X and Y are static on XlData, so they are shared between calls.
                XlData.X = xld.Yc / xld.P1;
                // Example: Yc 2 and P1 5 give X 0.4 and Y = 1 − 0.4 / 2.16 ≈ 0.815.
                XlData.Y = 1 - XlData.X / 2.16;
                double dbSc = 0.72;
                // 0.72 is the ratio of X above which the flow is treated as choked.
                if (XlData.X < dbSc)
                {
                    // Example: X 0.4, Y 0.815, P1 5 and Cv 11.56 give 0.28 × 0.632 × 0.815 × 5 ×
                    // 10 ≈ 7.21.
                    xld.Q = 0.28 * Math.Pow(XlData.X, 0.5) * XlData.Y * xld.P1 * xld.Cv / 1.156;
                }
                else
                {
                    // The choked case uses 0.19 and √0.72 in place of √X, while Y is still
                    // computed from the actual X.
                    xld.Q = 0.19 * Math.Pow(0.72, 0.5) * XlData.Y * xld.P1 * xld.Cv / 1.156;
                }
                switch (xld._XlDJ)
                {
                    case ValveSql.XlData.XlDJ.Ⅱ:
                        xld.Xll = 0.005 * xld.Q;
                        xld.Xll = Math.Round(xld.Xll * 1000000 / 60, xld.XllLen);
                        break;
                    case ValveSql.XlData.XlDJ.Ⅲ:
                        xld.Xll = 0.001 * xld.Q;
                        xld.Xll = Math.Round(xld.Xll * 1000000 / 60, xld.XllLen);
                        break;
                    case ValveSql.XlData.XlDJ.Ⅳ:
                        xld.Xll = 0.0001 * xld.Q;
                        xld.Xll = Math.Round(xld.Xll * 1000000 / 60, xld.XllLen);
                        break;
                    case ValveSql.XlData.XlDJ.Ⅴ:
                        // Class Ⅴ for gas depends only on D, scaled by 1000/60 like the water
                        // version.
                        xld.Xll = 10.8 * Math.Pow(10, -6) * xld.D;
                        xld.Xll = Math.Round(xld.Xll * 1000 / 60, xld.XllLen);
                        break;
                    case ValveSql.XlData.XlDJ.Ⅵ:
                        // Class VI takes the leak coefficient from the seat-diameter row, and its
                        // result is not rounded.
                        xld.Xll = 3 * Math.Pow(10, -3) * xld.Yc * xld.xllxs;
                        break;
                }                
            }
              // A class with no case in the branch taken leaves Xll as it was before the call, and
              // that value is returned.
              return xld.Xll;
        }

        #endregion

        #endregion
    }
}
