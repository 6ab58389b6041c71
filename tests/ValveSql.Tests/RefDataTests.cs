/*
 * Runs the reference-data screen FrmSysBaseData through adding, editing and deleting a row of the
 * 温度单位 type. After each step it checks both the grid's dtData and the cached StaticData.dtSysBase.
 * InStatic and InGrid find rows by Name with DataTable.Select filter strings. SqlMessageBox.Show
 * is swapped for a recorder answering Yes, so save and delete prompts proceed. The finally block
 * disposes the form and restores Show.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValveSql;
using Xunit;

namespace ValveSql.Tests
{
    public class RefDataTests
    {
        /// <summary>
        /// Can return several rows, which is why the asserts use Single or Empty on it.
        /// </summary>
        static DataRow[] InStatic(string name) { return StaticData.dtSysBase.Select("Type='温度单位' AND Name='" + name + "'"); }

        /// <summary>
        /// Returns null once the row is gone and throws if the name appears twice.
        /// </summary>
        static DataRow InGrid(FrmSysBaseData frm, string name) { return frm.dtData.Select("Name='" + name + "'").SingleOrDefault(); }

        [Fact]
        public void AddChangeAndDeleteARowOfAType()
        {
            TestDb.Fresh();
            var shown = SqlMessageBox.Show;
            var messages = new List<string>();
            SqlMessageBox.Show = (text, icon, buttons) => { messages.Add(text); return DialogResult.Yes; };
            var frm = new FrmSysBaseData();
            try
            {
                frm.Show();
                frm.cmbType.SelectedItem = "温度单位";
                // Fresh data holds three rows of this type.
                Assert.Equal(3, frm.dtData.Rows.Count);

                frm.bar.Items["BarNew"].PerformClick();
                DataRow added = frm.dtData.Rows[3];
                // The new row gets sequence number 4, one past the three existing rows.
                Assert.Equal("4", added["xh"].ToString());
                added["Name"] = "deg.R";
                frm.bar.Items["BarSave"].PerformClick();
                Assert.Equal("保存成功", messages.Last());
                int id = System.Convert.ToInt32(InGrid(frm, "deg.R")["ID"]);
                // Saving also updates the static cache, not only the grid.
                Assert.Single(InStatic("deg.R"));

                // The parent cell edits with a lookup of the type's rows, without the row itself.
                frm.gridView.OptionsBehavior.Editable = true;
                frm.gridControl.CurrentCell = frm.gridControl.Rows[3].Cells["ParentID"];
                frm.gridControl.BeginEdit(false);
                LookUpEdit editor = (LookUpEdit)frm.gridView.ActiveEditor;
                var choices = ((DataView)editor.Properties.DataSource).Cast<DataRowView>().Select(r => (int)r["ID"]).ToList();
                // 0 followed by the three original rows' IDs; the row being edited is left out.
                Assert.Equal(new[] { 0, 11, 12, 13 }, choices);
                editor.EditValue = 11;
                InGrid(frm, "deg.R")["Name"] = "deg.Ra";
                frm.bar.Items["BarSave"].PerformClick();
                Assert.Equal("11", InGrid(frm, "deg.Ra")["ParentID"].ToString());
                Assert.Equal("11", InStatic("deg.Ra").Single()["ParentID"].ToString());
                // The ID is unchanged, so the save updated the row in place instead of
                // re-inserting it.
                Assert.Equal(id, System.Convert.ToInt32(InStatic("deg.Ra").Single()["ID"]));

                frm.gridControl.ClearSelection();
                // Moves the current cell to the added row, which BarDel then removes.
                frm.gridControl.CurrentCell = frm.gridControl.Rows[3].Cells["Name"];
                frm.bar.Items["BarDel"].PerformClick();
                Assert.Null(InGrid(frm, "deg.Ra"));
                Assert.Empty(InStatic("deg.Ra"));
                // Back to the original three rows.
                Assert.Equal(3, frm.dtData.Rows.Count);
            }
            finally
            {
                frm.Dispose();
                // Restored even when an assert fails, so other tests see the real message box.
                SqlMessageBox.Show = shown;
            }
        }
    }
}
