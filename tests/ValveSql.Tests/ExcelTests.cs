/*
 * Drives the Excel features against a fresh test database. These are the summary list
 * (SqlPrint.ToExeclByTemp), per-tag datasheets (SqlPrint.PrintDatasheets), DataTable export
 * through NPOIExcelHelper, and the import on FrmMain. The constructor resets the database, swaps
 * SqlMessageBox.Show for a recorder, and clears the Template folder; it then adds an item and two
 * sized tags through Save. Dispose restores the message box and removes the folder. Written reads
 * the single workbook left in Template, and Cells flattens a sheet for searching. Answer fills the
 * next modal file dialog from a timer so export and import run unattended. Tests change a tag with
 * one SQL update and then check the workbook or the stored rows.
 */
extern alias valve;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using ValveEnt;
using Xunit;
using P = valve::System.Data.OleDb.OleDbParameter;

namespace ValveSql.Tests
{
    public class ExcelTests : IDisposable
    {
        /// <summary>
        /// Collects every text the application would have shown in a message box.
        /// </summary>
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// The original Show delegate, restored in Dispose.
        /// </summary>
        readonly Func<string, MessageBoxIcon, MessageBoxButtons, DialogResult> show = SqlMessageBox.Show;
        static readonly string output = AppDomain.CurrentDomain.BaseDirectory + "Template";
        /// <summary>
        /// Comma-separated WhIDs of the two tags, as SqlPrint and FrmMain.GetDcData take them.
        /// </summary>
        readonly string ids;

        public ExcelTests()
        {
            // Reset first, so the inserts below start from known data.
            TestDb.Fresh();
            // The recorder answers OK, so any prompt lets the code go on.
            SqlMessageBox.Show = (text, icon, buttons) => { messages.Add(text); return DialogResult.OK; };
            // Removes old output so Written finds only the file this test produces.
            if (Directory.Exists(output)) Directory.Delete(output, true);
            // Save attaches tags to the newest item, so this insert must come before both Save
            // calls.
            Comm.ExecuteNonQuery("Insert into Item(ItemName) Values(?)", new[] { new P("@ItemName", "装置E") });
            // a liquid tag on a 直通调节阀 without positioner, a gas tag on a 套筒调节阀 with one
            int a = Save("FV-101", wh =>
            {
                wh.JzLx = "184"; wh.JzMc = "1"; wh.FmLx = "101"; wh.FmXh = "131"; wh.LlTx = "132"; wh.JzLlDw = "14";
                wh.JzLlMax = "30"; wh.JzLlZc = "20"; wh.JzLlMin = "5"; wh.JzMdDw = "29"; wh.Dwq = ""; wh.SjTemp = "80";
                wh.XlDj = "716"; wh.SyJz = "719"; wh.SyYc = "350"; wh.FzZj = "50";
            });
            int b = Save("PV-201", wh =>
            {
                wh.JzLx = "185"; wh.JzMc = "1"; wh.FmLx = "102"; wh.FmXh = "151"; wh.LlTx = "153"; wh.JzLlDw = "21";
                wh.JzLlMax = "900"; wh.JzLlZc = "600"; wh.JzLlMin = "150"; wh.JzMdDw = "50"; wh.Dwq = "1"; wh.SjTemp = "120";
                wh.XlDj = "714"; wh.SyJz = "718";
            });
            ids = a + "," + b;
        }

        public void Dispose()
        {
            SqlMessageBox.Show = show;
            if (Directory.Exists(output)) Directory.Delete(output, true);
        }

