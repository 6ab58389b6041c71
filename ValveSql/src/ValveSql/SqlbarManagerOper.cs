/*
 * Gives the items of a DevExpress BarManager a common look. The constructor first attaches the
 * shared small and large image collections from Comm, then walks every bar item and matches on its
 * Name to set an image index and, for some items, a caption. The SqlImageType argument decides
 * what is written: Small sets ImageIndex and captions for a fixed list of names, and Larger sets
 * only the large image of BarSave. All of this runs once, inside the constructor, so the bar items
 * must already exist when the object is created; items added later are not touched.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

//=========================================================
//类名：SqlbarManagerOper
//描述：系统菜单管理控件统一操作类
//日期：2012-12
//=========================================================
namespace ValveSql
{
    /// <summary>
    /// Holds no state besides the BarManager it was built with; creating an instance is what
    /// restyles the bars.
    /// </summary>
    public class SqlbarManagerOper
    {
        /// <summary>
        /// Public field set to the manager passed to the constructor; it keeps that reference after
        /// restyling, and any caller can read or replace it.
        /// </summary>
        public BarManager _BarManager;

        //=========================================================
        //函数名：SqlbarManagerOper
        //描述：构造函数，根据传入的参数给菜单空间Item赋图片
        //日期：2012-12
        //=========================================================
        public SqlbarManagerOper(BarManager Bm, StaticData.SqlImageType _Type)
        {
            int i;
            // Bm must not be null: the next statement dereferences it and would throw a
            // NullReferenceException.
            _BarManager = Bm;
            // The collections are attached before the loop because every ImageIndex and
            // LargeImageIndex set below is a position in these collections. With other collections
            // the same numbers would pick other pictures. They are assigned even when Items is
            // empty or no item name matches.
            _BarManager.Images = Comm._SmallImgC;
            _BarManager.LargeImages = Comm._BigImgC;
            for (i = 0; i < _BarManager.Items.Count; i++)
            {
                // The image type is checked again for each item. Any value other than Small or
                // Larger matches no case, so the item is left as it was.
                switch (_Type)
                {
                    case StaticData.SqlImageType.Small:
                        // Names are compared exactly and case-sensitively, so barInsertAllPj must
                        // keep its lowercase b. An item whose name is not listed keeps its
                        // existing image and caption.
                        switch (_BarManager.Items[i].Name)
                        {
                            // BarSave and BarSaveImg share one case and get the same image, but
                            // both keep their own captions.
                            case "BarSave":
                            case "BarSaveImg":
                                _BarManager.Items[i].ImageIndex = 74;
                                break;
                            case "BarSaveNext":
                                _BarManager.Items[i].ImageIndex = 64;
                                // The ampersand makes the following letter the item's keyboard
                                // access key, so Alt+J triggers this item. The text after the
                                // letter is the visible label.
                                _BarManager.Items[i].Caption = "&J继续新增";
                                break;
                            case "BarDrExcel":
                                _BarManager.Items[i].ImageIndex = 19;
                                _BarManager.Items[i].Caption = "&I导入Excel";
                                break;
                            case "BarDcExcel":
                                _BarManager.Items[i].ImageIndex = 39;
                                _BarManager.Items[i].Caption = "&O导出Excel";
                                break;
                            case "BarClose":
                                _BarManager.Items[i].ImageIndex = 4;
                                _BarManager.Items[i].Caption = "&C关闭";
                                break;
                            case "BarNew":
                                _BarManager.Items[i].ImageIndex = 0;
                                _BarManager.Items[i].Caption = "&N新增";
                                break;
                            case "BarModify":
                                _BarManager.Items[i].ImageIndex = 33;
                                _BarManager.Items[i].Caption = "&N修改";
                                break;
                            case "BarDel":
                                _BarManager.Items[i].ImageIndex = 1;
                                _BarManager.Items[i].Caption = "&D删除";
                                break;

                            // BarJsXx, BarPrint and BarCopy only get an image; their captions stay
                            // whatever they were set to before.
                            case "BarJsXx":
                                _BarManager.Items[i].ImageIndex = 16;
                                break;
                            case "BarPrint":
                                _BarManager.Items[i].ImageIndex = 65;
                                break;
                            case "BarCopy":
                                _BarManager.Items[i].ImageIndex = 64;
                                break;
                            case "BarDelMb":
                                _BarManager.Items[i].ImageIndex = 1;
                                _BarManager.Items[i].Caption = "&D删除模板";
                                break;
                            case "barInsertAllPj":
                                _BarManager.Items[i].ImageIndex = 19;
                                _BarManager.Items[i].Caption = "&I插入所有配件";
                                break;
                            case "BarRefresh":
                                _BarManager.Items[i].ImageIndex = 29;
                                _BarManager.Items[i].Caption = "&R刷新";
                                break;
                            case "BarSetStop":
                                _BarManager.Items[i].ImageIndex = 28;
                                _BarManager.Items[i].Caption = "&T设置为停用";
                                break;
                            case "BarSetQy":
                                _BarManager.Items[i].ImageIndex = 28;
                                _BarManager.Items[i].Caption = "&Q设置为启用";
                                break;
                        }
                        break;
                    // In Larger mode only BarSave changes, and only its LargeImageIndex; small
                    // images and captions of all items stay as they were.
                    case StaticData.SqlImageType.Larger:
                        switch (_BarManager.Items[i].Name)
                        {
                            case "BarSave":
                                _BarManager.Items[i].LargeImageIndex = 64;
                                break;
                        }
                        break;
                }
            }
        }
    }
}
