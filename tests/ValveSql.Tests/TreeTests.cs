/*
 * Drives the main form's project and tag tree end to end. Each test starts from a fresh database
 * and an empty json folder, swaps SqlMessageBox.Show for a recorder that answers Yes, and opens
 * FrmMain. Menu handlers are called directly or through the context menu. Any modal dialog they
 * raise is answered by Answer, which must be queued before the call that opens the dialog, because
 * that call blocks until the dialog closes. The assertions then compare tree nodes, database rows
 * and .cv files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using ValveSql;
using Xunit;

namespace ValveSql.Tests
{
    public class TreeTests : IDisposable
    {
        /// <summary>
        /// Every text passed to the replaced SqlMessageBox.Show, in order, so a refusal message can
        /// be checked.
        /// </summary>
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// Kept so Dispose can put the real delegate back for later tests.
        /// </summary>
        readonly Func<string, MessageBoxIcon, MessageBoxButtons, DialogResult> show = SqlMessageBox.Show;
        /// <summary>
        /// Root of the .cv files: one subfolder per project name, holding one TagName.cv per tag,
        /// as the path checks below build them.
        /// </summary>
        readonly string json = AppDomain.CurrentDomain.BaseDirectory + "/json/";
        readonly FrmMain frm;

        public TreeTests()
        {
            // The database comes first, because the form's tree is filled from it once the form is
            // made and shown.
            TestDb.Fresh();
            // Clears .cv files from an earlier test, so File.Exists checks start from nothing.
            if (Directory.Exists(json)) Directory.Delete(json, true);
            // Calls through SqlMessageBox.Show no longer block. They are answered Yes, and only
            // their text is kept.
            SqlMessageBox.Show = (text, icon, buttons) => { messages.Add(text); return DialogResult.Yes; };
            frm = new FrmMain();
            // Shown, not just created, so the tree has window handles, which node Bounds and
            // OnMouseDown in RightClick rely on.
            frm.Show();
        }

        public void Dispose()
        {
            frm.Close();
            SqlMessageBox.Show = show;
        }

        /// <summary>Answers the next modal dialog (FrmReName or a message box) from a timer of its own message loop.</summary>
        static void Answer(Action<Form> act)
        {
            // Polls every 50 ms. Because the caller is blocked inside the dialog, each tick runs
            // in the message loop of whatever modal form is up.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The last open modal form is taken as the dialog. Until one appears, the tick
                // returns and polling goes on.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                if (f == null) return;
                // Disposed before act, so one Answer handles exactly one dialog. Each further
                // dialog needs its own Answer call.
                timer.Dispose();
                act(f);
            };
            timer.Start();
        }

        static void Name(string name)
        {
            // Fills the rename dialog and presses OK. It is queued before the new-project, new-tag
            // and rename handlers that open that dialog.
            Answer(f => { ((FrmReName)f).txtName.Text = name; ((FrmReName)f).btnOk.PerformClick(); });
        }

        /// <summary>
        /// Looks a node up by its shown name. It gives null once the node is gone, which the delete
        /// checks use.
        /// </summary>
        TreeListNode Node(string name) { return frm.tl.FindNodeByFieldValue("ItemName", name); }

        static DataTable Rows(string sql) { return Comm.ExecuteDataTable(sql); }

        /// <summary>A right-button press on the project or tag shown under that name, as the mouse gives it to the tree.</summary>
        void RightClick(string name)
        {
            // The root's children are projects, and each project is listed before its own tags.
            // The first node whose Text matches is taken.
            TreeNode item = ((TreeView)frm.tl).Nodes[0].Nodes.Cast<TreeNode>().SelectMany(p => p.Nodes.Cast<TreeNode>().Prepend(p)).First(n => n.Text == name);
            // OnMouseDown is protected, so it is called by reflection with a point 5 pixels inside
            // the node's bounds.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(frm.tl, new object[] { new MouseEventArgs(MouseButtons.Right, 1, item.Bounds.X + 5, item.Bounds.Y + 5, 0) });
        }

        /// <summary>
        /// First throws if no menu entry has this caption.
        /// </summary>
        ToolStripItem MenuItem(string caption) { return frm.popupMenu.Items.Cast<ToolStripItem>().First(i => i.Text == caption); }

        [Fact]
        public void TreeHoldsProjectsAndTagsAndGivesCheckedOrSelectedTags()
        {
            var tl = frm.tl;
            Assert.Same(tl, Comm.tl);
            // Exactly one top node, the root, with one child per Item row.
            TreeListNode root = tl.Nodes.Single();
            Assert.Equal("项目名称", root.GetValue("ItemName"));
            DataTable items = Rows("Select * From Item"), tags = Rows("Select * From Weihao");
            Assert.True(tags.Rows.Count > 0);
            Assert.Equal(items.Rows.Count, root.Nodes.Count);
            foreach (DataRow item in items.Rows)
            {
                // A project node is keyed by its ItemID alone.
                TreeListNode p = tl.FindNodeByKeyID(item["ItemID"]);
                Assert.Equal(item["ItemName"].ToString(), p.GetValue("ItemName"));
                // Each project's children are exactly the WhName values of its Weihao rows. Both
                // sides are sorted, so tree order is not checked.
                Assert.Equal(tags.Select("ItemID=" + item["ItemID"]).Select(r => r["WhName"].ToString()).OrderBy(x => x),
                    p.Nodes.Select(n => n.GetValue("ItemName").ToString()).OrderBy(x => x));
            }

            // a selected or checked root is not a tag; checking it checks every tag
            tl.FocusedNode = root;
            // With the root focused, the result is an empty string, not an id.
            Assert.Equal("", SqlTreeListOper.GetSelectedNodes(tl));
            ((TreeView)tl).Nodes[0].Checked = true;
            // Checking the root gives a comma-joined list of every WhID.
            Assert.Equal(tags.Rows.Cast<DataRow>().Select(r => r["WhID"].ToString()).OrderBy(x => x),
                SqlTreeListOper.GetCheckedNodes(tl).Split(',').OrderBy(x => x));
        }

        [Fact]
        public void MenuActionsChangeDatabaseTreeAndFiles()
        {
            var tl = frm.tl;
            var menu = frm.popupOper;
            DataRow src = Rows("Select * From Weihao").Rows[0];
            string srcId = src["WhID"].ToString();
            // Gives the source tag known field values, so the pasted copy can be compared with it.
            Comm.ExecuteNonQuery("Update Weihao set Weihao='FV-101', xh='7', Ljyl='22.1', JzLx='184', YsXsMax=0.9, YsXsZc=0.8, YsXsMin=0.7, YsXsRy=0.6 where WhID=" + srcId, null);

            // new project, new tag
            tl.FocusedNode = tl.Nodes[0];
            Name("新项目");
            // Called with null sender and args. The Name queued above answers the dialog it opens.
            menu.BarNewItem_ItemClick(null, null);
            string itemId = Rows("Select ItemID From Item where ItemName='新项目'").Rows[0][0].ToString();
            TreeListNode project = Node("新项目");
            Assert.Equal(itemId, project.GetValue("ID").ToString());
            tl.FocusedNode = project;
            Name("TAG-1");
            menu.BarNewFile_ItemClick(null, null);
            Assert.Equal(1, Rows("Select * From Weihao where WhName='TAG-1' and ItemID=" + itemId).Rows.Count);
            Assert.Same(project, Node("TAG-1").ParentNode);

            // copy + paste into the new project: a new tag with the source's data
            tl.FocusedNode = tl.FindNodeByKeyID(src["ItemID"] + ":" + srcId);
            menu.BarCopyFile_ItemClick(null, null);
            tl.FocusedNode = project;
            menu.BarPasteFile_ItemClick(null, null);
            // A pasted tag is named as the source's WhName plus this suffix.
            string copyName = src["WhName"] + "[复制]";
            DataRow copy = Rows("Select * From Weihao where WhName='" + copyName + "'").Rows[0];
            DataRow source = Rows("Select * From Weihao where WhID=" + srcId).Rows[0];
            // Keys, name, creation time and the other listed columns are not required to match.
            // Every other column must equal the source's.
            var own = new[] { "WhID", "ItemID", "WhName", "CreateTime", "XlECv", "XlDj", "SyYc", "FzZj", "SyJz", "SyCx" };
            foreach (DataColumn c in copy.Table.Columns)
                if (!own.Contains(c.ColumnName, StringComparer.OrdinalIgnoreCase))
                    Assert.True(source[c.ColumnName].ToString() == copy[c.ColumnName].ToString(), c.ColumnName);
            Assert.Equal("FV-101", copy["Weihao"].ToString());
            Assert.Equal(itemId, copy["ItemID"].ToString());
            Assert.Same(project, Node(copyName).ParentNode);

            // cut + paste into the source's project: the row, the node and the .cv file move
            string copyId = copy["WhID"].ToString();
            // Writes the copy's .cv under its current project, so the cut can be seen moving the
            // file.
            Comm.SaveJson(int.Parse(copyId));
            Assert.True(File.Exists(json + "新项目/" + copyName + ".cv"));
            tl.FocusedNode = Node(copyName);
            menu.BarCutFile_ItemClick(null, null);
            // The source's project node, keyed by plain ItemID, whereas tags are keyed
            // ItemID:WhID.
            TreeListNode other = tl.FindNodeByKeyID(src["ItemID"]);
            tl.FocusedNode = other;
            menu.BarPasteFile_ItemClick(null, null);
            Assert.Equal(src["ItemID"].ToString(), Rows("Select ItemID From Weihao where WhID=" + copyId).Rows[0][0].ToString());
            Assert.Same(other, Node(copyName).ParentNode);
            Assert.False(File.Exists(json + "新项目/" + copyName + ".cv"));
            string itemName = other.GetValue("ItemName").ToString();
            Assert.True(File.Exists(json + itemName + "/" + copyName + ".cv"));

            // rename a tag and a project: database, node, .cv file and folder
            tl.FocusedNode = Node(copyName);
            Name("TAG-2");
            menu.BarReName_ItemClick(null, null);
            Assert.Equal("TAG-2", Rows("Select WhName From Weihao where WhID=" + copyId).Rows[0][0].ToString());
            Assert.True(File.Exists(json + itemName + "/TAG-2.cv"));
            Assert.False(File.Exists(json + itemName + "/" + copyName + ".cv"));
            tl.FocusedNode = project;
            Name("项目二");
            menu.BarReName_ItemClick(null, null);
            Assert.Equal("项目二", Rows("Select ItemName From Item where ItemID=" + itemId).Rows[0][0].ToString());
            Assert.Equal("项目二", project.GetValue("ItemName"));
            // Renaming a project renames its folder under json too.
            Assert.True(Directory.Exists(json + "项目二") && !Directory.Exists(json + "新项目"));

            // delete a tag (asks first), then its project: refused while it has tags
            tl.FocusedNode = Node("TAG-2");
            // A fresh Answer is needed before each delete, because the last one disposed its
            // timer.
            Answer(f => f.DialogResult = DialogResult.Yes);
            menu.BarDelFile_ItemClick(null, null);
            Assert.Equal(0, Rows("Select * From Weihao where WhID=" + copyId).Rows.Count);
            Assert.Null(Node("TAG-2"));
            Assert.False(File.Exists(json + itemName + "/TAG-2.cv"));
            tl.FocusedNode = project;
            Answer(f => f.DialogResult = DialogResult.Yes);
            menu.BarDelItem_ItemClick(null, null);
            // While TAG-1 is still under it, deleting the project is refused and only this message
            // is recorded.
            Assert.Contains("该项目还有下级不能删除!", messages);
            tl.FocusedNode = Node("TAG-1");
            Answer(f => f.DialogResult = DialogResult.Yes);
            menu.BarDelFile_ItemClick(null, null);
            tl.FocusedNode = project;
            Answer(f => f.DialogResult = DialogResult.Yes);
            // Now that it is empty, the project goes, and its folder with it.
            menu.BarDelItem_ItemClick(null, null);
            Assert.Equal(0, Rows("Select * From Item where ItemID=" + itemId).Rows.Count);
            Assert.Null(Node("项目二"));
            Assert.False(Directory.Exists(json + "项目二"));
        }

        [Fact]
        public void MenuActsOnTheRightClickedTag()
        {
            // FV-101 is focused, yet the right press on FV-102 decides the target.
            frm.tl.FocusedNode = Node("FV-101");
            RightClick("FV-102");
            Answer(f => f.DialogResult = DialogResult.Yes);
            MenuItem("删除位号").PerformClick();
            // One Weihao row remains, so the fresh database starts with exactly FV-101 and FV-102.
            Assert.Equal("FV-101", Rows("Select WhName From Weihao").Rows.Cast<DataRow>().Single()[0]);
            Assert.Null(Node("FV-102"));
        }

        [Fact]
        public void PastePastesTheCopiedTagNotTheOneShown()
        {
            frm.tl.FocusedNode = Node("FV-101");
            RightClick("示例项目");
            // Before anything is copied, the paste entry is disabled.
            Assert.False(MenuItem("粘贴位号").Enabled);
            RightClick("FV-102");
            MenuItem("复制位号").PerformClick();
            frm.tl.FocusedNode = Node("FV-101");
            RightClick("示例项目");
            // The paste takes the tag copied earlier, not the focused FV-101.
            MenuItem("粘贴位号").PerformClick();
            Assert.NotNull(Node("FV-102[复制]"));
            Assert.Null(Node("FV-101[复制]"));
        }

        [Fact]
        public void CvOfANeverCalculatedTagOpens()
        {
            // WhID 2 is FV-102 in project 1. Its .cv must read back with the ids 1:2.
            Comm.SaveJson(2);
            var wh = Comm.GetWeiHao(Comm.read(json + "示例项目/FV-102.cv"));
            Assert.Equal("1:2", wh.ItemID + ":" + wh.WhID);
        }

        [Fact]
        public void CvKeepsQuotesAndBackslashes()
        {
            // The C# literal puts a double quote and a backslash into yongtu, and the .cv round
            // trip must return both unchanged.
            Comm.ExecuteNonQuery("Update Weihao set yongtu='3\" 管线\\旁路' where WhID=2", null);
            Comm.SaveJson(2);
            Assert.Equal("3\" 管线\\旁路", Comm.GetWeiHao(Comm.read(json + "示例项目/FV-102.cv")).yongtu);
        }

        [Fact]
        public void TickedEmptyProjectIsPassedOver()
        {
            Comm.ExecuteNonQuery("Insert into Item(ItemName) Values('空项目')", null);
            // Rebinds the tree so the new project, which has no tags, shows up.
            Comm.BindTree(frm.tl);
            ((TreeView)frm.tl).Nodes[0].Checked = true;
            // Only WhID 1 and 2 come back. The empty project adds no entry and no stray comma.
            Assert.Equal("1,2", SqlTreeListOper.GetCheckedNodes(frm.tl));
        }
    }
}
