/*
 * Builds a fresh database before each test and checks the data calls against it: positional
 * parameter binding, scalar reads on empty results, daily numbering from Get_BH, the union query
 * that yields project and tag rows, and SqlSysBaseData adds and updates. TestDb.Fresh deletes the
 * database file, points Comm.Constr at that path, and then loads the parameter and static data
 * from it. The valve extern alias takes OleDbParameter from the assembly reference given that
 * alias.
 */
extern alias valve;
using System;
using System.Data;
using System.IO;
using ValveEnt;
using Xunit;
using P = valve::System.Data.OleDb.OleDbParameter;

namespace ValveSql.Tests
{
    public static class TestDb
    {
        /// <summary>Points Comm.Constr (built as the program builds it) at a database made anew from the shipped script, and loads StaticData.</summary>
        public static void Fresh()
        {
            // Trailing separators are trimmed, so the path joins the file name with exactly one
            // backslash.
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            // File.Delete does nothing when the file is absent, so the first run works too.
            File.Delete(Path.Combine(dir, "DevExpress.DataBase.dll"));
            Comm.Constr = string.Format("Provider=Microsoft.Jet.OleDb.4.0;" + "Data Source={0}\\DevExpress.DataBase.dll;" + "Persist Security Info=False;", dir);
            Comm.getYtCs();
            Comm.getQtCs();
            Comm.getStaticData();
        }
    }

    public class ValveDbTests
    {
        /// <summary>
        /// A new database per test, so ids and row counts start the same each time.
        /// </summary>
        public ValveDbTests() { TestDb.Fresh(); }

        [Fact]
        public void InsertUpdateAndReadBackWithParameters()
        {
            // OleDb binds ? placeholders by position; the @names do not affect binding.
            Assert.Equal(1, Comm.ExecuteNonQuery("Insert into Item(ItemName) Values(?)", new[] { new P("@ItemName", "装置A") }));
            // The highest ItemID is the row just inserted.
            int item = (int)Comm.ExecuteDataTable("Select top 1 * From Item ORDER BY itemid desc").Rows[0]["ItemID"];
            Comm.ExecuteNonQuery("Insert into weihao(ItemID,WhName) Values(" + item + ",'LV-1&2')", null);
            DataRow tag = Comm.ExecuteDataTable("Select top 1 * From weihao ORDER BY WHid desc").Rows[0];
            Assert.Equal("LV-1&2", tag["WhName"]);

            Assert.Equal(1, Comm.ExecuteNonQuery("Update Weihao set Weihao=?, YsXsMax=? where WhID=?", new[] { new P("@a", "LV-101"), new P("@b", 0.98), new P("@c", tag["WhID"]) }));
            DataTable dt = Comm.ExecuteDataTable("Select * from Weihao where ItemID=? and WhName=?", new[] { new P("@ItemID", item), new P("@WhName", "LV-1&2") });
            Assert.Equal("LV-101", dt.Rows[0]["Weihao"]);
            // 0.98 reads back as the same double.
            Assert.Equal(0.98, dt.Rows[0]["YsXsMax"]);
            Assert.Equal("装置A", Comm.ExecuteScalar("Select ItemName FROM  Item where ItemID=?", new[] { new P("@id", item) }));
        }

        [Fact]
        public void ScaNumOfNoRowsIsZero()
        {
            // MAX over no rows is NULL, and ExecuteScaNum returns 0 for it.
            Assert.Equal(0, OleDbHelper.ExecuteScaNum(Comm.Constr, CommandType.Text, "Select MAX(WhID) From Weihao where ItemID=0"));
        }

        [Fact]
        public void GetBhGivesNextNumberOfTheDay()
        {
            // A number is WH, then today's date as yyyyMMdd, then three digits. With none yet it
            // is 001; after 009 it is 010. An unknown table gives an empty string.
            string head = "WH" + DateTime.Now.ToString("yyyyMMdd");
            Assert.Equal(head + "001", Comm.Get_BH("Weihao"));
            Comm.ExecuteNonQuery("Update Weihao set Weihao='" + head + "009' where WhID=1", null);
            Assert.Equal(head + "010", Comm.Get_BH("Weihao"));
            Assert.Equal("", Comm.Get_BH("none"));
        }

        [Fact]
        public void TreeQueryGivesProjectsAndTheirTags()
        {
            Comm.ExecuteNonQuery("Insert into Item(ItemName) Values('P2')", null);
            Comm.ExecuteNonQuery("Insert into weihao(ItemID,WhName) Values(2,'T3')", null);
            // Tags get ID ItemID:WhID with their ItemID as parent, and projects get ItemID with
            // parent -1. Sorting by ItemID desc and then WHID puts each project, whose WHID is 0,
            // just before its tags.
            DataTable dt = Comm.ExecuteDataTable("SELECT ItemID&':'&WHID AS ID,WHNAME AS ItemName,CStr(ItemID) as ParentID,WHID,ItemID FROM Weihao ORDER BY WHID UNION SELECT ItemID AS ID,ItemName,'-1' AS ParentID,0,ItemID FROM ITEM  ORDER BY ItemID desc,WHID");
            string[] rows = new string[dt.Rows.Count];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = dt.Rows[i]["ID"] + "|" + dt.Rows[i]["ItemName"] + "|" + dt.Rows[i]["ParentID"];
            Assert.Equal(new[] { "2|P2|-1", "2:3|T3|2", "1|示例项目|-1", "1:1|FV-101|1", "1:2|FV-102|1" }, rows);
        }

        [Fact]
        public void NamedPlaceholdersBindByPosition()
        {
            SysBaseData m = new SysBaseData { ParentID = 111, Name = "快开", Type = "流量特性", Demo = "QO", xh = 3 };
            Assert.True(SqlSysBaseData.Add(m));
            // The added row's ID is GetMaxID() minus 1.
            m.ID = SqlSysBaseData.GetMaxID() - 1;
            m.Demo = "quick";
            // Update must put Name, Demo and Type in the right columns. All three are read back
            // below.
            Assert.True(SqlSysBaseData.Update(m));
            DataRow r = Comm.ExecuteDataTable("Select * from SysBaseData where ID=" + m.ID).Rows[0];
            Assert.Equal("快开|quick|流量特性", r["Name"] + "|" + r["Demo"] + "|" + r["Type"]);
            // With xh 3 already used under parent 111 and this Type, the next order number is 4.
            Assert.Equal("4", SqlSysBaseData.GetMaxXh(111, "流量特性"));
        }
    }
}