        /// <summary>Adds a tag to the project and saves it as the sizing screen does, with the shared values of a sized valve.</summary>
        static int Save(string name, Action<WeiHao> set)
        {
            // Picks the newest item by ItemID, which is the one the constructor just inserted.
            int item = (int)Comm.ExecuteDataTable("Select top 1 * From Item ORDER BY itemid desc").Rows[0]["ItemID"];
            // The bare tag row is inserted first; its WhID is then read back as the newest weihao
            // row.
            Comm.ExecuteNonQuery("Insert into weihao(ItemID,WhName) Values(?,?)", new[] { new P("@ItemID", item), new P("@WhName", name) });
            var wh = new WeiHao
            {
                WhID = (int)Comm.ExecuteDataTable("Select top 1 * From weihao ORDER BY WHid desc").Rows[0]["WhID"],
                ItemName = "装置E", KhName = "客户甲", Weihao = name, amount = "1", RdCcDw = "mm", RdFhYc = "PressIn", RdYlDw = "Gage",
                GdCc = "DN50", GdGg = "SCH40", Wj = "60.3", Bh = "3.91", GcTj = "137", FxNj = "138", ECv = "40",
                FqYlDw = "5", FqYlMax = "6", FqYlZc = "6", FqYlMin = "6", FhYlDw = "5", FhYlMax = "3", FhYlZc = "4", FhYlMin = "5",
                JzWdDw = "11", JzWdMax = "40", JzWdZc = "40", JzWdMin = "40", JzMdMax = "0.992", JzMdZc = "0.992", JzMdMin = "0.992",
                JsCvMax = "12.5", JsCvZc = "8.1", JsCvMin = "2", KdMax = "62", KdZc = "51", KdMin = "23",
                ZxqLx = "764", ZxqXh = "1", Fwbsq = "1", XwKg = "1", Dcf = "1", SjPress = "1.6",
                FF = "0.94,0.94,0.94,0.94", FP = "1,1,1,1", FLP = "0.85,0.85,0.85,0.85", KC = "0.55,0.55,0.55,0.55",
                DPC = "300,300,300,300", DPT = "250,200,100,0", Dip = "300,200,100,0", VV = "4.2,2.8,0.7,0", PV = "7.4,7.4,7.4,7.4",
                PC = "22064,22064,22064,22064", REV = "210000,140000,35000,0", XTP = "0.7,0.7,0.7,0.7", X = "0.5,0.33,0.17,0",
                Y = "0.77,0.85,0.92,0", Z = "1,1,1,1", K = "1.4,1.4,1.4,1.4", MO = "29,29,29,29", ZsMess = "正常流动,正常流动,正常流动,",
                LsMess = ",,,"
            };
            set(wh);
            // The main save must report success; SaveXlInfo then writes a second time for the same
            // WhID.
            Assert.True(SqlJs.SaveWeiHaoBool(wh));
            SqlJs.SaveXlInfo(wh);
            return wh.WhID;
        }

        /// <summary>The workbook ZjSave wrote into Template/ (its opening of the file fails harmlessly here).</summary>
        internal static IWorkbook Written()
        {
            var ne = new NPOIExcelHelper();
            // Single throws when Template holds zero or several .xls files, so every test must
            // produce exactly one.
            ne.ReadExeclFile(Directory.GetFiles(output, "*.xls").Single());
            // ReadExeclFile fills hssfworkbook, which is returned here.
            return ne.hssfworkbook;
        }

        internal static IEnumerable<ICell> Cells(ISheet s)
        {
            // Row indexes run from 0 to LastRowNum inclusive; rows that were never created come
            // back null and are skipped.
            return Enumerable.Range(0, s.LastRowNum + 1).Select(s.GetRow).Where(r => r != null).SelectMany(r => r.Cells);
        }

        [Fact]
        public void SummaryListHasOneRowPerTagInTheTemplateColumns()
        {
            SqlPrint.ToExeclByTemp(ids);
            ISheet s = Written().GetSheetAt(0);
            Assert.Equal("导出", s.SheetName);
            // LastRowNum is zero-based, so 2 means a header row and one row per tag.
            Assert.Equal(2, s.LastRowNum);
            // Every generated sheet in these tests is checked for cells containing '#'.
            Assert.DoesNotContain(Cells(s), c => c.ToString().Contains("#"));
            // Maps header text to column index so later lookups do not depend on column order;
            // ToDictionary throws on duplicate headers.
            var col = s.GetRow(0).Cells.ToDictionary(c => c.ToString(), c => c.ColumnIndex);
            Func<int, string, string> at = (row, label) => s.GetRow(row).GetCell(col[label]).ToString();
            Assert.Equal(new[] { "1", "FV-101", "直通调节阀", "ZJHS", "水", "30", "80", "" },
                new[] { "自增序号", "位号名称", "阀门类型", "阀门型号", "介质名称", "最大介质流量", "设计温度", "定位器" }.Select(l => at(1, l)));
            Assert.Equal(new[] { "2", "PV-201", "套筒调节阀", "ZJHM", "空气", "900", "120", "DWQ-01" },
                new[] { "自增序号", "位号名称", "阀门类型", "阀门型号", "介质名称", "最大介质流量", "设计温度", "定位器" }.Select(l => at(2, l)));
        }

