/*
 * Loads the first worksheet of an Excel file into a shared workbook field, and exports DataTables
 * to new .xls files. ReadExeclFile picks an XSSF or HSSF reader and stores the workbook in
 * hssfworkbook. Save and ZjSave later write from that field, so a successful read, or some other
 * assignment of the public field, must come before either save. DataToExcel renders a table to an
 * in-memory HSSF workbook with RenderToExcel and passes the bytes to SaveToFile, which asks the
 * user for a path.
 */
using System;
using System.Data;
using NPOI.HSSF.UserModel;
using System.IO;
using NPOI.SS.UserModel;
using System.Windows.Forms;

public class NPOIExcelHelper
{
    // HSSFWorkbook对象  
    public IWorkbook hssfworkbook;
    #region 读取文件
    /// <summary>  
    /// 读取Excel  
    /// </summary>  
    /// <param name="filepath">文件路径</param>  
    /// <returns>第一个工作表</returns>  
    public ISheet ReadExeclFile(string filepath)
    {
        try
        {
            ISheet sheet = null;
            // The match is exact and case-sensitive: only a lowercase ".xlsx" takes the XSSF path,
            // so ".XLSX", ".xls" and any other extension are opened as the older binary format.
            string type = Path.GetExtension(filepath);
            //初始化  
            if (type == ".xlsx")
            {
                try
                {
                    using (FileStream file = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                    {

                        hssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook(file);
                    }
                }
                catch (Exception ex)
                {
                    // Rethrowing here only passes the error on to the outer catch, which turns it
                    // into a warning box.
                    throw ex;
                }

                sheet = hssfworkbook.GetSheetAt(0);
            }
            else
            {
                using (FileStream file = System.IO.File.OpenRead(filepath))
                {
                    hssfworkbook = new HSSFWorkbook(file);
                    sheet = hssfworkbook.GetSheetAt(0);
                }
            }
            return sheet;
        }
        catch (Exception ex)
        {
            // Any read failure ends as a warning dialog and a null return, so callers must check
            // the result for null. Examples are a missing file, content that does not match the
            // chosen format, or a workbook without sheets.
            ValveSql.SqlMessageBox.MsgBoxWarning(ex.Message);
            return null;
        }
    }
    #endregion


    #region 写文件
    /// <summary>
    /// DataTable导出到Excel文件
    /// </summary>
    /// <param name="dt">源DataTable</param>
    /// <param name="Title">保存对话框标题</param>
    public void DataToExcel(DataTable dt, string Title)
    {
        SaveToFile(RenderToExcel(dt), Title);
    }

    private void SaveToFile(MemoryStream ms, string Title)
    {
        SaveFileDialog DForExcel = new SaveFileDialog();
        // Only *.xls is offered, which matches the HSSF bytes that RenderToExcel produces.
        DForExcel.Filter = "excel文件|*.xls";
        DForExcel.Title = Title;
        if (DForExcel.ShowDialog() == DialogResult.OK)
        {
            // FileMode.Create overwrites an existing file of the chosen name; if the dialog is
            // cancelled, nothing is written.
            using (FileStream fs = new FileStream(DForExcel.FileName, FileMode.Create, FileAccess.Write))
            {
                // ToArray copies the whole buffer whatever the stream's Position is.
                byte[] data = ms.ToArray();
                fs.Write(data, 0, data.Length);
                fs.Flush();
                data = null;
            }
        }
    }

    public void Save()
    {
        SaveFileDialog DForExcel = new SaveFileDialog();
        DForExcel.Filter = "excel文件|*.xls";
        DForExcel.Title = "保存";
        if (DForExcel.ShowDialog() == DialogResult.OK)
        {
            using (FileStream fs = new FileStream(DForExcel.FileName, FileMode.Create, FileAccess.Write))
            {
                hssfworkbook.Write(fs);
                fs.Flush();
            }
        }
    }
    /// <summary>
    /// 保存到Template目录并打开文件
    /// </summary>
    public void ZjSave()
    {
        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Template"))
        {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Template");
        }
        // Names are timestamps to the second. Two saves within the same second therefore get the
        // same name, and the later one overwrites the earlier.
        string fileName = string.Format("{0}Template/{1:yyyyMMddHHmmss}.xls", AppDomain.CurrentDomain.BaseDirectory, DateTime.Now);
        using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
        {
            hssfworkbook.Write(fs);
            fs.Flush();
        }
        // The using block has already closed the file, so the program opened here sees the
        // complete workbook.
        System.Diagnostics.Process.Start(fileName);
    }

    /// <summary>
    /// Datatable导出为excel内存流
    /// </summary>
    /// <param name="table">数据源</param>
    /// <returns></returns>
    public MemoryStream RenderToExcel(DataTable table)
    {
        MemoryStream ms = new MemoryStream();
        // The using block disposes the caller's table, so the caller should not use it after this
        // method returns.
        using (table)
        {
            IWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet();
            // Row 0 holds each column's Caption, which is the ColumnName unless a caption was set.
            // Cells are placed by Ordinal, so headers and values line up.
            IRow headerRow = sheet.CreateRow(0);
            // handling header.  
            foreach (DataColumn column in table.Columns)
                headerRow.CreateCell(column.Ordinal).SetCellValue(column.Caption);

            // handling value.  
            int rowIndex = 1;
            foreach (DataRow row in table.Rows)
            {
                // Data starts at row 1, and every value is written as text via ToString. Numbers
                // and dates become string cells, and DBNull becomes an empty string. A .xls sheet
                // holds 65,536 rows, so at most 65,535 data rows fit.
                IRow dataRow = sheet.CreateRow(rowIndex);
                foreach (DataColumn column in table.Columns)
                    dataRow.CreateCell(column.Ordinal).SetCellValue(row[column].ToString());
                rowIndex++;
            }
            workbook.Write(ms);
            ms.Flush();
            // Rewinding lets a caller read the stream from its start.
            ms.Position = 0;
        }
        return ms;
    }
    #endregion
}
