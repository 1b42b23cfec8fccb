namespace ElveRo.PG5.SelectorWindow
{
    using System;
    using System.Windows.Forms;
    using ElveRo.PG5.XmlTemplateManager;

    /// <summary>The object of the node that was double-clicked; null for a category.</summary>
    public class SelectorEventArgs : EventArgs
    {
        public SelectorEventArgs(LanverexObjectData objectData)
        {
            ObjectData = objectData;
        }

        public LanverexObjectData ObjectData { get; private set; }
    }

    /// <summary>
    /// A tree of the templates' objects under their categories. A double-click raises
    /// DoubleClickEvent; while AllowCopy is set, dragging an object starts a copy drag of its
    /// LanverexObjectData. The context menu collapses or expands all categories.
    /// </summary>
    public class SelectorWindow : UserControl
    {
        public delegate void SelectorDoubleClickEvent(object sender, SelectorEventArgs e);

        public event SelectorDoubleClickEvent DoubleClickEvent;

        private readonly TreeView treeView;
        private readonly MenuItem menuItemCollapse;
        private readonly MenuItem menuItemExpand;

        public SelectorWindow()
        {
            treeView = new TreeView();
            treeView.Name = "treeViewSelector";
            treeView.Dock = DockStyle.Fill;
            treeView.HideSelection = false;
            treeView.ItemDrag += treeView_ItemDrag;
            treeView.NodeMouseDoubleClick += treeView_NodeMouseDoubleClick;
            menuItemCollapse = new MenuItem("Collapse", menuItemCollapse_Click);
            menuItemExpand = new MenuItem("Expand", menuItemExpand_Click);
            treeView.ContextMenu = new ContextMenu(new MenuItem[] { menuItemCollapse, menuItemExpand });
            treeView.ContextMenu.Popup += delegate
            {
                bool bCollapse, bExpand;
                CollapseExpand_Enabled(out bCollapse, out bExpand);
                menuItemCollapse.Enabled = bCollapse;
                menuItemExpand.Enabled = bExpand;
            };
            Controls.Add(treeView);
        }

        public bool AllowCopy { get; set; }

        /// <summary>Starts a new filling: each caller adds the whole tree anew after it.</summary>
        public void BeginUpdate() { treeView.BeginUpdate(); treeView.Nodes.Clear(); }

        public void EndUpdate() { treeView.EndUpdate(); }

        public void Clear() { treeView.Nodes.Clear(); }

        /// <summary>Adds a category node, shown by its description.</summary>
        public TreeNode AddCategory(LanverexObjectData category)
        {
            TreeNode node = CreateNode(category);
            treeView.Nodes.Add(node);
            return node;
        }

        /// <summary>The category node of the same name, or null.</summary>
        public TreeNode GetCategory(LanverexObjectData category)
        {
            foreach (TreeNode node in treeView.Nodes)
                if (((LanverexObjectData)node.Tag).Name == category.Name)
                    return node;
            return null;
        }

        /// <summary>Adds an object under its category, which is shown expanded.</summary>
        public TreeNode AddObject(TreeNode category, LanverexObjectData objectData)
        {
            TreeNode node = CreateNode(objectData);
            category.Nodes.Add(node);
            category.Expand();
            return node;
        }

        /// <summary>Selects the object of that name; false when it is not in the tree.</summary>
        public bool SelectObject(string sName)
        {
            foreach (TreeNode category in treeView.Nodes)
                foreach (TreeNode node in category.Nodes)
                    if (((LanverexObjectData)node.Tag).Name == sName)
                    {
                        treeView.SelectedNode = node;
                        node.EnsureVisible();
                        return true;
                    }
            return false;
        }

        /// <summary>The selected object, or null when nothing or a category is selected.</summary>
        public LanverexObjectData GetSelectedObject()
        {
            TreeNode node = treeView.SelectedNode;
            return node != null && node.Parent != null ? (LanverexObjectData)node.Tag : null;
        }

        /// <summary>Collapse is possible while a category is expanded, expand while one is collapsed.</summary>
        public void CollapseExpand_Enabled(out bool bCollapseEnabled, out bool bExpandEnabled)
        {
            bCollapseEnabled = bExpandEnabled = false;
            foreach (TreeNode category in treeView.Nodes)
            {
                if (category.Nodes.Count == 0) continue;
                if (category.IsExpanded) bCollapseEnabled = true;
                else bExpandEnabled = true;
            }
        }

        public void menuItemCollapse_Click(object sender, EventArgs e)
        {
            treeView.CollapseAll();
        }

        private void menuItemExpand_Click(object sender, EventArgs e)
        {
            treeView.ExpandAll();
        }

        private static TreeNode CreateNode(LanverexObjectData data)
        {
            TreeNode node = new TreeNode(String.IsNullOrEmpty(data.Desc) ? data.Name : data.Desc);
            node.Tag = data;
            return node;
        }

        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (DoubleClickEvent != null)
                DoubleClickEvent(this, new SelectorEventArgs(e.Node.Parent != null ? (LanverexObjectData)e.Node.Tag : null));
        }

        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            if (!AllowCopy || node == null || node.Parent == null)
                return;
            treeView.SelectedNode = node;
            treeView.DoDragDrop(new DataObject(node.Tag), DragDropEffects.Copy);
        }
    }
}