        [Fact]
        public void SummaryListLeavesTheMediumOfATagWithoutOneEmpty()
        {
            // Empties JzMc on the first tag; the summary must still have no '#' cell.
            Comm.ExecuteNonQuery("Update Weihao set JzMc='' where WhID=" + ids.Split(',')[0], null);
            SqlPrint.ToExeclByTemp(ids);
            Assert.DoesNotContain(Cells(Written().GetSheetAt(0)), c => c.ToString().Contains("#"));
        }

        [Fact]
        public void SummaryListReadsTheActuatorOfAnElectricAngularOne()
        {
            // Switches the first tag's ZxqLx from the 764 set in Save to 909 and expects DDZ-01 to
            // appear.
            Comm.ExecuteNonQuery("Update Weihao set ZxqLx='909' where WhID=" + ids.Split(',')[0], null);
            SqlPrint.ToExeclByTemp(ids);
            Assert.Contains(Cells(Written().GetSheetAt(0)), c => c.ToString() == "DDZ-01");
        }

        [Fact]
        public void DatasheetWorkbookHasOneFilledSheetPerTag()
        {
            SqlPrint.PrintDatasheets(ids);
            IWorkbook wb = Written();
            // One sheet per tag, named after the tag, in the order of ids.
            Assert.Equal(new[] { "FV-101", "PV-201" }, Enumerable.Range(0, wb.NumberOfSheets).Select(wb.GetSheetName));
            foreach (ISheet s in new[] { wb.GetSheetAt(0), wb.GetSheetAt(1) })
            {
                Assert.DoesNotContain(Cells(s), c => c.ToString().Contains("#"));
            }
            // Finds the label in column 0 and returns the text in column 1 of the same row; First
            // throws if the label is missing.
            Func<int, string, string> at = (sheet, label) => Cells(wb.GetSheetAt(sheet)).First(c => c.ColumnIndex == 0 && c.ToString() == label).Row.GetCell(1).ToString();
            Assert.Equal(new[] { "FV-101", "液体", "ZJHS", "水", "0.85", "0.4725", "FWB-01", "1" },
                new[] { "位号名称", "介质类型", "阀门型号", "介质名称", "FL", "泄漏量", "阀位变送器", "项目排序" }.Select(l => at(0, l)));
            Assert.Equal(new[] { "PV-201", "气体", "ZJHM", "空气", "0.9", "Water", "2", "2" },
                new[] { "位号名称", "介质类型", "阀门型号", "介质名称", "FL", "试验介质", "项目排序", "项目位号数" }.Select(l => at(1, l)));
        }

        [Fact]
        public void DatasheetOfAPastedCopyIsWritten()
        {
            // Only the first tag's name changes; the workbook must still hold two sheets.
            Comm.ExecuteNonQuery("Update Weihao set WhName='FV-101[复制]' where WhID=" + ids.Split(',')[0], null);
            SqlPrint.PrintDatasheets(ids);
            Assert.Equal(2, Written().NumberOfSheets);
        }

        [Fact]
        public void DatasheetPassesOverATagWithoutValveType()
        {
            // With FmLx empty, the first tag produces the message and no sheet, while the second
            // tag still prints as sheet 0.
            Comm.ExecuteNonQuery("Update Weihao set FmLx='' where WhID=" + ids.Split(',')[0], null);
            messages.Clear();
            SqlPrint.PrintDatasheets(ids);
            Assert.Contains("模板不存在！", messages);
            Assert.Equal("PV-201", Written().GetSheetAt(0).SheetName);
        }

        [Fact]
        public void DatasheetThatFailsSaysWhy()
        {
            // Gives the second tag the first tag's name; exactly one message is expected.
            Comm.ExecuteNonQuery("Update Weihao set WhName='FV-101' where WhID=" + ids.Split(',')[1], null);
            messages.Clear();
            SqlPrint.PrintDatasheets(ids);
            Assert.Single(messages);
        }

