/*
 * Adds tri-state checkbox behaviour to a DevExpress TreeList and reads back the keys of checked or
 * selected nodes. The constructor turns on checkboxes and hooks BeforeCheckNode and
 * AfterCheckNode. A click then toggles between checked and unchecked, pushes the new state to
 * every descendant, and sets each ancestor to checked, unchecked or indeterminate. The static
 * readers walk the tree recursively and join key values with commas, and GetCheckedNodes expects
 * the "ItemID:WHID" keys that Comm.BindTree builds.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using System.Data;

namespace ValveSql
{
    public class SqlTreeListOper
    {
        private TreeList tl;
        /// <summary>
        /// 节点操作构造函数
        /// </summary>
        /// <param name="treel"></param>
        public SqlTreeListOper(TreeList treel)
        {
            tl = treel;
            //显示checked节点
            tl.OptionsView.ShowCheckBoxes = true;
            //使父子节点具有不确定状态
            tl.OptionsBehavior.AllowIndeterminateCheckState = true;
            //处理AfterCheckedNode事件：可以判断checked状态，并流程运行
            tl.AfterCheckNode += new NodeEventHandler(treeList1_AfterCheckNode);
            //处理beforeCheckedNode事件：当指向AfterCheckedNode事件时，e.prevState变量将可以得到当前节点状态
            tl.BeforeCheckNode += new CheckNodeEventHandler(treeList1_BeforeCheckNode);
        }
        //AfterCheckedNode事件处理
        private void treeList1_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Descendants take the node's new state first; then each ancestor is recomputed from
            // its children.
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }
        //beforeCheckedNode事件处理
        private void treeList1_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // A two-way toggle: checked becomes unchecked, and both unchecked and indeterminate
            // become checked, so a click never produces indeterminate.
            e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
        }

        //设置子节点的选择状态
        private void SetCheckedChildNodes(TreeListNode node, CheckState check)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                node.Nodes[i].CheckState = check;
                SetCheckedChildNodes(node.Nodes[i], check);
            }
        }
        //设置父节点的选择状态
        private void SetCheckedParentNodes(TreeListNode node, CheckState check)
        {
            if (node.ParentNode != null)
            {
                // One child whose state differs from check makes the parent Indeterminate, e.g.
                // checking one of three unchecked children; once all three match, the parent takes
                // check.
                bool mixed = false;
                CheckState state;
                for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
                {
                    state = node.ParentNode.Nodes[i].CheckState;
                    if (!check.Equals(state))
                    {
                        mixed = !mixed;
                        break;
                    }
                }
                node.ParentNode.CheckState = mixed ? CheckState.Indeterminate : check;
                // Recurses upward with the original check, not the parent's new state, so an
                // indeterminate parent counts as different and makes the grandparent indeterminate
                // too.
                SetCheckedParentNodes(node.ParentNode, check);
            }
        }

        /// <summary>
        /// 获取选择的节点
        /// </summary>
        /// <param name="tl"></param>
        /// <returns></returns>
        public static string GetCheckedNodes(TreeList tl)
        {
            string KeyFiledCheckValue = "";
            for (int i = 0; i < tl.Nodes.Count; i++)
            {
                // A top-level node counts only if it has no children. Its key passes through
                // IsNullOrEmptyReturnZeroStr, so a key that Regx.IsNum rejects becomes "0".
                if (tl.Nodes[i].CheckState != CheckState.Unchecked && !tl.Nodes[i].HasChildren)
                {
                    if (KeyFiledCheckValue == "")
                    {
                        KeyFiledCheckValue = Comm.IsNullOrEmptyReturnZeroStr(tl.Nodes[i].GetValue(tl.KeyFieldName).ToString());
                    }
                    else
                    {
                        KeyFiledCheckValue += "," + Comm.IsNullOrEmptyReturnZeroStr(tl.Nodes[i].GetValue(tl.KeyFieldName).ToString());
                    }
                }
                GetCheckedChildNodes(tl, tl.Nodes[i], ref KeyFiledCheckValue);
            }
            return KeyFiledCheckValue;
        }
        public static void GetCheckedChildNodes(TreeList tl, TreeListNode node, ref string KeyFiledCheckValue)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                // Below the top level only level-2 nodes are collected, the WeiHao nodes under an
                // item under the root in BindTree's layout, and indeterminate nodes count too. The
                // part after ':' is taken, e.g. "3:17" gives 17, so a level-2 key without ':'
                // throws IndexOutOfRangeException.
                if (node.Nodes[i].CheckState != CheckState.Unchecked && node.Nodes[i].Level == 2)
                {
                    if (KeyFiledCheckValue == "")
                    {
                        KeyFiledCheckValue = Comm.IsNullOrEmptyReturnZeroStr(node.Nodes[i].GetValue(tl.KeyFieldName).ToString().Split(':')[1]);
                    }
                    else
                    {
                        KeyFiledCheckValue += "," + Comm.IsNullOrEmptyReturnZeroStr(node.Nodes[i].GetValue(tl.KeyFieldName).ToString().Split(':')[1]);
                    }
                }
                GetCheckedChildNodes(tl, node.Nodes[i], ref KeyFiledCheckValue);
            }
        }
        /// <summary>
        /// 获取选择的节点
        /// </summary>
        /// <param name="tl"></param>
        /// <returns></returns>
        public static string GetSelectedNodes(TreeList tl)
        {
            string KeyFiledCheckValue = "";
            for (int i = 0; i < tl.Nodes.Count; i++)
            {
                // Collects every selected leaf at any depth with its full key, e.g. "3:17".
                // GetCheckedNodes, by contrast, returns bare WHIDs from level 2.
                if (tl.Nodes[i].Selected && !tl.Nodes[i].HasChildren)
                {
                    if (KeyFiledCheckValue == "")
                    {
                        KeyFiledCheckValue = tl.Nodes[i].GetValue(tl.KeyFieldName).ToString();
                    }
                    else
                    {
                        KeyFiledCheckValue += "," + tl.Nodes[i].GetValue(tl.KeyFieldName).ToString();
                    }
                }
                GetSelectedChildNodes(tl, tl.Nodes[i], ref KeyFiledCheckValue);
            }
            return KeyFiledCheckValue;
        }
        public static void GetSelectedChildNodes(TreeList tl, TreeListNode node, ref string KeyFiledCheckValue)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                // Only leaves are collected; the recursion still descends into selected parents so
                // their selected leaves are found.
                if (node.Nodes[i].Selected && !node.Nodes[i].HasChildren)
                {
                    if (KeyFiledCheckValue == "")
                    {
                        KeyFiledCheckValue = node.Nodes[i].GetValue(tl.KeyFieldName).ToString();
                    }
                    else
                    {
                        KeyFiledCheckValue += "," + node.Nodes[i].GetValue(tl.KeyFieldName).ToString();
                    }
                }
                GetSelectedChildNodes(tl, node.Nodes[i], ref KeyFiledCheckValue);
            }
        }
    }



}
