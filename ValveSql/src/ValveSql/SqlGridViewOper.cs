/*
 * Wraps a DevExpress GridView to apply shared display settings and to number its rows in the row
 * indicator. Both constructors set the same options: the group panel is shown with its hint text,
 * the column menu is disabled, and multi-select is on. Each also hooks the indicator draw handler.
 * The second constructor also keeps a popup menu, hides the view caption and uses a wider
 * indicator. LookUpEditRowFilter narrows the items offered by the grid's active lookup editor.
 */
using System.Data.SqlClient;
using System.Data;
using System.Web;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ValveSql;

namespace ValveSql
{
    public class SqlGridViewOper
    {
        public DevExpress.XtraGrid.Views.Grid.GridView dv;
        DevExpress.XtraBars.PopupMenu _PopMenu;
        /// <summary>
        /// 表格样式控制
        /// </summary>
        /// <param name="GridView1"></param>
        public SqlGridViewOper(DevExpress.XtraGrid.Views.Grid.GridView GridView1)
        {
            dv = GridView1;
            this.dv.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            dv.OptionsView.ShowGroupPanel = true;
            dv.GroupPanelText = "移动列到该位置即可实现按组分类";
            dv.OptionsMenu.EnableColumnMenu = false;
            dv.OptionsSelection.MultiSelect = true;
            dv.IndicatorWidth = 30;
        }

        public void ShowGroupPanel(bool IsShow)
        {
            dv.OptionsView.ShowGroupPanel = IsShow;
        }
        public SqlGridViewOper(DevExpress.XtraGrid.Views.Grid.GridView GridView1, PopupMenu PopupMenu1)
        {
            dv = GridView1;
            _PopMenu = PopupMenu1;
            this.dv.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            dv.OptionsView.ShowGroupPanel = true;
            dv.GroupPanelText = "移动列到该位置即可实现按组分类";
            dv.OptionsMenu.EnableColumnMenu = false;
            dv.OptionsSelection.MultiSelect = true;
            dv.OptionsView.ShowViewCaption = false;
            dv.IndicatorWidth = 40;
        }

        private void gridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            if (e.Info.IsRowIndicator)
            {
                // Negative handles belong to group and special rows and keep their default text;
                // handle 0 shows "1".
                if (e.RowHandle >= 0)
                {
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                }
            }
        }

        /// <summary>
        /// 设置下拉框的过滤器
        /// </summary>
        /// <param name="RowFilter">RowFilter表达式</param>
        public void LookUpEditRowFilter(string RowFilter)
        {
            // The cast assumes the grid's open editor is a LookUpEdit, so call this only while
            // such an editor is active.
            LookUpEdit Edit = (LookUpEdit)dv.ActiveEditor;
            // After one call the source is a DataView; its table is filtered again, not the view.
            DataTable Source = Edit.Properties.DataSource as DataTable ?? ((DataView)Edit.Properties.DataSource).Table;
            // Each call filters a fresh view over the base table, so a new RowFilter replaces the
            // previous one instead of stacking on it.
            DataView myview = new DataView(Source);
            myview.RowFilter = RowFilter;
            Edit.Properties.DataSource = myview;
        }


    }
}
