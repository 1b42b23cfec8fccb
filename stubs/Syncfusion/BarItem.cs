// Stand-in for Syncfusion.Windows.Forms.Tools.XPMenus.BarItem and ParentBarItem (paid Syncfusion
// WinForms controls): a command shown as a menu entry or tool button. Click is raised when one of its
// views is clicked; UpdateUI is raised by the bar manager on idle and when a parent menu opens.
namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class BarItem : Component
    {
        private string text = String.Empty;
        private string tooltip;
        private bool enabled = true;
        private bool isChecked;
        private bool visible = true;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();

        public BarItem()
        {
            ID = String.Empty;
            ImageIndex = -1;
        }

        public string ID { get; set; }
        public int CategoryIndex { get; set; }
        public int ImageIndex { get; set; }
        public Font CustomTextFont { get; set; }
        public Shortcut Shortcut { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value ?? String.Empty; foreach (ToolStripItem view in Views) ShowText(view); }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set { tooltip = value; foreach (ToolStripItem view in Views) view.ToolTipText = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; foreach (ToolStripItem view in Views) view.Enabled = value; }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                foreach (ToolStripItem view in Views)
                {
                    if (view is ToolStripMenuItem) ((ToolStripMenuItem)view).Checked = value;
                    else if (view is ToolStripButton) ((ToolStripButton)view).Checked = value;
                }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; foreach (ToolStripItem view in Views) view.Visible = value; }
        }

        public event EventHandler Click;
        public event EventHandler UpdateUI;

        public void PerformClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }

        internal void RaiseUpdateUI()
        {
            if (UpdateUI != null) UpdateUI(this, EventArgs.Empty);
        }

        /// <summary>The entry of this item in a menu.</summary>
        internal virtual ToolStripItem CreateMenuView(ImageList images)
        {
            ToolStripMenuItem view = new ToolStripMenuItem();
            try { if (Shortcut != Shortcut.None) view.ShortcutKeys = (Keys)Shortcut; }
            catch (Exception) { }
            return Attach(view, images);
        }

        /// <summary>The button of this item in a tool bar: its image, or its text when it has none.</summary>
        internal virtual ToolStripItem CreateToolView(ImageList images)
        {
            return Attach(new ToolStripButton(), images);
        }

        protected ToolStripItem Attach(ToolStripItem view, ImageList images)
        {
            if (images != null && ImageIndex >= 0 && ImageIndex < images.Images.Count)
                view.Image = images.Images[ImageIndex];
            Views.Add(view);
            ShowText(view);
            view.ToolTipText = tooltip;
            view.Enabled = enabled;
            view.Visible = visible;
            Checked = isChecked;
            if (!(this is ParentBarItem))
                view.Click += delegate { PerformClick(); };
            return view;
        }

        private void ShowText(ToolStripItem view)
        {
            view.Text = text;
            if (view is ToolStripButton)
                view.DisplayStyle = view.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
        }
    }

    public class ParentBarItem : BarItem
    {
        private readonly ArrayList items = new ArrayList();
        private readonly ArrayList separatorIndices = new ArrayList();

        /// <summary>The sub items, in order.</summary>
        public ArrayList Items { get { return items; } }

        /// <summary>Indices of the sub items that have a separator before them.</summary>
        public ArrayList SeparatorIndices { get { return separatorIndices; } }

        public bool UpdateUIMFCStyle { get; set; }

        internal override ToolStripItem CreateMenuView(ImageList images)
        {
            ToolStripMenuItem view = (ToolStripMenuItem)Attach(new ToolStripMenuItem(), images);
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0 && separatorIndices.Contains(i))
                    view.DropDownItems.Add(new ToolStripSeparator());
                view.DropDownItems.Add(((BarItem)items[i]).CreateMenuView(images));
            }
            // The sub items are brought up to date each time the menu opens.
            view.DropDownOpening += delegate { RaiseUpdateUI(); foreach (BarItem item in items) item.RaiseUpdateUI(); };
            return view;
        }

        internal override ToolStripItem CreateToolView(ImageList images)
        {
            return CreateMenuView(images);
        }
    }
}
