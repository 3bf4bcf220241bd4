// Stand-in for the DevExpress XtraTreeList and XtraEditors controls that PhotoCenter's admin page
// uses: a TreeList built on Windows Forms' TreeView, and a panel and a button.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SimpleButton : Button
    {
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>A column: each node holds one value per column, found by FieldName.</summary>
    public class TreeListColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int MinWidth { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes
    {
        private readonly List<TreeListNode> nodes;

        internal TreeListNodes(List<TreeListNode> nodes)
        {
            this.nodes = nodes;
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return nodes[index]; }
        }
    }

    /// <summary>
    /// A node of a TreeList, shown as a TreeNode. While HasChildren is set and no child has been
    /// added, an empty TreeNode stands under it so that it shows an expander.
    /// </summary>
    public class TreeListNode
    {
        internal readonly TreeNode TreeNode;
        internal readonly List<TreeListNode> Children = new List<TreeListNode>();
        private readonly TreeList treeList;
        private readonly object[] values;
        private TreeNode placeholder;

        internal TreeListNode(TreeList treeList, TreeListNode parentNode, object[] values)
        {
            this.treeList = treeList;
            this.values = values;
            ParentNode = parentNode;
            Nodes = new TreeListNodes(Children);
            TreeNode = new TreeNode { Tag = this };
        }

        public TreeListNodes Nodes { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public object Tag { get; set; }

        public int Level
        {
            get { return TreeNode.Level; }
        }

        public bool Expanded
        {
            get { return TreeNode.IsExpanded; }
        }

        public bool HasChildren
        {
            get { return placeholder != null || Children.Count > 0; }
            set
            {
                if (value && placeholder == null && Children.Count == 0)
                {
                    placeholder = new TreeNode();
                    TreeNode.Nodes.Add(placeholder);
                }
                else if (!value)
                    RemovePlaceholder();
            }
        }

        internal void RemovePlaceholder()
        {
            if (placeholder != null)
                placeholder.Remove();
            placeholder = null;
        }

        /// <summary>The node's value in the column of that FieldName; setting it redraws the node.</summary>
        public object this[string fieldName]
        {
            get { return values[treeList.ColumnIndex(fieldName)]; }
            set
            {
                values[treeList.ColumnIndex(fieldName)] = value;
                treeList.UpdateNode(this);
            }
        }

        public object GetValue(string fieldName)
        {
            return this[fieldName];
        }

        public string GetDisplayText(string fieldName)
        {
            return Convert.ToString(this[fieldName]);
        }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// This stub's HitInfoType has only these two values, so CalcHitInfo gives None for every spot
    /// other than a state image; DevExpress's enumeration tells many more areas apart, such as
    /// cells, expand buttons and select images.
    /// </summary>
    public enum HitInfoType
    {
        None,
        StateImage
    }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListNode node, HitInfoType hitInfoType)
        {
            Node = node;
            HitInfoType = hitInfoType;
        }

        public TreeListNode Node { get; private set; }
        public HitInfoType HitInfoType { get; private set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
            NodeImageIndex = -1;
        }

        public TreeListNode Node { get; private set; }

        /// <summary>The image a GetSelectImage or GetStateImage handler picks for the node.</summary>
        public int NodeImageIndex { get; set; }
    }

    /// <summary>
    /// Unlike DevExpress's BeforeExpandEventArgs, this one has no CanExpand, so a BeforeExpand
    /// handler cannot stop the node from expanding in this stub.
    /// </summary>
    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    public class GetSelectImageEventArgs : NodeEventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    public class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);

    public class TreeListOptionsBehavior
    {
        /// <summary>
        /// Stored but read nowhere in this stub, so nodes are never edited in place whatever its
        /// value; in DevExpress it decides whether the tree's cells can be edited.
        /// </summary>
        public bool Editable { get; set; }
    }

    public class TreeListOptionsView
    {
        /// <summary>
        /// Stored but read nowhere in this stub, so even rows look the same as odd ones; in
        /// DevExpress it turns on the even-row appearance.
        /// </summary>
        public bool EnableAppearanceEvenRow { get; set; }
    }

    /// <summary>
    /// A tree whose nodes hold a value per column. Its node images come from the GetSelectImage
    /// and GetStateImage handlers, asked again whenever a node's value changes or it expands or
    /// collapses. The inner TreeView's mouse and key presses are raised as the TreeList's own.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();

        public event BeforeExpandEventHandler BeforeExpand;
        public event GetSelectImageEventHandler GetSelectImage;
        public event GetStateImageEventHandler GetStateImage;

        public TreeList()
        {
            Columns = new List<TreeListColumn>();
            Nodes = new TreeListNodes(nodes);
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsView = new TreeListOptionsView();
            tree.BeforeExpand += (sender, e) =>
            {
                TreeListNode node = (TreeListNode)e.Node.Tag;
                if (BeforeExpand != null)
                    BeforeExpand(this, new BeforeExpandEventArgs(node));
                node.RemovePlaceholder();
            };
            tree.AfterExpand += (sender, e) => UpdateNode((TreeListNode)e.Node.Tag);
            tree.AfterCollapse += (sender, e) => UpdateNode((TreeListNode)e.Node.Tag);
            tree.MouseDown += (sender, e) => OnMouseDown(e);
            tree.KeyDown += (sender, e) => OnKeyDown(e);
            Controls.Add(tree);
        }

        public List<TreeListColumn> Columns { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListOptionsBehavior OptionsBehavior { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }

        public ImageList SelectImageList
        {
            get { return tree.ImageList; }
            set { tree.ImageList = value; }
        }

        public ImageList StateImageList
        {
            get { return tree.StateImageList; }
            set { tree.StateImageList = value; }
        }

        public TreeListNode FocusedNode
        {
            get { return tree.SelectedNode == null ? null : (TreeListNode)tree.SelectedNode.Tag; }
            set { tree.SelectedNode = value == null ? null : value.TreeNode; }
        }

        public TreeListNode AppendNode(object[] values, TreeListNode parentNode)
        {
            TreeListNode node = new TreeListNode(this, parentNode, values);
            if (parentNode == null)
            {
                nodes.Add(node);
                tree.Nodes.Add(node.TreeNode);
            }
            else
            {
                parentNode.Children.Add(node);
                parentNode.TreeNode.Nodes.Add(node.TreeNode);
            }
            UpdateNode(node);
            return node;
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeViewHitTestInfo hit = tree.HitTest(point);
            return new TreeListHitInfo(hit.Node == null ? null : hit.Node.Tag as TreeListNode,
                hit.Location == TreeViewHitTestLocations.StateImage ? HitInfoType.StateImage : HitInfoType.None);
        }

        public void BeginUpdate()
        {
            tree.BeginUpdate();
        }

        public void EndUpdate()
        {
            tree.EndUpdate();
        }

        public void BeginUnboundLoad()
        {
            tree.BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            tree.EndUpdate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal int ColumnIndex(string fieldName)
        {
            return Columns.FindIndex(column => column.FieldName == fieldName);
        }

        /// <summary>Shows the node's first visible column as its text and asks for its images.</summary>
        internal void UpdateNode(TreeListNode node)
        {
            // Only this one column's text appears on a node in this stub, and no column captions
            // are shown; DevExpress draws every visible column as its own cell under a header that
            // shows each column's caption.
            TreeListColumn first = Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex).FirstOrDefault();
            if (first != null)
                node.TreeNode.Text = node.GetDisplayText(first.FieldName);
            GetStateImageEventArgs state = new GetStateImageEventArgs(node);
            if (GetStateImage != null)
                GetStateImage(this, state);
            node.TreeNode.StateImageIndex = state.NodeImageIndex;
            GetSelectImageEventArgs select = new GetSelectImageEventArgs(node);
            if (GetSelectImage != null)
                GetSelectImage(this, select);
            node.TreeNode.ImageIndex = node.TreeNode.SelectedImageIndex = select.NodeImageIndex;
        }
    }
}