        [Fact]
        public void DataTableExportReadsBackTheSameRows()
        {
            // Copy keeps the expected values apart from anything DataToExcel does to dt.
            DataTable dt = FrmMain.GetDcData(ids), expected = dt.Copy();
            Assert.Equal(new object[] { "FV-101", "液体", "水", "直通调节阀", "ZJHS", "DN50", "50", "m3/h", "Ⅵ" },
                new[] { "位号名称", "介质类型", "介质名称", "阀门类型", "阀门型号", "公称通径", "阀座直径", "介质流量单位", "泄漏等级" }.Select(c => expected.Rows[0][c]));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            // Must be armed before DataToExcel, whose modal dialog blocks the call until the timer
            // answers it.
            Answer(file);
            new NPOIExcelHelper().DataToExcel(dt, "导出Excel");

            ISheet sheet = new NPOIExcelHelper().ReadExeclFile(file);
            File.Delete(file);
            Assert.Equal(expected.Columns.Cast<DataColumn>().Select(c => c.ColumnName), sheet.GetRow(0).Cells.Select(c => c.ToString()));
            // The header takes row 0, so LastRowNum equals the number of data rows.
            Assert.Equal(expected.Rows.Count, sheet.LastRowNum);
            for (int i = 0; i < expected.Rows.Count; i++)
            {
                // Values are compared as text because the sheet gives back cell strings.
                Assert.Equal(expected.Rows[i].ItemArray.Select(v => v.ToString()), expected.Columns.Cast<DataColumn>().Select(c => sheet.GetRow(i + 1).GetCell(c.Ordinal).ToString()));
            }
        }

        [Fact]
        public void ImportPutsTheRowsOnTheProjectsTags()
        {
            var wb = new NPOI.HSSF.UserModel.HSSFWorkbook();
            ISheet sheet = wb.CreateSheet("位号");
            string[][] rows = { new[] { "位号名称", "客户", "数量", "阀门型号", "不是字段", "公称通径" }, new[] { "FV-101", "客户乙", "3", "ZJHM", "x", "DN80" }, new[] { "FV-102", "客户丙", "2", "ZJHS", "x", "DN80" } };
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            // Writes the hand-built sheet to a temp file for the import to read.
            using (var f = File.Create(file)) wb.Write(f);
            using (var frm = new FrmMain())
            {
                frm.Show();
                // Focuses the tree node found by ItemName FV-101 before the import is clicked.
                frm.tl.FocusedNode = frm.tl.FindNodeByFieldValue("ItemName", "FV-101");
                Answer(file);
                // Answer must already be armed, because the import's file dialog is modal.
                frm.bar.Items["BarDrExcel"].PerformClick();
                Assert.NotNull(frm.tl.FindNodeByFieldValue("ItemName", "FV-102"));
            }
            File.Delete(file);
            DataTable dt = Comm.ExecuteDataTable("Select w.* From Weihao w, Item i where w.ItemID=i.ItemID and i.ItemName='装置E' order by WhID");
            // Ordered by WhID: FV-101 is updated in place, and FV-102 is appended after PV-201.
            Assert.Equal(new[] { "FV-101", "PV-201", "FV-102" }, dt.Rows.Cast<DataRow>().Select(r => r["WhName"].ToString()));
            // ZJHM is stored as FmXh 151, the value PV-201 has. JzLx and JzLlMax, which are not in
            // the sheet, keep the values from Save.
            Assert.Equal(new[] { "客户乙", "3", "151", "FV-101", "184", "30", "装置E" }, new[] { "KhName", "amount", "FmXh", "Weihao", "JzLx", "JzLlMax", "ItemName" }.Select(c => dt.Rows[0][c].ToString()));
            // ZJHS becomes FmXh 131, as on FV-101, and the DN80 row gives GcTj 140.
            Assert.Equal(new[] { "客户丙", "2", "131", "140" }, new[] { "KhName", "amount", "FmXh", "GcTj" }.Select(c => dt.Rows[2][c].ToString()));
        }

        /// <summary>Answers the next file dialog with the file, from a timer of its own message loop.</summary>
        static void Answer(string file)
        {
            // The 50 ms timer ticks on the UI thread, which the modal dialog's message loop keeps
            // serving.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                // Until a modal form is open, the tick does nothing and the timer keeps running.
                if (f == null) return;
                // Disposing stops the timer, so only one dialog is answered.
                timer.Dispose();
                // Takes the first control whose type is exactly ComboBox with DropDown style, sets
                // the file name, then presses the form's AcceptButton; First throws if no such
                // control exists.
                All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)f.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        static IEnumerable<Control> All(Control c)
        {
            // Depth-first over all nested controls, each parent before its children.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }
    }
}
