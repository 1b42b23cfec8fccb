// Stand-in for Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager, Bar and BarStyle (paid
// Syncfusion WinForms controls). At EndInit the bars become plain WinForms strips on the form: the
// main-menu bar a MenuStrip, the others ToolStrips. While the application is idle every item gets
// UpdateUI, so handlers can enable or check their items.
namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    [Flags]
    public enum BarStyle
    {
        None = 0,
        Visible = 1,
        IsMainMenu = 2,
        AllowQuickCustomizing = 4,
        RotateWhenVertical = 8,
        DrawDragBorder = 16,
        UseWholeRow = 32
    }

    public class Bar
    {
        private readonly ArrayList items = new ArrayList();

        public Bar(MainFrameBarManager manager, string barName)
        {
            Manager = manager;
            BarName = barName;
            Caption = barName;
            BarStyle = BarStyle.Visible;
        }

        public MainFrameBarManager Manager { get; set; }
        public string BarName { get; set; }
        public string Caption { get; set; }
        public BarStyle BarStyle { get; set; }
        public bool AllowCustomizing { get; set; }
        public ArrayList Items { get { return items; } }

        /// <summary>The strip made for this bar at EndInit.</summary>
        internal ToolStrip Strip;
    }

    public class MainFrameBarManager : Component, ISupportInitialize
    {
        private readonly List<Bar> bars = new List<Bar>();
        private readonly ArrayList items = new ArrayList();
        private readonly StringCollection categories = new StringCollection();

        public MainFrameBarManager(Form form)
        {
            Form = form;
        }

        public Form Form { get; set; }
        public List<Bar> Bars { get { return bars; } }
        public ArrayList Items { get { return items; } }
        public StringCollection Categories { get { return categories; } }
        public ImageList ImageList { get; set; }
        public Font Font { get; set; }
        public VisualStyle Style { get; set; }
        public MemoryStream BarPositionInfo { get; set; }
        public string CurrentBaseFormType { get; set; }
        public bool AllowUserRenaming { get; set; }
        public bool EnableCustomizing { get; set; }
        public bool ResetCustomization { get; set; }
        public bool ShowItemsInCustomizationDialog { get; set; }

        public void BeginInit() { }

        /// <summary>Puts the visible bars on the form, the first bar on top.</summary>
        public void EndInit()
        {
            if (Form == null) return;
            for (int i = bars.Count - 1; i >= 0; i--)
            {
                Bar bar = bars[i];
                if ((bar.BarStyle & BarStyle.Visible) == 0 || bar.Strip != null) continue;
                bool bMenu = (bar.BarStyle & BarStyle.IsMainMenu) != 0;
                ToolStrip strip = bMenu ? new MenuStrip() : new ToolStrip();
                strip.Name = bar.BarName;
                strip.Text = bar.Caption;
                strip.Dock = DockStyle.Top;
                if (Font != null) strip.Font = Font;
                foreach (BarItem item in bar.Items)
                    strip.Items.Add(bMenu ? item.CreateMenuView(ImageList) : item.CreateToolView(ImageList));
                bar.Strip = strip;
                Form.Controls.Add(strip);
                if (bMenu) Form.MainMenuStrip = (MenuStrip)strip;
            }
            Application.Idle += OnIdle;
            Form.Disposed += delegate { Application.Idle -= OnIdle; };
        }

        /// <summary>Raises UpdateUI on every item of the manager.</summary>
        public void UpdateUI()
        {
            foreach (BarItem item in items)
                item.RaiseUpdateUI();
        }

        private void OnIdle(object sender, EventArgs e)
        {
            if (Form != null && !Form.IsDisposed && Form.Visible)
                UpdateUI();
        }

        protected override void Dispose(bool disposing)
        {
            Application.Idle -= OnIdle;
            base.Dispose(disposing);
        }
    }
}
