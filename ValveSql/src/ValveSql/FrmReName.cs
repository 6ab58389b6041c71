/*
 * Name-input dialog for adding or renaming: the caller sets _YName before showing it, and Load
 * copies that into the box. Clicking OK or pressing Enter stores the trimmed text in _Name.
 */
using System;
using System.Windows.Forms;

namespace ValveSql
{
    /// <summary>
    /// 名称输入(新增、重命名):_YName 原名称,确定后 _Name 为新名称
    /// </summary>
    public class FrmReName : Form
    {
        public string _YName = "";
        public string _Name = "";
        public TextBox txtName = new TextBox();
        public Button btnOk = new Button();

        public FrmReName()
        {
            Width = 320;
            Height = 120;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            txtName.SetBounds(12, 12, 280, 22);
            btnOk.SetBounds(217, 44, 75, 25);
            btnOk.Text = "确定";
            btnOk.Click += btnOk_Click;
            AcceptButton = btnOk;
            Controls.Add(txtName);
            Controls.Add(btnOk);
            Load += (s, e) => txtName.Text = _YName;
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            _Name = txtName.Text.Trim();
            // Setting DialogResult closes a modal dialog and returns OK from ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
