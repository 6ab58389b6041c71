/*
 * Drives a right-click menu on a DevExpress TreeList whose level-1 nodes are projects (table Item)
 * and level-2 nodes are 位号 rows (table weihao). A level-2 node's ID holds "itemID:whID". The
 * constructor adds eight buttons, wires each one by its Name and hooks MouseDown. On a right click
 * the menu shows only the buttons that fit the focused node's level. Handlers build SQL strings
 * for Comm, update the tree in place and rename or remove the matching folders and .cv files under
 * the json directory. Cut and copy only record a 位号 ID and mode in StaticData, and paste acts on
 * that shared state.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;
using DevExpress.XtraBars;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using ValveEnt;

namespace ValveSql
{
    public class SqlPopupMenuOper
    {
        /// <summary>
        /// The menu passed in by the caller; the constructor appends its buttons to it.
        /// </summary>
        public PopupMenu PopMenu;
        /// <summary>
        /// The tree whose focused node decides which buttons are visible and what each handler acts
        /// on.
        /// </summary>
        public DevExpress.XtraTreeList.TreeList tl;
        public SqlPopupMenuOper(PopupMenu PopMenu1, DevExpress.XtraTreeList.TreeList tl1)
        {
            PopMenu = PopMenu1;
            tl = tl1;
            // MouseDown is hooked before the buttons exist, but it only runs on a later click,
            // when all eight are in place.
            this.tl.MouseDown += new MouseEventHandler(TlMenu_MouseDown);

            // Each button's Name is the key for both PopupBindSJ's switch and the visibility
            // filters in TlMenu_MouseDown. Renaming one without the others leaves the button with
            // no handler or always hidden.
            BarButtonItem bb = new BarButtonItem();
            bb.Caption = "新增项目";
            bb.Name = "BarNewItem";
            this.PopMenu.AddItem(bb);
            this.PopupBindSJ(bb);

            bb = new BarButtonItem();
            bb.Caption = "新增位号";
            bb.Name = "BarNewFile";
            this.PopMenu.AddItem(bb);
            this.PopupBindSJ(bb);


            bb = new BarButtonItem();
            bb.Caption = "剪切位号";
            bb.Name = "BarCutFile";
            this.PopMenu.AddItem(bb);
            this.PopupBindSJ(bb);

            bb = new BarButtonItem();
            bb.Caption = "复制位号";
            bb.Name = "BarCopyFile";
            this.PopMenu.AddItem(bb);
            this.PopupBindSJ(bb);

            bb = new BarButtonItem();
            bb.Caption = "粘贴位号";
            bb.Name = "BarPasteFile";
            this.PopMenu.AddItem(bb);
            this.PopupBindSJ(bb);

            bb = new BarButtonItem();
            bb.Caption = "删除位号";
            bb.Name = "BarDelFile";
            this.PopMenu.AddItem(bb);
            this.PopupBindSJ(bb);


            bb = new BarButtonItem();
            bb.Caption = "删除项目";
            bb.Name = "BarDelItem";
            this.PopMenu.AddItem(bb);
            this.PopupBindSJ(bb);

            bb = new BarButtonItem();
            bb.Caption = "重命名";
            bb.Name = "BarReName";
            this.PopMenu.AddItem(bb);
            this.PopupBindSJ(bb);

        }

        /// <summary>
        /// Attaches a click handler chosen by the button's Name. An unknown name gets no handler.
        /// Calling it twice on one button attaches the handler twice, so one click would run it
        /// twice.
        /// </summary>
        public void PopupBindSJ(BarButtonItem bbt)
        {
            switch (bbt.Name)
            {
                case "BarReName":
                    bbt.ItemClick += new ItemClickEventHandler(BarReName_ItemClick);
                    break;
                case "BarDelFile":
                    bbt.ItemClick += new ItemClickEventHandler(BarDelFile_ItemClick);
                    break;
                case "BarCopyFile":
                    bbt.ItemClick += new ItemClickEventHandler(BarCopyFile_ItemClick);
                    break;
                case "BarPasteFile":
                    bbt.ItemClick += new ItemClickEventHandler(BarPasteFile_ItemClick);
                    break;
                case "BarCutFile":
                    bbt.ItemClick += new ItemClickEventHandler(BarCutFile_ItemClick);
                    break;
                case "BarDelItem":
                    bbt.ItemClick += new ItemClickEventHandler(BarDelItem_ItemClick);
                    break;
                case "BarNewItem":
                    bbt.ItemClick += new ItemClickEventHandler(BarNewItem_ItemClick);
                    break;
                case "BarNewFile":
                    bbt.ItemClick += new ItemClickEventHandler(BarNewFile_ItemClick);
                    break;

            }
        }
        /// <summary>
        /// 新增位号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BarNewFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Needs a focused node, and the menu offers this button only on level 1, so that node
            // is the project.
            if (tl.FocusedNode != null)
            {
                FrmReName frmReName = new FrmReName();
                frmReName.StartPosition = FormStartPosition.CenterScreen;
                frmReName._YName = "";
                frmReName.Text = "新增位号";
                frmReName.ShowDialog();
                // A cancelled dialog or empty name stops here without touching the database.
                if (!Comm.IsNullOrEmpty(frmReName._Name))
                {
                    int whid = NewFile(tl.FocusedNode, frmReName._Name);
                    if (whid > 0)
                    {
                        // Finds the new child by the "projectID:whID" string NewFile gave it. For
                        // project 3 and new WHID 17 that string is "3:17".
                        tl.FocusedNode = tl.FindNodeByKeyID(tl.FocusedNode.GetValue("ID") + ":" + whid);
                        SqlMessageBox.MsgBox("位号新增成功！");
                    }
                }

            }
        }

        /// <summary>
        /// 项目节点下新增位号,返回新位号ID(失败为0)
        /// </summary>
        public static int NewFile(TreeListNode item, string name)
        {
            // Single quotes in the name are doubled so the SQL literal stays closed; O'Ring is
            // stored through 'O''Ring'.
            if (Comm.ExecuteNonQuery("Insert into weihao(ItemID,WhName) Values(" + item.GetValue("ID") + ",'" + name.Replace("'", "''") + "')", null) > 0)
            {
                // The row with the highest WHid is taken as the one just inserted, and its WHID
                // becomes both the node ID suffix and the return value.
                DataTable dt = Comm.ExecuteDataTable("Select top 1 * From weihao ORDER BY WHid desc");
                if (dt.Rows.Count > 0)
                {
                    // The new node gets its values in column order: the composite "ItemID:WHID"
                    // string, then the name.
                    item.Nodes.Add(dt.Rows[0]["ItemID"].ToString() + ":" + dt.Rows[0]["WHID"].ToString(), dt.Rows[0]["WHName"].ToString());
                    return Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["WHID"].ToString());
                }
            }
            // Returns 0 when the insert affected no row or the follow-up select found nothing;
            // BarNewFile treats only values above 0 as success.
            return 0;
        }
        /// <summary>
        /// 新增项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BarNewItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            NewItem(this.tl);
        }

        /// <summary>
        /// Static, so it can run for any TreeList passed in.
        /// </summary>
        public static void NewItem(DevExpress.XtraTreeList.TreeList tl)
        {
            if (tl.FocusedNode != null)
            {
                FrmReName frmReName = new FrmReName();
                frmReName.StartPosition = FormStartPosition.CenterScreen;
                frmReName._YName = "";
                frmReName.Text = "新增项目";
                frmReName.ShowDialog();
                if (!Comm.IsNullOrEmpty(frmReName._Name))
                {
                    if (Comm.ExecuteNonQuery("Insert into Item(ItemName) Values('" + frmReName._Name.Replace("'", "''") + "')", null) > 0)
                    {
                        DataTable dt = Comm.ExecuteDataTable("Select top 1 * From Item ORDER BY itemid desc");
                        if (dt.Rows.Count > 0)
                        {
                            // Instead of adding one node, the whole tree is rebuilt through
                            // Comm.BindTree after a successful insert.
                            Comm.BindTree(tl);
                        }
                        SqlMessageBox.MsgBox("项目新增成功！");
                    }
                }
                // Runs even when the dialog was cancelled.
                tl.FocusedNode.Expanded = true;
            }
        }

        /// <summary>
        /// 删除项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BarDelItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (MessageBox.Show("确定删除位号?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // ID and name are read before the node is removed, because the later calls need
                // them and the focused node changes after removal.
                string id = tl.FocusedNode.GetValue("ID").ToString();
                string ItemName = tl.FocusedNode.GetValue("ItemName").ToString();
                // A project with 位号 children is refused before any SQL runs.
                if (tl.FocusedNode.HasChildren)
                {
                    SqlMessageBox.MsgBoxWarning("该项目还有下级不能删除!");
                    return;
                }
                // The tree node is removed and the project folder is deleted only when the
                // database delete affected a row.
                if (Comm.ExecuteNonQuery("Delete From Item where itemid=" + id, null) > 0)
                {
                    tl.FocusedNode.ParentNode.Nodes.Remove(tl.FocusedNode);
                    Comm.DelItemDir(ItemName);
                    SqlMessageBox.MsgBox("删除项目成功！");
                }
            }
        }

        /// <summary>
        /// 剪切位号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BarCutFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Splits "itemID:whID" and keeps the part after the colon, so "3:17" stores 17.
            // Nothing moves until a paste.
            string WhID = tl.FocusedNode.GetValue("ID").ToString();
            WhID = WhID.Split(':')[1];
            StaticData.WhID = Comm.IsNullOrEmptyReturnZero(WhID);
            StaticData.PasteType = StaticData.SqlPasteType.Cut;
            SqlMessageBox.MsgBox("剪切成功！请选中项目进行粘贴！");
        }
        /// <summary>
        /// 粘贴位号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BarPasteFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A WhID of 0 means nothing is waiting to be pasted. Successful pastes reset it to 0,
            // which also disables the paste button at the next right click.
            if (Comm.IsNullOrEmptyZero(StaticData.WhID))
            {
                SqlMessageBox.MsgBox("请先剪切或者复制位号再粘贴");
                return;
            }
            // The source row is read at paste time, so the pasted name is the current one. If that
            // row has been deleted since the cut or copy, dt is empty and nothing happens.
            DataTable dt = Comm.ExecuteDataTable("Select * From Weihao where Whid=" + StaticData.WhID);
            if (dt.Rows.Count > 0)
            {
                if (StaticData.PasteType == StaticData.SqlPasteType.Copy)
                {
                    // Copy inserts a new row under the focused project with "[复制]" appended to the
                    // source name. The source row stays as it is.
                    if (Comm.ExecuteNonQuery("Insert into weihao(ItemID,WhName) Values(" + tl.FocusedNode.GetValue("ID") + ",'" + dt.Rows[0]["whName"].ToString().Replace("'", "''") + "[复制]')", null) > 0)
                    {
                        dt = Comm.ExecuteDataTable("Select top 1 * From weihao ORDER BY WHid desc");
                        if (dt.Rows.Count > 0)
                        {
                            tl.FocusedNode.Nodes.Add(dt.Rows[0]["itemid"].ToString() + ":" + dt.Rows[0]["whid"].ToString(), dt.Rows[0]["whname"].ToString());
                        }
                        //保存位号
                        WeiHao mo = SqlJs.GetWeiHao();
                        mo.WhID = Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["whid"].ToString());
                        if (SqlJs.SaveWeiHaoBool(mo))
                        {
                            SqlMessageBox.MsgBox("粘贴成功！");
                            StaticData.WhID = 0;
                        }
                        else
                        {
                            SqlMessageBox.MsgBox("粘贴失败！");
                        }
                    }
                }
                else
                {
                    // Cut into the project that already holds the 位号 is refused, since the update
                    // would change nothing.
                    if (dt.Rows[0]["ItemID"].ToString() == tl.FocusedNode.GetValue("ID").ToString())
                    {
                        SqlMessageBox.MsgBoxWarning("同一个项目内不能剪切粘贴!");
                        return;
                    }
                    // Cut keeps the same WHID and only moves the row to the focused project. dt
                    // was read before the update, so it still holds the old ItemID.
                    if (Comm.ExecuteNonQuery("Update Weihao Set ItemID=" + tl.FocusedNode.GetValue("ID").ToString() + " WHERE WHID=" + StaticData.WhID, null) > 0)
                    {
                        SqlMessageBox.MsgBox("粘贴成功！");
                        StaticData.WhID = 0;
                        // The old ItemID in dt locates the node being moved. For WHID 17 moved
                        // from project 3 to project 5, "5:17" is added and "3:17" is found and
                        // removed.
                        tl.FocusedNode.Nodes.Add(tl.FocusedNode.GetValue("ID") + ":" + dt.Rows[0]["whid"].ToString(), dt.Rows[0]["whname"].ToString());
                        TreeListNode ND = tl.FindNodeByFieldValue("ID", dt.Rows[0]["ItemID"].ToString() + ":" + dt.Rows[0]["whid"].ToString());
                        ND.ParentNode.Nodes.Remove(ND);
                        // The json entry under the old project is deleted, then saved again by
                        // WHID.
                        Comm.DelJson(Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["whid"].ToString()), Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["itemid"].ToString()));
                        Comm.SaveJson(Comm.IsNullOrEmptyReturnZero(dt.Rows[0]["whid"].ToString()));
                    }
                    else
                    {
                        SqlMessageBox.MsgBox("粘贴失败！");
                    }
                }
            }

        }
        /// <summary>
        /// 复制位号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BarCopyFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same as cut except for the mode, so paste inserts a new row instead of moving this
            // one.
            string WhID = tl.FocusedNode.GetValue("ID").ToString();
            WhID = WhID.Split(':')[1];
            StaticData.WhID = Comm.IsNullOrEmptyReturnZero(WhID);
            StaticData.PasteType = StaticData.SqlPasteType.Copy;
            SqlMessageBox.MsgBox("复制成功！请选中项目进行粘贴！");
        }
        /// <summary>
        /// 删除位号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BarDelFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (MessageBox.Show("确定删除位号?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // GetSelectedNodes gives a comma-separated list of node IDs in the "itemID:whID"
                // form, so one confirmation can delete several 位号.
                string whids = SqlTreeListOper.GetSelectedNodes(tl);
                string[] whAry = whids.Split(',');
                for (int i = 0; i < whAry.Length; i++)
                {
                    TreeListNode ND = tl.FindNodeByFieldValue("ID", whAry[i].ToString());
                    // An ID with no matching node in the tree is skipped.
                    if (ND != null)
                    {
                        string whid = whAry[i].ToString();
                        // The ItemName column holds a 位号 node's own display name, which is passed
                        // to Comm.DelJson with the parent project's ID.
                        string itemname = ND.GetValue("ItemName").ToString();
                        whid = whid.Split(':')[1];
                        string itemid = ND.ParentNode.GetValue("ID").ToString();
                        if (Comm.ExecuteNonQuery("Delete From Weihao where whid=" + whid, null) > 0)
                        {
                            // The node and its json are removed only when the database delete
                            // affected a row.
                            ND.ParentNode.Nodes.Remove(ND);
                            Comm.DelJson(itemname, Comm.IsNullOrEmptyReturnZero(itemid));
                        }
                    }



                }
                SqlMessageBox.MsgBox("删除位号成功！");
            }

        }
        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BarReName_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (tl.FocusedNode != null)
            {
                FrmReName frmReName = new FrmReName();
                frmReName.StartPosition = FormStartPosition.CenterScreen;
                // The dialog is pre-filled with the current name. Level 1 is a project and level 2
                // a 位号.
                frmReName._YName = tl.FocusedNode.GetValue("ItemName").ToString();
                if (tl.FocusedNode.Level == 1)
                {
                    frmReName.Text = "重命名项目:" + frmReName._YName;
                }
                else
                {
                    frmReName.Text = "重命名位号:" + frmReName._YName;
                }

                frmReName.ShowDialog();
                if (!Comm.IsNullOrEmpty(frmReName._Name))
                {
                    if (tl.FocusedNode.Level == 1)
                    {
                        // The duplicate check leaves out the node's own row, so saving an
                        // unchanged name passes.
                        DataTable dt = Comm.ExecuteDataTable("Select * from Item where ItemName='" + frmReName._Name.Replace("'", "''") + "' and ItemID<>" + tl.FocusedNode.GetValue("ID") + " ");
                        if (dt.Rows.Count > 0)
                        {
                            SqlMessageBox.MsgBox("名称已经存在！");
                            return;
                        }
                        if (Comm.ExecuteNonQuery("Update Item set ItemName='" + frmReName._Name.Replace("'", "''") + "' WHERE ItemID=" + tl.FocusedNode.GetValue("ID"), null) > 0)
                        {
                            string YName = tl.FocusedNode.GetValue("ItemName").ToString();
                            tl.FocusedNode.SetValue("ItemName", frmReName._Name);
                            // The folder is moved only when the name really changed.
                            // Directory.Move throws if a folder with the new name already exists.
                            if (YName != frmReName._Name)
                            {
                                string fileName = AppDomain.CurrentDomain.BaseDirectory + "/json/" + YName;
                                string SaveTo = AppDomain.CurrentDomain.BaseDirectory + "/json/" + frmReName._Name;
                                if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/json/" + YName))
                                {
                                    Directory.Move(fileName, SaveTo);
                                }
                            }
                            SqlMessageBox.MsgBox("重命名成功！");
                        }
                    }
                    // A separate if rather than else; a level-1 node still has level 1 here, so
                    // this block is skipped for projects.
                    if (tl.FocusedNode.Level == 2)
                    {
                        //ID是项目ID+:+位号ID
                        string fullid = tl.FocusedNode.GetValue("ID").ToString();
                        // Splits "itemID:whID"; the project part limits the duplicate check to
                        // names inside the same project.
                        string whid = fullid.Split(':')[1];
                        string itemid = fullid.Split(':')[0];
                        DataTable dt = Comm.ExecuteDataTable("Select * from weihao where itemid=" + itemid + " and whid<>" + whid + " and WhName='" + frmReName._Name.Replace("'", "''") + "' ");
                        if (dt.Rows.Count > 0)
                        {
                            SqlMessageBox.MsgBox("名称已经存在！");
                            return;
                        }
                        if (Comm.ExecuteNonQuery("Update WeiHao set WhName='" + frmReName._Name.Replace("'", "''") + "' WHERE WhID=" + whid, null) > 0)
                        {
                            // The 位号 file lives at json/<project name>/<位号 name>.cv, so the
                            // parent's name is needed for the path.
                            string ItemName = tl.FocusedNode.ParentNode.GetValue("ItemName").ToString();
                            string Yname = tl.FocusedNode.GetValue("ItemName").ToString();
                            tl.FocusedNode.SetValue("ItemName", frmReName._Name);
                            if (Yname != frmReName._Name)
                            {
                                string SaveFrom = AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName + "/" + Yname + ".cv";
                                string SaveTo = AppDomain.CurrentDomain.BaseDirectory + "/json/" + ItemName + "/" + frmReName._Name + ".cv";
                                if (System.IO.File.Exists(SaveFrom))
                                {
                                    // File.Copy without overwrite throws if the target .cv already
                                    // exists. The source is deleted only after the copy succeeds.
                                    System.IO.File.Copy(SaveFrom, SaveTo);
                                    System.IO.File.Delete(SaveFrom);
                                }
                            }
                            SqlMessageBox.MsgBox("重命名成功！");
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Adjusts which buttons are visible for the focused node's level and then hands off to
        /// PopMenuShow. With no focused node the menu is neither adjusted nor shown.
        /// </summary>
        private void TlMenu_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.tl.FocusedNode != null)
            {
                switch (this.tl.FocusedNode.Level)
                {
                    case 0:
                        // The root level offers only BarNewItem.
                        for (int i = 0; i < this.PopMenu.ItemLinks.Count; i++)
                        {
                            if (this.PopMenu.ItemLinks[i].Item.Name != "BarNewItem")
                            {
                                this.PopMenu.ItemLinks[i].Item.Visibility = BarItemVisibility.Never;
                            }
                            else
                            {
                                this.PopMenu.ItemLinks[i].Item.Visibility = BarItemVisibility.Always;
                            }
                        }
                        break;
                    case 1:
                        // The project level offers new 位号, delete project, rename and paste.
                        for (int i = 0; i < this.PopMenu.ItemLinks.Count; i++)
                        {
                            if (this.PopMenu.ItemLinks[i].Item.Name != "BarNewFile" &&
                                this.PopMenu.ItemLinks[i].Item.Name != "BarDelItem" &&
                                this.PopMenu.ItemLinks[i].Item.Name != "BarReName" &&
                                this.PopMenu.ItemLinks[i].Item.Name != "BarPasteFile")
                            {
                                this.PopMenu.ItemLinks[i].Item.Visibility = BarItemVisibility.Never;
                            }
                            else
                            {
                                this.PopMenu.ItemLinks[i].Item.Visibility = BarItemVisibility.Always;
                            }
                            if (this.PopMenu.ItemLinks[i].Item.Name == "BarPasteFile")
                            {
                                // Paste is disabled while StaticData.WhID is 0, meaning nothing
                                // has been cut or copied.
                                if (Comm.IsNullOrEmptyZero(StaticData.WhID))
                                {
                                    this.PopMenu.ItemLinks[i].Item.Enabled = false;
                                }
                                else
                                {
                                    this.PopMenu.ItemLinks[i].Item.Enabled = true;
                                }
                            }
                        }
                        break;
                    case 2:
                        // The 位号 level offers delete, cut, rename and copy.
                        for (int i = 0; i < this.PopMenu.ItemLinks.Count; i++)
                        {
                            if (this.PopMenu.ItemLinks[i].Item.Name != "BarDelFile" &&
                                this.PopMenu.ItemLinks[i].Item.Name != "BarCutFile" &&
                                this.PopMenu.ItemLinks[i].Item.Name != "BarReName" &&
                                this.PopMenu.ItemLinks[i].Item.Name != "BarCopyFile")
                            {
                                this.PopMenu.ItemLinks[i].Item.Visibility = BarItemVisibility.Never;
                            }
                            else
                            {
                                this.PopMenu.ItemLinks[i].Item.Visibility = BarItemVisibility.Always;
                            }
                        }
                        break;
                }

                // Levels other than 0, 1 and 2 skip the switch, so the menu keeps whatever
                // visibility it had from the last click.
                this.PopMenuShow(e.Button, e);
            }
        }



        /// <summary>
        /// Only the right button opens the menu. Control.MousePosition gives the cursor in screen
        /// coordinates, which is where the popup appears.
        /// </summary>
        public void PopMenuShow(MouseButtons Mb, MouseEventArgs e)
        {
            if (Mb == MouseButtons.Right)
                this.PopMenu.ShowPopup(Control.MousePosition);
        }
    }
}
