/*
 * Entry point: sets the zh-CN culture and loads the shared parameters and base data. It then
 * builds the main form, and when a file path is passed, it focuses that file's tag in the tree
 * before running the message loop.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ValveEnt;

namespace ValveSql
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //SQL和DataTable.Select里的小数用"."
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //加载基础数据
            Comm.getYtCs();
            Comm.getQtCs();
            Comm.getStaticData();
            Comm.ZcIco();
            FrmMain frm = new FrmMain();
            //双击.cv文件打开:选中该位号
            if (args.Length > 0)
            {
                // Comm.tl is set by the FrmMain constructor, so this must follow it; tree node
                // keys have the form ItemID:WhID.
                WeiHao wh = Comm.GetWeiHao(Comm.read(args[0]));
                Comm.tl.FocusedNode = Comm.tl.FindNodeByKeyID(wh.ItemID + ":" + wh.WhID);
            }
            Application.Run(frm);
        }
    }
}
