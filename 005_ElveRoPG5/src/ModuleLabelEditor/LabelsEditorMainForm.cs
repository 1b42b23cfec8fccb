/*
 * Hosts the label editor as an MDI main window around a single LabelsViewForm child that holds the
 * device document. The constructor loads persisted window settings, restores the window placement,
 * creates and maximizes the child, then applies the UI language. Menu handlers pass Save and Print
 * to the child, and Undo and Redo to the docked property grid. UpdateUI handlers enable or check
 * menu items from that same state. On closing, the window placement is stored first, and then the
 * child's Save result decides whether the close is cancelled.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

using ElveRo.PG5.Serialization;
using ElveRo.PG5.HelpManagement;
using ElveRo.PG5.XmlPropertyGrid;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.LanguageManagement;
using ElveRo.PG5.StatusBarControl;

namespace ElveRo.PG5.ModuleLabelEditor
{
	/// <summary>
	/// Through ILanguage, the host can ask about the child's original device document and have the
	/// UI language re-applied.
	/// </summary>
	public class LabelsEditorMainForm:System.Windows.Forms.Form, ILanguage
	{ 
        private Syncfusion.Windows.Forms.Tools.DockingManager dockingManagerLE;
        private System.Windows.Forms.ImageList imageListLE;

        #region Fields
        /// <summary>
        /// Holds the main window state, location and size. It is filled by ReadSettings before
        /// first use and written back by StoreSettings when the form closes.
        /// </summary>
        private LESettings settings;
        private LEPrintManager printManager;
        /// <summary>
        /// The one MDI child, created in the constructor. Save, print and document queries all go
        /// to this field directly.
        /// </summary>
        private LabelsViewForm labelViewForm;
        /// <summary>
        /// Created lazily by SetLanguage, which the constructor calls, so UpdateDockLabels and the
        /// dock menu handler find it already set.
        /// </summary>
        private LanguageManager languageManager;
        #endregion

        private System.ComponentModel.IContainer components;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItemHelp;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemHelpTopics;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItemEdit;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemUndo;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemRedo;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemSave;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPrint;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPrintPreview;
        private ElveRo.PG5.StatusBarControl.StatusBar statusBar1;

        /// <summary>
        /// The docked property grid. Undo, Redo and the Properties Window toggle all act on it, and
        /// the docking manager controls its visibility.
        /// </summary>
        public ElveRo.PG5.XmlPropertyGrid.XmlPropertyGrid xmlPropertyGrid1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager mainFrameBarManagerLE;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar barMenu;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar barToolbar;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItemFile;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPrintSetup;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemClose;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItemView;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPropertiesWindow;

        public LabelsEditorMainForm(XmlDocument deviceDocument, LanverexObjectManager objectManager,
            string sDeviceFileName, Boolean bDeviceFileModified, Boolean bDeviceFileReadOnly)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must run before the placement lines below, because they read from settings.
            ReadSettings();

            this.SuspendLayout();

            // Set location and size
            WindowState = settings.MainFormState;
            // Location and Size are only saved while the window is Normal. If the saved state is
            // Maximized, these are still the last normal-state bounds, used when the user restores
            // the window.
            Location = settings.MainFormLocation;
            Size = settings.MainFormSize;
            printManager = new LEPrintManager();

            // Create a new MDI windows
            labelViewForm = new LabelsViewForm(this, deviceDocument, objectManager, sDeviceFileName,
                bDeviceFileModified, bDeviceFileReadOnly);

            // Making it an MDI child and maximizing it lets it fill the client area left free by
            // the bars and the docked grid.
            labelViewForm.MdiParent = this;
            labelViewForm.WindowState = FormWindowState.Maximized;
            labelViewForm.Show();

            // Set Language
            SetLanguage();

            // Ends the SuspendLayout started above, so placement and child creation cause no
            // layout passes part-way through.
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the single child created in the constructor, whichever MDI child is active.
        /// </summary>
        public LabelsViewForm CurrentViewForm
        {
            get
            {
                return labelViewForm;
            }
        }

        internal LESettings Settings
        {
            get
            {
                return settings;
            }
        }

        /// <summary>
        /// Runs after the constructor, so languageManager exists. It replaces the design-time
        /// "Properties" label with the message keyed by the form name and
        /// "xmlPropertyGrid1DOCKLABEL".
        /// </summary>
        private void LabelsEditorMainForm_Load(object sender, System.EventArgs e)
        {
            UpdateDockLabels();
        }

        /// <summary>
        /// Settings are stored before Save is attempted, so the placement is written even when the
        /// close is then cancelled.
        /// </summary>
        private void LabelsEditorMainForm_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Store MainForm size and location
            settings.MainFormState = WindowState;
            // When maximized or minimized, Location and Size do not show the normal bounds, so the
            // previously stored values are kept.
            if(WindowState == FormWindowState.Normal)
            {
                settings.MainFormLocation = Location;
                settings.MainFormSize = Size;
            }
            StoreSettings();

            // Save document if modified
            if(!labelViewForm.Save())
                e.Cancel = true;
        }

        /// <summary>
        /// The return value is ignored here. Only the closing path uses it to cancel.
        /// </summary>
        private void barItemSave_Click(object sender, System.EventArgs e)
        {
            labelViewForm.Save();
        }

        /// <summary>
        /// The bar manager raises UpdateUI to refresh items, so Save is enabled only while the
        /// child's working document has changes.
        /// </summary>
        private void barItemSave_UpdateUI(object sender, System.EventArgs e)
        {
            barItemSave.Enabled = labelViewForm.WorkingDocumentModified;
        }

        private void barItemClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns early when no MDI child is active. Otherwise it fills the print header with the
        /// device file name and empty CPU, project and user fields. It copies the start position
        /// from the print manager's specific settings into the child, then shows the preview.
        /// </summary>
        private void barItemPrintPreview_Click(object sender, System.EventArgs e)
        {
            LabelsViewForm viewForm = (LabelsViewForm) ActiveMdiChild;
            if(viewForm==null)
                return;

            printManager.SetupBody(labelViewForm);
            printManager.PrintInfo.FileName = labelViewForm.DeviceDataFileName;
            printManager.PrintInfo.CPUName = String.Empty;
            printManager.PrintInfo.ProjectName = String.Empty;
            printManager.PrintInfo.UserName = String.Empty;
            labelViewForm.PrintStartPositionNumber = printManager.SpecificSettings.StartPosition;

            // Display PrintPreview
            printManager.ShowPrintPreview(this);
        }

        /// <summary>
        /// Same preparation as the preview, but it sends the output straight to the printer.
        /// </summary>
        private void barItemPrint_Click(object sender, System.EventArgs e)
        {
            LabelsViewForm viewForm = (LabelsViewForm) ActiveMdiChild;
            if(viewForm==null)
                return;

            printManager.SetupBody(labelViewForm);
            printManager.PrintInfo.FileName = labelViewForm.DeviceDataFileName;
            printManager.PrintInfo.CPUName = String.Empty;
            printManager.PrintInfo.ProjectName = String.Empty;
            printManager.PrintInfo.UserName = String.Empty;
            labelViewForm.PrintStartPositionNumber = printManager.SpecificSettings.StartPosition;

            printManager.Print();
        }

        private void barItemPrintSetup_Click(object sender, System.EventArgs e)
        {
            // Display PrintSetup
            printManager.PrintSetup();
        }

        /// <summary>
        /// The CanUndo guard makes a click or Ctrl+Z do nothing when the grid has no undo step.
        /// </summary>
        private void barItemUndo_Click(object sender, System.EventArgs e)
        {
            // Undo property grid
            if(xmlPropertyGrid1.CanUndo)
                xmlPropertyGrid1.Undo();
        }

        private void barItemUndo_UpdateUI(object sender, System.EventArgs e)
        {
            barItemUndo.Enabled = xmlPropertyGrid1.CanUndo;
        }

        private void barItemRedo_Click(object sender, System.EventArgs e)
        {
            // Redo in property grid
            if(xmlPropertyGrid1.CanRedo)
                xmlPropertyGrid1.Redo();
        }

        private void barItemRedo_UpdateUI(object sender, System.EventArgs e)
        {
            barItemRedo.Enabled = xmlPropertyGrid1.CanRedo;
        }

        /// <summary>
        /// Flips the grid's current visibility through the docking manager. The grid is activated
        /// only when it becomes visible, which brings it to the front.
        /// </summary>
        private void barItemPropertiesWindow_Click(object sender, System.EventArgs e)
        {
            // Display or hide Properties window
            Boolean bNewVisibility = !xmlPropertyGrid1.Visible;
            dockingManagerLE.SetDockVisibility(xmlPropertyGrid1, bNewVisibility);
            if(bNewVisibility)
                dockingManagerLE.ActivateControl(xmlPropertyGrid1);
        }

        /// <summary>
        /// The menu check mirrors the grid's visibility. The item is disabled while the grid is in
        /// auto-hide mode.
        /// </summary>
        private void barItemPropertiesWindow_UpdateUI(Object sender, EventArgs e)
        {
            barItemPropertiesWindow.Checked = xmlPropertyGrid1.Visible;
            barItemPropertiesWindow.Enabled = !dockingManagerLE.GetAutoHideMode((Control)xmlPropertyGrid1);
        }

        private void barItemHelpTopics_Click(object sender, System.EventArgs e)
        {
            ElveRo.PG5.HelpManagement.HelpManager.ShowTopic(this, "TPC_LabelEditor_General");
        }

        /// <summary>
        /// Any deserialization failure is only traced as a warning. Both a failure and a null
        /// result fall back to a default LESettings, so settings is never null afterwards.
        /// </summary>
        private void ReadSettings()
        {
            // Read LESettings object
            try
            {
                settings = (LESettings) PG5.Serialization.Serializer.Deserialize("LabelEditor.config");
            }
            catch
            {
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,"Warning : unable to read settings info.");
            }
            if(settings == null)
                settings = new LESettings();
        }

        /// <summary>
        /// Errors are swallowed and traced, so a failed write never blocks closing the form.
        /// </summary>
        private void StoreSettings()
        {
            // Store LESettings object
            try
            {
                PG5.Serialization.Serializer.Serialize("LabelEditor.config", settings);
            }
            catch
            {
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,"Warning : unable to store settings");
            }
        }

        private void UpdateDockLabels()
        {
            dockingManagerLE.SetDockLabel(this.xmlPropertyGrid1, languageManager.GetMessage(this.Name, this.xmlPropertyGrid1.Name+"DOCKLABEL"));
        }

        #region ILanguage Implementation

        /// <summary>
        /// Reports the child's original document, not the working copy that Save is based on.
        /// </summary>
        public Boolean IsDeviceDocumentModified()
        {
            return labelViewForm.OriginalDocumentModified;
        }

        public XmlDocument GetXmlDeviceDocument()
        {
            return labelViewForm.OriginalDocument;
        }

        /// <summary>
        /// Reuses an existing manager on later calls, so the language can be re-applied without
        /// creating a new one.
        /// </summary>
        public void SetLanguage()
        {
            if(languageManager==null)
                languageManager = new LanguageManager(this);
            languageManager.SetControlLanguage(this, mainFrameBarManagerLE, dockingManagerLE, null);
        }
        #endregion ILanguage Implementation

        /// <summary>
        /// Passes this form's name so messages are looked up under the Labels Editor section.
        /// </summary>
        private void dockingManagerLE_DockContextMenu(object sender, Syncfusion.Windows.Forms.Tools.DockContextMenuEventArgs arg)
        {
            TranslateDockContextMenu(languageManager, this.Name, arg);
        }

        /// <summary>
        /// Translates a docked window's context menu; the Device Configurator's main window uses it too.
        /// </summary>
        internal static void TranslateDockContextMenu(LanguageManager languageManager, string sFormName, Syncfusion.Windows.Forms.Tools.DockContextMenuEventArgs arg)
        {
            // An empty ID is first filled from the text with the accelerator ampersand removed,
            // e.g. "Dock &to" becomes "Dock to". Because the ID is kept, later openings still
            // match even after Text has been replaced by a translation. Each item then gets the
            // message keyed "DockManagerContextMenu_" plus its ID. "Dockable" is also disabled,
            // and the children of "Dock to" are translated the same way.
            foreach (BarItem item in (ArrayList)arg.ContextMenu.ParentBarItem.Items)
            {
                if(item.ID == String.Empty)
                    item.ID = item.Text.Replace("&", String.Empty);
                if (item.ID == "Dockable")
                    item.Enabled = false;
                if (item.ID == "Dock to")
                {
                    foreach (BarItem item_submenu in (ArrayList)((ParentBarItem)item).Items)
                    {
                        if(item_submenu.ID == String.Empty)
                            item_submenu.ID = item_submenu.Text.Replace("&", String.Empty);
                        item_submenu.Text = languageManager.GetMessage(sFormName, "DockManagerContextMenu_" + item_submenu.ID);
                    }
                }
                item.Text = languageManager.GetMessage(sFormName, "DockManagerContextMenu_" + item.ID);
            }
        }

        /// <summary>
        /// Disposing components also disposes the docking manager, image list and status bar,
        /// because they were created with that container.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelsEditorMainForm));
            this.dockingManagerLE = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
            this.xmlPropertyGrid1 = new ElveRo.PG5.XmlPropertyGrid.XmlPropertyGrid();
            this.mainFrameBarManagerLE = new Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager(this);
            this.barMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManagerLE, "Menu");
            this.parentBarItemFile = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPrintPreview = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPrintSetup = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemClose = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItemEdit = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemUndo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemRedo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItemHelp = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemHelpTopics = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barToolbar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManagerLE, "Toolbar");
            this.imageListLE = new System.Windows.Forms.ImageList(this.components);
            this.statusBar1 = new ElveRo.PG5.StatusBarControl.StatusBar(this.components);
            this.parentBarItemView = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.barItemPropertiesWindow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            ((System.ComponentModel.ISupportInitialize)(this.dockingManagerLE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManagerLE)).BeginInit();
            this.SuspendLayout();
            // 
            // dockingManagerLE
            // 
            this.dockingManagerLE.ActiveCaptionFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockingManagerLE.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("dockingManagerLE.DockLayoutStream")));
            this.dockingManagerLE.HostControl = this;
            this.dockingManagerLE.InActiveCaptionFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockingManagerLE.PersistState = true;
            this.dockingManagerLE.VisualStyle = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.dockingManagerLE.DockContextMenu += new Syncfusion.Windows.Forms.Tools.DockContextMenuEventHandler(this.dockingManagerLE_DockContextMenu);
            this.dockingManagerLE.SetDockLabel(this.xmlPropertyGrid1, "Properties");
            this.dockingManagerLE.CaptionButtons.Add(new Syncfusion.Windows.Forms.Tools.CaptionButton(Syncfusion.Windows.Forms.Tools.CaptionButtonType.Close, "CloseButton"));
            this.dockingManagerLE.CaptionButtons.Add(new Syncfusion.Windows.Forms.Tools.CaptionButton(Syncfusion.Windows.Forms.Tools.CaptionButtonType.Pin, "PinButton"));
            this.dockingManagerLE.CaptionButtons.Add(new Syncfusion.Windows.Forms.Tools.CaptionButton(Syncfusion.Windows.Forms.Tools.CaptionButtonType.Menu, "MenuButton"));
            this.dockingManagerLE.CaptionButtons.Add(new Syncfusion.Windows.Forms.Tools.CaptionButton(Syncfusion.Windows.Forms.Tools.CaptionButtonType.Maximize, "MaximizeButton"));
            this.dockingManagerLE.SetEnableDocking(this.xmlPropertyGrid1, true);
            this.xmlPropertyGrid1.Location = new System.Drawing.Point(1, 26);
            this.xmlPropertyGrid1.Name = "xmlPropertyGrid1";
            this.xmlPropertyGrid1.Size = new System.Drawing.Size(234, 395);
            this.xmlPropertyGrid1.TabIndex = 1;
            // 
            // mainFrameBarManagerLE
            // 
            this.mainFrameBarManagerLE.AllowUserRenaming = false;
            this.mainFrameBarManagerLE.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("mainFrameBarManagerLE.BarPositionInfo")));
            this.mainFrameBarManagerLE.Bars.Add(this.barMenu);
            this.mainFrameBarManagerLE.Bars.Add(this.barToolbar);
            this.mainFrameBarManagerLE.Categories.Add("File");
            this.mainFrameBarManagerLE.Categories.Add("Popup");
            this.mainFrameBarManagerLE.Categories.Add("Help");
            this.mainFrameBarManagerLE.Categories.Add("Edit");
            this.mainFrameBarManagerLE.Categories.Add("View");
            this.mainFrameBarManagerLE.CurrentBaseFormType = "";
            this.mainFrameBarManagerLE.EnableCustomizing = false;
            this.mainFrameBarManagerLE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mainFrameBarManagerLE.Form = this;
            this.mainFrameBarManagerLE.ImageList = this.imageListLE;
            this.mainFrameBarManagerLE.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.parentBarItemFile,
            this.barItemPrintSetup,
            this.parentBarItemHelp,
            this.barItemClose,
            this.parentBarItemEdit,
            this.barItemHelpTopics,
            this.barItemUndo,
            this.barItemRedo,
            this.barItemPrint,
            this.barItemPrintPreview,
            this.barItemSave,
            this.parentBarItemView,
            this.barItemPropertiesWindow});
            this.mainFrameBarManagerLE.ResetCustomization = false;
            this.mainFrameBarManagerLE.ShowItemsInCustomizationDialog = false;
            this.mainFrameBarManagerLE.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            // 
            // barMenu
            // 
            this.barMenu.AllowCustomizing = false;
            this.barMenu.BarName = "Menu";
            this.barMenu.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)((((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.IsMainMenu) 
            | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical) 
            | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible)));
            this.barMenu.Caption = "Menu";
            this.barMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.parentBarItemFile,
            this.parentBarItemEdit,
            this.parentBarItemView,
            this.parentBarItemHelp});
            this.barMenu.Manager = this.mainFrameBarManagerLE;
            // 
            // parentBarItemFile
            // 
            this.parentBarItemFile.CategoryIndex = 1;
            this.parentBarItemFile.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.parentBarItemFile.ID = "File";
            this.parentBarItemFile.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemSave,
            this.barItemPrint,
            this.barItemPrintPreview,
            this.barItemPrintSetup,
            this.barItemClose});
            this.parentBarItemFile.SeparatorIndices.AddRange(new int[] {
            1,
            4});
            this.parentBarItemFile.Text = "File";
            this.parentBarItemFile.UpdateUIMFCStyle = true;
            // 
            // barItemSave
            // 
            this.barItemSave.CategoryIndex = 0;
            this.barItemSave.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemSave.ID = "Save";
            this.barItemSave.Text = "Save...";
            this.barItemSave.Tooltip = "Save Labels into current device configuration.";
            this.barItemSave.UpdateUI += new System.EventHandler(this.barItemSave_UpdateUI);
            this.barItemSave.Click += new System.EventHandler(this.barItemSave_Click);
            // 
            // barItemPrint
            // 
            this.barItemPrint.CategoryIndex = 0;
            this.barItemPrint.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemPrint.ID = "Print";
            this.barItemPrint.ImageIndex = 0;
            this.barItemPrint.Text = "Print ...";
            this.barItemPrint.Click += new System.EventHandler(this.barItemPrint_Click);
            // 
            // barItemPrintPreview
            // 
            this.barItemPrintPreview.CategoryIndex = 0;
            this.barItemPrintPreview.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemPrintPreview.ID = "PrintPreview";
            this.barItemPrintPreview.ImageIndex = 1;
            this.barItemPrintPreview.Text = "Print Preview ...";
            this.barItemPrintPreview.Click += new System.EventHandler(this.barItemPrintPreview_Click);
            // 
            // barItemPrintSetup
            // 
            this.barItemPrintSetup.CategoryIndex = 0;
            this.barItemPrintSetup.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemPrintSetup.ID = "PrintSettings";
            this.barItemPrintSetup.Text = "Print Setup...";
            this.barItemPrintSetup.Click += new System.EventHandler(this.barItemPrintSetup_Click);
            // 
            // barItemClose
            // 
            this.barItemClose.CategoryIndex = 0;
            this.barItemClose.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemClose.ID = "Close";
            this.barItemClose.Text = "Close";
            this.barItemClose.Click += new System.EventHandler(this.barItemClose_Click);
            // 
            // parentBarItemEdit
            // 
            this.parentBarItemEdit.CategoryIndex = 1;
            this.parentBarItemEdit.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.parentBarItemEdit.ID = "Edit";
            this.parentBarItemEdit.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemUndo,
            this.barItemRedo});
            this.parentBarItemEdit.Text = "Edit";
            this.parentBarItemEdit.UpdateUIMFCStyle = true;
            // 
            // barItemUndo
            // 
            this.barItemUndo.CategoryIndex = 3;
            this.barItemUndo.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemUndo.Enabled = false;
            this.barItemUndo.ID = "Undo";
            this.barItemUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.barItemUndo.Text = "Undo";
            this.barItemUndo.UpdateUI += new System.EventHandler(this.barItemUndo_UpdateUI);
            this.barItemUndo.Click += new System.EventHandler(this.barItemUndo_Click);
            // 
            // barItemRedo
            // 
            this.barItemRedo.CategoryIndex = 3;
            this.barItemRedo.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemRedo.ID = "Redo";
            this.barItemRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.barItemRedo.Text = "Redo";
            this.barItemRedo.UpdateUI += new System.EventHandler(this.barItemRedo_UpdateUI);
            this.barItemRedo.Click += new System.EventHandler(this.barItemRedo_Click);
            // 
            // parentBarItemHelp
            // 
            this.parentBarItemHelp.CategoryIndex = 1;
            this.parentBarItemHelp.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.parentBarItemHelp.ID = "Help";
            this.parentBarItemHelp.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemHelpTopics});
            this.parentBarItemHelp.Text = "Help";
            this.parentBarItemHelp.UpdateUIMFCStyle = true;
            // 
            // barItemHelpTopics
            // 
            this.barItemHelpTopics.CategoryIndex = 2;
            this.barItemHelpTopics.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemHelpTopics.ID = "Help Topics";
            this.barItemHelpTopics.Text = "Help Topics";
            this.barItemHelpTopics.Click += new System.EventHandler(this.barItemHelpTopics_Click);
            // 
            // barToolbar
            // 
            this.barToolbar.AllowCustomizing = false;
            this.barToolbar.BarName = "Toolbar";
            this.barToolbar.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)(((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.DrawDragBorder | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical) 
            | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible)));
            this.barToolbar.Caption = "Toolbar";
            this.barToolbar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemPrint,
            this.barItemPrintPreview});
            this.barToolbar.Manager = this.mainFrameBarManagerLE;
            // 
            // imageListLE
            // 
            this.imageListLE.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLE.ImageStream")));
            this.imageListLE.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLE.Images.SetKeyName(0, "printer.ico");
            this.imageListLE.Images.SetKeyName(1, "PrintPreview.ico");
            // 
            // statusBar1
            // 
            this.statusBar1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.statusBar1.Location = new System.Drawing.Point(0, 473);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(854, 20);
            this.statusBar1.TabIndex = 7;
            this.statusBar1.Text = "statusBar1";
            // 
            // parentBarItemView
            // 
            this.parentBarItemView.CategoryIndex = 1;
            this.parentBarItemView.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.parentBarItemView.ID = "View";
            this.parentBarItemView.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemPropertiesWindow});
            this.parentBarItemView.Text = "View";
            this.parentBarItemView.UpdateUIMFCStyle = true;
            // 
            // barItemPropertiesWindow
            // 
            this.barItemPropertiesWindow.CategoryIndex = 4;
            this.barItemPropertiesWindow.CustomTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.barItemPropertiesWindow.ID = "Properties Window";
            this.barItemPropertiesWindow.Shortcut = System.Windows.Forms.Shortcut.F7;
            this.barItemPropertiesWindow.Text = "Properties Window";
            this.barItemPropertiesWindow.UpdateUI += new System.EventHandler(barItemPropertiesWindow_UpdateUI);
            this.barItemPropertiesWindow.Click += new System.EventHandler(this.barItemPropertiesWindow_Click);
            // 
            // LabelsEditorMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 493);
            this.Controls.Add(this.statusBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MinimizeBox = false;
            this.Name = "LabelsEditorMainForm";
            this.ShowInTaskbar = false;
            this.Text = "LabelEditorMainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LabelsEditorMainForm_FormClosing);
            this.Load += new System.EventHandler(this.LabelsEditorMainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dockingManagerLE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManagerLE)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
