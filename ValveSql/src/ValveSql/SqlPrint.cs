/*
 * Fills Excel (.xls) templates with valve tag data read from the WeiHao table and saves the result
 * through NPOIExcelHelper. Two exports share the same steps: load a template workbook, count its
 * sheets, append filled clones, remove the counted template sheets from the front, then call
 * ZjSave. ToExeclByTemp builds one list sheet, with ToExcel spreading each record down its own row
 * under every "#tag#" cell. PrintDatasheets builds one sheet per tag through Print, which picks a
 * template by valve type and medium type and replaces tags in place. The helpers read the lookup
 * tables held in StaticData with DataTable.Select, and each helper writes the target cell itself.
 * The Update methods instead rewrite ID columns of a DataTable with looked-up names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using NPOI;
using NPOI.HPSF;
using NPOI.HSSF.Model;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace ValveSql
{
    /// <summary>
    /// A static-only class with no fields. The only state its methods share is the NPOIExcelHelper
    /// workbook passed in and the StaticData lookup tables, so the calls within one export run in
    /// sequence on a single workbook.
    /// </summary>
    public class SqlPrint
    {

        #region  打印液位计
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="Whids"></param>
        public static void ToExeclByTemp(String Whids)
        {
            // The ID list is rebuilt by SafeIdList, so only whole numbers reach the IN clause. If
            // nothing survives the filter, the clause is empty.
            DataTable dtxh = Comm.ExecuteDataTable("Select * from WeiHao where whid in(" + SafeIdList(Whids) + ") ");
            // A selection that matches no rows returns at once, with no message and no file
            // written.
            if (dtxh.Rows.Count > 0)
            {
                // The helper holds one workbook. Every clone and every sheet removal below happens
                // on that same in-memory object until ZjSave writes it out.
                NPOIExcelHelper Ne = new NPOIExcelHelper();
                // The try holds the whole load, fill and save sequence, so a failure at any step
                // leaves nothing saved.
                try
                {

                    // The template is read from the Temp folder beside the executable. Sheet 0 of
                    // this file is the one cloned for output.
                    string FullName = System.AppDomain.CurrentDomain.BaseDirectory + "/Temp/mxb.xls";
                    // The file is checked before ReadExeclFile so the user sees a specific warning
                    // rather than a raw I/O message from the catch below.
                    if (!System.IO.File.Exists(FullName))
                    {
                        SqlMessageBox.MsgBoxWarning("模板文件不存在！");
                        // Returning here skips ZjSave, so no output file is produced when the
                        // template is missing.
                        return;
                    }

                    // The file has to be loaded before NumberOfSheets is read. The count taken
                    // next is the number of template sheets only, because no clone exists yet.
                    Ne.ReadExeclFile(FullName);
                    // The count is taken before ToExcel adds its clone, so the removal loop below
                    // deletes only the original template sheets.
                    int count = Ne.hssfworkbook.NumberOfSheets;
                    // All selected tags go onto one sheet named "导出". Each tag gets its own row,
                    // counted down from each placeholder cell.
                    ToExcel(dtxh, Ne, "导出");
                    // The i-- and i++ cancel out, so i stays 0 and count drops by one each pass.
                    // Sheet 0 is removed count times. With 3 template sheets and 1 clone appended
                    // at index 3, indexes 0, 0, 0 are removed and only the clone is left.
                    for (int i = 0; i < count; count--, i--, i++)
                    {
                        // RemoveSheetAt shifts the later sheets down by one, which is why removing
                        // index 0 repeatedly walks through all the template sheets.
                        Ne.hssfworkbook.RemoveSheetAt(i);
                    }
                    // Saving comes last so the output holds only the filled sheets.
                    Ne.ZjSave();
                }
                catch (Exception ex)
                {
                    // A failure anywhere in loading, filling or saving is shown to the user
                    // instead of being thrown to the caller.
                    SqlMessageBox.MsgBoxWarning(ex.Message.ToString());
                }

            }


        }

        /// <summary>
        /// 过滤位号ID列表，只保留整数ID
        /// </summary>
        /// <param name="ids"></param>
        private static string SafeIdList(string ids)
        {
            // A null list becomes an empty string, which leaves the IN clause with nothing in it.
            if (ids == null)
            {
                return "";
            }
            // IDs keep their input order, and duplicates are kept. For example "3,3" gives "3,3".
            // A repeated value in an IN list does not change which rows match.
            List<string> list = new List<string>();
            // Each comma-separated part is trimmed of spaces and then of single quotes, so quoted
            // IDs are accepted. For example "1, '2',x" becomes "1,2".
            foreach (string part in ids.Split(','))
            {
                // Receives the parsed value from TryParse. It is only read when TryParse returns
                // true.
                int id;
                // TryParse drops any part that is not a plain int. This also drops values beyond
                // the int range.
                if (int.TryParse(part.Trim().Trim('\''), out id))
                {
                    // The parsed int is written back, not the raw text, so leading zeros and signs
                    // are normalised. For example "007" becomes "7".
                    list.Add(id.ToString());
                }
            }
            // With input "12, '7',abc" the result is "12,7". If every part is rejected, the result
            // is an empty string.
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="dtxh">数据集</param>
        /// <param name="sheet">excel的sheet</param>
        /// <param name="r">开始行</param>
        /// <param name="c">开始列</param>
        /// <param name="Yvalue"></param>
        /// <param name="ColumnName">列名</param>
        /// <param name="Thstr">对应的excel的Tag标签</param>
        public static void getValue(DataTable dtxh, ISheet sheet, int r, int c, String Yvalue, String ColumnName, String Thstr)
        {
            // One output row per data row. Record i goes to sheet row r+i, so tags listed downward
            // from the placeholder row fill consecutive rows.
            for (int i = 0; i < dtxh.Rows.Count; i++)
            {
                // Rows and cells below the template may not exist yet. They are created on demand
                // so SetCellValue always has a target.
                IRow row = sheet.GetRow(r + i);
                // Rows below the last template row do not exist in the cloned sheet until
                // something is written there.
                if (row == null)
                {
                    // The new row has no cells. The cell at column c is then created just below.
                    row = sheet.CreateRow(r + i);
                }
                // GetCell returns null for a cell that was never written, which is the usual case
                // for rows below the placeholder.
                ICell cell = row.GetCell(c);

                if (cell == null)
                {
                    // A freshly created cell is blank, so the template text Yvalue becomes its
                    // pattern in the next step.
                    cell = row.CreateCell(c);
                }

                // The template text passed in is used only when the target cell is blank. When a
                // lower row already has its own text, that text is treated as the pattern instead.
                string value = Yvalue;
                if (cell.ToString().Trim() != "")
                {
                    // With the cell "#位号#-#客户#" and two records, the first tag gives "FV1-#客户#" in
                    // the placeholder row and "FV2-#客户#" in the row below. For the second tag each
                    // row then starts from its own partly filled text, so the rows end as "FV1-A"
                    // and "FV2-B".
                    value = cell.ToString().Trim().ToString();
                }
                // A 单位 tag always yields the fixed text "套", whatever the data holds.
                if (ColumnName == "Dw")
                {
                    // Only the tag itself is replaced, so text around it stays. For example
                    // "#单位#/pcs" becomes "套/pcs".
                    value = value.Replace("#" + Thstr + "#", "套");
                }
                else if (ColumnName == "ZzXh")
                {
                    // A 自增序号 tag is 1-based: the first record gets "1", the second "2".
                    value = value.Replace("#" + Thstr + "#", Convert.ToString(i + 1));
                }
                else if (ColumnName == "GdCc")
                {
                    // With inch sizing, the stored pipe size is mapped through dtPipeSch to its
                    // inch text. If no row matches, the tag is left in the cell unreplaced.
                    if (dtxh.Rows[i]["RdCcDw"].ToString() == StaticData.SqlCcDwType.inch.ToString())
                    {
                        // The lookup matches the Size column as text, so the stored pipe size must
                        // equal the Size text exactly.
                        DataRow[] nf = StaticData.dtPipeSch.Select("Size='" + dtxh.Rows[i][ColumnName].ToString() + "'");

                        // When several rows share the same Size, only the first match is used.
                        if (nf.Length > 0)
                        {
                            // The inch text is read from the lower-case "inch" column of
                            // dtPipeSch.
                            value = value.Replace("#" + Thstr + "#", nf[0]["inch"].ToString());
                        }
                    }
                    else
                    {
                        // In any unit other than inch, the stored size is written as it is, with
                        // no table lookup.
                        value = value.Replace("#" + Thstr + "#", dtxh.Rows[i][ColumnName].ToString());
                    }
                }
                else
                {
                    // Every other column is copied as text. A DBNull value becomes an empty
                    // string.
                    value = value.Replace("#" + Thstr + "#", dtxh.Rows[i][ColumnName].ToString());
                }
                // The result is always written as a string, so numeric placeholders end up as text
                // cells.
                cell.SetCellValue(value);

            }
        }
        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="dtxh">数据集</param>
        /// <param name="sheet">excel的sheet</param>
        /// <param name="r">开始行</param>
        /// <param name="c">开始列</param>
        /// <param name="Yvalue"></param>
        /// <param name="ColumnName">列名</param>
        /// <param name="Thstr">对应的excel的Tag标签</param>
        public static void getValueBase(DataTable dtxh, ISheet sheet, int r, int c, String Yvalue, String ColumnName, String Thstr, string[] Ys)
        {
            // Walks the records in the same way as getValue: record i goes to row r+i, and rows
            // and cells are created when missing.
            for (int i = 0; i < dtxh.Rows.Count; i++)
            {
                IRow row = sheet.GetRow(r + i);
                if (row == null)
                {
                    row = sheet.CreateRow(r + i);
                }
                ICell cell = row.GetCell(c);

                if (cell == null)
                {
                    cell = row.CreateCell(c);
                }

                // As in getValue, the template text is the starting point for blank cells. A lower
                // cell that already holds text keeps that text as its pattern.
                string value = Yvalue;
                if (cell.ToString().Trim() != "")
                {
                    value = cell.ToString().Trim().ToString();
                }
                // An empty ID blanks the whole cell, including any other text the cell held, and
                // moves on to the next record.
                if (dtxh.Rows[i][ColumnName].ToString() == "")
                {
                    // Writing an empty string clears the whole cell, so any other tags or text in
                    // the same cell are lost for this record.
                    cell.SetCellValue("");
                    // The continue skips the lookup, so the dtSysBase filter is never built from
                    // an empty ID.
                    continue;
                }
                // The ID is joined into the Select text unquoted, so a non-numeric value makes the
                // filter expression invalid.
                DataRow[] dr = StaticData.dtSysBase.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());

                // Only the first matching dtSysBase row is used for the name.
                if (dr.Length > 0)
                {
                    // A plain tag like "#阀体材质#" is replaced by the looked-up Name.
                    if (Ys.Length == 1)
                    {
                        // For example "#流量特性#" with ID 12 becomes the Name of the dtSysBase row
                        // whose ID is 12.
                        value = value.Replace("#" + Thstr + "#", dr[0]["Name"].ToString());
                    }
                    else if (Ys.Length == 2)
                    {
                        // For a tag like "#阀体材质:X?Y,Z#", the part after ':' is split on '?' into
                        // "X" and "Y,Z". The second half is split on ',' into a[0] = "Y" and a[1]
                        // = "Z".
                        string Columns = Ys[1].ToString();
                        // '?' separates the name to compare against from the texts to print.
                        string[] strs = Columns.Split('?');
                        // A suffix without exactly one '?' matches neither rule. The tag then
                        // stays in the text that is written back.
                        if (strs.Length == 2)
                        {
                            // a[0] is printed when the name matches. a[1] is a label printed
                            // before the actual name when it does not.
                            string[] a = strs[1].Split(',');
                            // If Name equals X, the tag becomes Y. For example "#T:Std?,Opt#" with
                            // Name "Std" gives "". With Name "Cast" it gives "Opt:Cast".
                            if (strs[0].ToString() == dr[0]["Name"].ToString())
                            {
                                // When the replacement is empty, the newline after the tag goes
                                // with it first, so an empty line is not left in a multi-line
                                // cell.
                                if (a[0].ToString() == "")
                                {
                                    // The form with a trailing newline is removed first. Otherwise
                                    // the plain Replace below would leave the newline behind.
                                    value = value.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#" + '\n'), a[0].ToString());
                                }

                                // This catches the tag when no newline follows it, or when a[0] is
                                // not empty.
                                value = value.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), a[0].ToString());


                            }
                            else
                            {
                                // The a[1] lookup needs a comma in the second half. Without one, a
                                // has a single element.
                                value = value.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), a[1].ToString() + ":" + dr[0]["Name"].ToString());
                            }
                        }
                    }

                    // The cell is written in every found case, even when no rule replaced the tag.
                    cell.SetCellValue(value);
                }
                else  // if (dr.Length > 0)
                {
                    // When the ID is not found, the tag is blanked rather than left visible. The
                    // ':' form is matched with its full suffix.
                    if (Ys.Length == 2)
                    {
                        // Only the exact "name:suffix" tag is removed. A trailing newline stays in
                        // the cell.
                        value = value.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), "");
                    }
                    else
                    {
                        // A Ys with more than two parts also takes this path, but its tag text
                        // contains the extra ':' parts and is left in place.
                        value = value.Replace("#" + Thstr + "#", "");
                    }
                    // Writing back keeps whatever else the cell held, with only this tag blanked.
                    cell.SetCellValue(value);

                }


            }
        }



        /// <summary>
        /// 处理执行器及附件的数据名称
        /// </summary>
        /// <param name="dtxh">数据集</param>
        /// <param name="sheet">excel的sheet</param>
        /// <param name="r">开始行</param>
        /// <param name="c">开始列</param>
        /// <param name="Yvalue">excel的Tage标签</param>
        /// <param name="ColumnName">数据集的列名</param>
        /// <param name="Thstr"></param>
        public static void getZxq(DataTable dtxh, ISheet sheet, int r, int c, String Yvalue, String ColumnName, String Thstr, string Column)
        {
            // Same record-to-row walk as getValue. Here Thstr carries the full "name:field" text,
            // so the tag matched is for example "#定位器:Field#", and Column is the field read from
            // the looked-up row.
            for (int i = 0; i < dtxh.Rows.Count; i++)
            {
                IRow row = sheet.GetRow(r + i);
                if (row == null)
                {
                    row = sheet.CreateRow(r + i);
                }
                ICell cell = row.GetCell(c);

                if (cell == null)
                {
                    cell = row.CreateCell(c);
                }

                // As in the other helpers, a blank lower cell starts from the template text, and a
                // filled one keeps its own text.
                string value = Yvalue;
                if (cell.ToString().Trim() != "")
                {
                    value = cell.ToString().Trim().ToString();
                }
                // An empty ID blanks this cell and moves on to the next record.
                if (dtxh.Rows[i][ColumnName].ToString() == "")
                {
                    // This clears the whole cell for the record, including other tags it held.
                    cell.SetCellValue("");
                    continue;
                }
                // ColumnName is compared in lower case, so callers may pass "ZxqXh" or "zxqxh".
                switch (ColumnName.ToLower())
                {
                    // Actuator model IDs live in different tables depending on the actuator kind,
                    // so this case switches again on the row's ZxqLx.
                    case "zxqxh":
                        // The actuator model table depends on ZxqLx. Code 764 reads dtQdZxq, 908
                        // reads dtQdJxcZxq, 765 and 909 read dtDdZxq. Any other code, including an
                        // empty one (read as 0), blanks the tag.
                        switch (Comm.IsNullOrEmptyReturnZero(dtxh.Rows[i]["ZxqLx"].ToString()))
                        {

                            case 764:
                                {
                                    // The ID is joined into the filter unquoted, so it has to be
                                    // numeric text.
                                    DataRow[] dr = StaticData.dtQdZxq.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                                    // Found: the field named by Column is copied from the first
                                    // matching row.
                                    if (dr.Length > 0)
                                    {
                                        // Column is indexed directly, so a field name that the
                                        // table lacks throws here.
                                        value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());

                                        // Each branch writes the cell itself, so the outer loop
                                        // never writes it afterwards.
                                        cell.SetCellValue(value);
                                    }
                                    else
                                    {
                                        // An ID missing from dtQdZxq blanks only this tag. Other
                                        // text in the cell stays.
                                        value = value.Replace("#" + Thstr + "#", "");
                                        cell.SetCellValue(value);
                                    }
                                    // The break ends only the inner ZxqLx switch. The outer case
                                    // then breaks after it.
                                    break;
                                }

                            case 908:
                                {

                                    // Same lookup as code 764, but against dtQdJxcZxq.
                                    DataRow[] dr = StaticData.dtQdJxcZxq.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                                    if (dr.Length > 0)
                                    {
                                        value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());

                                        cell.SetCellValue(value);
                                    }
                                    else
                                    {
                                        value = value.Replace("#" + Thstr + "#", "");
                                        cell.SetCellValue(value);
                                    }
                                    break;
                                }

                            case 765:
                            case 909:
                                {
                                    // Both codes share the one table, so a model ID must be unique
                                    // within dtDdZxq for either code.
                                    DataRow[] dr = StaticData.dtDdZxq.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                                    if (dr.Length > 0)
                                    {
                                        value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());

                                        cell.SetCellValue(value);
                                    }
                                    else
                                    {
                                        value = value.Replace("#" + Thstr + "#", "");
                                        cell.SetCellValue(value);
                                    }
                                    break;
                                }
                            default:
                                // An unknown actuator kind blanks the tag rather than leaving
                                // "#...#" visible.
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                                break;
                        }
                        // Ends the zxqxh case after the inner switch has written the cell.
                        break;
                    case "dwq":
                        {
                            // 定位器 tags reach this case through ColumnName "Dwq", which is
                            // lower-cased here to "dwq".
                            DataRow[] dr = StaticData.dtDwq.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                // The field comes from the tag suffix. For example "#定位器:Model#"
                                // copies the Model column of the matching dtDwq row.
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;
                        }
                    case "zlszxq":
                        {
                            // 自力式执行器 tags reach this case with ColumnName "ZlsZxq".
                            DataRow[] dr = StaticData.dtZlsZxq.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;
                        }
                    case "slxh":
                        {
                            // 手轮 tags reach this case with ColumnName "Slxh". The lower-case match
                            // makes "SlXh" work as well.
                            DataRow[] dr = StaticData.dtSlXh.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;
                        }
                    case "xwkg":
                        {
                            // 限位开关 tags reach this case with ColumnName "XwKg".
                            DataRow[] dr = StaticData.dtXwKg.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                // This branch starts again from the template text Yvalue, not from
                                // the cell's own text, when no match is found.
                                value = Yvalue.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;
                        }
                    case "jyf":
                        {
                            // 减压阀 tags reach this case with ColumnName "JyF", which lower-cases to
                            // "jyf".
                            DataRow[] dr = StaticData.dtJyf.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;
                        }
                    case "dcf":
                        {
                            // 电磁阀 tags reach this case with ColumnName "Dcf".
                            DataRow[] dr = StaticData.dtDcf.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;

                        }
                    case "fdq":
                        {
                            // 放大器 tags reach this case with ColumnName "Fdq".
                            DataRow[] dr = StaticData.dtFdq.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;

                        }
                    case "fwbsq":
                        {
                            // 阀位变送器 tags reach this case with ColumnName "FwBsq".
                            DataRow[] dr = StaticData.dtFwbsq.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;

                        }
                    case "bwf":
                        {
                            // 保位阀 tags reach this case with ColumnName "BwF".
                            DataRow[] dr = StaticData.dtBwf.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;

                        }
                    case "qkf":
                        {
                            // 气控阀 tags reach this case with ColumnName "Qkf".
                            DataRow[] dr = StaticData.dtQkf.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;

                        }
                    case "kpf":
                        {
                            // 快排阀 tags reach this case with ColumnName "Kpf".
                            DataRow[] dr = StaticData.dtKpf.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                            break;

                        }
                    case "cqg":
                        {
                            // Reads dtCqg with the same found and not-found handling as the cases
                            // above.
                            DataRow[] dr = StaticData.dtCqg.Select("ID=" + dtxh.Rows[i][ColumnName].ToString());
                            if (dr.Length > 0)
                            {
                                value = value.Replace("#" + Thstr + "#", dr[0][Column].ToString());
                                cell.SetCellValue(value);
                            }
                            else
                            {
                                value = value.Replace("#" + Thstr + "#", "");
                                cell.SetCellValue(value);
                            }
                           // A ColumnName that matches no case leaves the cell untouched.
                           break;

                        }

                }

            }
        }
        /// <summary>
        /// Clones template sheet 0 under SheetName and replaces every "#tag#" in it using getValue,
        /// getValueBase, getZxq or GetJzMc. The data rows are spread downward from each tag cell.
        /// </summary>
        public static void ToExcel(DataTable dtxh, NPOIExcelHelper Ne, String SheetName)
        {
            // Sheet 0 of the template is the list layout. Every call clones that same sheet,
            // whatever SheetName is.
            ISheet newsheet = null;

            // The clone is appended after the template sheets. Its index is looked up again rather
            // than assumed.
            newsheet = Ne.hssfworkbook.CloneSheet(0);


            // A SheetName already used in the workbook makes NPOI throw, and ToExeclByTemp's catch
            // then ends the export.
            Ne.hssfworkbook.SetSheetName(Ne.hssfworkbook.GetSheetIndex(newsheet), SheetName);

            // LastRowNum is captured once, so rows created for later records by getValue are not
            // scanned again. Their text was already written with data, so no tag is replaced
            // twice.
            for (int lastRow = newsheet.LastRowNum, i = 0; i <= lastRow; i++)

            {
                // Rows with no content in the template are missing entirely and are skipped.
                if (newsheet.GetRow(i) == null)
                    continue;
                // LastCellNum is one past the last cell, so the last j finds a null cell and is
                // skipped.
                for (int j = 0; j <= newsheet.GetRow(i).LastCellNum; j++)

                {

                    // Cells inside a row can also be missing, and they come back as null.
                    ICell cell = newsheet.GetRow(i).GetCell(j);
                    // The whole formula-and-tag handling is skipped for missing cells.
                    if (cell != null)
                    {
                        // Blank cells are neither evaluated nor searched for tags.
                        string value = Comm.IsNullOrEmptyReturnEmpty(cell.ToString());
                        // Only non-blank cells are checked for formulas. A formula cell's ToString
                        // is its formula text, which is not empty.
                        if (!Comm.IsNullOrEmpty(value))
                        {
                            // For a formula cell, ToString returns the formula text. It is kept so
                            // the formula can be put back after evaluation.
                            String originalValue = cell.ToString();
                            try
                            {
                                // EvaluateInCell replaces the formula with its result. The formula
                                // is then set again so the cell stays a live formula. If
                                // evaluation fails, the formula is restored all the same.
                                HSSFFormulaEvaluator formulaEvaluator = new HSSFFormulaEvaluator(Ne.hssfworkbook);
                                // A new evaluator is built for each non-blank cell, but only
                                // formula cells are evaluated.
                                if (cell.CellType == CellType.Formula)
                                {
                                    // EvaluateInCell works on the clone, so values from other
                                    // sheets still in the workbook are visible to it.
                                    formulaEvaluator.EvaluateInCell(cell);
                                    // Putting the formula back keeps it live in the saved file.
                                    // The evaluated result is not kept.
                                    cell.SetCellFormula(originalValue);
                                }

                            }
                            catch (Exception)
                            {
                                // Restoring the formula after a failed evaluation keeps the
                                // template's formula intact in the output.
                                cell.SetCellFormula(originalValue);
                            }


                        }
                        // Only text that contains '#' is treated as a template.
                        if (Comm.IsNullOrEmptyReturnEmpty(value).Contains("#"))
                        {

                            // A working copy that the scan below cuts down. value itself is kept
                            // for the switch.
                            string oldValue = value.ToString();
                            // Holds the tag names in the order they appear in the cell, one entry
                            // per '#' pair.
                            ArrayList m_Chinesestring = new ArrayList();
                            // Pulls out each text between a pair of '#'. "A#客户#, #阀体材质:X?Y,Z#"
                            // gives "客户" and "阀体材质:X?Y,Z". A lone '#' with no partner ends the
                            // scan without adding anything.
                            while (oldValue.Contains("#"))
                            {
                                // Finds the next opening '#'. The while condition already
                                // guarantees there is one.
                                int indexstart = oldValue.IndexOf("#");
                                int indexend = -1;
                                // Always true here, because the loop runs only while the text
                                // contains '#'.
                                if (indexstart > -1)
                                {
                                    // Drops everything up to and including the opening '#', so the
                                    // next IndexOf finds the closing one.
                                    oldValue = oldValue.Substring(indexstart + 1);
                                    // A result of -1 means no closing '#' is left. The next check
                                    // then stops adding names.
                                    indexend = oldValue.IndexOf("#");
                                }
                                // Without a closing '#', oldValue no longer contains '#' after the
                                // Substring above, so the while loop ends.
                                if (indexend > -1)
                                {
                                    // Names are trimmed, so spaces inside the '#' marks are
                                    // ignored when matching a case. The Replace calls, though,
                                    // rebuild the tag without those spaces.
                                    m_Chinesestring.Add(oldValue.Substring(0, indexend).Trim());
                                    // Skips past the closing '#'. The text between two tags is
                                    // never read as a name, so "#A#x#B#" gives "A" and "B".
                                    oldValue = oldValue.Substring(indexend + 1);
                                }
                            }

                            // Each tag is handled in turn, and each handler writes the cell before
                            // the next tag is handled.
                            for (int k = 0; k < m_Chinesestring.Count; k++)
                            {
                                // The full text, with any ':' suffix, is kept in val before the
                                // list entry is cut down to the name.
                                string val = m_Chinesestring[k].ToString();
                                // Ys[0] is the tag name used to pick a case. Ys[1], when present,
                                // is the field or option suffix. Tags with more than one ':' fall
                                // out of every Ys.Length==2 check.
                                string[] Ys = val.Split(':');
                                // The list entry becomes the bare name, which is what the switch
                                // compares.
                                m_Chinesestring[k] = Ys[0].ToString();
                                // The cell is re-read before each tag, so a cell with several tags
                                // keeps the replacements already made for the first record's row.
                                value = Comm.IsNullOrEmptyReturnEmpty(cell.ToString());
                                // Names that match a case are replaced for every record. A name
                                // that matches nothing stays in the cell, for every row.
                                switch (m_Chinesestring[k].ToString())
                                {
                                    // Plain data tags go to getValue with the WeiHao column to
                                    // copy.
                                    case "客户":

                                        // Rows are spread down from row i, so one template row per
                                        // tag cell is enough for any record count.
                                        getValue(dtxh, newsheet, i, j, value, "KhName", m_Chinesestring[k].ToString());
                                        break;
                                    case "最终用户":

                                        getValue(dtxh, newsheet, i, j, value, "ZzYh", m_Chinesestring[k].ToString());
                                        break;
                                    case "项目名称":

                                        getValue(dtxh, newsheet, i, j, value, "ItemName", m_Chinesestring[k].ToString());
                                        break;
                                    case "用途":

                                        getValue(dtxh, newsheet, i, j, value, "yongtu", m_Chinesestring[k].ToString());
                                        break;
                                    case "数量":

                                        getValue(dtxh, newsheet, i, j, value, "amount", m_Chinesestring[k].ToString());
                                        break;
                                    case "位号":

                                        getValue(dtxh, newsheet, i, j, value, "Weihao", m_Chinesestring[k].ToString());
                                        break;
                                    case "位号名称":
                                        getValue(dtxh, newsheet, i, j, value, "WhName", m_Chinesestring[k].ToString());
                                        break;
                                    case "外径":
                                        getValue(dtxh, newsheet, i, j, value, "wj", m_Chinesestring[k].ToString());
                                        break;
                                    case "壁厚":
                                        getValue(dtxh, newsheet, i, j, value, "bh", m_Chinesestring[k].ToString());
                                        break;
                                    case "序号":
                                        getValue(dtxh, newsheet, i, j, value, "xh", m_Chinesestring[k].ToString());
                                        break;

                                    case "额定CV":
                                        getValue(dtxh, newsheet, i, j, value, "Ecv", m_Chinesestring[k].ToString());
                                        break;
                                    case "管道编号":
                                        getValue(dtxh, newsheet, i, j, value, "GdBh", m_Chinesestring[k].ToString());
                                        break;
                                    case "阀门名称":

                                        getValue(dtxh, newsheet, i, j, value, "FmMc", m_Chinesestring[k].ToString());
                                        break;
                                    case "国家":

                                        getValue(dtxh, newsheet, i, j, value, "Country", m_Chinesestring[k].ToString());
                                        break;
                                    case "流量特性":
                                        // Coded fields go to getValueBase, which turns the stored
                                        // dtSysBase ID into its Name and accepts the "name:X?Y,Z"
                                        // form.
                                        getValueBase(dtxh, newsheet, i, j, value, "LlTx", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "公称通径":
                                        getValueBase(dtxh, newsheet, i, j, value, "GcTj", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "管道尺寸":
                                        // 管道尺寸 uses getValue's GdCc branch, which maps the size to
                                        // inch text when the row's unit is inch.
                                        getValue(dtxh, newsheet, i, j, value, "GdCc", m_Chinesestring[k].ToString());
                                        break;
                                    case "管道规格":
                                        getValue(dtxh, newsheet, i, j, value, "GdGg", m_Chinesestring[k].ToString());
                                        break;

                                    case "阀座直径":
                                        getValueBase(dtxh, newsheet, i, j, value, "FxNj", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "阀门类型":
                                        getValueBase(dtxh, newsheet, i, j, value, "FmLx", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "介质名称":
                                        // Medium names go to the table-based GetJzMc overload,
                                        // which picks the lookup table by JzLx for each record.
                                        GetJzMc(dtxh, newsheet, i, j, value, "JzMc", m_Chinesestring[k].ToString());
                                        break;
                                    case "阀门型号":
                                        getValueBase(dtxh, newsheet, i, j, value, "FmXh", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "介质流量单位":
                                        getValueBase(dtxh, newsheet, i, j, value, "JzLlDw", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "最大介质流量":
                                        getValue(dtxh, newsheet, i, j, value, "JzLlMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常介质流量":
                                        getValue(dtxh, newsheet, i, j, value, "JzLlZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小介质流量":
                                        getValue(dtxh, newsheet, i, j, value, "JzLlMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "阀前压力单位":
                                        getValueBase(dtxh, newsheet, i, j, value, "FqYlDw", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "最大阀前压力":
                                        getValue(dtxh, newsheet, i, j, value, "FqYlMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常阀前压力":
                                        getValue(dtxh, newsheet, i, j, value, "FqYlZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小阀前压力":
                                        getValue(dtxh, newsheet, i, j, value, "FqYlMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "最大饱和蒸汽压":
                                        getValue(dtxh, newsheet, i, j, value, "BhzqyMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常饱和蒸汽压":
                                        getValue(dtxh, newsheet, i, j, value, "BhzqyZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小饱和蒸汽压":
                                        getValue(dtxh, newsheet, i, j, value, "BhzqyMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "阀后压力单位":
                                        getValueBase(dtxh, newsheet, i, j, value, "FhYlDw", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "最大阀后压力":
                                        getValue(dtxh, newsheet, i, j, value, "FhYlMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常阀后压力":
                                        getValue(dtxh, newsheet, i, j, value, "FhYlZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小阀后压力":
                                        getValue(dtxh, newsheet, i, j, value, "FhYlMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "运动粘度单位":
                                        getValueBase(dtxh, newsheet, i, j, value, "YdNdDw", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "最大运动粘度":
                                        getValue(dtxh, newsheet, i, j, value, "YdNdMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常运动粘度":
                                        getValue(dtxh, newsheet, i, j, value, "YdNdZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小运动粘度":
                                        getValue(dtxh, newsheet, i, j, value, "YdNdMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "介质温度单位":
                                        getValueBase(dtxh, newsheet, i, j, value, "JzWdDw", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "最大介质温度":
                                        getValue(dtxh, newsheet, i, j, value, "JzWdMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常介质温度":
                                        getValue(dtxh, newsheet, i, j, value, "JzWdZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小介质温度":
                                        getValue(dtxh, newsheet, i, j, value, "JzWdMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "介质密度单位":
                                        getValueBase(dtxh, newsheet, i, j, value, "JzMdDw", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "最大介质密度":
                                        getValue(dtxh, newsheet, i, j, value, "JzMdMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常介质密度":
                                        getValue(dtxh, newsheet, i, j, value, "JzMdZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小介质密度":
                                        getValue(dtxh, newsheet, i, j, value, "JzMdMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "最大流速":
                                        getValue(dtxh, newsheet, i, j, value, "LsMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常流速":
                                        getValue(dtxh, newsheet, i, j, value, "LsZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小流速":
                                        getValue(dtxh, newsheet, i, j, value, "LsMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "最大计算CV":
                                        getValue(dtxh, newsheet, i, j, value, "JsCvMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常计算CV":
                                        getValue(dtxh, newsheet, i, j, value, "JsCvZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小计算CV":
                                        getValue(dtxh, newsheet, i, j, value, "JsCvMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "最大流量开度":
                                        getValue(dtxh, newsheet, i, j, value, "KdMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常流量开度":
                                        getValue(dtxh, newsheet, i, j, value, "KdZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小流量开度":
                                        getValue(dtxh, newsheet, i, j, value, "KdMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "最大噪声":
                                        getValue(dtxh, newsheet, i, j, value, "ZsMax", m_Chinesestring[k].ToString());
                                        break;
                                    case "正常噪声":
                                        getValue(dtxh, newsheet, i, j, value, "ZsZc", m_Chinesestring[k].ToString());
                                        break;
                                    case "最小噪声":
                                        getValue(dtxh, newsheet, i, j, value, "ZsMin", m_Chinesestring[k].ToString());
                                        break;
                                    case "关闭压差":
                                        getValue(dtxh, newsheet, i, j, value, "GbYc", m_Chinesestring[k].ToString());
                                        break;
                                    case "泄漏等级":
                                        getValueBase(dtxh, newsheet, i, j, value, "XlDj", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "阀门形式":
                                        getValueBase(dtxh, newsheet, i, j, value, "FmZl", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "公称压力":
                                        getValueBase(dtxh, newsheet, i, j, value, "GcYl", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "连接方式":
                                        getValueBase(dtxh, newsheet, i, j, value, "LjFs", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "法兰标准":
                                        getValueBase(dtxh, newsheet, i, j, value, "FlBz", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "密封面形式":
                                        getValueBase(dtxh, newsheet, i, j, value, "Mfmxs", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "垫片":
                                        getValueBase(dtxh, newsheet, i, j, value, "Dp", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "紧固件":
                                        getValueBase(dtxh, newsheet, i, j, value, "Jgj", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "阀盖类型":
                                        getValueBase(dtxh, newsheet, i, j, value, "FgLx", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "流向":
                                        getValueBase(dtxh, newsheet, i, j, value, "Lx", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "内件种类":
                                        getValueBase(dtxh, newsheet, i, j, value, "NjZl", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "内件形式":
                                        getValueBase(dtxh, newsheet, i, j, value, "NjXs", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "阀体材质":
                                        getValueBase(dtxh, newsheet, i, j, value, "Ft", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "阀杆材质":
                                        getValueBase(dtxh, newsheet, i, j, value, "Fg", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "阀芯材质":
                                        getValueBase(dtxh, newsheet, i, j, value, "Nx", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "密封环材质":
                                        getValueBase(dtxh, newsheet, i, j, value, "Mfh", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "填料材质":
                                        getValueBase(dtxh, newsheet, i, j, value, "Tl", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "阀座材质":
                                        getValueBase(dtxh, newsheet, i, j, value, "Fz", m_Chinesestring[k].ToString(), Ys);
                                        break;

                                    case "执行器类型":
                                        // The actuator type is a dtSysBase ID, so it goes through
                                        // getValueBase like the other coded fields.
                                        getValueBase(dtxh, newsheet, i, j, value, "ZxqLx", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    // Accessory tags take effect only in the "name:field" form. A
                                    // bare "#电动执行器#" is left as it is.
                                    case "电动执行器":
                                        // Without a ":field" suffix no column to read is known, so
                                        // the tag is skipped and left in the cell.
                                        if (Ys.Length == 2)
                                        {
                                            // Both actuator tags look in ZxqXh. Which table is
                                            // read is decided by ZxqLx inside getZxq, not by the
                                            // tag name.
                                            getZxq(dtxh, newsheet, i, j, value, "ZxqXh", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "气动执行器":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "ZxqXh", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "自力式执行器":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "ZlsZxq", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "手轮":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "Slxh", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "定位器":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "Dwq", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "限位开关":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "XwKg", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "减压阀":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "JyF", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "电磁阀":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "Dcf", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "储气罐":
                                        // 储气罐 is handled as a coded field through getValueBase,
                                        // not through getZxq.
                                        getValueBase(dtxh, newsheet, i, j, value, "CqG", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "自力式手轮":
                                        getValueBase(dtxh, newsheet, i, j, value, "Sl", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "防护罩":
                                        getValueBase(dtxh, newsheet, i, j, value, "Fhz", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "阀位变送器":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "FwBsq", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "单位":
                                        // The 单位 tag always prints "套", whatever the data holds.
                                        getValue(dtxh, newsheet, i, j, value, "Dw", m_Chinesestring[k].ToString());
                                        break;
                                    case "放大器":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "Fdq", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "保位阀":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "BwF", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "气控阀":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "Qkf", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "快排阀":
                                        if (Ys.Length == 2)
                                        {
                                            getZxq(dtxh, newsheet, i, j, value, "Kpf", m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), Ys[1].ToString());
                                        }
                                        break;
                                    case "配对法兰":
                                        getValueBase(dtxh, newsheet, i, j, value, "PdFl", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "大小头":
                                        getValueBase(dtxh, newsheet, i, j, value, "Dxt", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "散热片":
                                        getValueBase(dtxh, newsheet, i, j, value, "SrP", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "冷凝罐":
                                        getValueBase(dtxh, newsheet, i, j, value, "Lng", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "加长件":
                                        getValueBase(dtxh, newsheet, i, j, value, "Jcj", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "组合件":
                                        getValueBase(dtxh, newsheet, i, j, value, "Zhj", m_Chinesestring[k].ToString(), Ys);
                                        break;
                                    case "设计压力":
                                        getValue(dtxh, newsheet, i, j, value, "SjPress", m_Chinesestring[k].ToString());
                                        break;
                                    case "设计温度":
                                        getValue(dtxh, newsheet, i, j, value, "SjTemp", m_Chinesestring[k].ToString());
                                        break;
                                    case "自增序号":
                                        // Gives each record its position, 1 for the first row, 2
                                        // for the next, and so on.
                                        getValue(dtxh, newsheet, i, j, value, "ZzXh", m_Chinesestring[k].ToString());
                                        break;
                                    // Unknown tags stay in the cell as they are.
                                    default:

                                        break;

                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// 查询系统表数据
        /// </summary>
        /// <param name="dtxh"></param>
        /// <param name="ColumnName"></param>
        public static void UpdateSysBaseData(DataTable dtxh, String ColumnName)
        {

            // The table is changed in place. After the call ColumnName holds names, not IDs.
            for (int i = 0; i < dtxh.Rows.Count; i++)
            {
                // IsNullOrEmptyReturnZero turns an empty ID into 0 so the filter text stays valid.
                DataRow[] dr = StaticData.dtSysBase.Select("ID=" + Comm.IsNullOrEmptyReturnZero(dtxh.Rows[i][ColumnName].ToString()) + "");
                // Only the first matching row is used.
                if (dr.Length > 0)
                {
                    // The column must accept a string, because an ID column is being overwritten
                    // with a name.
                    dtxh.Rows[i][ColumnName] = dr[0]["Name"].ToString();
                }
                else
                {
                    // An unknown ID is cleared rather than left as a number.
                    dtxh.Rows[i][ColumnName] = "";
                }

            }

        }
        /// <summary>
        /// 查询系统表尺寸数据
        /// </summary>
        /// <param name="dtxh"></param>
        /// <param name="ColumnName"></param>
        public static void UpdateSysBaseKjData(DataTable dtxh, String ColumnName)
        {

            // Like UpdateSysBaseData, but chooses between the Name and inch columns by the row's
            // size unit.
            for (int i = 0; i < dtxh.Rows.Count; i++)
            {
                // An empty ID becomes 0 here, so the filter reads "ID=0" and the value is cleared
                // unless dtSysBase has a row with ID 0.
                DataRow[] dr = StaticData.dtSysBase.Select("ID=" + Comm.IsNullOrEmptyReturnZero(dtxh.Rows[i][ColumnName].ToString()) + "");
                if (dr.Length > 0)
                {
                    // The unit column is named through the StaticData.ColumnName enum, and its
                    // text is compared with the inch member's name.
                    if (dtxh.Rows[i][StaticData.ColumnName.尺寸单位.ToString()].ToString() == StaticData.SqlCcDwType.inch.ToString())
                    {
                        // Reads the lower-case "inch" column of the matching dtSysBase row.
                        dtxh.Rows[i][ColumnName] = dr[0]["inch"].ToString();
                    }
                    else
                    {
                        dtxh.Rows[i][ColumnName] = dr[0]["Name"].ToString();
                    }
                }
                else
                {
                    // Unknown IDs are cleared, as in UpdateSysBaseData.
                    dtxh.Rows[i][ColumnName] = "";
                }

            }

        }
        /// <summary>
        /// 更新介质名称
        /// </summary>
        /// <param name="dtxh"></param>
        /// <param name="ColumnName"></param>
        public static void UpdateJzMcData(DataTable dtxh, String ColumnName)
        {

            // Overwrites the medium name column with FluidName, chosen by medium type per row.
            for (int i = 0; i < dtxh.Rows.Count; i++)
            {
                // Type 184 reads dtLiquid. Every other type, including an empty one read as 0,
                // reads dtGas.
                if (Comm.IsNullOrEmptyReturnZero(dtxh.Rows[i]["JzLx"].ToString()) == 184)
                {
                    // Here the ID is quoted in the filter, unlike the unquoted lookups elsewhere.
                    DataRow[] dr = StaticData.dtLiquid.Select("ID='" + Comm.IsNullOrEmptyReturnZero(dtxh.Rows[i][ColumnName].ToString()) + "'");
                    // Only the first matching row's FluidName is used.
                    if (dr.Length > 0)
                    {
                        // If no row matches, the original ID text stays in the column.
                        dtxh.Rows[i][ColumnName] = dr[0]["FluidName"].ToString();
                    }
                }
                else
                {
                    // The gas lookup also quotes the ID, so the match works on the column's text
                    // form.
                    DataRow[] dr = StaticData.dtGas.Select("ID='" + Comm.IsNullOrEmptyReturnZero(dtxh.Rows[i][ColumnName].ToString()) + "'");
                    if (dr.Length > 0)
                    {
                        // An unmatched ID is left unchanged here too, unlike the clearing in
                        // UpdateSysBaseData.
                        dtxh.Rows[i][ColumnName] = dr[0]["FluidName"].ToString();
                    }




                }
            }

        }

        #endregion

        #region 导出项目修订

        /// <summary>
        /// Writes the pipe size in mm or inch, as the row's RdCcDw chooses, looked up by the Size
        /// text in dtPipeSch. Any RdCcDw other than "mm" takes the Inch column. An unknown size
        /// blanks the tag.
        /// </summary>
        public static void PGdCcth(string ID, String Thstr, String Yvalue, ICell cell, DataRow dr)
        {
            // Yvalue is the cell's current text, so other tags already replaced in the cell are
            // kept.
            DataRow[] nf = StaticData.dtPipeSch.Select("Size='" + ID + "'");
            if (nf.Length > 0)
            {
                // The unit is compared with the literal "mm". Any other text, including empty,
                // takes the Inch column.
                if (dr["RdCcDw"].ToString() == "mm")
                {
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Size"].ToString());
                    cell.SetCellValue(Yvalue);
                }
                else
                {

                    // Reads "Inch" with a capital I. DataRow resolves a column name that differs
                    // only in case when exactly one column matches.
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Inch"].ToString());
                    cell.SetCellValue(Yvalue);

                }

            }
            else
            {
                // An unknown size removes only this tag and keeps the rest of the cell's text.
                Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                cell.SetCellValue(Yvalue);

            }
        }


        /// <summary>
        /// 调用时的入口
        /// </summary>
        /// <param name="Whids"></param>
        public static void PrintDatasheets(String Whids)
        {
            // Any failure, including a missing template file or a failed save, ends the export and
            // is shown to the user.
            try
            {
                // Ordering by whid keeps the sheet order stable and matches the numbering used by
                // the 项目排序 tag.
                DataTable dtxh = Comm.ExecuteDataTable("Select * from WeiHao where whid in(" + SafeIdList(Whids) + ") order by whid   ");
                // With no rows, nothing is loaded and no file is saved.
                if (dtxh.Rows.Count > 0)
                {
                    // One helper, and so one workbook, holds every per-tag sheet until the save.
                    NPOIExcelHelper Ne = new NPOIExcelHelper();
                    // There is no existence check here. A missing file throws and the catch shows
                    // its message.
                    Ne.ReadExeclFile(System.AppDomain.CurrentDomain.BaseDirectory + "/Temp/xxb.xls");
                    // Counted before Print adds sheets, so only the original templates are removed
                    // afterwards.
                    int count = Ne.hssfworkbook.NumberOfSheets;
                    // One sheet per row, in whid order. A row whose template is missing is skipped
                    // by Print with a warning.
                    for (int i = 0; i < dtxh.Rows.Count; i++)
                    {

                        // The sheet is named after the whname column. NPOI rejects sheet names
                        // that repeat, and such an exception ends the whole export through the
                        // catch above.
                        Print(dtxh.Rows[i], Ne, dtxh.Rows[i]["whname"].ToString());

                    }
                    // Removes index 0 count times, the same way as in ToExeclByTemp, leaving only
                    // the per-tag sheets.
                    for (int i = 0; i < count; count--, i--, i++)
                    {
                        // Templates sit at the front because Print appends its clones after every
                        // existing sheet.
                        Ne.hssfworkbook.RemoveSheetAt(i);
                    }
                    // The save runs once after all rows are printed, so a single failing row stops
                    // the whole file.
                    Ne.ZjSave();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and nothing is rethrown.
                SqlMessageBox.MsgBoxWarning(ex.Message.ToString());
            }

        }
        /// <summary>
        /// 处理密度操作密度排转换
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="Thstr"></param>
        /// <param name="Yvalue"></param>
        /// <param name="cell"></param>
        public static void PthJzMd(DataRow dr, String Thstr, String Yvalue, ICell cell)
        {
            // Each density tag shows its stored value only when JzMdDw names the matching kind.
            // For example, with JzMdDw 49 and JzMdMax 820, "#最大操作密度#" becomes "820" and "#最大标准密度#"
            // becomes "".
            switch (Thstr)
            {
                case "最大标准密度":
                    // The standard density tags require JzMdDw 50. An empty JzMdDw reads as 0 and
                    // blanks them.
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 50)
                    {
                        // Max, normal and min map to JzMdMax, JzMdZc and JzMdMin in every group of
                        // this switch.
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdMax"].ToString());
                    }
                    else
                    {
                        // Blanking removes only the tag, and other text in the cell stays.
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "最小标准密度":
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 50)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdMin"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "正常标准密度":
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 50)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdZc"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "最大操作密度":
                    // The operating density tags require JzMdDw 49.
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 49)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdMax"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "最小操作密度":
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 49)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdMin"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "正常操作密度":
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 49)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdZc"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "最大分子量":
                    // The molecular weight tags require JzMdDw 52.
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 52)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdMax"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "最小分子量":
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 52)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdMin"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "正常分子量":
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 52)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdZc"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "最大比重":
                    // The specific gravity tags require JzMdDw 51.
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 51)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdMax"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "最小比重":
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 51)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdMin"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                case "正常比重":
                    if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"].ToString()) == 51)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", dr["JzMdZc"].ToString());
                    }
                    else
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    }
                    break;
                default:
                    // Any other tag passed here is blanked.
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                    break;
            }
            // The cell is written in every branch.
            cell.SetCellValue(Yvalue);
        }

        /// <summary>
        /// 处理阀后压力单位
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="Thstr"></param>
        /// <param name="Yvalue"></param>
        /// <param name="cell"></param>
        public static void FhYcDw(DataRow dr, String Thstr, String Yvalue, ICell cell)
        {
            // FhYlDw holds the dtSysBase ID of the unit shared by downstream pressure and pressure
            // drop. RdFhYc below decides which of the two it describes.
            DataRow[] nf = StaticData.dtSysBase.Select("ID=" + dr["FhYlDw"].ToString());
            // If the unit is not found, the cell is written back with the tag still in it.
            if (nf.Length > 0)
            {
                // In PressIn mode the stored unit belongs to downstream pressure, so 阀后压力单位 shows it as
                // it is. 压差单位 shows it with "(A)" and "(G)" removed, because a difference has no
                // gauge or absolute reference.
                if (dr["RdFhYc"].ToString() == StaticData.SqlFhycType.PressIn.ToString())
                {
                    // Any other Thstr leaves the text unchanged in this mode.
                    if (Thstr == "阀后压力单位")
                    {
                        // For example, a stored Name "bar(G)" is shown as "bar(G)" for 阀后压力单位 and
                        // as "bar" for 压差单位.
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Name"].ToString());
                    }
                    else if (Thstr == "压差单位")
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Name"].ToString().Replace("(A)", "").Replace("(G)", ""));
                    }
                }
                else
                {
                    // Otherwise the stored unit belongs to the drop, so 压差单位 uses it as it is.
                    // 阀后压力单位 gets "(G)" when RdYlDw is "Gage" and "(A)" for any other value.
                    if (Thstr == "压差单位")
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Name"].ToString());
                    }
                    else if (Thstr == "阀后压力单位")
                    {
                        // RdYlDw must be exactly "Gage". Any other value, including empty, gives
                        // "(A)".
                        if (dr["RdYlDw"].ToString() == "Gage")
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Name"].ToString() + "(G)");
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Name"].ToString() + "(A)");
                        }
                    }
                }
            }

            // The cell is written on every path, with or without a replacement.
            cell.SetCellValue(Yvalue);

        }

        #region  各转换
        /// <summary>
        /// 处理通用的转换如壁厚 等等
        /// </summary>
        /// <param name="ID">业务库表的ID</param>
        /// <param name="Thstr"></param>
        /// <param name="Yvalue"></param>
        /// <param name="cell"></param>
        /// <param name="Ys"></param>
        public static void Pth(string ID, String Thstr, String Yvalue, ICell cell, string[] Ys)
        {
            // An empty ID skips the lookup. A plain tag is blanked. The ':' form is removed only
            // together with a following newline, and is replaced by a[0], so without a newline the
            // tag stays visible.
            if (ID == "")
            {
                // A plain tag with an empty ID is simply blanked.
                if (Ys.Length == 1)
                {
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                }
                else if (Ys.Length == 2)
                {
                    // The option text after ':' has the same "X?Y,Z" shape as in getValueBase.
                    string Columns = Ys[1].ToString();
                    string[] strs = Columns.Split('?');
                    if (strs.Length == 2)
                    {
                        string[] a = strs[1].Split(',');

                        // Only a[0] is read on this path, so a suffix without a comma still works
                        // here.
                        Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#" + '\n'), a[0].ToString());

                    }
                }
                // The return keeps the dtSysBase filter from being built with an empty ID.
                cell.SetCellValue(Yvalue);
                return;
            }

            // ID is joined into the filter unquoted and must be numeric text.
            DataRow[] nf = StaticData.dtSysBase.Select("ID=" + ID);

            // Only the first matching row is used, as in getValueBase.
            if (nf.Length > 0)
            {
                // For example "#公称压力#" with ID 31 becomes the Name of dtSysBase row 31.
                if (Ys.Length == 1)
                {
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Name"].ToString());
                }
                else if (Ys.Length == 2)
                {
                    // The same X?Y,Z rule as getValueBase, applied to a single row rather than a
                    // column of records.
                    string Columns = Ys[1].ToString();
                    string[] strs = Columns.Split('?');
                    if (strs.Length == 2)
                    {
                        string[] a = strs[1].Split(',');

                        // The match is exact and case-sensitive: "Std" does not match "std".
                        if (strs[0].ToString() == nf[0]["Name"].ToString())
                        {
                            // For an empty a[0], the tag and its newline are removed together, so
                            // no blank line is left behind.
                            if (a[0].ToString() == "")
                            {
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#" + '\n'), a[0].ToString());
                            }

                            // Catches the tag without a newline, or with a non-empty a[0].
                            Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), a[0].ToString());

                        }
                        else
                        {
                            // A mismatch prints the prefix and the actual name, for example
                            // "Opt:Cast". This requires a comma in the option text.
                            Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), a[1].ToString() + ":" + nf[0]["Name"].ToString());
                        }
                    }
                }

                // Written for every Ys length. With more than one ':' the text goes back
                // unchanged.
                cell.SetCellValue(Yvalue);

            }
            else
            {
                // The not-found path follows the same rule as the empty-ID path.
                if (Ys.Length == 1)
                {
                    // An unknown ID blanks a plain tag, the same as an empty ID.
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                }
                else if (Ys.Length == 2)
                {
                    string Columns = Ys[1].ToString();
                    string[] strs = Columns.Split('?');
                    if (strs.Length == 2)
                    {
                        string[] a = strs[1].Split(',');

                        // As on the empty-ID path, only the tag followed by a newline is replaced.
                        Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#" + '\n'), a[0].ToString());


                    }


                }
                // Written even when nothing changed, which leaves the cell as it was.
                cell.SetCellValue(Yvalue);

            }

        }

        /// <summary>
        /// 处理介质名称的转换
        /// </summary>
        /// <param name="JzMc"></param>
        /// <param name="JzLx"></param>
        /// <param name="dr"></param>
        /// <param name="Thstr"></param>
        /// <param name="Yvalue"></param>
        /// <param name="cell"></param>
        /// <param name="Ys"></param>
        public static void GetJzMc(String JzMc, String JzLx, DataRow dr, String Thstr, String Yvalue, ICell cell, string[] Ys)
        {
            // An unknown ID in this branch leaves the cell untouched, tag included. The other
            // branch blanks it.
            if (JzLx == 184.ToString())
            {
                // Medium type 184 reads dtYtCs. An empty JzMc becomes 0, so the filter stays
                // valid.
                DataRow[] nf = StaticData.dtYtCs.Select("ID=" + Comm.IsNullOrEmptyReturnZero(JzMc));
                // Only the first matching row is used.
                if (nf.Length > 0)
                {
                    // A bare "#介质名称#" prints the fluid name from the table.
                    if (Ys.Length == 1)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["FluidName"].ToString());
                        cell.SetCellValue(Yvalue);
                    }
                    else if (Ys.Length == 2)
                    {
                        // The suffix picks a property. For example "#介质名称:分子式#" prints the Formula
                        // column.
                        switch (Ys[1])
                        {
                            // The table value is printed as it is, with no unit added.
                            case "分子式":
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), nf[0]["Formula"].ToString());
                                cell.SetCellValue(Yvalue);
                                break;
                            // For this type the molecular weight comes from the medium table, not
                            // from the row.
                            case "分子量":
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), nf[0]["MolecularWeight"].ToString());
                                cell.SetCellValue(Yvalue);
                                break;
                            // Critical pressure is read from the medium table for this type only.
                            // The other branch blanks it.
                            case "临界压力":
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), nf[0]["CriticalPress"].ToString());
                                cell.SetCellValue(Yvalue);
                                break;
                            case "比重":
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), nf[0]["Gravity"].ToString());
                                cell.SetCellValue(Yvalue);
                                break;
                            // The specific heat ratio is read from the table in both branches.
                            case "绝热指数":
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), nf[0]["SpecificHeatRatio"].ToString());
                                cell.SetCellValue(Yvalue);
                                break;
                            case "操作密度":
                                // For this type, 操作密度 always takes JzMdMax from the row, without
                                // checking JzMdDw.
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), dr["JzMdMax"].ToString());//最大操作密度
                                cell.SetCellValue(Yvalue);
                                break;
                            // An unknown suffix blanks the tag and still writes the cell.
                            default:
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), "");
                                cell.SetCellValue(Yvalue);
                                break;

                        }
                    }
                }

            }
            else
            {

                // Every type other than 184 reads dtQtCs, with the same empty-to-0 handling.
                DataRow[] nf = StaticData.dtQtCs.Select("ID=" + Comm.IsNullOrEmptyReturnZero(JzMc));
                if (nf.Length > 0)
                {
                    // A bare tag prints FluidName, as in the first branch.
                    if (Ys.Length == 1)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["FluidName"].ToString());
                        cell.SetCellValue(Yvalue);
                    }
                    else if (Ys.Length == 2)
                    {
                        // Unlike the first branch, most properties here come from the row's own
                        // density values.
                        switch (Ys[1])
                        {
                            case "分子式":
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), nf[0]["Formula"].ToString());
                                cell.SetCellValue(Yvalue);
                                break;
                            case "分子量":
                                // For other types, molecular weight, standard density and specific
                                // gravity come from the row's max values. They are shown only when
                                // JzMdDw names that kind (52, 50, 51), and are blank otherwise.
                                if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"]) == 52)
                                {
                                    Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), dr["JzMdMax"].ToString());//最大分子量
                                }
                                else
                                {
                                    Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), "");//最大分子量

                                }
                                cell.SetCellValue(Yvalue);
                                break;
                            case "标准密度":
                                // Standard density follows the same rule with JzMdDw 50.
                                if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"]) == 50)
                                {
                                    Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), dr["JzMdMax"].ToString());//最大标准密度
                                }
                                else
                                {
                                    Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), "");//最大标准密度
                                }
                                cell.SetCellValue(Yvalue);
                                break;
                            case "临界压力":
                                // Critical pressure is always blank for this type.
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), "");
                                cell.SetCellValue(Yvalue);
                                break;
                            case "比重":
                                // Specific gravity follows the same rule with JzMdDw 51.
                                if (Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"]) == 51)
                                {
                                    Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), dr["JzMdMax"].ToString());//最大比重
                                }
                                else
                                {
                                    Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), "");//最大比重
                                }
                                cell.SetCellValue(Yvalue);
                                break;
                            case "操作密度":
                                // Operating density is shown when JzMdDw is 49, or when JzLx is
                                // 186 whatever the density kind.
                                if (!(Comm.IsNullOrEmptyReturnZero(dr["JzMdDw"]) == 49 || JzLx == 186.ToString()))
                                {
                                    Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), "");

                                }
                                else
                                {
                                    Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), dr["JzMdMax"].ToString());
                                }
                                cell.SetCellValue(Yvalue);
                                break;
                            case "绝热指数":
                                // Read from the table, as in the first branch.
                                Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), nf[0]["SpecificHeatRatio"].ToString());
                                cell.SetCellValue(Yvalue);
                                // A suffix with no case here leaves the tag in the text and does
                                // not write the cell.
                                break;
                        }
                    }
                }
                else
                {
                    // An unknown medium ID blanks the tag in this branch, both bare and suffixed.
                    if (Ys.Length == 1)
                    {
                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                        cell.SetCellValue(Yvalue);
                    }
                    else if (Ys.Length == 2)
                    {
                        // A tag with more than one ':' is neither blanked nor written here.
                        Yvalue = Yvalue.Replace(("#" + Thstr + ":" + Ys[1].ToString() + "#"), "");
                        cell.SetCellValue(Yvalue);
                    }


                }


            }
        }


        /// <summary>
        /// 处理介质名称的转换
        /// </summary>
        /// <param name="dtxh"></param>
        /// <param name="sheet"></param>
        /// <param name="r"></param>
        /// <param name="c"></param>
        /// <param name="Yvalue"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Thstr"></param>
        public static void GetJzMc(DataTable dtxh, ISheet sheet, int r, int c, String Yvalue, String ColumnName, String Thstr)
        {
            // Same record-to-row walk as getValue. The medium table is chosen per record by that
            // record's JzLx.
            for (int i = 0; i < dtxh.Rows.Count; i++)
            {
                IRow row = sheet.GetRow(r + i);
                if (row == null)
                {
                    row = sheet.CreateRow(r + i);
                }
                ICell cell = row.GetCell(c);

                if (cell == null)
                {
                    cell = row.CreateCell(c);
                }

                // As in the other helpers, the template text seeds blank cells, and lower cells
                // keep their own text.
                string value = Yvalue;
                if (cell.ToString().Trim() != "")
                {
                    value = cell.ToString().Trim().ToString();
                }
                //未选介质的位号留空,同getValueBase
                if (dtxh.Rows[i][ColumnName].ToString() == "")
                {
                    // Clearing the whole cell also drops any other tags it held for this record.
                    cell.SetCellValue("");
                    continue;
                }

                // JzLx is compared as text with "184", so any other text, empty included, takes
                // the dtQtCs branch.
                if (dtxh.Rows[i]["JzLx"].ToString() == 184.ToString())
                {
                    // The ID comes straight from the JzMc column rather than from ColumnName. The
                    // empty check above ran on ColumnName.
                    DataRow[] nf = StaticData.dtYtCs.Select("ID=" + dtxh.Rows[i]["JzMc"] + "");
                    // When no match is found the cell is not written, so the lower row keeps
                    // whatever it held before.
                    if (nf.Length > 0)
                    {
                        value = value.Replace("#" + Thstr + "#", nf[0]["FluidName"].ToString());
                        cell.SetCellValue(value);
                    }
                }
                else
                {
                    // Same FluidName lookup against dtQtCs for the other medium types.
                    DataRow[] nf = StaticData.dtQtCs.Select("ID=" + dtxh.Rows[i]["JzMc"] + "");
                    if (nf.Length > 0)
                    {
                        value = value.Replace("#" + Thstr + "#", nf[0]["FluidName"].ToString());
                        cell.SetCellValue(value);
                    }
                }
            }

        }

        /// <summary>
        /// 是否转换
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Thstr"></param>
        /// <param name="Yvalue"></param>
        /// <param name="cell"></param>
        public static void PthDemo(string ID, String Thstr, String Yvalue, ICell cell)
        {

            // The ID is joined into the filter as it is, unlike PCcxth, which passes its ID
            // through IsNullOrEmptyReturnZero.
            DataRow[] nf = StaticData.dtSysBase.Select("ID=" + ID + "");

            // If no row matches, the cell is not written and the tag stays visible.
            if (nf.Length > 0)
            {
                if (Thstr == "是否平衡")
                {
                    // Only the text before the first comma of Demo is printed. For example Demo
                    // "A,B" gives "A", and a Demo without a comma is printed whole.
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Demo"].ToString().Split(',')[0]);
                    cell.SetCellValue(Yvalue);
                }
                else
                {
                    // Any other Thstr prints the whole Demo text.
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Demo"].ToString());
                    cell.SetCellValue(Yvalue);
                }


            }
        }

        /// <summary>
        /// 附件转换
        /// </summary>
        /// <param name="Thstr"></param>
        /// <param name="Yvalue"></param>
        /// <param name="cell"></param>
        /// <param name="ColumnName"></param>
        /// <param name="dr"></param>
        /// <param name="Column"></param>
        public static void PFjth(String Thstr, String Yvalue, ICell cell, string ColumnName, DataRow dr, string Column)
        {
            // An accessory that is not selected removes its tag and returns before any lookup.
            if (dr[ColumnName].ToString() == "")
            {
                Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                cell.SetCellValue(Yvalue);
                return;
            }
            // The same ColumnName-to-table mapping as getZxq, applied to a single row.
            switch (ColumnName.ToLower())
            {
                case "zxqxh":
                    // ZxqLx chooses the actuator table. Only 764 and 908 check that Column exists
                    // and blank the tag when it does not. The 765 and 909 tables index Column
                    // directly.
                    switch (Comm.IsNullOrEmptyReturnZero(dr["ZxqLx"].ToString()))
                    {

                        // Code 764 reads dtQdZxq, checking first that the requested field exists.
                        case 764:
                            {

                                // Only the first matching model row is used.
                                DataRow[] nf = StaticData.dtQdZxq.Select("ID=" + dr[ColumnName].ToString());
                                if (nf.Length > 0)
                                {

                                    // A field name that the table lacks blanks the tag instead of
                                    // throwing.
                                    if (StaticData.dtQdZxq.Columns.Contains(Column))
                                    {
                                        Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                                        cell.SetCellValue(Yvalue);
                                    }
                                    else
                                    {
                                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                                        cell.SetCellValue(Yvalue);
                                    }


                                }
                                else
                                {
                                    Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                                    cell.SetCellValue(Yvalue);

                                }
                                break;
                            }
                        // Code 908 reads dtQdJxcZxq with the same field check.
                        case 908:
                            {
                                DataRow[] nf = StaticData.dtQdJxcZxq.Select("ID=" + dr[ColumnName].ToString());
                                if (nf.Length > 0)
                                {
                                    if (StaticData.dtQdJxcZxq.Columns.Contains(Column))
                                    {
                                        Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                                        cell.SetCellValue(Yvalue);
                                    }
                                    else
                                    {
                                        Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                                        cell.SetCellValue(Yvalue);
                                    }
                                }
                                else
                                {
                                    Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                                    cell.SetCellValue(Yvalue);

                                }
                                break;
                            }

                        // Codes 765 and 909 share dtDdZxq.
                        case 765:
                        case 909:
                            {
                                // Codes 765 and 909 read dtDdZxq.
                                DataRow[] nf = StaticData.dtDdZxq.Select("ID=" + dr[ColumnName].ToString());
                                if (nf.Length > 0)
                                {
                                    // Here Column is indexed without a Contains check.
                                    Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                                    cell.SetCellValue(Yvalue);
                                }
                                else
                                {
                                    Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                                    cell.SetCellValue(Yvalue);

                                }
                                break;
                            }
                        // Any other ZxqLx, including an empty one read as 0, blanks the tag.
                        default:
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                            break;
                    }
                    break;
                // 定位器 reaches this case with ColumnName "Dwq". Its field comes from the tag
                // suffix.
                case "dwq":
                    {
                        DataRow[] nf = StaticData.dtDwq.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);

                        }
                        break;
                    }
                // 自力式执行器 reaches this case with ColumnName "ZlsZxq".
                case "zlszxq":
                    {
                        DataRow[] nf = StaticData.dtZlsZxq.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);

                        }
                        break;
                    }
                // 手轮 with a ":field" suffix reaches this case with ColumnName "Slxh".
                case "slxh":
                    {
                        DataRow[] nf = StaticData.dtSlXh.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);

                        }
                        break;
                    }
                // 限位开关 reaches this case with ColumnName "XwKg". Not-found starts from the passed
                // text, unlike getZxq's xwkg case.
                case "xwkg":
                    {
                        DataRow[] nf = StaticData.dtXwKg.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }
                // 减压阀 reaches this case with ColumnName "JyF".
                case "jyf":
                    {
                        DataRow[] nf = StaticData.dtJyf.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }
                // 电磁阀 reaches this case with ColumnName "Dcf".
                case "dcf":
                    {
                        DataRow[] nf = StaticData.dtDcf.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }
                // 放大器 reaches this case with ColumnName "Fdq".
                case "fdq":
                    {
                        DataRow[] nf = StaticData.dtFdq.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }
                // 阀位变送器 reaches this case with ColumnName "FwBsq".
                case "fwbsq":
                    {
                        DataRow[] nf = StaticData.dtFwbsq.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }
                // 保位阀 reaches this case with ColumnName "BwF".
                case "bwf":
                    {
                        DataRow[] nf = StaticData.dtBwf.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }
                // 气控阀 reaches this case with ColumnName "Qkf".
                case "qkf":
                    {
                        DataRow[] nf = StaticData.dtQkf.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }
                // 快排阀 reaches this case with ColumnName "Kpf".
                case "kpf":
                    {
                        DataRow[] nf = StaticData.dtKpf.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }

                // Reads dtCqg. A ColumnName that matches no case writes nothing, and the tag
                // stays.
                case "cqg":
                    {
                        DataRow[] nf = StaticData.dtCqg.Select("ID=" + dr[ColumnName].ToString());
                        if (nf.Length > 0)
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0][Column].ToString());
                            cell.SetCellValue(Yvalue);
                        }
                        else
                        {
                            Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                            cell.SetCellValue(Yvalue);
                        }
                        break;
                    }
            }


        }

        /// <summary>
        /// 处理尺寸类的转换 Dn dn50 inch
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Thstr"></param>
        /// <param name="Yvalue"></param>
        /// <param name="cell"></param>
        /// <param name="dr"></param>
        public static void PCcxth(string ID, String Thstr, String Yvalue, ICell cell, DataRow dr)
        {

            // An empty ID becomes 0, so the filter stays valid and most likely matches nothing.
            DataRow[] nf = StaticData.dtSysBase.Select("ID=" + Comm.IsNullOrEmptyReturnZero(ID) + "");
            if (nf.Length > 0)
            {
                // Only the exact text "mm" prints Name. Any other unit, including empty, prints
                // Inch.
                if (dr["RdCcDw"].ToString() == "mm")
                {
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Name"].ToString());
                    cell.SetCellValue(Yvalue);
                }
                else
                {

                    // Inch is read with a capital I, while UpdateSysBaseKjData reads "inch".
                    // DataRow resolves either when only one column matches.
                    Yvalue = Yvalue.Replace("#" + Thstr + "#", nf[0]["Inch"].ToString());
                    cell.SetCellValue(Yvalue);

                }

            }
            else
            {
                // A size ID not found in dtSysBase blanks only this tag.
                Yvalue = Yvalue.Replace("#" + Thstr + "#", "");
                cell.SetCellValue(Yvalue);

            }
        }
        #endregion

        /// <summary>
        /// Builds one sheet for one tag row. It clones the template sheet named by the valve type
        /// plus the medium type, and then replaces every "#tag#" in place in that sheet.
        /// </summary>
        public static void Print(DataRow dr, NPOIExcelHelper Ne, String SheetName)
        {
            // Assigned below from CloneSheet once the template is found.
            ISheet newsheet = null;

            // Built from the valve type name plus a medium suffix, and used as the template sheet
            // name.
            string SheetNameType = "";
            // The template name is the FmLx Name plus 液体, 气体 or 蒸汽 for JzLx 184, 185 or 186. Any
            // other JzLx adds nothing. If FmLx is not found, the name is only the suffix.
            DataRow[] pd = StaticData.dtSysBase.Select("ID=" + Comm.IsNullOrEmptyReturnZero(dr["FmLx"].ToString()));
            // FmLx is a dtSysBase ID. An empty value becomes 0, so the filter stays valid.
            if (pd.Length > 0)
            {
                // For example, a type Name "Globe" with JzLx 185 gives the template name
                // "Globe气体".
                SheetNameType = pd[0]["Name"].ToString();
            }
            // The three checks exclude each other, so at most one suffix is added.
            if (dr["JzLx"].ToString() == 184.ToString())
            {
                SheetNameType = SheetNameType + "液体";
            }
            if (dr["JzLx"].ToString() == 185.ToString())
            {
                SheetNameType = SheetNameType + "气体";
            }
            if (dr["JzLx"].ToString() == 186.ToString())
            {
                SheetNameType = SheetNameType + "蒸汽";
            }
            // GetSheet returns null when no sheet has that name, which the next check handles.
            ISheet msheet = Ne.hssfworkbook.GetSheet(SheetNameType);

            // A missing template warns once for this row and skips it. Other rows still print.
            if (msheet == null)
            {
                // The warning repeats for each row that has a missing template, and there is no
                // sheet for that row.
                SqlMessageBox.MsgBoxWarning("模板不存在！");
                return;
            }
            // The clone goes after every existing sheet, so templates stay at the front for the
            // removal loop in PrintDatasheets.
            newsheet = Ne.hssfworkbook.CloneSheet(Ne.hssfworkbook.GetSheetIndex(msheet));

            //位号名称可含工作表名不允许的字符(如复制的"[复制]")
            Ne.hssfworkbook.SetSheetName(Ne.hssfworkbook.GetSheetIndex(newsheet), WorkbookUtil.CreateSafeSheetName(SheetName));

            // LastRowNum is read on every pass, but this path never creates rows, so the bound
            // does not change.
            for (int i = 0; i <= newsheet.LastRowNum; i++)
            {
                // Template rows without content are missing and are skipped.
                if (newsheet.GetRow(i) == null)
                    continue;
                // LastCellNum is one past the last cell. The extra index finds null and is
                // skipped.
                for (int j = 0; j <= newsheet.GetRow(i).LastCellNum; j++)
                {

                    // Missing cells come back as null and are skipped below.
                    ICell cell = newsheet.GetRow(i).GetCell(j);
                    if (cell != null)
                    {
                        // The cell text is read once here. The formula step below does not change
                        // value.
                        string value = Comm.IsNullOrEmptyReturnEmpty(cell.ToString());
                        if (!Comm.IsNullOrEmpty(value))
                        {
                            // For a formula cell ToString gives the formula text, kept for
                            // restoring after evaluation.
                            string originalValue = cell.ToString();
                            // As in ToExcel, the formula is evaluated and then restored so the
                            // cell still holds the formula. A failed evaluation also restores it.
                            try
                            {
                                // A new evaluator per non-blank cell, used only for formula cells.
                                HSSFFormulaEvaluator formulaEvaluator = new HSSFFormulaEvaluator(Ne.hssfworkbook);
                                if (cell.CellType == CellType.Formula)
                                {
                                    formulaEvaluator.EvaluateInCell(cell);
                                    cell.SetCellFormula(originalValue);
                                }

                            }
                            catch (Exception)
                            {
                                // Restores the template formula if evaluation threw.
                                cell.SetCellFormula(originalValue);
                            }


                        }
                        // Only text holding '#' goes through tag replacement. The check uses the
                        // text read before evaluation.
                        if (Comm.IsNullOrEmptyReturnEmpty(value).Contains("#"))
                        {
                            // Any exception while filling one cell stops the remaining tags of
                            // that cell only. Earlier tags in it stay replaced, and the loop goes
                            // on to the next cell.
                            try
                            {

                                // A working copy consumed by the scan below.
                                string newvalue = value.ToString();
                                // Replaced by the current cell text before each tag is handled.
                                string newstr = value.ToString();
                                // Holds the tag names in the order they appear, one per '#' pair.
                                ArrayList m_Chinesestring = new ArrayList();
                                // Collects names between '#' pairs. "#最大DP#/#正常DP#" gives "最大DP"
                                // and "正常DP".
                                while (newvalue.Contains("#"))
                                {
                                    // Finds the next opening '#'. The loop condition guarantees
                                    // there is one.
                                    int indexstart = newvalue.IndexOf("#");
                                    int indexend = -1;
                                    if (indexstart > -1)
                                    {
                                        newvalue = newvalue.Substring(indexstart + 1);
                                        indexend = newvalue.IndexOf("#");
                                    }
                                    // With no closing '#', newvalue no longer holds '#', and the
                                    // loop ends.
                                    if (indexend > -1)
                                    {
                                        m_Chinesestring.Add(newvalue.Substring(0, indexend).Trim());
                                        newvalue = newvalue.Substring(indexend + 1);
                                    }
                                }

                                // Tags are handled in cell order, and each case writes the cell
                                // before the next tag.
                                for (int k = 0; k < m_Chinesestring.Count; k++)
                                {
                                    // The cell is re-read for each tag so replacements build up.
                                    // Helper methods write the cell themselves, and the next tag
                                    // starts from that result.
                                    newstr = cell.ToString();
                                    // The full text with any ':' suffix is kept for Split.
                                    string val = m_Chinesestring[k].ToString();
                                    // Ys[0] picks the case. Ys[1] is the suffix for coded and
                                    // accessory tags.
                                    string[] Ys = val.Split(':');
                                    // The list entry becomes the bare name used in the switch and
                                    // in the plain Replace calls.
                                    m_Chinesestring[k] = Ys[0].ToString();
                                    // A name that matches no case writes nothing, so that tag
                                    // stays visible in the sheet.
                                    switch (m_Chinesestring[k].ToString())
                                    {
                                        case "客户":
                                            // Plain tags replace "#name#" with the row value and
                                            // write the cell at once.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["KhName"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最终用户":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ZzYh"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "项目名称":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ItemName"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "用途":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["yongtu"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        // Prints the stored JzMcSc text as it is, with no lookup.
                                        case "介质名称输出":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzMcSc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "项目排序":
                                            {
                                                // The tag's position within its project, counted
                                                // from 1. For example, whids 5, 9 and 12 in the same
                                                // item give 1, 2 and 3 for 5, 9 and 12. The IDs pass
                                                // through IsNullOrEmptyReturnZero before they are
                                                // joined into the SQL.
                                                DataTable dtExpr = Comm.ExecuteDataTable("Select count(0)+1 from Weihao where  whid<" + Comm.IsNullOrEmptyReturnZero(dr["WhID"].ToString()) + " AND ItemID=" + Comm.IsNullOrEmptyReturnZero(dr["ItemID"].ToString()) + "");
                                                // The count query returns a single row and column,
                                                // read at [0][0].
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dtExpr.Rows[0][0].ToString());
                                                cell.SetCellValue(newstr);
                                                break;
                                            }
                                        case "项目位号数":
                                            {
                                                // The total number of tags in the same project, read
                                                // with a new query each time this tag appears.
                                                DataTable dtExpr = Comm.ExecuteDataTable("Select count(0) from Weihao where  ItemID=" + Comm.IsNullOrEmptyReturnZero(dr["ItemID"].ToString()) + "");
                                                // For example, a project with whids 5, 9 and 12
                                                // prints 3 on each of its sheets.
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dtExpr.Rows[0][0].ToString());
                                                cell.SetCellValue(newstr);
                                                break;
                                            }
                                        case "数量":

                                            // The quantity is copied as text from amount.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["amount"].ToString());

                                            cell.SetCellValue(newstr);
                                            break;
                                        case "位号":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["weihao"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "位号名称":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["WhName"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "外径":

                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["wj"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "壁厚":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["bh"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "询价单号":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["InquiryNo"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "报价单号":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["QuotationNo"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "序号":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["xh"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;

                                        case "额定CV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Ecv"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "管道编号":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["gdbh"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "介质类型":
                                            // The medium type is a dtSysBase ID, so it goes
                                            // through Pth for its Name.
                                            Pth(dr["JzLx"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀门名称":

                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["fmmc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "国家":

                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Country"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "流量特性":
                                            // Coded fields go through Pth, which supports the
                                            // "name:X?Y,Z" option form.
                                            Pth(dr["LlTx"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "公称通径":
                                            // The nominal size prints Name or Inch depending on
                                            // RdCcDw, through PCcxth.
                                            PCcxth(dr["GcTj"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, dr);
                                            break;
                                        case "额定行程":
                                            // Rated travel is the Demo field of the GcTj size row.
                                            // An empty GcTj is blanked without a lookup.
                                            if (dr["GcTj"].ToString() == "")
                                            {
                                                // Skipping the lookup keeps the filter from being
                                                // built as "ID=".
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                                cell.SetCellValue(newstr);
                                            }
                                            else
                                            {
                                                // The GcTj ID is joined into the filter unquoted.
                                                DataRow[] nf = StaticData.dtSysBase.Select("ID=" + dr["GcTj"].ToString() + "");

                                                if (nf.Length > 0)
                                                {
                                                    // The Demo column of the size row is printed as it
                                                    // is.
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", nf[0]["Demo"].ToString());
                                                    cell.SetCellValue(newstr);
                                                }
                                                else
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                                    cell.SetCellValue(newstr);

                                                }
                                            }

                                            break;
                                        case "管道尺寸":
                                            // PGdCcth looks the pipe size up as text and picks mm
                                            // or inch.
                                            PGdCcth(dr["GdCc"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, dr);
                                            break;
                                        case "泄漏量":
                                            {

                                                // Leakage comes from SqlJs.JsXlz. XlECv is used when
                                                // present, and ECv otherwise.
                                                XlData sjsj = new XlData();
                                                // An empty XlECv falls back to ECv.
                                                if (dr["XlECv"].ToString() != "")
                                                {
                                                    sjsj.Cv = Comm.IsNullOrEmptyReturnDZero(dr["XlECv"].ToString());
                                                }
                                                else
                                                {
                                                    sjsj.Cv = Comm.IsNullOrEmptyReturnDZero(dr["ECv"].ToString());
                                                }
                                                // With no SyYc, Yc keeps its default and P1 below is
                                                // 100 plus that default.
                                                if (dr["SyYc"].ToString() != "")
                                                {
                                                    sjsj.Yc = Comm.IsNullOrEmptyReturnDZero(dr["SyYc"].ToString());
                                                }
                                                // P1 is 100 plus the test pressure drop. For
                                                // example, SyYc 350 gives P1 450. An empty SyYc
                                                // leaves Yc at its default.
                                                sjsj.P1 = 100 + sjsj.Yc;
                                                sjsj.D = Comm.IsNullOrEmptyReturnDZero(dr["FzZj"].ToString());//阀座直径
                                                // SyJz code 719 chooses the Qt medium, and any other
                                                // value chooses Water.
                                                if (Comm.IsNullOrEmptyReturnZero(dr["SyJz"].ToString()) == (int)XlData.SyJz.Qt)
                                                {
                                                    // Only code 719 selects Qt. Any other code,
                                                    // including empty, selects Water below.
                                                    sjsj._SyJz = XlData.SyJz.Qt;
                                                }
                                                else
                                                {
                                                    sjsj._SyJz = XlData.SyJz.Water;
                                                }
                                                // XlDJ codes 712 to 716 map to classes Ⅱ to Ⅵ. Other
                                                // codes leave _XlDJ at its default.
                                                if (Comm.IsNullOrEmptyReturnZero(dr["XlDJ"].ToString()) == (int)XlData.XlDJ.Ⅱ)
                                                {
                                                    sjsj._XlDJ = XlData.XlDJ.Ⅱ;
                                                }
                                                else if (Comm.IsNullOrEmptyReturnZero(dr["XlDJ"].ToString()) == (int)XlData.XlDJ.Ⅲ)
                                                {
                                                    sjsj._XlDJ = XlData.XlDJ.Ⅲ;
                                                }
                                                else if (Comm.IsNullOrEmptyReturnZero(dr["XlDJ"].ToString()) == (int)XlData.XlDJ.Ⅳ)
                                                {
                                                    sjsj._XlDJ = XlData.XlDJ.Ⅳ;
                                                }
                                                else if (Comm.IsNullOrEmptyReturnZero(dr["XlDJ"].ToString()) == (int)XlData.XlDJ.Ⅴ)
                                                {
                                                    sjsj._XlDJ = XlData.XlDJ.Ⅴ;
                                                }
                                                else if (Comm.IsNullOrEmptyReturnZero(dr["XlDJ"].ToString()) == (int)XlData.XlDJ.Ⅵ)
                                                {
                                                    sjsj._XlDJ = XlData.XlDJ.Ⅵ;
                                                }

                                                // JsXlz reads the filled inputs and stores the
                                                // leakage in Xll, which is printed next.
                                                SqlJs.JsXlz(sjsj);

                                                // Xll is printed with its default ToString
                                                // formatting, with no rounding.
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", sjsj.Xll.ToString());
                                                cell.SetCellValue(newstr);
                                                break;
                                            }
                                        case "试验介质":
                                            {

                                                // Code 719 prints "Gas" and everything else prints
                                                // "Water", matching the medium chosen for leakage
                                                // above.
                                                int SyJz = Comm.IsNullOrEmptyReturnZero(dr["SyJz"].ToString());
                                                // The same 719 test as the leakage medium above, so
                                                // the two tags agree.
                                                if (SyJz == (int)XlData.SyJz.Qt)
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "Gas");
                                                    cell.SetCellValue(newstr);
                                                }
                                                else
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "Water");
                                                    cell.SetCellValue(newstr);
                                                }
                                                break;
                                            }
                                        case "试验压差":
                                            // An empty test drop prints the fixed "3.5Bar", which
                                            // matches 350/100 for a stored value of 350.
                                            if (dr["SyYc"].ToString() != "")
                                            {
                                                // The stored drop is divided by 100 for Bar. For
                                                // example, 350 gives "3.5Bar". An empty value prints
                                                // the fixed "3.5Bar".
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Comm.IsNullOrEmptyReturnDZero(dr["SyYc"].ToString()) / 100) + "Bar");
                                                cell.SetCellValue(newstr);
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "3.5Bar");
                                                cell.SetCellValue(newstr);
                                            }
                                            break;
                                        case "管道规格":

                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["GdGg"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "临界压力":

                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Ljyl"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "尺寸单位":

                                            // The unit text is printed as stored, without any
                                            // lookup.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["RdCcdw"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "公称压力":
                                            // Nominal pressure is a dtSysBase ID resolved by Pth.
                                            Pth(dr["GcYl"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀座直径":
                                            // The seat diameter uses FxNj with PCcxth, so it
                                            // follows the mm or inch choice.
                                            PCcxth(dr["FxNj"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, dr);
                                            break;
                                        case "阀门类型":
                                            Pth(dr["FmLx"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "介质名称":
                                            // The row-based GetJzMc overload picks dtYtCs or
                                            // dtQtCs by JzLx and supports property suffixes.
                                            GetJzMc(dr["JzMc"].ToString(), dr["JzLx"].ToString(), dr, m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀门型号":
                                            Pth(dr["FmXh"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "是否平衡":
                                            // Reads the Demo column of the valve model's dtSysBase
                                            // row.
                                            PthDemo(dr["FmXh"].ToString(), m_Chinesestring[k].ToString(), newstr, cell);
                                            break;
                                        case "介质流量单位":
                                            // The flow unit is a dtSysBase ID resolved by Pth.
                                            Pth(dr["JzLlDw"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "最大介质流量":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzLlMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;

                                        case "正常介质流量":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzLlZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;


                                        case "最小介质流量":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzLlMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大压缩系数":
                                            // Compressibility is printed only for the flow case
                                            // that has a value, so unused max, normal or min
                                            // columns stay blank.
                                            if (!Comm.IsNullOrEmpty(dr["JzLlMax"].ToString()))
                                            {
                                                // For example, with JzLlMax empty, "#最大压缩系数#" prints
                                                // nothing even if YsXsMax holds a value.
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["YsXsMax"].ToString());
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常压缩系数":
                                            // The normal case checks JzLlZc before printing
                                            // YsXsZc.
                                            if (!Comm.IsNullOrEmpty(dr["JzLlZc"].ToString()))
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["YsXsZc"].ToString());
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小压缩系数":
                                            if (!Comm.IsNullOrEmpty(dr["JzLlMin"].ToString()))
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["YsXsMin"].ToString());
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "任意压缩系数":
                                            // The 任意 case uses its own pair of columns, JzLlRy and
                                            // YsXsRy.
                                            if (!Comm.IsNullOrEmpty(dr["JzLlRy"].ToString()))
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["YsXsRy"].ToString());
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "阀前压力单位":
                                            Pth(dr["FqYlDw"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "最大阀前压力":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FqYlMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常阀前压力":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FqYlZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小阀前压力":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FqYlMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大饱和蒸汽压":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["BhzqyMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常饱和蒸汽压":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["BhzqyZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小饱和蒸汽压":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["BhzqyMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;


                                        case "阀后压力单位":
                                            // FhYcDw decides between the stored unit as it is and
                                            // one with "(G)" or "(A)" added.
                                            FhYcDw(dr, m_Chinesestring[k].ToString(), newstr, cell);
                                            break;
                                       
                                        case "压差单位":
                                            // The same helper strips or keeps "(A)" and "(G)" for
                                            // the drop unit.
                                            FhYcDw(dr, m_Chinesestring[k].ToString(), newstr, cell);
                                            break;
                                        case "最大阀后压力":

                                            // Downstream pressure is printed only when that flow
                                            // case has a flow value. In PressIn mode FhYl is printed as
                                            // it is. Otherwise FhYl holds the drop and P2 = FqYl -
                                            // FhYl, rounded to 2 places. For example, 10 - 3.456
                                            // gives 6.54.
                                            if (!Comm.IsNullOrEmpty(dr["JzLlMax"]))
                                            {
                                                // RdFhYc says whether FhYl holds the downstream
                                                // pressure itself or the drop.
                                                if (dr["RdFhYc"].ToString() == StaticData.SqlFhycType.PressIn.ToString())
                                                {

                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FhYlMax"].ToString());

                                                }
                                                else
                                                {
                                                    // Empty pressures count as zero in the subtraction.
                                                    // For example FqYlMax 10 with FhYlMax empty prints
                                                    // 10.
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", System.Math.Round((Comm.IsNullOrEmptyReturnDZero(dr["FqYlMax"].ToString()) - Comm.IsNullOrEmptyReturnDZero(dr["FhYlMax"].ToString())), 2).ToString());

                                                }
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");

                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常阀后压力":
                                            // The normal case is gated on JzLlZc.
                                            if (!Comm.IsNullOrEmpty(dr["JzLlZc"]))
                                            {
                                                if (dr["RdFhYc"].ToString() == StaticData.SqlFhycType.PressIn.ToString())
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FhYlZc"].ToString());

                                                }
                                                else
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", System.Math.Round((Comm.IsNullOrEmptyReturnDZero(dr["FqYlZc"].ToString()) - Comm.IsNullOrEmptyReturnDZero(dr["FhYlZc"].ToString())), 2).ToString());
                                                }
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小阀后压力":

                                            if (!Comm.IsNullOrEmpty(dr["JzLlMin"]))
                                            {
                                                if (dr["RdFhYc"].ToString() == StaticData.SqlFhycType.PressIn.ToString())
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FhYlMin"].ToString());

                                                }
                                                else
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", System.Math.Round((Comm.IsNullOrEmptyReturnDZero(dr["FqYlMin"].ToString()) - Comm.IsNullOrEmptyReturnDZero(dr["FhYlMin"].ToString())), 2).ToString());
                                                }
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大压差":


                                            // The drop mirrors the rule above. In DeltaP mode FhYl
                                            // is printed as it is, and in any other mode the drop
                                            // is FqYl - FhYl, rounded to 2 places.
                                            if (!Comm.IsNullOrEmpty(dr["JzLlMax"]))
                                            {
                                                // The drop tags are the mirror of the downstream
                                                // pressure tags: DeltaP prints FhYl as it is.
                                                if (dr["RdFhYc"].ToString() == StaticData.SqlFhycType.DeltaP.ToString())
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FhYlMax"].ToString());

                                                }
                                                else
                                                {
                                                    // For example FqYlMax 10 and FhYlMax 6.555 give 3.44
                                                    // after rounding to 2 places.
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", System.Math.Round((Comm.IsNullOrEmptyReturnDZero(dr["FqYlMax"].ToString()) - Comm.IsNullOrEmptyReturnDZero(dr["FhYlMax"].ToString())), 2).ToString());

                                                }
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");

                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常压差":
                                            if (!Comm.IsNullOrEmpty(dr["JzLlZc"]))
                                            {
                                                if (dr["RdFhYc"].ToString() == StaticData.SqlFhycType.DeltaP.ToString())
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FhYlZc"].ToString());

                                                }
                                                else
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", System.Math.Round((Comm.IsNullOrEmptyReturnDZero(dr["FqYlZc"].ToString()) - Comm.IsNullOrEmptyReturnDZero(dr["FhYlZc"].ToString())), 2).ToString());
                                                }
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小压差":

                                            if (!Comm.IsNullOrEmpty(dr["JzLlMin"]))
                                            {
                                                if (dr["RdFhYc"].ToString() == StaticData.SqlFhycType.DeltaP.ToString())
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FhYlMin"].ToString());

                                                }
                                                else
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", System.Math.Round((Comm.IsNullOrEmptyReturnDZero(dr["FqYlMin"].ToString()) - Comm.IsNullOrEmptyReturnDZero(dr["FhYlMin"].ToString())), 2).ToString());
                                                }
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                            }
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "运动粘度单位":
                                            // The viscosity unit is a dtSysBase ID resolved by
                                            // Pth.
                                            Pth(dr["YdNdDw"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "最大运动粘度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["YdNdMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常运动粘度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["YdNdZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小运动粘度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["YdNdMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "介质温度单位":
                                            Pth(dr["JzWdDw"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);

                                            break;
                                        case "最大介质温度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzWdMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常介质温度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzWdZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小介质温度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzWdMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "介质密度单位":
                                            Pth(dr["JzMdDw"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);

                                            break;
                                        // These twelve tags are gated by density kind inside
                                        // PthJzMd.
                                        case "最大标准密度":
                                        case "最小标准密度":
                                        case "正常标准密度":
                                        case "最大比重":
                                        case "最小比重":
                                        case "正常比重":
                                        case "正常分子量":
                                        case "最大分子量":
                                        case "最小分子量":
                                        case "最大操作密度":
                                        case "最小操作密度":
                                        case "正常操作密度":
                                            // Each tag is passed on as it is, and PthJzMd picks
                                            // the column and the required JzMdDw.
                                            PthJzMd(dr, m_Chinesestring[k].ToString(), newstr, cell);
                                            break;
                                        // These plain density tags print the stored values
                                        // whatever the density kind.
                                        case "最大介质密度":
                                            // Unlike the gated tags above, these print the value
                                            // even when JzMdDw names another density kind.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzMdMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常介质密度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzMdZc"].ToString());

                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小介质密度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JzMdMin"].ToString());

                                            cell.SetCellValue(newstr);
                                            break;

                                        case "最大流速":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["LsMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常流速":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["LsZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小流速":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["LsMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大计算CV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JsCvMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常计算CV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JsCvZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小计算CV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["JsCvMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大流量开度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["KdMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常流量开度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["KdZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小流量开度":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["KdMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大噪声":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ZsMax"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常噪声":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ZsZc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小噪声":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ZsMin"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "关闭压差":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["GbYc"].ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "法兰标准":
                                            // The flange standard is a dtSysBase ID resolved by
                                            // Pth.
                                            Pth(dr["FlBz"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "密封面形式":
                                            Pth(dr["Mfmxs"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "垫片":
                                            Pth(dr["Dp"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "紧固件":
                                            Pth(dr["Jgj"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀门形式":
                                            Pth(dr["FmZl"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "泄漏等级":
                                            Pth(dr["XlDj"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "连接方式":
                                            Pth(dr["LjFs"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀盖类型":
                                            Pth(dr["FgLx"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "流向":
                                            Pth(dr["Lx"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "内件种类":
                                            Pth(dr["NjZl"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "内件形式":
                                            Pth(dr["NjXs"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀体材质":
                                            Pth(dr["Ft"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀杆材质":
                                            Pth(dr["Fg"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀芯材质":
                                            Pth(dr["Nx"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "密封环材质":
                                            Pth(dr["Mfh"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "填料材质":
                                            Pth(dr["Tl"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "阀座材质":
                                            Pth(dr["Fz"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "执行器类型":
                                            Pth(dr["ZxqLx"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "手轮":
                                            // With a ":field" suffix, the handwheel model field is
                                            // read through PFjth from dtSlXh.
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "Slxh", dr, Ys[1].ToString());
                                            }
                                            else if (Ys.Length == 1)
                                            {
                                                // A bare "#手轮#" prints the dtSysBase Name for SlXh
                                                // through Pth.
                                                Pth(dr["SlXh"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            }
                                            break;
                                        case "气动执行器":

                                            // A bare actuator tag matches no branch, so it stays
                                            // in the cell.
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "ZxqXh", dr, Ys[1].ToString());
                                            }




                                            break;
                                        case "电动执行器":

                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "ZxqXh", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "自力式执行器":
                                            if (Ys.Length == 2)
                                            {
                                                // Self-acting actuators read dtZlsZxq through PFjth.
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "ZlsZxq", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "定位器":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "Dwq", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "限位开关":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "XwKg", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "减压阀":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "JyF", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "阀位变送器":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "FwBsq", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "电磁阀":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "Dcf", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "放大器":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "Fdq", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "保位阀":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "BwF", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "气控阀":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "Qkf", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "快排阀":
                                            if (Ys.Length == 2)
                                            {
                                                PFjth(m_Chinesestring[k].ToString() + ":" + Ys[1].ToString(), newstr, cell, "Kpf", dr, Ys[1].ToString());
                                            }
                                            break;
                                        case "储气罐":
                                            // 储气罐 is resolved as a dtSysBase ID here, not through
                                            // the dtCqg case of PFjth.
                                            Pth(dr["CqG"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);

                                            break;
                                        case "配对法兰":
                                            Pth(dr["PdFl"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "大小头":
                                            Pth(dr["Dxt"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "散热片":
                                            Pth(dr["SrP"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "自力式手轮":
                                            Pth(dr["Sl"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "防护罩":
                                            Pth(dr["Fhz"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "冷凝罐":
                                            Pth(dr["Lng"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "加长件":
                                            Pth(dr["Jcj"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;
                                        case "组合件":
                                            Pth(dr["Zhj"].ToString(), m_Chinesestring[k].ToString(), newstr, cell, Ys);
                                            break;

                                        case "设计压力":
                                            // An empty design pressure blanks the tag, so no bare
                                            // "Mpa" is printed.
                                            if (dr["SjPress"].ToString() != "")
                                            {
                                                // Both size units produce the same "Mpa" suffix.
                                                if (dr["RdCCDW"].ToString() == StaticData.SqlCcDwType.mm.ToString())
                                                {
                                                    // Both unit branches append the same "Mpa" text.
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["SjPress"].ToString() + "Mpa");
                                                    cell.SetCellValue(newstr);
                                                }
                                                else
                                                {
                                                    newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["SjPress"].ToString() + "Mpa");
                                                    cell.SetCellValue(newstr);
                                                }
                                            }
                                            else
                                            {

                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                                cell.SetCellValue(newstr);
                                            }
                                            break;
                                        case "设计温度":
                                            // An empty design temperature blanks the tag, so no
                                            // bare "Deg.C" is printed.
                                            if (dr["SjTemp"].ToString() != "")
                                            {

                                                // For example SjTemp 120 prints "120Deg.C".
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["SjTemp"].ToString() + "Deg.C");
                                                cell.SetCellValue(newstr);
                                            }
                                            else
                                            {
                                                newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", "");
                                                cell.SetCellValue(newstr);

                                            }
                                            break;



                                        // Result columns like ff hold "max,normal,min". Index 0 is
                                        // max, 1 is normal and 2 is min. A value with fewer than
                                        // three parts throws, and the catch leaves the remaining
                                        // tags in this cell unreplaced.
                                        case "最大FF":
                                            // For example ff "0.9,0.85,0.8" prints 0.9 for 最大FF.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ff"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小FF":
                                            // Index 2 is the third part, min.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ff"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常FF":
                                            // Index 1 is the middle part, normal.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ff"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大FP":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["FP"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小FP":
                                            // The column is named fP here and FP in 最大FP. DataRow
                                            // resolves both to one column when only one name
                                            // differs by case.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["fP"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常FP":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["fP"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大VV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["VV"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小VV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["VV"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常VV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["VV"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;

                                        case "最大PV":
                                            // PV and PC are divided by 100 before printing. For
                                            // example, "250,200,150" prints 2.5, 2 and 1.5.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Comm.IsNullOrEmptyReturnDZero(dr["PV"].ToString().Split(',')[0]) / 100));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小PV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Comm.IsNullOrEmptyReturnDZero(dr["PV"].ToString().Split(',')[2]) / 100));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常PV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Comm.IsNullOrEmptyReturnDZero(dr["PV"].ToString().Split(',')[1]) / 100));
                                            cell.SetCellValue(newstr);
                                            break;

                                        case "最大REV":
                                            // REV parts are printed as stored, without scaling.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["REV"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小REV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["REV"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常REV":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["REV"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;

                                        case "最大PC":
                                            // PC is divided by 100 like PV. For example a normal
                                            // part 180 prints 1.8.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Comm.IsNullOrEmptyReturnDZero(dr["PC"].ToString().Split(',')[0]) / 100));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小PC":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Comm.IsNullOrEmptyReturnDZero(dr["PC"].ToString().Split(',')[2]) / 100));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常PC":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Comm.IsNullOrEmptyReturnDZero(dr["PC"].ToString().Split(',')[1]) / 100));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大XTP":
                                            // XTP parts are printed as stored.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["xtp"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小XTP":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["xtp"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常XTP":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["xtp"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大X":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["X"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小X":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["X"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常X":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["X"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大Y":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Y"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小Y":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Y"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常Y":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Y"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大Z":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Z"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小Z":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Z"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常Z":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["Z"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大噪声信息":
                                            // The noise message columns are split the same way,
                                            // into max, normal and min.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ZsMess"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小噪声信息":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ZsMess"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常噪声信息":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["ZsMess"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大流速信息":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["LsMess"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小流速信息":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["LsMess"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常流速信息":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["LsMess"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大K":
                                            // K parts are printed as stored.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["K"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小K":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["K"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常K":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["K"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大MO":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["MO"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小MO":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["MO"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常MO":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["MO"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大DPT":
                                            // DPT, DPC and DP are divided by 1000 and rounded to 3
                                            // places. For example, 12345.6 prints 12.346. Empty
                                            // parts become 0.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["dpt"].ToString().Split(',')[0]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小DPT":
                                            // For example a min part of 500 prints 0.5.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["dpt"].ToString().Split(',')[2]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常DPT":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["dpt"].ToString().Split(',')[1]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大KC":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["kc"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小KC":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["kc"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常KC":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["kc"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大DPC":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["DPC"].ToString().Split(',')[0]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小DPC":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["DPC"].ToString().Split(',')[2]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常DPC":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["DPC"].ToString().Split(',')[1]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大DP":
                                            // The DP tags read the Dip column.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["Dip"].ToString().Split(',')[0]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小DP":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["Dip"].ToString().Split(',')[2]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常DP":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", Comm.IsNullOrEmptyReturnEmpty(Math.Round(Comm.IsNullOrEmptyReturnDZero(dr["Dip"].ToString().Split(',')[1]) / 1000, 3)));
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "FL":
                                            // FL is looked up by the valve model's name with
                                            // SqlJs.GetDFL rather than read from the row.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", SqlJs.GetDFL(SqlSysBaseData.GetModel(Comm.IsNullOrEmptyReturnZero(dr["FmXh"].ToString()))?.Name).ToString());
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最大FLP":
                                            // FLP parts are printed as stored, with max, normal
                                            // and min at indexes 0, 1 and 2.
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["flp"].ToString().Split(',')[0]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "最小FLP":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["flp"].ToString().Split(',')[2]);
                                            cell.SetCellValue(newstr);
                                            break;
                                        case "正常FLP":
                                            newstr = newstr.Replace("#" + m_Chinesestring[k] + "#", dr["flp"].ToString().Split(',')[1]);
                                            cell.SetCellValue(newstr);
                                            break;
                                      }

                                }

                            }

                            catch (Exception)
                            {

                            }


                        }
                    }
                }
            }
        }
        #endregion
    }
}
