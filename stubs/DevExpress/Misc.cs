// Small stand-in for the commercial WinForms control library the program was written against:
// its image collection (on ImageList), data-controller switch and .xls export options, the export
// itself written through NPOI. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.Utils
{
    public class ImageCollection : Component
    {
        readonly ImageList list = new ImageList();
        public ImageList.ImageCollection Images { get { return list.Images; } }
    }
}

namespace DevExpress.Data
{
    public class CurrencyDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Text }

    public class XlsExportOptions
    {
        public TextExportMode TextExportMode { get; set; }
    }

    /// <summary>Writes a header row and the data rows, as text, to one sheet of a new .xls file.</summary>
    static class XlsFile
    {
        internal static void Write(string filePath, IEnumerable<string> headers, IEnumerable<IEnumerable<object>> rows)
        {
            var book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            int r = 0, c = 0;
            IRow row = sheet.CreateRow(r++);
            foreach (var header in headers) row.CreateCell(c++).SetCellValue(header);
            foreach (var values in rows)
            {
                row = sheet.CreateRow(r++);
                c = 0;
                foreach (var value in values) row.CreateCell(c++).SetCellValue(Convert.ToString(value));
            }
            using (var file = File.Create(filePath)) book.Write(file);
        }
    }
}
