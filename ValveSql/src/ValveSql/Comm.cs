/*
 * Static helpers shared by the forms. Every database call goes through OleDbHelper with the Jet
 * connection string in Constr. Loose cell and control values are turned into int, double, decimal,
 * bool or string, with zero or empty defaults. DevExpress editors and grids are made read-only,
 * cleared, exported to .xls or bound as a project/WeiHao tree, and a WeiHao row is saved to and
 * deleted from a .cv file under json/<item name>/. Get_BH builds the next running number from
 * rules in sysbh, and getStaticData, getYtCs and getQtCs fill the shared StaticData tables, which
 * code reading them needs loaded first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data;
using System.Data.OleDb;
using System.Web.Security;
using System.IO;
using System.Management;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils;
using ValveEnt;
namespace ValveSql
{
    /// <summary>
    /// All members are static, so Constr, Company, tl and the image collections are process-wide
    /// state seen by every caller.
    /// </summary>
    public class Comm
    {
        /// <summary>
        /// 获取数据到datatable
        /// </summary>
        /// <param name="sql">sql</param>
        /// <returns>数据集</returns>
        public static DataTable ExecuteDataTable(string sql)
        {
            DataTable dt = null;
            // A null or empty statement returns null rather than an empty table, so callers must
            // null-check the result.
            if (string.IsNullOrEmpty(sql))
            {
                return dt;
            }
            // Runs as plain text with no parameters; Constr is read at call time, so a change to
            // it affects the next query.
            dt = OleDbHelper.ExecuteDataTable(Constr, CommandType.Text, sql);
            return dt;
        }
        /// <summary>
        /// 获取数据到datatable
        /// </summary>
        /// <param name="sql">sql</param>
        /// <returns>数据集</returns>
        public static DataTable ExecuteDataTable(string sql, OleDbParameter[] sqlparm)
        {
            DataTable dt = null;
            if (string.IsNullOrEmpty(sql))
            {
                return dt;
            }
            // Positional "?" placeholders in sql are bound from sqlparm in array order, because
            // OLE DB text commands ignore the parameter names.
            dt = OleDbHelper.ExecuteDataTable(Constr, CommandType.Text, sql, sqlparm);
            return dt;
        }
        /// <summary>
        /// 判断丢进来的对象是否为空，为空返回0，反之返回对应int值
        /// </summary>
        /// <param name="obj">丢进来的值</param>
        /// <returns></returns>
        public static int IsNullOrEmptyReturnZero(object obj)
        {
            int vlr = 0;
            // Null, empty and any text that Regx.IsNum rejects all give 0, so a missing cell and a
            // non-numeric one look the same to the caller.
            if (obj == null || obj.ToString() == "" || !new Regx().IsNum(obj.ToString()))
            {
                return vlr;
            }
            // int.Parse follows the current culture and only sees text that has already passed
            // IsNum.
            vlr = int.Parse(obj.ToString());
            return vlr;
        }
        /// <summary>
        /// 判断丢进来的对象是否为空，为空返回0，反之返回对应Double值
        /// </summary>
        /// <param name="obj">丢进来的值 </param>
        /// <returns></returns>
        public static double IsNullOrEmptyReturnDZero(object obj)
        {
            double vlr = 0;
            // Same test as the int version; null, "" and text rejected by IsNum give 0.0.
            if (obj == null || obj.ToString() == "" || !new Regx().IsNum(obj.ToString()))
            {
                return vlr;
            }
            vlr = double.Parse(obj.ToString());
            return vlr;
        }
        /// <summary>
        /// 用于口径的判断取值
        /// </summary>
        /// <param name="obj">丢进来的值 </param>
        /// <returns></returns>
        public static double IsNullOrEmptyReturnDZeroKj(object obj)
        {
            // Goes through IsNullOrEmptyReturnEmpty first, so null, "" and the text "请选择" all end
            // as "" and then 0.
            string strkj = IsNullOrEmptyReturnEmpty(obj);
            // Removes every occurrence of "A", "DN" and "dN" anywhere in the text, e.g. "DN50"
            // becomes "50" and "50A" becomes "50"; only these exact casings are stripped.
            strkj = strkj.Replace("A", "").Replace("DN", "").Replace("dN", "");
            double vlr = 0;
            if (strkj == "" || !new Regx().IsNum(strkj.ToString()))
            {
                return vlr;
            }
            vlr = double.Parse(strkj);
            return vlr;
        }
        /// <summary>
        /// 判断丢进来的对象是否为空，为空返回null，反之返回对应sql值
        /// </summary>
        /// <param name="obj">丢进来的值 </param>
        /// <returns></returns>
        public static string IsNullOrEmptyReturnSqlDZero(object obj)
        {
            string vlr = "";
            if (obj == null || obj.ToString() == "" || !new Regx().IsNum(obj.ToString()))
            {
                // Returns the literal text "null" rather than an empty string, which reads as NULL
                // when placed into a SQL statement; a number comes back as its own text, e.g. 12.5
                // gives "12.5".
                return "null";
            }
            vlr = obj.ToString();
            return vlr;
        }
        /// <summary>
        /// 判断丢进来的对象是否为空，为空返回0，反之返回对应字符串值
        /// </summary>
        /// <param name="obj">丢进来的值 </param>
        /// <returns></returns>
        public static string IsNullOrEmptyReturnZeroStr(object obj)
        {
            string vlr = "0";
            // Same test as the numeric helpers, but the original text is returned instead of a
            // parsed and reformatted number; the fallback is the string "0".
            if (obj == null || obj.ToString() == "" || !new Regx().IsNum(obj.ToString()))
            {
                return vlr;
            }
            vlr = obj.ToString();
            return vlr;
        }


        /// <summary>
        /// 判断丢进来的对象是否为空，为空返回false，反之返回对应bool值
        /// </summary>
        /// <param name="obj">丢进来的值</param>
        /// <returns></returns>
        public static bool IsNullOrEmptyReturnBool(object obj)
        {
            bool vlr = false;
            if (obj == null || obj.ToString() == "")
            {
                return vlr;
            }
            // Accepts "true", "1", "是" and "yes" in any letter case; every other text, including
            // "false", "0" or "Y", gives false.
            if (obj.ToString().ToLower() == "true" || obj.ToString().ToLower() == "1" || obj.ToString().ToLower() == "是" || obj.ToString().ToLower() == "yes")
            {
                vlr = true;
            }
            return vlr;
        }
        /// <summary>
        /// 判读丢进来的值是否为空，为空返回'' 反之返回对应内容
        /// </summary>
        /// <param name="obj">丢进来的值</param>
        /// <returns></returns>
        public static string IsNullOrEmptyReturnEmpty(object obj)
        {
            string vlr = "";
            // The text "请选择" is also treated as empty, so it reads as "" just like null.
            if (obj == null || obj.ToString() == "" || obj.ToString() == "请选择")
            {
                return vlr;
            }
            vlr = obj.ToString();
            return vlr;
        }
        /// <summary>
        /// 判读丢进来的值是否为空，为空返回0 反之返回对应内容
        /// </summary>
        /// <param name="obj">丢进来的值</param>
        /// <returns></returns>
        public static decimal IsNullOrEmptyReturnDecimalZero(object obj)
        {
            decimal vlr = 0;
            // Decimal form of the same rule: null, "" and text rejected by IsNum give 0m.
            if (obj == null || obj.ToString() == "" || !new Regx().IsNum(obj.ToString()))
            {
                return vlr;
            }
            vlr = decimal.Parse(obj.ToString());
            return vlr;
        }
        /// <summary>
        /// 判读丢进来的值是否为空，为空返回1 反之返回对应内容
        /// </summary>
        /// <param name="obj">丢进来的值</param>
        /// <returns></returns>
        public static double IsNullOrEmptyReturnDOne(object obj)
        {
            // Any value that would give 0 (null, empty, non-numeric or a real 0) becomes 1, e.g.
            // "" gives 1 and "2.5" gives 2.5.
            double vlr = IsNullOrEmptyReturnDZero(obj);
            if (vlr == 0)
            {
                return 1;
            }
            return vlr;
        }
        /// <summary>
        /// 判断丢进来的值是否为空
        /// </summary>
        /// <param name="obj">丢进来的对象</param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(object obj)
        {
            // Only null and "" count as empty; DBNull.Value also qualifies because its ToString is
            // "", but whitespace and "请选择" do not.
            if (obj == null || obj.ToString() == "")
                return true;
            return false;
        }
        /// <summary>
        /// 判断是否为空，或者是否为0
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool IsNullOrEmptyZero(object obj)
        {
            // Only the exact text "0" counts as zero; "0.0" or "00" are not treated as zero.
            if (obj == null || obj.ToString() == "" || obj.ToString() == "0")
                return true;
            return false;
        }
        /// <summary>
        /// 设置Cookies
        /// </summary>
        /// <param name="Name">Cookies名</param>
        /// <param name="Value">Cookies值</param>
        /// <param name="Days">过期时间 ，0为即时</param>
        public static void SetCookies(string Name, string Value, int Days, System.Web.UI.Page Page)
        {
            System.Web.HttpCookie objCookie = new System.Web.HttpCookie(Name, Value);
            // Days of 0 or less leaves Expires unset, which makes it a session cookie that ends
            // with the browser session.
            if (Days > 0)
            {
                objCookie.Expires = DateTime.Now.AddDays(Days);
            }
            Page.Response.Cookies.Add(objCookie);
        }
        /// <summary>
        /// 获取指定Cookies
        /// </summary>
        /// <param name="Name">Cookies名</param>
        /// <param name="Page">Page页面</param>
        /// <returns></returns>
        public static string GetCookies(string Name, System.Web.UI.Page Page)
        {
            // A cookie missing from the request gives "" instead of a null reference.
            if (!IsNullOrEmpty(Page.Request.Cookies[Name]))
                return Page.Request.Cookies[Name].Value.ToString();
            return "";
        }
        /// <summary>
        /// 判断是否登陆，如果没有登陆则返回登陆页面
        /// </summary>
        /// <param name="Page"></param>
        public static void IsLogin(System.Web.UI.Page Page)
        {
            // Any request without a non-empty LoginName cookie is sent to Login.aspx.
            if (Comm.GetCookies("LoginName", Page) == "")
            {
                Page.Response.Redirect("Login.aspx");
            }
        }
        /// <summary>
        /// 执行sql
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string Sql, OleDbParameter[] parameters)
        {
            // Returns the affected-row count from OleDbHelper; exceptions are not caught here,
            // unlike in ExecSqlList.
            return OleDbHelper.ExecuteNonQuery(Constr, CommandType.Text, Sql, parameters);
        }
        /// <summary>
        /// ExecuteScalar方法返回字符串
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string ExecuteScalar(string Sql, OleDbParameter[] parameters)
        {
            ///ExecuteScalar方法用于像Oracle中的指定的查询语句Select MAX(Price) From Products和SQL Server中的Select AVG(UnitPrice) From Products.它讲物理当前connection中检索查询的第一行和第一列。查询之外的列和行被忽略，此方法不返回列名称
            object obj = OleDbHelper.ExecuteScalar(Constr, CommandType.Text, Sql, parameters);
            // A null result or DBNull (no row, or MAX over no rows) comes back as "", and so does
            // a value whose text is "请选择".
            return Comm.IsNullOrEmptyReturnEmpty(obj);
        }
        public static string ExecuteScalar(string Sql)
        {
            ///ExecuteScalar方法用于像Oracle中的指定的查询语句Select MAX(Price) From Products和SQL Server中的Select AVG(UnitPrice) From Products.它讲物理当前connection中检索查询的第一行和第一列。查询之外的列和行被忽略，此方法不返回列名称
            object obj = OleDbHelper.ExecuteScalar(Constr, CommandType.Text, Sql, (OleDbParameter[])null);
            // The cast to OleDbParameter[] makes the null select the array-typed overload of
            // OleDbHelper.ExecuteScalar.
            return Comm.IsNullOrEmptyReturnEmpty(obj);
        }
        /// <summary>
        /// 设置TextBox的是否只读属性
        /// </summary>
        /// <param name="TxtEdit"></param>
        /// <param name="ReadOnly">只读属性，true为只读不可编辑，false为可编辑</param>
        public static void SetTextBoxReadOnly(TextEdit TxtEdit, bool ReadOnly)
        {
            TxtEdit.Properties.ReadOnly = ReadOnly;
        }
        /// <summary>
        /// 设置CheckedListBox的是否只读属性
        /// </summary>
        /// <param name="ChkList"></param>
        /// <param name="ReadOnly">只读属性，true为只读不可编辑，false为可编辑</param>
        public static void SetCheckedListBoxReadOnly(CheckedListBoxControl ChkList, bool ReadOnly)
        {
            // This control is disabled rather than set read-only, so it also greys out and cannot
            // take focus.
            ChkList.Enabled = !ReadOnly;
        }
        /// <summary>
        /// 设置MemoEdit的是否只读属性
        /// </summary>
        /// <param name="MEdit"></param>
        /// <param name="ReadOnly">只读属性，true为只读不可编辑，false为可编辑</param>
        public static void SetMemoEditReadOnly(MemoEdit MEdit, bool ReadOnly)
        {
            MEdit.Properties.ReadOnly = ReadOnly;
        }
        /// <summary>
        /// 设置LookUpEdit的是否只读属性
        /// </summary>
        /// <param name="LookUEdit"></param>
        /// <param name="ReadOnly">只读属性，true为只读不可编辑，false为可编辑</param>
        public static void SetLookUpEditReadOnly(LookUpEdit LookUEdit, bool ReadOnly)
        {
            LookUEdit.Properties.ReadOnly = ReadOnly;
        }
        /// <summary>
        /// 设置SpinEdit的是否只读属性
        /// </summary>
        /// <param name="SEdit"></param>
        /// <param name="ReadOnly">只读属性，true为只读不可编辑，false为可编辑</param>
        public static void SetSpinEditReadOnly(SpinEdit SEdit, bool ReadOnly)
        {
            SEdit.Properties.ReadOnly = ReadOnly;
        }
        /// <summary>
        /// 设置CheckEdit的是否只读属性
        /// </summary>
        /// <param name="CEdit"></param>
        /// <param name="ReadOnly">只读属性，true为只读不可编辑，false为可编辑</param>
        public static void SetCheckEditReadOnly(CheckEdit CEdit, bool ReadOnly)
        {
           CEdit.Properties.ReadOnly = ReadOnly;
        }
        /// <summary>
        /// 执行sql,返回DataTable
        /// </summary>
        /// <param name="sqa">OleDbDataAdapter对象</param>
        /// <param name="sql">Sql语句</param>
        /// <returns></returns>
        public static DataTable getDsBySda(OleDbDataAdapter sqa, string sql)
        {
            DataTable ds = new DataTable();
            // The connection is passed closed, so Fill opens and closes it itself. The caller's
            // adapter keeps this query as its SelectCommand afterwards.
            OleDbConnection Sqlcom = new OleDbConnection(Constr);
            OleDbCommand cm = new OleDbCommand(sql, Sqlcom);
            sqa.SelectCommand = cm;
            sqa.Fill(ds);
            return ds;
        }

        //获取编号的二次开发函数，HEAD：编号头，TIME:编号时间，FOOTCOUNT:编号尾的长度
        public static string Get_BH(string type)
        {
            // Reads the numbering rule for type from sysbh: the prefix, a date format, the width
            // of the running number, and the table and column holding existing numbers. A null
            // type is sent as "".
            DataTable dt = Comm.ExecuteDataTable("SELECT BH_HEAD,BH_TIME,BH_FOOTCount,bh_table,BH_COLUMN,BH_ISMODIFY FROM  sysbh where bh_type=?", new OleDbParameter[] { new OleDbParameter("@bh_type", type ?? "") });
            string bh = string.Empty;
            // An unknown type leaves bh empty, so "" is returned.
            if (dt.Rows.Count > 0)
            {
                bh = dt.Rows[0]["BH_HEAD"].ToString().Trim();
                if (dt.Rows[0]["BH_TIME"].ToString().Trim()!="")
                {
                    // BH_TIME is a .NET date format string, e.g. head "FV" with format "yyMM"
                    // gives "FV" followed by the two-digit year and month.
                    bh = bh + System.DateTime.Now.ToString(dt.Rows[0]["BH_TIME"].ToString().Trim());
                }
                // Finds the highest existing number that starts with the prefix. The table and
                // column names from sysbh are concatenated into the SQL, and only the prefix is a
                // parameter, with % as the LIKE wildcard.
                object obj = OleDbHelper.ExecuteScalar(Comm.Constr, CommandType.Text, "SELECT MAX(" + dt.Rows[0]["BH_COLUMN"].ToString() + ") FROM " + dt.Rows[0]["BH_TABLE"].ToString() + " WHERE " + dt.Rows[0]["BH_COLUMN"].ToString() + " LIKE ?", new OleDbParameter[] { new OleDbParameter("@bh", bh + "%") });
                if (!(obj == null))
                {
                    // MAX over no matching rows returns DBNull, whose text is "", so the first
                    // number of the series is built.
                    if (obj.ToString()=="")
                    {
                        // First number: width minus one zeros, then "1", e.g. BH_FOOTCount 4 gives
                        // "0001".
                        for (int i = 0; i < int.Parse(dt.Rows[0]["BH_FOOTCount"].ToString())-1; i++)
                        {
                            bh = bh + "0";
                        }
                        bh = bh + "1";
                    }
                    else
                    {
                        // Uses the last BH_FOOTCount characters of the current maximum as the
                        // counter, e.g. "FV24030012" with width 4 gives 12, which becomes 13.
                        int count = int.Parse(obj.ToString().Substring(obj.ToString().Length - int.Parse(dt.Rows[0]["BH_FOOTCount"].ToString()), int.Parse(dt.Rows[0]["BH_FOOTCount"].ToString())));//先把编号对应尾的长度的值截取出来
                        count++;//将编号加1
                        string strbh = count.ToString();
                        // Left-pads with zeros back to the width, e.g. 13 gives "0013"; a counter
                        // that outgrows the width, such as 9999 to 10000, is appended unpadded and
                        // longer.
                        if (count.ToString().Length < int.Parse(dt.Rows[0]["BH_FOOTCount"].ToString()))
                        {
                            for (int i = count.ToString().Length; i < int.Parse(dt.Rows[0]["BH_FOOTCount"].ToString()); i++)
                            {
                                strbh="0"+strbh;
                            }
                        }
                        bh = bh + strbh;
                    }
                }
            }
            return bh;
        }

        /// <summary>
        /// 执行事务sql
        /// </summary>
        /// <param name="SqlList"></param>
        /// <returns></returns>
        public static bool ExecSqlList(System.Collections.ArrayList SqlList)
        {
            try
            {
                // The whole list goes to OleDbHelper in one call; any exception and its details
                // are swallowed and reported only as false.
                OleDbHelper.ExecuteNonQuery(Constr, SqlList);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 转换为excel
        /// </summary>
        /// <param name="gridControl"></param>
        public static void ToExecl(GridControl gridControl1)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "excel文件|*.xls";
            // Nothing is written if the dialog is cancelled.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                DevExpress.XtraPrinting.XlsExportOptions options = new DevExpress.XtraPrinting.XlsExportOptions();
                // Text mode writes each cell as its displayed text rather than as a typed value,
                // so grid formatting carries into the sheet.
                options.TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text;
                gridControl1.ExportToXls(saveFileDialog.FileName, options);
            }
        }
        /// <summary>
        /// 转换为excel
        /// </summary>
        /// <param name="gridControl"></param>
        public static void ToExecl(TreeList tl)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "excel文件|*.xls";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                DevExpress.XtraPrinting.XlsExportOptions options = new DevExpress.XtraPrinting.XlsExportOptions();
                options.TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text;
                // Same export as the grid version, applied to a TreeList.
                tl.ExportToXls(saveFileDialog.FileName, options);
            }
        }

        #region  左边良好的树状绑定
        /// <summary>
        /// 绑定TreeList
        /// </summary>
        /// <param name="tl"></param>
        public static void BindTree(TreeList tl)
        {
            tl.DataSource = null;
            // Drops the old source and columns first, so the columns built below match the fields
            // of the new table exactly.
            tl.Columns.Clear();
            // Unions two levels. Each ITEM row becomes a node with ParentID "-1", and each Weihao
            // row a child with ID "ItemID:WHID" (& is Jet string concatenation) and ParentID the
            // item id as text, e.g. item 3 with WHID 17 gives ID "3:17" under "3".
            DataTable dtLeft = ExecuteDataTable("SELECT ItemID&':'&WHID AS ID,WHNAME AS ItemName,CStr(ItemID) as ParentID,WHID,ItemID FROM Weihao ORDER BY WHID UNION SELECT ItemID AS ID,ItemName,'-1' AS ParentID,0,ItemID FROM ITEM  ORDER BY ItemID desc,WHID");
            // WHID and ItemID were needed only for ordering and are removed before binding.
            dtLeft.Columns.Remove("WHID");
            dtLeft.Columns.Remove("ItemID");
            // Adds a root row with ID "-1", which every item's ParentID points to; its own
            // ParentID "0" matches no ID, so it sits at the top level.
            DataRow dr = dtLeft.NewRow();
            dr["ID"] = "-1";
            dr["ItemName"] = "项目名称";
            dr["ParentID"] = "0";
            dtLeft.Rows.Add(dr);
            // Creates one visible column per remaining field, named after it, so FieldName binding
            // finds each value.
            for (int i = 0; i < dtLeft.Columns.Count; i++)
            {
                TreeListColumn colum;
                colum = tl.Columns.Add();
                colum.Caption = dtLeft.Columns[i].ColumnName;
                colum.FieldName = dtLeft.Columns[i].ColumnName;
                colum.Name = dtLeft.Columns[i].ColumnName;
                colum.Visible = true;
            }
            tl.DataSource = dtLeft;
            tl.KeyFieldName = "ID";
            tl.ParentFieldName = "ParentID";
            // The key and parent columns are hidden, leaving only ItemName visible.
            if (tl.Columns.Count > 1)
            {
                tl.Columns[tl.KeyFieldName].Visible = false;
                tl.Columns[tl.ParentFieldName].Visible = false;
            }
            tl.OptionsBehavior.Editable = false;
            // The constructor turns on checkboxes and hooks tl's check events. The instance is not
            // stored, but those handlers keep it alive as long as tl.
            SqlTreeListOper sto = new SqlTreeListOper(tl);
            // Expands the root and the first item under it, so that item's WeiHao nodes show on
            // load.
            if (tl.Nodes.Count > 0)
            {
                tl.Nodes[0].Expanded = true;
                if (tl.Nodes[0].Nodes.Count > 0)
                {
                    tl.Nodes[0].Nodes[0].Expanded = true;
                }
            }
        }
        #endregion
        #region  左边导航树右键的菜单按钮
        /// <summary>
        /// 绑定右键菜单
        /// </summary>
        /// <param name="PopMenu"></param>
        /// <param name="tl"></param>
        public static void BindPopMenu(PopupMenu PopMenu, TreeList tl)
        {
            // Adds eight entries; PopupBindSJ and other code tell them apart by Name, not by
            // caption.
            BarButtonItem ToolNew;
            ToolNew = new BarButtonItem();
            ToolNew.Caption = "新增项目";
            ToolNew.Name = "BarNewItem";
            PopMenu.AddItem(ToolNew);//添加菜单子项
            PopupBindSJ(ToolNew);
            ToolNew = new BarButtonItem();
            ToolNew.Caption = "新增位号";
            ToolNew.Name = "BarNewFile";
            PopMenu.AddItem(ToolNew);//添加菜单子项
            PopupBindSJ(ToolNew);
            ToolNew = new BarButtonItem();
            ToolNew.Caption = "剪切位号";
            ToolNew.Name = "BarCutFile";
            PopMenu.AddItem(ToolNew);//添加菜单子项
            PopupBindSJ(ToolNew);
            ToolNew = new BarButtonItem();
            ToolNew.Caption = "复制位号";
            ToolNew.Name = "BarCopyFile";
            PopMenu.AddItem(ToolNew);//添加菜单子项
            PopupBindSJ(ToolNew);
            ToolNew = new BarButtonItem();
            ToolNew.Caption = "粘贴位号";
            ToolNew.Name = "BarPasteFile";
            PopMenu.AddItem(ToolNew);//添加菜单子项
            PopupBindSJ(ToolNew);
            ToolNew = new BarButtonItem();
            ToolNew.Caption = "删除位号";
            ToolNew.Name = "BarDelFile";
            PopMenu.AddItem(ToolNew);//添加菜单子项
            PopupBindSJ(ToolNew);
            ToolNew = new BarButtonItem();
            ToolNew.Caption = "删除项目";
            ToolNew.Name = "BarDelItem";
            PopMenu.AddItem(ToolNew);//添加菜单子项
            PopupBindSJ(ToolNew);
            ToolNew = new BarButtonItem();
            ToolNew.Caption = "重命名";
            ToolNew.Name = "BarReName";
            PopMenu.AddItem(ToolNew);//添加菜单子项
            PopupBindSJ(ToolNew);
        }
        #endregion 
        /// <summary>
        /// 二级右键的点击事件
        /// </summary>
        /// <param name="bbt"></param>
        public static void PopupBindSJ(BarButtonItem bbt)
        {
            switch(bbt.Name)
            {
                case "BarNew":
                    break;
            }
        }

        /// <summary>
        /// Static and shared by every caller; null until assigned.
        /// </summary>
        public static DevExpress.Utils.ImageCollection _SmallImgC = null;
        public static DevExpress.Utils.ImageCollection _BigImgC = null;
        /// <summary>
        /// Static TreeList field shared across the process; BindTree works on the tree passed to
        /// it, not on this field.
        /// </summary>
        public static TreeList tl = null;//树状图控件
        #region 设置groupControl的所有控件的只读
        public static void SetReadOnly(GroupControl gpltdata, bool IsReadOnly)
        {
            // Only direct children whose runtime type is exactly TextEdit are touched. The full
            // type-name test skips subclasses such as MemoEdit and SpinEdit, and editors nested in
            // panels.
            for (int i = 0; i < gpltdata.Controls.Count; i++)
            {
                if (gpltdata.Controls[i].GetType().ToString() == "DevExpress.XtraEditors.TextEdit")
                {
                    TextEdit tet = (TextEdit)gpltdata.Controls[i];
                    // Tag "11" marks editors this method has toggled. A box that is editable, or
                    // already marked, follows IsReadOnly, while one read-only and never marked
                    // keeps its state, so true then false restores only the editable ones.
                    if (tet.Properties.ReadOnly == false || Comm.IsNullOrEmptyReturnEmpty(tet.Tag) == "11")
                    {
                        tet.Properties.ReadOnly = IsReadOnly;
                        tet.Tag = "11";
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 清空数据
        /// gpltdata为清空的控件
        /// Kind:0,清空全部，1。表示清空标记性的保留材质
        /// </summary>
        public static void ClearData(GroupControl gpltdata)
        {
            for (int i = 0; i < gpltdata.Controls.Count; i++)
            {
                if (gpltdata.Controls[i].GetType().ToString() == "DevExpress.XtraEditors.TextEdit")
                {
                    TextEdit tet = (TextEdit)gpltdata.Controls[i];
                    // Read-only boxes keep their values, except txtECv, which may be cleared even
                    // when read-only.
                    if (tet.Properties.ReadOnly == false || tet.Name == "txtECv")
                    {
                        // && binds tighter than ||. With ClearType All every candidate is cleared,
                        // with Md only names containing "jzmd" or "ydnd" (any case), and with any
                        // other ClearType nothing.
                        if (StaticData.ClearType == StaticData.SqlClearType.All || StaticData.ClearType == StaticData.SqlClearType.Md && (tet.Name.ToLower().Contains("jzmd") || tet.Name.ToLower().Contains("ydnd")))
                        {
                            tet.EditValue = "";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 清空套筒数据
        /// </summary>
        /// <param name="gpTs"></param>
        public static void ClearDataTs(GroupControl gpTs)
        {
            for (int i = 0; i < gpTs.Controls.Count; i++)
            {
                // Only direct LabelControl children are handled.
                if (gpTs.Controls[i].GetType().ToString() == "DevExpress.XtraEditors.LabelControl")
                {
                    LabelControl tet = (LabelControl)gpTs.Controls[i];
                    // The if has no braces, so every label is hidden, while only names containing
                    // "zs" or "ls" (any case) also lose their text.
                    if (tet.Name.ToLower().Contains("zs") || tet.Name.ToLower().Contains("ls"))
                        tet.Text = "";
                    tet.Visible = false;
                }
            }
        }



        /// <summary>
        /// 直接根据目录读取文件
        /// </summary>
        /// <param name="templatepath"></param>
        /// <returns></returns>
        public static string read(string templatepath)
        {
            string strLine = string.Empty;
            try
            {
                // Returns only the first line, decoded as UTF-8. A missing or unreadable file
                // gives "" because the exception is swallowed, and an empty file gives null from
                // ReadLine.
                using (StreamReader objReader = new StreamReader(templatepath, Encoding.GetEncoding("utf-8")))
                {
                    strLine = objReader.ReadLine();
                    objReader.Close();
                }
            }
            catch
            {
            }
            return strLine;
        }
        /// <summary>
        /// 加载液体参数
        /// </summary>
        public static void getYtCs()
        {
            // Replaces StaticData.dtYtCs with every column and row of Liquid, ordered by xh then
            // FluidName.
            StaticData.dtYtCs = Comm.ExecuteDataTable("SELECT * FROM Liquid order by xh,FluidName");
        }
        /// <summary>
        /// 加载气体参数
        /// </summary>
        public static void getQtCs()
        {
            // Replaces StaticData.dtQtCs with every column and row of Gas, in the same order.
            StaticData.dtQtCs = Comm.ExecuteDataTable("Select * From Gas order by xh,FluidName");
        }
        /// <summary>
        /// 加载全部基础数据
        /// </summary>
        public static void getStaticData()
        {
            // Each table is loaded by its own query, so an exception part-way leaves the earlier
            // tables reloaded and the later ones as they were.
            StaticData.dtSysBase = Comm.ExecuteDataTable("Select * From SysBaseData order by xh,ID");
            StaticData.dtTemp = Comm.ExecuteDataTable("Select * From Temp order by Temp");
            StaticData.dtViscosity = Comm.ExecuteDataTable("Select * From Viscosity order by Temperature");
            StaticData.dtReynoldsCorrectionFactor = Comm.ExecuteDataTable("Select * From ReynoldsCorrectionFactor order by ReynoldsNumber");
            StaticData.dtRatedCv = Comm.ExecuteDataTable("Select * From RatedCv order by Type,ECv");
            StaticData.dtFLXT = Comm.ExecuteDataTable("Select * From FlXt");
            // The column name contains a slash, so it must be bracketed.
            StaticData.dtYxXl = Comm.ExecuteDataTable("Select * From YxXl order by [p1/p2]");
            StaticData.dtPipeSch = Comm.ExecuteDataTable("Select * From PipeSch order by ID");
            // dtLiquid and dtGas hold only ID and FluidName, whereas getYtCs and getQtCs load
            // every column.
            StaticData.dtLiquid = Comm.ExecuteDataTable("Select ID,FluidName From Liquid order by xh,FluidName");
            StaticData.dtGas = Comm.ExecuteDataTable("Select ID,FluidName From Gas order by xh,FluidName");
            StaticData.dtQdZxq = Comm.ExecuteDataTable("Select * From QdZxq");
            StaticData.dtQdJxcZxq = Comm.ExecuteDataTable("Select * From QdJxcZxq");
            StaticData.dtDdZxq = Comm.ExecuteDataTable("Select * From DdZxq");
            StaticData.dtDwq = Comm.ExecuteDataTable("Select * From Dwq");
            StaticData.dtDcf = Comm.ExecuteDataTable("Select * From Dcf");
            StaticData.dtCqg = Comm.ExecuteDataTable("Select * From Cqg");
            StaticData.dtFwbsq = Comm.ExecuteDataTable("Select * From Fwbsq");
            StaticData.dtJyf = Comm.ExecuteDataTable("Select * From Jyf");
            StaticData.dtKpf = Comm.ExecuteDataTable("Select * From Kpf");
            StaticData.dtQkf = Comm.ExecuteDataTable("Select * From Qkf");
            StaticData.dtXwKg = Comm.ExecuteDataTable("Select * From XwKg");
            StaticData.dtFdq = Comm.ExecuteDataTable("Select * From Fdq");
            StaticData.dtSlXh = Comm.ExecuteDataTable("Select * From SlXh");
            StaticData.dtBwf = Comm.ExecuteDataTable("Select * From Bwf");
            StaticData.dtZlsZxq = Comm.ExecuteDataTable("Select * From ZlsZxq");
        }
        /// <summary>
        /// 删除指定的JSON
        /// </summary>
        /// <param name="whid">位号ID</param>
        public static void DelJson(int whid)
        {
            // Builds BaseDirectory + "/json/<ItemName>/<whName>.cv", the path SaveJson writes.
            // Nothing happens if the row or the file does not exist.
            DataTable dt = Comm.ExecuteDataTable("Select * from WeiHao where whid=" + whid);
            if (dt.Rows.Count > 0)
            {
                string ItemName = Comm.ExecuteScalar("Select ItemName FROM  Item where ItemID=" + dt.Rows[0]["itemid"]);
                string path = AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName + "/" + dt.Rows[0]["whName"].ToString() + ".cv";
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
        /// <summary>
        /// 删除指定的JSON
        /// </summary>
        /// <param name="whid">位号ID</param>
        public static void DelJson(int whid, int Itemid)
        {
            DataTable dt = Comm.ExecuteDataTable("Select * from WeiHao where whid=" + whid);
            if (dt.Rows.Count > 0)
            {
                // Takes the folder from the given Itemid instead of the row's itemid, so it
                // targets the file under that item even if the row now belongs to another.
                string ItemName = Comm.ExecuteScalar("Select ItemName FROM  Item where ItemID=" + Itemid);
                string path = AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName + "/" + dt.Rows[0]["whName"].ToString() + ".cv";
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
        public static void DelJson(string whname, int Itemid)
        {
            // Needs no WeiHao row at all; the name is used as given to build the same path.
            string ItemName = Comm.ExecuteScalar("Select ItemName FROM  Item where ItemID=" + Itemid);
            string path = AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName + "/" + whname + ".cv";
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        /// <summary>
        /// 删除项目目录
        /// </summary>
        /// <param name="ItemName"></param>
        public static void DelItemDir(string ItemName)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName;
            if (Directory.Exists(path))
            {
                // Recursive delete removes the folder with every .cv file in it; a missing folder
                // is ignored.
                Directory.Delete(path,true);
            }
        }
        #region 保存位号
        /// <summary>
        /// 保存成json文件
        /// </summary>
        /// <param name="whid">位号ID</param>
        public static void SaveJson(int whid)
        {
            // Serialises the rows for whid with DataTable2Json and writes them to the path that
            // DelJson removes. The item folder is created on first save.
            DataTable dt = Comm.ExecuteDataTable("Select * from WeiHao where whid=" + whid);
            if (dt.Rows.Count > 0)
            {
                string ItemName = Comm.ExecuteScalar("Select ItemName FROM  Item where ItemID=" + dt.Rows[0]["itemid"]);
                string strJson = Comm.DataTable2Json(dt);
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName + "/"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName + "/");
                }
                StreamWriter sw;
                // append false overwrites any existing file. Encoding.Default is the machine's
                // ANSI code page on .NET Framework, so non-ASCII names and values are stored in
                // that code page.
                sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName + "/" + dt.Rows[0]["whName"].ToString() + ".cv", false, Encoding.Default);
                sw.Write(strJson);
                sw.Close();
            }
        }
        /// <summary>
        /// DataTable 转换为Json字符串
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <returns>Json字符串</returns>
        public static string DataTable2Json(DataTable dt)
        {
            StringBuilder jsonBuilder = new StringBuilder();
            // The output is a JSON array of objects, one per row, with every value written as a
            // string. It is prefixed by dt.TableName, which must be empty for GetWeiHao to parse
            // it, e.g. [{"whid":"5","whName":"A1"}].
            jsonBuilder.Append(dt.TableName);
            jsonBuilder.Append("[");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                jsonBuilder.Append("{");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    jsonBuilder.Append("\"");
                    jsonBuilder.Append(dt.Columns[j].ColumnName);
                    jsonBuilder.Append("\":\"");
                    //空的数值列写成该类型的默认值,读回位号的数值属性时不出错;引号、反斜杠等转义
                    jsonBuilder.Append(System.Web.HttpUtility.JavaScriptStringEncode((dt.Rows[i].IsNull(j) && dt.Columns[j].DataType.IsValueType ? Activator.CreateInstance(dt.Columns[j].DataType) : dt.Rows[i][j]).ToString()));
                    jsonBuilder.Append("\",");
                }
                // Drops the comma after the last field of the row.
                jsonBuilder.Remove(jsonBuilder.Length - 1, 1);
                jsonBuilder.Append("},");
            }
            // Drops the comma after the last row before closing the array.
            jsonBuilder.Remove(jsonBuilder.Length - 1, 1);
            jsonBuilder.Append("]");
            return jsonBuilder.ToString();
        }
        /// <summary>
        /// 反序列化成位号
        /// </summary>
        /// <param name="JsonStr"></param>
        /// <returns></returns>
        public static WeiHao GetWeiHao(string JsonStr)
        {
            //JavaScriptSerializer对象
            System.Web.Script.Serialization.JavaScriptSerializer jsonS = new
            System.Web.Script.Serialization.JavaScriptSerializer();
            //然后反序列化，得到位号实体
            System.Collections.Generic.List<WeiHao> whList =
           jsonS.Deserialize<List<WeiHao>>(JsonStr);
            // Only the first element is returned, and an empty array throws
            // ArgumentOutOfRangeException. JavaScriptSerializer turns the string values into
            // WeiHao's typed properties, which is why DataTable2Json writes defaults for null
            // value-type columns.
            return whList[0];
        }
        /// <summary>
        /// 默认cv文件关联软件自动创建
        /// </summary>
        public static void ZcIco()
        {
            // Registers .cv with this executable and cv.ico from the base directory only when the
            // extension is not yet registered, so an existing association is left untouched.
            if (!SqlFileTypeRegister.FileTypeRegistered(".cv"))
            {
                SqlFileTypeRegister.FileTypeRegInfo FileInfo = new SqlFileTypeRegister.FileTypeRegInfo(".cv");
                FileInfo.Description = "金锋选型位号文件";
                FileInfo.ExePath = Application.ExecutablePath;
                FileInfo.ExtendName = ".cv";
                FileInfo.IcoPath = AppDomain.CurrentDomain.BaseDirectory + "cv.ico";
                SqlFileTypeRegister.RegisterFileType(FileInfo);
            }
        }
        #endregion
        /// <summary>
        /// Jet 4.0 OLE DB connection to the file DevExpress.DataBase.dll in the startup folder. It
        /// is built once, when Comm is first used, and the Jet provider needs a 32-bit process.
        /// </summary>
        public static string Constr = string.Format("Provider=Microsoft.Jet.OleDb.4.0;" + "Data Source={0}\\DevExpress.DataBase.dll;" + "Persist Security Info=False;",System.Windows.Forms.Application.StartupPath);
        public static string Company = "";
    }
}
namespace ValveEnt
{
    #region 枚举基本数据类型
    /// <summary>
    /// Plain property bag: each property only reads and writes its backing field, with no
    /// validation or logic.
    /// </summary>
    public class SysBaseData
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private double _xh;
        public double xh
        {
            get { return _xh; }
            set { _xh = value; }
        }
        private string _Demo;
        public string Demo
        {
            get { return _Demo; }
            set { _Demo = value; }
        }
        private int _ParentID;
        public int ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }
        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private bool _AutoCZ;
        public bool AutoCZ
        {
            get { return _AutoCZ; }
            set { _AutoCZ = value; }
        }
        private double _Price;
        public double Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
        private double _R;
        /// <summary>
        /// 原材料对应下的Q值
        /// </summary>
        public double R
        {
            get { return _R; }
            set { _R = value; }
        }
        private string _Inch;
        public string Inch
        {
            get { return _Inch; }
            set { _Inch = value; }
        }
    }
    #endregion
}
