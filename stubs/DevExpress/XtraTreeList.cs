// Small stand-in for the commercial WinForms control library the program was written against:
// its tree list, built on System.Windows.Forms.TreeView. A DataSource (DataTable or DataView) with
// KeyFieldName/ParentFieldName builds the node tree; each node keeps one value per field; check
// boxes carry three states. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        internal TreeList Tree;
        bool visible = true;
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get { return visible; } set { visible = value; Tree?.RefreshTexts(); } }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        readonly TreeList tree;
        internal TreeListColumnCollection(TreeList tree) { this.tree = tree; }

        public TreeListColumn Add()
        {
            var column = new TreeListColumn { Tree = tree };
            Add(column);
            return column;
        }

        public TreeListColumn this[string fieldName]
        {
            get { return Find(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal readonly TreeNode Item = new TreeNode();
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        CheckState checkState;

        internal TreeListNode(TreeList tree, TreeListNode parent)
        {
            TreeList = tree;
            ParentNode = parent;
            Nodes = new TreeListNodes(tree, this);
            Item.Tag = this;
        }

        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

        public bool Expanded
        {
            get { return Item.IsExpanded; }
            set { if (value) Item.Expand(); else Item.Collapse(); }
        }

        public bool Selected { get { return TreeList.SelectedNode == Item; } }

        /// <summary>Setting it from code shows the state without raising the check events.</summary>
        public CheckState CheckState
        {
            get { return checkState; }
            set { checkState = value; TreeList.ShowChecked(this); }
        }

        /// <summary>The value of a field, given by name.</summary>
        public object GetValue(string fieldName)
        {
            object value;
            return Values.TryGetValue(fieldName, out value) ? value : null;
        }

        public void SetValue(string fieldName, object value)
        {
            Values[fieldName] = value;
            TreeList.ShowText(this);
        }
    }

    public class TreeListNodes : List<TreeListNode>
    {
        readonly TreeList tree;
        readonly TreeListNode owner;
        internal TreeListNodes(TreeList tree, TreeListNode owner) { this.tree = tree; this.owner = owner; }

        internal TreeNodeCollection Items { get { return owner == null ? tree.ViewNodes : owner.Item.Nodes; } }

        /// <summary>Adds a node whose values fill the tree's columns in order.</summary>
        public TreeListNode Add(params object[] values)
        {
            var node = new TreeListNode(tree, owner);
            for (int i = 0; i < values.Length && i < tree.Columns.Count; i++)
                node.Values[tree.Columns[i].FieldName] = values[i];
            Attach(node);
            return node;
        }

        internal void Attach(TreeListNode node)
        {
            base.Add(node);
            tree.ShowText(node);
            tree.ShowChecked(node);
            Items.Add(node.Item);
        }

        /// <summary>Removes the node if this collection holds it; a node of another collection stays.</summary>
        public new void Remove(TreeListNode node)
        {
            if (node == null || !base.Remove(node)) return;
            node.Item.Remove();
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        /// <summary>
        /// Only the new node is carried here, whereas the DevExpress event arguments also give the
        /// node that lost focus (OldNode).
        /// </summary>
        public FocusedNodeChangedEventArgs(TreeListNode node) : base(node) { }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node)
        {
            PrevState = prevState;
            State = state;
        }
        public CheckState PrevState { get; }
        public CheckState State { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        internal TreeList Tree;
        bool editable = true;
        /// <summary>
        /// Setting Editable here only sets the TreeView's LabelEdit, and a label edited on screen
        /// is not written back into the node's values. The getter reads true before any set, while
        /// LabelEdit keeps the TreeView's own default until then.
        /// </summary>
        public bool Editable { get { return editable; } set { editable = value; Tree.LabelEdit = value; } }
        /// <summary>
        /// This stub only stores the flag and reads it nowhere, so a click gives only Checked or
        /// Unchecked. In the DevExpress tree list, setting it lets a click also reach the
        /// indeterminate state.
        /// </summary>
        public bool AllowIndeterminateCheckState { get; set; }
    }

    public class TreeListOptionsView
    {
        internal TreeList Tree;
        public bool ShowCheckBoxes { get { return Tree.CheckBoxes; } set { Tree.CheckBoxes = value; } }
    }

    public class TreeList : TreeView
    {
        object dataSource;
        string keyFieldName = "ID", parentFieldName = "ParentID";
        bool showing;

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            OptionsBehavior = new TreeListOptionsBehavior { Tree = this };
            OptionsView = new TreeListOptionsView { Tree = this };
            HideSelection = false;
        }

        public new TreeListNodes Nodes { get; }
        internal TreeNodeCollection ViewNodes { get { return base.Nodes; } }
        public TreeListColumnCollection Columns { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; }
        public TreeListOptionsView OptionsView { get; }

        public event NodeEventHandler AfterCheckNode;
        public event CheckNodeEventHandler BeforeCheckNode;
        /// <summary>Another node was selected (on screen or through FocusedNode).</summary>
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public object DataSource { get { return dataSource; } set { dataSource = value; Build(); } }
        public string KeyFieldName { get { return keyFieldName; } set { keyFieldName = value; Build(); } }
        public string ParentFieldName { get { return parentFieldName; } set { parentFieldName = value; Build(); } }

        public TreeListNode FocusedNode
        {
            get { return SelectedNode?.Tag as TreeListNode; }
            set { SelectedNode = value?.Item; }
        }

        /// <summary>Every node, parents before their children.</summary>
        internal IEnumerable<TreeListNode> AllNodes(TreeListNodes nodes = null)
        {
            foreach (var node in nodes ?? Nodes)
            {
                yield return node;
                foreach (var child in AllNodes(node.Nodes)) yield return child;
            }
        }

        public TreeListNode FindNodeByFieldValue(string fieldName, object value)
        {
            return AllNodes().FirstOrDefault(n => Equals(Convert.ToString(n.GetValue(fieldName)), Convert.ToString(value)));
        }

        public TreeListNode FindNodeByKeyID(object keyID) { return FindNodeByFieldValue(KeyFieldName, keyID); }

        /// <summary>Rebuilds the nodes from the rows: a row whose parent key no other row holds is a root.</summary>
        void Build()
        {
            ((List<TreeListNode>)Nodes).Clear();
            base.Nodes.Clear();
            var view = dataSource as DataView ?? (dataSource as DataTable)?.DefaultView;
            if (view == null) return;
            if (Columns.Count == 0)
                foreach (DataColumn c in view.Table.Columns)
                {
                    var column = Columns.Add();
                    column.Caption = column.FieldName = column.Name = c.ColumnName;
                }
            var byKey = new Dictionary<string, TreeListNode>();
            var rows = new List<Tuple<TreeListNode, string>>();
            TreeListNode parent;
            foreach (DataRowView row in view)
            {
                var node = new TreeListNode(this, null);
                foreach (DataColumn c in view.Table.Columns) node.Values[c.ColumnName] = row[c.ColumnName];
                string key = Convert.ToString(node.GetValue(keyFieldName));
                if (!byKey.ContainsKey(key)) byKey[key] = node;
                rows.Add(Tuple.Create(node, Convert.ToString(node.GetValue(parentFieldName))));
            }
            var children = rows.ToLookup(r => r.Item1.ParentNode = byKey.TryGetValue(r.Item2, out parent) && parent != r.Item1 ? parent : null, r => r.Item1);
            BeginUpdate();
            foreach (var root in children[null]) Attach(root, children);
            EndUpdate();
            if (Nodes.Count > 0) FocusedNode = Nodes[0];
        }

        void Attach(TreeListNode node, ILookup<TreeListNode, TreeListNode> children)
        {
            (node.ParentNode == null ? Nodes : node.ParentNode.Nodes).Attach(node);
            foreach (var child in children[node]) Attach(child, children);
        }

        internal void ShowText(TreeListNode node)
        {
            var column = Columns.FirstOrDefault(c => c.Visible);
            // Only the first visible column shows, as the node's label, whereas the DevExpress
            // tree list draws one cell for each visible column.
            node.Item.Text = column == null ? "" : Convert.ToString(node.GetValue(column.FieldName));
        }

        internal void RefreshTexts()
        {
            foreach (var node in AllNodes()) ShowText(node);
        }

        internal void ShowChecked(TreeListNode node)
        {
            showing = true;
            // TreeView check boxes have two states, so Indeterminate is drawn here as a plain
            // check, whereas the DevExpress tree list draws a distinct indeterminate box.
            node.Item.Checked = node.CheckState != CheckState.Unchecked;
            showing = false;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(e.Node?.Tag as TreeListNode));
        }

        /// <summary>A right-button press focuses the node under the mouse before MouseDown is raised.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeNode item = e.Button == MouseButtons.Right ? GetNodeAt(e.X, e.Y) : null;
            if (item != null) SelectedNode = item;
            base.OnMouseDown(e);
        }

        /// <summary>A check box clicked on screen: BeforeCheckNode picks the new state, AfterCheckNode follows.</summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            var node = e.Node.Tag as TreeListNode;
            if (showing || node == null) return;
            var args = new CheckNodeEventArgs(node, node.CheckState, e.Node.Checked ? CheckState.Checked : CheckState.Unchecked);
            BeforeCheckNode?.Invoke(this, args);
            node.CheckState = args.State;
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
        }

        public void ExportToXls(string filePath, DevExpress.XtraPrinting.XlsExportOptions options)
        {
            var columns = Columns.Where(c => c.Visible).ToList();
            DevExpress.XtraPrinting.XlsFile.Write(filePath, columns.Select(c => c.Caption ?? c.FieldName),
                AllNodes().Select(n => columns.Select(c => n.GetValue(c.FieldName))));
        }
    }
}
