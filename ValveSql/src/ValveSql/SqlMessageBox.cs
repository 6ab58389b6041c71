/*
 * Wraps MessageBox.Show behind a replaceable delegate with a fixed caption, and offers
 * information, warning and yes/no shortcuts that all route through it.
 */
using System;
using System.Windows.Forms;

namespace ValveSql
{
    /// <summary>
    /// 提示框
    /// </summary>
    public static class SqlMessageBox
    {
        /// <summary>
        /// 显示提示框(文本、图标、按钮),返回用户的选择
        /// </summary>
        public static Func<string, MessageBoxIcon, MessageBoxButtons, DialogResult> Show =
            (text, icon, buttons) => MessageBox.Show(text, "提示", buttons, icon);

        /// <summary>
        /// Each helper reads Show at call time, so assigning another delegate to Show changes what
        /// all three do.
        /// </summary>
        public static void MsgBox(string text)
        {
            Show(text, MessageBoxIcon.Information, MessageBoxButtons.OK);
        }

        public static void MsgBoxWarning(string text)
        {
            Show(text, MessageBoxIcon.Warning, MessageBoxButtons.OK);
        }

        public static DialogResult MsgBoxYesNo(string text)
        {
            return Show(text, MessageBoxIcon.Question, MessageBoxButtons.YesNo);
        }
    }
}
