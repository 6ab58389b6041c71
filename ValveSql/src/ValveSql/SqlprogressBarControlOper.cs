/*
 * Wraps a DevExpress progress bar: the constructor keeps it in a public field and sets it up
 * hidden, solid-filled and showing its percentage as the title.
 */
using DevExpress.XtraEditors;

namespace ValveSql
{
    public class SqlprogressBarControlOper
    {
        public ProgressBarControl ProgBarC;
        public SqlprogressBarControlOper(ProgressBarControl ProgBarC1)
        {
            ProgBarC = ProgBarC1;            
            // This is a static flag, so it applies to every DevExpress data controller in the
            // process, not only this bar.
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;
            ProgBarC.Visible = false;
            ProgBarC.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            ProgBarC.Properties.PercentView = true;
            ProgBarC.Properties.ShowTitle = true;
        }
    }
}
