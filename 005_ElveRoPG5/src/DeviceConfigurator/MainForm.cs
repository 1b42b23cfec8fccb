/*
 * Hosts the device documents as MDI children and routes every menu command to the active one. New
 * and open build a DevDocument and hand it to CreateView, which hooks up its SPM notifications and
 * the close handler. Saving goes through Save, which tries the document's own path before asking
 * for one. Changing the device type, uploading and editing labels each build a fresh DevDocument;
 * it takes over the old path and SPM delegates before the view swaps to it. Requests from SPM
 * arrive on another thread and are moved to the UI thread with Invoke or BeginInvoke, while
 * Settings.Default holds the state kept across sessions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Syncfusion.Windows.Forms.Tools.XPMenus;

using ElveRo.PG5.CommunicationWithSPM;
using ElveRo.PG5.DeviceConfigurator.Properties;
using ElveRo.PG5.HelpManagement;
using ElveRo.PG5.LanguageManagement;
using ElveRo.PG5.ModuleLabelEditor;
using ElveRo.PG5.Printing;

namespace ElveRo.PG5.DeviceConfigurator
{
	/// <summary>
	/// Main MDI window of the Device Configurator. Each open device file is a ViewForm child;
	/// the selector, property and message windows are shared by the children and show the active
	/// one. Window place, recent files and language are kept in Settings.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form, ILanguage
	{
		/// <summary>
		/// Help topic opened both by the Help Topics item and by F1 anywhere in the window.
		/// </summary>
		private const string sHELPTOPIC = "TPC_MainForm";
		/// <summary>
		/// Length of the recent-file list and number of recent-file menu items; the File menu's
		/// last separator index is computed from it.
		/// </summary>
		private const int iMAXRECENTFILES = 4;

		#region Fields
		/// <summary>
		/// Created by SetLanguage on its first call, from the constructor; every message box goes
		/// through it.
		/// </summary>
		public LanguageManager languageManager;
		public XmlTemplateManager.LanverexObjectManager objectManager;
		/// <summary>
		/// The view whose activation FollowActiveView ran last, kept to tell when the active child
		/// has changed.
		/// </summary>
		private ViewForm activatedView;
		private CommunicationWndWithSPM commWndWithSPM;
		private string sTitle;
		/// <summary>
		/// Numbers untitled documents: the first is "Device1", the next "Device2". It is never
		/// reset, so closing one does not free its number.
		/// </summary>
		private int iNewDocumentCount;
		#endregion

		#region Controls
		private System.ComponentModel.IContainer components;
		private Syncfusion.Windows.Forms.Tools.DockingManager dockingManager1;
		private MainFrameBarManager mainFrameBarManager1;
		private Bar barMenu;
		private Bar barToolbar;
		private System.Windows.Forms.ImageList imageList1;
		public ElveRo.PG5.SelectorWindow.SelectorWindow selectorWindow2;
		public ElveRo.PG5.XmlPropertyGrid.XmlPropertyGrid xmlPropertyGrid1;
		public ElveRo.PG5.MessageWindow.MessageWindow messageWindow1;
		private ElveRo.PG5.StatusBarControl.StatusBar statusBar1;
		public System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private ParentBarItem parentBarItemFile;
		private BarItem barItemNew;
		private BarItem barItemOpen;
		private BarItem barItemSave;
		private BarItem barItemSaveAs;
		private BarItem barItemSaveAsDefault;
		private BarItem barItemChangeDeviceType;
		private BarItem barItemPrintSetup;
		private BarItem barItemPrintPreview;
		private BarItem barItemPrint;
		private BarItem[] barItemRecentFiles;
		private BarItem barItemExit;
		private ParentBarItem parentBarItemEdit;
		private BarItem barItemUndo;
		private BarItem barItemRedo;
		private BarItem barItemCut;
		private BarItem barItemCopy;
		private BarItem barItemPaste;
		private BarItem barItemDelete;
		private BarItem barItemProperties;
		private ParentBarItem parentBarItemView;
		private BarItem barItemSelectorWindow;
		private BarItem barItemPropertiesWindow;
		private BarItem barItemMessageWindow;
		private BarItem barItemTabbedWindows;
		private ParentBarItem parentBarItemOnline;
		private BarItem barItemValidate;
		private BarItem barItemUpload;
		private BarItem barItemDownload;
		private BarItem barItemLabelEditor;
		private BarItem barItemOptions;
		private ParentBarItem parentBarItemHelp;
		private BarItem barItemHelpTopics;
		private BarItem barItemSupport;
		private BarItem barItemWebSite;
		#endregion

		#region Constructor
		public MainForm()
		{
			InitializeComponent();

			// Language and help file follow the stored language before any text is set.
			LanguageManager.Language = Settings.Default.Language;
			// The help file name from the settings is taken relative to the program's folder.
			HelpManager.HelpFiles = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Settings.Default.HelpFile);
			HelpManager.Language = Settings.Default.Language;
			// SetLanguage also creates languageManager and sets Title, which later message boxes
			// need.
			SetLanguage();

			// Window place of the last session
			this.StartPosition = FormStartPosition.Manual;
			// Location and size are honoured only because StartPosition is Manual.
			this.Location = Settings.Default.MainLocation;
			this.Size = Settings.Default.MainSize;
			this.WindowState = Settings.Default.WindowsState;
			// On a first run the recent list is missing, and the recent-file code indexes it
			// without checking for null.
			if (Settings.Default.MRUDeviceFiles == null)
				Settings.Default.MRUDeviceFiles = new System.Collections.Specialized.StringCollection();

			// The hidden window that answers SPM, and the channel a second instance hands its
			// command line to.
			commWndWithSPM = new CommunicationWndWithSPM(this);
			// SPM's questions and open requests are answered by the handlers in the SPM region
			// below.
			commWndWithSPM.IsDeviceOpenRequestEvent += new OnMessageFromSPM(commWndWithSPM_IsDeviceOpenRequest);
			commWndWithSPM.OpenDeviceRequestEvent += new OnMessageFromSPM(commWndWithSPM_OpenDeviceRequest);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Application title, used as the caption of message boxes.
		/// </summary>
		public string Title
		{
			// Set from the translated window caption in SetLanguage.
			get { return sTitle; }
		}

		/// <summary>
		/// Document windows are shown as tabs (maximized children) instead of free windows.
		/// </summary>
		public bool TabbedMDIOn
		{
			get { return Settings.Default.TabWindowsOn; }
		}

		private ViewForm ActiveView
		{
			// Null with no child open; every command handler checks this before touching a
			// document.
			get { return this.ActiveMdiChild as ViewForm; }
		}
		#endregion

		#region Open, new, save
		/// <summary>
		/// Creates a new device document. Without a device name the user picks one; with a file
		/// path the new document is bound to it, to be written on the first save.
		/// </summary>
		public void NewFile(string sFilePath, string sDeviceName)
		{
			// A null device name means the user picks one; cancelling the picker creates nothing.
			if (sDeviceName == null)
			{
				using (NewDeviceForm newDeviceForm = new NewDeviceForm(objectManager))
				{
					if (newDeviceForm.ShowDialog(this) != DialogResult.OK)
						return;
					sDeviceName = newDeviceForm.DeviceName;
				}
			}

			DevDocument document = new DevDocument(objectManager);
			// New fails when no template for the device is found, and then nothing is shown.
			if (!document.New(sDeviceName))
			{
				languageManager.Show(this, "@Device_TemplateFileNotFound", sDeviceName, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			string sViewTitle;
			if (sFilePath != null)
			{
				// The path is made absolute so FindView and the recent list compare like with
				// like.
				document.filePath = Path.GetFullPath(sFilePath);
				sViewTitle = document.FileName;
			}
			else
			{
				sViewTitle = "Device" + (++iNewDocumentCount);
			}
			CreateView(document, sViewTitle);
			// Set after the view exists, so a new document counts as unsaved and Save stays
			// enabled for it.
			document.IsModified = true;
		}

		/// <summary>
		/// Opens a device file, or activates its window when it is open already.
		/// </summary>
		public void OpenFile(string sFilePath)
		{
			// Normalised first, so the same file reached by a relative path finds its open window.
			sFilePath = Path.GetFullPath(sFilePath);
			ViewForm openView = FindView(sFilePath);
			if (openView != null)
			{
				openView.Activate();
				return;
			}

			DevDocument document = new DevDocument(objectManager);
			string sErrorID;
			if (!document.Open(sFilePath, out sErrorID))
			{
				// sErrorID is the message key that Open chose; the path goes into the message, and
				// the unreadable file leaves the recent list.
				languageManager.Show(this, sErrorID, sFilePath, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				RemoveRecentFile(sFilePath);
				return;
			}
			CreateView(document, document.FileName);
			AddRecentFile(sFilePath);
		}

		private void CreateView(DevDocument document, string sViewTitle)
		{
			// The document reports changes and saves to SPM through the communication window.
			document.SendFileModified = new DevDocument.SendFileStatusDelegate(commWndWithSPM.SendFileModified);
			document.SendFileSaved = new DevDocument.SendFileStatusDelegate(commWndWithSPM.SendFileSaved);
			ViewForm view = new ViewForm(this, document, sViewTitle);
			view.Closed += new EventHandler(view_Closed);
			// With tabbed windows on, every new view opens maximized.
			if (TabbedMDIOn)
				view.WindowState = FormWindowState.Maximized;
		}

		private void view_Closed(object sender, EventArgs e)
		{
			DevDocument document = ((ViewForm)sender).Document;
			// A file that SPM asked for and that was never written is reported as cancelled.
			if (document.FilePath != null && !File.Exists(document.FilePath))
				commWndWithSPM.SendCancelled(document.FilePath);
			// A document already closed elsewhere is not closed twice.
			if (document.IsOpen)
				document.Close();
		}

		/// <summary>
		/// Runs the document windows' own deactivation and activation, called while idle, once the
		/// active document has changed: under Mono a document window's Deactivate and Activated do
		/// not come on Ctrl+Tab, nor its Activated on Activate(), and a window being shown loses
		/// its list's focus after its Activated, which drops the selection it was to show.
		/// </summary>
		public void FollowActiveView()
		{
			// Nothing to do while the same view stays active, which keeps the idle calls cheap.
			if (ActiveView == activatedView)
				return;
			// A view that was closed in between gets no deactivation.
			if (activatedView != null && !activatedView.IsDisposed)
				activatedView.ViewForm_Deactivate(this, EventArgs.Empty);
			activatedView = ActiveView;
			if (activatedView != null)
				activatedView.viewForm_Activated(this, EventArgs.Empty);
		}

		private ViewForm FindView(string sFilePath)
		{
			foreach (Form child in this.MdiChildren)
			{
				ViewForm view = child as ViewForm;
				// Only documents with a path can match. The comparison ignores case, so
				// "C:\Dev\a.xml" and "c:\dev\A.XML" count as one file.
				if (view != null && view.Document.FilePath != null &&
					string.Compare(Path.GetFullPath(view.Document.FilePath), Path.GetFullPath(sFilePath), StringComparison.OrdinalIgnoreCase) == 0)
					return view;
			}
			return null;
		}

		/// <summary>
		/// Asks whether the changes of the view's document are to be saved.
		/// </summary>
		public DialogResult AskSave(ViewForm view)
		{
			// Trailing spaces and asterisks are cut from the caption, so "Device1 *" is asked
			// about as "Device1".
			return languageManager.Show(this, "@Device_SaveChanges", view.Text.TrimEnd(' ', '*'), Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

		/// <summary>
		/// Asks whether to go on although the device's validation failed.
		/// </summary>
		public bool ContinueAfterValidationFailed(string sViewTitle)
		{
			return languageManager.Show(this, "@Device_ValidationFailed", sViewTitle.TrimEnd(' ', '*'), Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
		}

		/// <summary>
		/// Saves the view's document under its own path; false when it has none or the write
		/// fails.
		/// </summary>
		public bool SaveWithoutDialog(ViewForm view)
		{
			view.SaveProperties();
			DevDocument document = view.Document;
			// Untitled and read-only documents return false without a message, which sends Save on
			// to SaveAs.
			if (string.IsNullOrEmpty(document.FilePath) || document.ReadOnly)
				return false;
			// A failed write is shown here, and Save then also offers SaveAs.
			if (!document.Save())
			{
				languageManager.Show(this, "@Device_SaveFailed", document.FilePath, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			AddRecentFile(document.FilePath);
			// The save's scripts leave the device tools on a copy read back from the file.
			XMLTools.DevTool.xDeviceRoot = ActiveView != null ? ActiveView.Document.GetDeviceElement() : null;
			return true;
		}

		/// <summary>
		/// Saves the view's document under a path the user picks; false when cancelled or failed.
		/// </summary>
		public bool SaveAs(ViewForm view)
		{
			view.SaveProperties();
			DevDocument document = view.Document;
			// The dialog opens at the document's folder and name, or at the caption for an
			// untitled one.
			if (document.FilePath != null)
			{
				saveFileDialog1.InitialDirectory = Path.GetDirectoryName(document.FilePath);
				saveFileDialog1.FileName = document.FileName;
			}
			else
			{
				saveFileDialog1.FileName = view.Text.TrimEnd(' ', '*');
			}
			if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
				return false;
			if (!document.SaveAs(saveFileDialog1.FileName))
			{
				languageManager.Show(this, "@Device_SaveFailed", saveFileDialog1.FileName, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// The caption follows the new file name.
			view.UpdateTitle();
			AddRecentFile(document.FilePath);
			// The save's scripts leave the device tools on a copy read back from the file.
			XMLTools.DevTool.xDeviceRoot = ActiveView != null ? ActiveView.Document.GetDeviceElement() : null;
			return true;
		}

		private bool Save(ViewForm view)
		{
			// SaveAs runs only when the direct save returns false: for an untitled or read-only
			// document, or after a failed write.
			return SaveWithoutDialog(view) || SaveAs(view);
		}

		/// <summary>
		/// Makes sure the document and its .5hw file are written, as upload and download work on
		/// them.
		/// </summary>
		private bool SavedForOnline(ViewForm view)
		{
			string sFilePath = view.Document.FilePath;
			// A document that has a path, is unchanged and has its .5hw file is used as it is. Any
			// other case is saved first, possibly through the Save As dialog.
			if (sFilePath == null || view.Document.IsModified || !File.Exists(LanverexLib.ChangeFileExtension(sFilePath, ".5hw")))
				return Save(view);
			return true;
		}
		#endregion

		#region Recent files
		private void AddRecentFile(string sFilePath)
		{
			System.Collections.Specialized.StringCollection files = Settings.Default.MRUDeviceFiles;
			// The path is removed first so it appears once. With a, b, c, d listed, adding c gives
			// c, a, b, d, and adding e gives e, c, a, b as d drops off.
			RemoveRecentFile(sFilePath);
			files.Insert(0, sFilePath);
			while (files.Count > iMAXRECENTFILES)
				files.RemoveAt(files.Count - 1);
			// Assigned again so the changed list counts as modified and is written.
			Settings.Default.MRUDeviceFiles = files;
			// Saved at once rather than on closing.
			Settings.Default.Save();
		}

		private void RemoveRecentFile(string sFilePath)
		{
			System.Collections.Specialized.StringCollection files = Settings.Default.MRUDeviceFiles;
			// Walks backwards so RemoveAt does not shift an unvisited entry; every
			// case-insensitive match is removed.
			for (int i = files.Count - 1; i >= 0; i--)
			{
				if (string.Compare(files[i], sFilePath, StringComparison.OrdinalIgnoreCase) == 0)
					files.RemoveAt(i);
			}
		}

		private void barItemRecentFile_UpdateUI(object sender, EventArgs e)
		{
			BarItem item = (BarItem)sender;
			int index = Array.IndexOf(barItemRecentFiles, item);
			System.Collections.Specialized.StringCollection files = Settings.Default.MRUDeviceFiles;
			// Items past the list's end are hidden; a shown one reads "&1 C:\Dev\a.xml", with its
			// number as access key.
			item.Visible = index < files.Count;
			if (item.Visible)
				item.Text = string.Format("&{0} {1}", index + 1, files[index]);
		}

		private void barItemRecentFile_Click(object sender, EventArgs e)
		{
			int index = Array.IndexOf(barItemRecentFiles, (BarItem)sender);
			// Guards an item whose index lies past the list's end.
			if (index < Settings.Default.MRUDeviceFiles.Count)
				OpenFile(Settings.Default.MRUDeviceFiles[index]);
		}
		#endregion

		#region File menu
		private void barItemNew_Click(object sender, EventArgs e)
		{
			NewFile(null, null);
		}

		private void barItemOpen_Click(object sender, EventArgs e)
		{
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				OpenFile(openFileDialog1.FileName);
		}

		private void barItemSave_Click(object sender, EventArgs e)
		{
			// Save falls back to the Save As dialog when the document has no path.
			if (ActiveView != null)
				Save(ActiveView);
		}

		private void barItemSaveAs_Click(object sender, EventArgs e)
		{
			if (ActiveView != null)
				SaveAs(ActiveView);
		}

		/// <summary>
		/// Writes the active document as the default device configuration, which a device that
		/// SPM creates without a file of its own starts from.
		/// </summary>
		private void barItemSaveAsDefault_Click(object sender, EventArgs e)
		{
			if (ActiveView == null)
				return;
			ActiveView.SaveProperties();
			if (!ActiveView.Document.SaveAsDefault())
				languageManager.Show(this, "@Device_SaveFailed", LanverexLib.GetDefaultDeviceConfigurationFilePath(), Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Set whether or not the write failed, pointing the device tools at the active
			// document.
			XMLTools.DevTool.xDeviceRoot = ActiveView.Document.GetDeviceElement();
		}

		/// <summary>
		/// Replaces the active document's device by another type; the slots that the new device
		/// allows keep their modules.
		/// </summary>
		public void fileChangeDeviceType_Click(object sender, EventArgs e)
		{
			ViewForm view = ActiveView;
			// Read-only documents keep their device type.
			if (view == null || view.Document.ReadOnly)
				return;
			view.SaveProperties();
			string sDeviceName;
			using (NewDeviceForm newDeviceForm = new NewDeviceForm(objectManager))
			{
				if (newDeviceForm.ShowDialog(this) != DialogResult.OK)
					return;
				sDeviceName = newDeviceForm.DeviceName;
			}
			// The old document stays in the view until ChangeDeviceAfterUserCommand swaps it, so a
			// missing template leaves everything unchanged.
			DevDocument oldDocument = view.Document;
			DevDocument newDocument = new DevDocument(objectManager);
			if (!newDocument.New(sDeviceName))
			{
				languageManager.Show(this, "@Device_TemplateFileNotFound", sDeviceName, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The old device's S-Bus and password settings are read through DevTool.
			ElveRo.PG5.XMLTools.DevTool.xDeviceRoot = oldDocument.GetDeviceElement();
			newDocument.UpdateNewDeviceType(oldDocument);
			// The new document takes over the file path and SPM notifications, so it saves to the
			// same file and SPM still hears of it.
			newDocument.filePath = oldDocument.FilePath;
			newDocument.SendFileModified = oldDocument.SendFileModified;
			newDocument.SendFileSaved = oldDocument.SendFileSaved;
			view.ChangeDeviceAfterUserCommand(newDocument);
			// Marked unsaved after the swap, as the change of type exists only in memory.
			newDocument.IsModified = true;
		}

		private TEPrintManager CreatePrintManager(ViewForm view)
		{
			view.SaveProperties();
			TEPrintManager printManager = new TEPrintManager();
			List<CTwoColPrintElement> elements = new List<CTwoColPrintElement>();
			// The document adds its printout rows to elements, which then become the body text.
			view.Document.FormatPrintout(elements, printManager);
			printManager.SetupBodyText(elements);
			// An untitled document prints its caption as the file name; the CPU, project and user
			// fields stay empty.
			printManager.PrintInfo.FileName = view.Document.FilePath != null ? view.Document.FilePath : view.Text;
			printManager.PrintInfo.CPUName = String.Empty;
			printManager.PrintInfo.ProjectName = String.Empty;
			printManager.PrintInfo.UserName = String.Empty;
			return printManager;
		}

		private void barItemPrintSetup_Click(object sender, EventArgs e)
		{
			// Print setup needs no document, so this item is never disabled.
			new TEPrintManager().PrintSetup();
		}

		private void barItemPrintPreview_Click(object sender, EventArgs e)
		{
			if (ActiveView != null)
				CreatePrintManager(ActiveView).ShowPrintPreview(this);
		}

		private void barItemPrint_Click(object sender, EventArgs e)
		{
			if (ActiveView != null)
				CreatePrintManager(ActiveView).Print();
		}

		private void barItemExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void barItemDocument_UpdateUI(object sender, EventArgs e)
		{
			((BarItem)sender).Enabled = ActiveView != null;
		}

		private void barItemSave_UpdateUI(object sender, EventArgs e)
		{
			// Enabled for a writable document that is modified or still untitled; an untitled one
			// can be saved even when unchanged.
			barItemSave.Enabled = ActiveView != null && !ActiveView.Document.ReadOnly && (ActiveView.Document.IsModified || ActiveView.Document.FilePath == null);
		}

		private void barItemWritableDocument_UpdateUI(object sender, EventArgs e)
		{
			((BarItem)sender).Enabled = ActiveView != null && !ActiveView.Document.ReadOnly;
		}
		#endregion

		#region Edit menu
		private void barItemUndo_Click(object sender, EventArgs e)
		{
			string sAction;
			// The property grid's own undo comes first while the grid has the focus; otherwise the
			// view's undo runs. The action text from CanUndo is not used.
			if (xmlPropertyGrid1.ContainsFocus && xmlPropertyGrid1.CanUndo)
				xmlPropertyGrid1.Undo();
			else if (ActiveView != null && ActiveView.CanUndo(out sAction))
				ActiveView.Undo();
		}

		private void barItemUndo_UpdateUI(object sender, EventArgs e)
		{
			string sAction;
			// Enabled by the same rule the click follows.
			barItemUndo.Enabled = (xmlPropertyGrid1.ContainsFocus && xmlPropertyGrid1.CanUndo) || (ActiveView != null && ActiveView.CanUndo(out sAction));
		}

		private void barItemRedo_Click(object sender, EventArgs e)
		{
			string sAction;
			if (xmlPropertyGrid1.ContainsFocus && xmlPropertyGrid1.CanRedo)
				xmlPropertyGrid1.Redo();
			else if (ActiveView != null && ActiveView.CanRedo(out sAction))
				ActiveView.Redo();
		}

		private void barItemRedo_UpdateUI(object sender, EventArgs e)
		{
			string sAction;
			barItemRedo.Enabled = (xmlPropertyGrid1.ContainsFocus && xmlPropertyGrid1.CanRedo) || (ActiveView != null && ActiveView.CanRedo(out sAction));
		}

		private void barItemCutCopy_Click(object sender, EventArgs e)
		{
			// Cut and Copy share this handler; the view reads the sender to tell them apart.
			if (ActiveView != null)
				ActiveView.EditCutCopy_Click(sender, e);
		}

		private void barItemPaste_Click(object sender, EventArgs e)
		{
			if (ActiveView != null)
				ActiveView.EditPaste_Click(sender, e);
		}

		private void barItemDelete_Click(object sender, EventArgs e)
		{
			if (ActiveView != null)
				ActiveView.EditDelete_Click(sender, e);
		}

		private void barItemCutDelete_UpdateUI(object sender, EventArgs e)
		{
			((BarItem)sender).Enabled = ActiveView != null && ActiveView.EditCutDelete_Enabled();
		}

		private void barItemCopy_UpdateUI(object sender, EventArgs e)
		{
			barItemCopy.Enabled = ActiveView != null && ActiveView.EditCopy_Enabled();
		}

		private void barItemPaste_UpdateUI(object sender, EventArgs e)
		{
			barItemPaste.Enabled = ActiveView != null && ActiveView.EditPaste_Enabled();
		}

		private void barItemProperties_Click(object sender, EventArgs e)
		{
			ShowAndActivatePropertyWindow();
		}
		#endregion

		#region View menu
		/// <summary>
		/// Shows the property window and gives it the focus.
		/// </summary>
		public void ShowAndActivatePropertyWindow()
		{
			dockingManager1.SetDockVisibility(xmlPropertyGrid1, true);
			dockingManager1.ActivateControl(xmlPropertyGrid1);
		}

		private void ToggleDockWindow(Control control)
		{
			// A window being shown is also activated; a window being hidden only disappears.
			bool bNewVisibility = !control.Visible;
			dockingManager1.SetDockVisibility(control, bNewVisibility);
			if (bNewVisibility)
				dockingManager1.ActivateControl(control);
		}

		private void barItemSelectorWindow_Click(object sender, EventArgs e)
		{
			ToggleDockWindow(selectorWindow2);
		}

		private void barItemPropertiesWindow_Click(object sender, EventArgs e)
		{
			ToggleDockWindow(xmlPropertyGrid1);
		}

		private void barItemMessageWindow_Click(object sender, EventArgs e)
		{
			ToggleDockWindow(messageWindow1);
		}

		private void barItemDockWindow_UpdateUI(object sender, EventArgs e)
		{
			BarItem item = (BarItem)sender;
			// Any item other than the selector and property entries stands for the message window.
			Control control = item == barItemSelectorWindow ? (Control)selectorWindow2 : item == barItemPropertiesWindow ? (Control)xmlPropertyGrid1 : messageWindow1;
			item.Checked = control.Visible;
			// Disabled while the window is auto-hidden, so the toggle cannot act on it then.
			item.Enabled = !dockingManager1.GetAutoHideMode(control);
		}

		private void barItemTabbedWindows_Click(object sender, EventArgs e)
		{
			// Turning tabs on maximizes only the active child; turning them off leaves the windows
			// as they are. The setting is written on closing.
			Settings.Default.TabWindowsOn = !Settings.Default.TabWindowsOn;
			if (TabbedMDIOn && ActiveMdiChild != null)
				ActiveMdiChild.WindowState = FormWindowState.Maximized;
		}

		private void barItemTabbedWindows_UpdateUI(object sender, EventArgs e)
		{
			barItemTabbedWindows.Checked = TabbedMDIOn;
		}
		#endregion

		#region Online and tools menu
		private void barItemValidate_Click(object sender, EventArgs e)
		{
			if (ActiveView != null)
				ActiveView.ValidateDeviceConfiguration();
		}

		/// <summary>
		/// Reads the device from the controller into the active document, over the online
		/// channel of its .5hw file.
		/// </summary>
		private void barItemUpload_Click(object sender, EventArgs e)
		{
			ViewForm view = ActiveView;
			// Needs a writable document that SavedForOnline has saved along with its .5hw file;
			// that .5hw path is what UploadForm is given.
			if (view == null || view.Document.ReadOnly || !SavedForOnline(view))
				return;
			string sIniFilePath = LanverexLib.ChangeFileExtension(view.Document.FilePath, ".5hw");
			using (UploadForm uploadForm = new UploadForm(sIniFilePath, view.Document.FilePath, objectManager))
			{
				// A cancelled dialog, or one that read no device, leaves the document as it was.
				if (uploadForm.ShowDialog(this) != DialogResult.OK || uploadForm.DeviceDocument == null)
					return;
				DevDocument uploadedDocument = uploadForm.DeviceDocument;
				uploadedDocument.filePath = view.Document.FilePath;
				uploadedDocument.SendFileModified = view.Document.SendFileModified;
				uploadedDocument.SendFileSaved = view.Document.SendFileSaved;
				view.ChangeDeviceAfterUpload(uploadedDocument);
				// The uploaded device replaces the view's document and counts as unsaved.
				uploadedDocument.IsModified = true;
			}
		}

		/// <summary>
		/// Writes the active document's settings to the controller; the document is validated
		/// and saved first.
		/// </summary>
		private void barItemDownload_Click(object sender, EventArgs e)
		{
			ViewForm view = ActiveView;
			if (view == null)
				return;
			// A failed validation stops the download only if the user declines to go on.
			if (!view.ValidateDeviceConfiguration() && !ContinueAfterValidationFailed(view.Text))
				return;
			if (!SavedForOnline(view))
				return;
			string sIniFilePath = LanverexLib.ChangeFileExtension(view.Document.FilePath, ".5hw");
			using (DownloadForm downloadForm = new DownloadForm(view.Document.FilePath, sIniFilePath))
			{
				// The dialog's result is not used.
				downloadForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Edits the labels of the active document's modules; accepted changes replace the
		/// document as one undoable step.
		/// </summary>
		private void barItemLabelEditor_Click(object sender, EventArgs e)
		{
			ViewForm view = ActiveView;
			if (view == null)
				return;
			view.SaveProperties();
			DevDocument document = view.Document;
			// The editor gets the document's tree, its path or caption, its modified flag and its
			// read-only flag.
			using (LabelsEditorMainForm labelsEditor = new LabelsEditorMainForm(document.XmlDoc, objectManager,
				document.FilePath != null ? document.FilePath : view.Text, document.IsModified, document.ReadOnly))
			{
				labelsEditor.ShowDialog(this);
				// Nothing is replaced when the editor made no change.
				if (!labelsEditor.IsDeviceDocumentModified())
					return;
				// New gives the document its device data; the edited XML then replaces its tree.
				DevDocument newDocument = new DevDocument(objectManager);
				newDocument.New(document.DeviceName);
				newDocument.XmlDoc = labelsEditor.GetXmlDeviceDocument();
				// The path and SPM notifications pass to the new document, as for a device type
				// change.
				newDocument.filePath = document.FilePath;
				newDocument.SendFileModified = document.SendFileModified;
				newDocument.SendFileSaved = document.SendFileSaved;
				view.ChangeDeviceAfterLabelEdition(newDocument);
				newDocument.IsModified = true;
			}
		}

		private void barItemOptions_Click(object sender, EventArgs e)
		{
			using (OptionsForm optionsForm = new OptionsForm())
			{
				// A cancelled dialog or the same language changes nothing.
				if (optionsForm.ShowDialog(this) != DialogResult.OK || optionsForm.Language == LanguageManager.Language)
					return;
				ChangeLanguage(optionsForm.Language);
			}
		}

		private void ChangeLanguage(string sLanguage)
		{
			// The static language is set before any SetLanguage call, so every window reads the
			// new one; the choice is saved at once.
			LanguageManager.Language = sLanguage;
			HelpManager.Language = sLanguage;
			Settings.Default.Language = sLanguage;
			Settings.Default.Save();
			SetLanguage();
			// The property grid and each document window that implements ILanguage are translated
			// in turn.
			xmlPropertyGrid1.SetLanguage();
			foreach (Form child in this.MdiChildren)
			{
				if (child is ILanguage)
					((ILanguage)child).SetLanguage();
			}
		}
		#endregion

		#region Help menu
		private void barItemHelpTopics_Click(object sender, EventArgs e)
		{
			HelpManager.ShowTopic(this, sHELPTOPIC);
		}

		private void barItemSupport_Click(object sender, EventArgs e)
		{
			OpenLink(Settings.Default.ZALRIVOSupportLink);
		}

		private void barItemWebSite_Click(object sender, EventArgs e)
		{
			OpenLink(Settings.Default.LanverexLink);
		}

		private void OpenLink(string sLink)
		{
			try
			{
				// The link opens in the browser program named in the settings; a failure is only
				// traced.
				Process.Start(Settings.Default.InternetExplorer, sLink);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("Warning: unable to open '{0}' ({1}).", sLink, ex.Message));
			}
		}

		private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			HelpManager.ShowTopic(this, sHELPTOPIC);
			// Marked handled so the request is not passed on further.
			hlpevent.Handled = true;
		}
		#endregion

		#region Shared windows
		private void selectorWindow2_DoubleClickEvent(object sender, ElveRo.PG5.SelectorWindow.SelectorEventArgs e)
		{
			// Ignored when no document is active or the entry carries no object.
			if (ActiveView != null && e.ObjectData != null)
				ActiveView.SelectorDoubleClick(e.ObjectData);
		}

		private void xmlPropertyGrid1_PropertyValueChanged(object sender, ElveRo.PG5.XmlPropertyGrid.XmlPropertyChangedEventArgs e)
		{
			ViewForm view = ActiveView;
			if (view == null)
				return;
			// Both the view's and the document's modified flags are raised.
			view.PropertiesModified = true;
			view.Document.IsModified = true;
		}

		/// <summary>
		/// The property validation script's messages, with their texts from the device's templates;
		/// its lone OK message, when nothing is refused, is not listed.
		/// </summary>
		private void xmlPropertyGrid1_ValidationError(object sender, ElveRo.PG5.XmlPropertyGrid.PropertyValidationErrorEventArgs e)
		{
			if (ActiveView == null || e.Messages.Messages.TrueForAll(message => message.Level == ElveRo.PG5.Messages.MessageLevel.OK))
				return;
			foreach (ElveRo.PG5.Messages.MessageData message in e.Messages.Messages)
				message.Description = objectManager.GetObjectMessage(ActiveView.Document.DeviceName, "", message.MessageIDString);
			messageWindow1.SetMessages(e.Messages);
		}

		/// <summary>
		/// Sets the docked windows' captions in the current language, where it has a text for them.
		/// </summary>
		public void UpdateDockLabel()
		{
			foreach (Control control in new Control[] { selectorWindow2, xmlPropertyGrid1, messageWindow1 })
			{
				string sKey = control.Name + LM_Global.sDOCKLABEL;
				// A result equal to the key means no text exists, so the label stays; an unchanged
				// label is not set again.
				string sLabel = languageManager.GetMessage(this.Name, sKey);
				if (sLabel != sKey && sLabel != dockingManager1.GetDockLabel(control))
					dockingManager1.SetDockLabel(control, sLabel);
			}
		}

		private void dockingManager1_DockContextMenu(object sender, Syncfusion.Windows.Forms.Tools.DockContextMenuEventArgs arg)
		{
			// The docked windows' context menu is translated with the same helper the label editor
			// uses.
			LabelsEditorMainForm.TranslateDockContextMenu(languageManager, this.Name, arg);
		}
		#endregion

		#region Closing
		/// <summary>
		/// The children have answered their save questions before this runs; the window place
		/// is stored only when the close goes on.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Another handler may already have cancelled the close; then nothing is stored.
			if (e.Cancel)
				return;
			Settings.Default.Language = LanguageManager.Language;
			Settings.Default.WindowsState = this.WindowState;
			// A maximized or minimized window keeps the last normal place, so restoring later
			// opens at a usable size.
			if (this.WindowState == FormWindowState.Normal)
			{
				Settings.Default.MainLocation = this.Location;
				Settings.Default.MainSize = this.Size;
			}
			Settings.Default.Save();
		}
		#endregion

		#region Communication with SPM
		/// <summary>
		/// Tells SPM whether the file is open here, and whether it holds unsaved changes.
		/// </summary>
		public WindowMessageResult CommWithSPM_IsFileOpen(string sFilePath)
		{
			ViewForm view;
			try
			{
				// FindView's path calls throw on a malformed path, and SPM then receives ERROR.
				view = FindView(sFilePath);
			}
			catch (Exception)
			{
				return WindowMessageResult.ERROR;
			}
			if (view == null)
				return WindowMessageResult.NO;
			return view.Document.IsModified ? WindowMessageResult.MODIFIED : WindowMessageResult.YES;
		}

		/// <summary>
		/// Tells SPM whether any open document holds unsaved changes.
		/// </summary>
		public WindowMessageResult CommWithSPM_AnyChangedFiles()
		{
			foreach (Form child in this.MdiChildren)
			{
				ViewForm view = child as ViewForm;
				if (view != null && view.Document.IsModified)
					return WindowMessageResult.YES;
			}
			return WindowMessageResult.NO;
		}

		/// <summary>
		/// Saves every modified document at SPM's request.
		/// </summary>
		public int CommWithSPM_SaveModifiedFiles()
		{
			// Every modified document is tried even after a failure, and one failure makes the
			// result ERROR. Save may show the Save As dialog for an untitled document.
			WindowMessageResult result = WindowMessageResult.OK;
			foreach (Form child in this.MdiChildren)
			{
				ViewForm view = child as ViewForm;
				if (view != null && view.Document.IsModified && !Save(view))
					result = WindowMessageResult.ERROR;
			}
			// Returned as the enum's int value.
			return (int)result;
		}

		private WindowMessageResult commWndWithSPM_IsDeviceOpenRequest(object sender, MessageFromSPMEventArg args)
		{
			// Asked from the remoting thread of another instance: answered on the UI thread.
			return (WindowMessageResult)this.Invoke(new Func<string, WindowMessageResult>(CommWithSPM_IsFileOpen), args.Message);
		}

		private WindowMessageResult commWndWithSPM_OpenDeviceRequest(object sender, MessageFromSPMEventArg args)
		{
			// A handed-on command line with a device creates the file, as the program's own does.
			if (args.DeviceName != null)
				this.BeginInvoke(new Action<string, string>(NewFile), args.Message, args.DeviceName);
			else
				this.BeginInvoke(new Action<string>(OpenFile), args.Message);
			// Answered OK at once, while the open itself runs later on the UI thread; the
			// open-check above instead waits for its answer.
			return WindowMessageResult.OK;
		}
		#endregion

		#region ILanguage
		public void SetLanguage()
		{
			// Created on the first call, which the constructor makes before any message can be
			// shown.
			if (languageManager == null)
				languageManager = new LanguageManager(this);
			languageManager.SetControlLanguage(this, mainFrameBarManager1, dockingManager1, null);
			// Title tracks the translated caption, so message boxes carry the current language's
			// title.
			sTitle = this.Text;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			// The window that answers SPM lives as long as this one.
			if (disposing && commWndWithSPM != null)
				commWndWithSPM.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private BarItem NewBarItem(string sID, string sText, int iCategoryIndex, EventHandler click, EventHandler updateUI)
		{
			BarItem item = new BarItem();
			item.CategoryIndex = iCategoryIndex;
			item.ID = sID;
			item.Text = sText;
			// Null handlers are skipped, for items that have no click or UpdateUI handler.
			if (click != null)
				item.Click += click;
			if (updateUI != null)
				item.UpdateUI += updateUI;
			return item;
		}

		private ParentBarItem NewParentBarItem(string sID, string sText, BarItem[] items, int[] separatorIndices)
		{
			ParentBarItem item = new ParentBarItem();
			// Every menu header goes in category 1, the Popup category, whatever menu it opens.
			item.CategoryIndex = 1;
			item.ID = sID;
			item.Text = sText;
			item.Items.AddRange(items);
			item.SeparatorIndices.AddRange(separatorIndices);
			item.UpdateUIMFCStyle = true;
			return item;
		}

		/// <summary>
		/// The File menu's separator indices 5, 6, 9 and 9 + iMAXRECENTFILES fall on Change Device
		/// Type, Print Setup, the first recent file and Exit, with the recent items at positions 9
		/// to 12. The toolbar reuses the menu's BarItem objects, so one UpdateUI handler enables
		/// both, and the bar manager gets every header and item in one flattened list.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.dockingManager1 = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
			this.mainFrameBarManager1 = new MainFrameBarManager(this);
			this.barMenu = new Bar(this.mainFrameBarManager1, "Menu");
			this.barToolbar = new Bar(this.mainFrameBarManager1, "Toolbar");
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.selectorWindow2 = new ElveRo.PG5.SelectorWindow.SelectorWindow();
			this.xmlPropertyGrid1 = new ElveRo.PG5.XmlPropertyGrid.XmlPropertyGrid();
			this.messageWindow1 = new ElveRo.PG5.MessageWindow.MessageWindow();
			this.statusBar1 = new ElveRo.PG5.StatusBarControl.StatusBar(this.components);
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).BeginInit();
			this.SuspendLayout();
			//
			// menu items (categories: 0 File, 1 Popup, 2 Edit, 3 View, 4 Online, 5 Help)
			//
			this.barItemNew = NewBarItem("New", "&New...", 0, new EventHandler(barItemNew_Click), null);
			this.barItemNew.ImageIndex = 0;
			this.barItemNew.Shortcut = Shortcut.CtrlN;
			this.barItemOpen = NewBarItem("Open", "&Open...", 0, new EventHandler(barItemOpen_Click), null);
			this.barItemOpen.ImageIndex = 1;
			this.barItemOpen.Shortcut = Shortcut.CtrlO;
			this.barItemSave = NewBarItem("Save", "&Save", 0, new EventHandler(barItemSave_Click), new EventHandler(barItemSave_UpdateUI));
			this.barItemSave.ImageIndex = 2;
			this.barItemSave.Shortcut = Shortcut.CtrlS;
			this.barItemSaveAs = NewBarItem("Save As", "Save &As...", 0, new EventHandler(barItemSaveAs_Click), new EventHandler(barItemDocument_UpdateUI));
			this.barItemSaveAsDefault = NewBarItem("Save As Default", "Save as &Default", 0, new EventHandler(barItemSaveAsDefault_Click), new EventHandler(barItemDocument_UpdateUI));
			this.barItemChangeDeviceType = NewBarItem("Change Device Type", "C&hange Device Type...", 0, new EventHandler(fileChangeDeviceType_Click), new EventHandler(barItemWritableDocument_UpdateUI));
			this.barItemPrintSetup = NewBarItem("PrintSettings", "Print Set&up...", 0, new EventHandler(barItemPrintSetup_Click), null);
			this.barItemPrintPreview = NewBarItem("PrintPreview", "Print Pre&view...", 0, new EventHandler(barItemPrintPreview_Click), new EventHandler(barItemDocument_UpdateUI));
			this.barItemPrintPreview.ImageIndex = 7;
			this.barItemPrint = NewBarItem("Print", "&Print...", 0, new EventHandler(barItemPrint_Click), new EventHandler(barItemDocument_UpdateUI));
			this.barItemPrint.ImageIndex = 6;
			this.barItemPrint.Shortcut = Shortcut.CtrlP;
			this.barItemRecentFiles = new BarItem[iMAXRECENTFILES];
			for (int i = 0; i < iMAXRECENTFILES; i++)
				this.barItemRecentFiles[i] = NewBarItem("RecentFile" + (i + 1), string.Empty, 0, new EventHandler(barItemRecentFile_Click), new EventHandler(barItemRecentFile_UpdateUI));
			this.barItemExit = NewBarItem("Exit", "E&xit", 0, new EventHandler(barItemExit_Click), null);
			List<BarItem> fileItems = new List<BarItem>(new BarItem[] { barItemNew, barItemOpen, barItemSave, barItemSaveAs, barItemSaveAsDefault, barItemChangeDeviceType, barItemPrintSetup, barItemPrintPreview, barItemPrint });
			fileItems.AddRange(barItemRecentFiles);
			fileItems.Add(barItemExit);
			this.parentBarItemFile = NewParentBarItem("File", "&File", fileItems.ToArray(), new int[] { 5, 6, 9, 9 + iMAXRECENTFILES });

			this.barItemUndo = NewBarItem("Undo", "&Undo", 2, new EventHandler(barItemUndo_Click), new EventHandler(barItemUndo_UpdateUI));
			this.barItemUndo.Shortcut = Shortcut.CtrlZ;
			this.barItemRedo = NewBarItem("Redo", "&Redo", 2, new EventHandler(barItemRedo_Click), new EventHandler(barItemRedo_UpdateUI));
			this.barItemRedo.Shortcut = Shortcut.CtrlY;
			// ViewForm.EditCutCopy_Click tells a cut from a copy by this ID.
			this.barItemCut = NewBarItem("Cut", "Cu&t", 2, new EventHandler(barItemCutCopy_Click), new EventHandler(barItemCutDelete_UpdateUI));
			this.barItemCut.ImageIndex = 3;
			this.barItemCopy = NewBarItem("Copy", "&Copy", 2, new EventHandler(barItemCutCopy_Click), new EventHandler(barItemCopy_UpdateUI));
			this.barItemCopy.ImageIndex = 4;
			this.barItemPaste = NewBarItem("Paste", "&Paste", 2, new EventHandler(barItemPaste_Click), new EventHandler(barItemPaste_UpdateUI));
			this.barItemPaste.ImageIndex = 5;
			this.barItemDelete = NewBarItem("Delete", "&Delete", 2, new EventHandler(barItemDelete_Click), new EventHandler(barItemCutDelete_UpdateUI));
			this.barItemProperties = NewBarItem("Properties", "P&roperties...", 2, new EventHandler(barItemProperties_Click), new EventHandler(barItemDocument_UpdateUI));
			this.parentBarItemEdit = NewParentBarItem("Edit", "&Edit", new BarItem[] { barItemUndo, barItemRedo, barItemCut, barItemCopy, barItemPaste, barItemDelete, barItemProperties }, new int[] { 2, 6 });

			this.barItemSelectorWindow = NewBarItem("Selector Window", "&Selector Window", 3, new EventHandler(barItemSelectorWindow_Click), new EventHandler(barItemDockWindow_UpdateUI));
			this.barItemPropertiesWindow = NewBarItem("Properties Window", "&Properties Window", 3, new EventHandler(barItemPropertiesWindow_Click), new EventHandler(barItemDockWindow_UpdateUI));
			this.barItemMessageWindow = NewBarItem("Message Window", "&Message Window", 3, new EventHandler(barItemMessageWindow_Click), new EventHandler(barItemDockWindow_UpdateUI));
			this.barItemTabbedWindows = NewBarItem("Tabbed Windows", "&Tabbed Windows", 3, new EventHandler(barItemTabbedWindows_Click), new EventHandler(barItemTabbedWindows_UpdateUI));
			this.parentBarItemView = NewParentBarItem("View", "&View", new BarItem[] { barItemSelectorWindow, barItemPropertiesWindow, barItemMessageWindow, barItemTabbedWindows }, new int[] { 3 });

			this.barItemValidate = NewBarItem("Validate", "&Validate", 4, new EventHandler(barItemValidate_Click), new EventHandler(barItemDocument_UpdateUI));
			this.barItemValidate.Shortcut = Shortcut.F7;
			this.barItemUpload = NewBarItem("Upload", "&Upload...", 4, new EventHandler(barItemUpload_Click), new EventHandler(barItemWritableDocument_UpdateUI));
			this.barItemUpload.ImageIndex = 8;
			this.barItemDownload = NewBarItem("Download", "&Download...", 4, new EventHandler(barItemDownload_Click), new EventHandler(barItemDocument_UpdateUI));
			this.barItemDownload.ImageIndex = 9;
			this.barItemLabelEditor = NewBarItem("Label Editor", "&Label Editor...", 4, new EventHandler(barItemLabelEditor_Click), new EventHandler(barItemDocument_UpdateUI));
			this.barItemOptions = NewBarItem("Options", "&Options...", 4, new EventHandler(barItemOptions_Click), null);
			this.parentBarItemOnline = NewParentBarItem("Online", "&Online", new BarItem[] { barItemValidate, barItemUpload, barItemDownload, barItemLabelEditor, barItemOptions }, new int[] { 1, 3, 4 });

			this.barItemHelpTopics = NewBarItem("Help Topics", "&Help Topics", 5, new EventHandler(barItemHelpTopics_Click), null);
			this.barItemSupport = NewBarItem("Support", "&Support", 5, new EventHandler(barItemSupport_Click), null);
			this.barItemWebSite = NewBarItem("Web Site", "&Web Site", 5, new EventHandler(barItemWebSite_Click), null);
			this.parentBarItemHelp = NewParentBarItem("Help", "&Help", new BarItem[] { barItemHelpTopics, barItemSupport, barItemWebSite }, new int[] { 1 });
			//
			// dockingManager1
			//
			this.dockingManager1.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("dockingManager1.DockLayoutStream")));
			this.dockingManager1.HostControl = this;
			this.dockingManager1.PersistState = true;
			this.dockingManager1.VisualStyle = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			this.dockingManager1.DockContextMenu += new Syncfusion.Windows.Forms.Tools.DockContextMenuEventHandler(this.dockingManager1_DockContextMenu);
			this.dockingManager1.SetEnableDocking(this.selectorWindow2, true);
			this.dockingManager1.SetEnableDocking(this.xmlPropertyGrid1, true);
			this.dockingManager1.SetEnableDocking(this.messageWindow1, true);
			this.dockingManager1.SetDockLabel(this.selectorWindow2, "Selector");
			this.dockingManager1.SetDockLabel(this.xmlPropertyGrid1, "Properties");
			this.dockingManager1.SetDockLabel(this.messageWindow1, "Messages");
			this.dockingManager1.CaptionButtons.Add(new Syncfusion.Windows.Forms.Tools.CaptionButton(Syncfusion.Windows.Forms.Tools.CaptionButtonType.Close, "CloseButton"));
			this.dockingManager1.CaptionButtons.Add(new Syncfusion.Windows.Forms.Tools.CaptionButton(Syncfusion.Windows.Forms.Tools.CaptionButtonType.Pin, "PinButton"));
			//
			// selectorWindow2, xmlPropertyGrid1, messageWindow1
			//
			this.selectorWindow2.AllowCopy = true;
			this.selectorWindow2.Name = "selectorWindow2";
			this.selectorWindow2.Size = new System.Drawing.Size(200, 400);
			this.selectorWindow2.DoubleClickEvent += new ElveRo.PG5.SelectorWindow.SelectorWindow.SelectorDoubleClickEvent(this.selectorWindow2_DoubleClickEvent);
			this.xmlPropertyGrid1.Name = "xmlPropertyGrid1";
			this.xmlPropertyGrid1.Size = new System.Drawing.Size(260, 400);
			this.xmlPropertyGrid1.PropertyValueChanged += new ElveRo.PG5.XmlPropertyGrid.XmlPropertyGrid.DelegatePropertyValueChanged(this.xmlPropertyGrid1_PropertyValueChanged);
			this.xmlPropertyGrid1.ValidationErrorHandler += new ElveRo.PG5.XmlPropertyGrid.XmlPropertyGrid.DelegateValidationErrorHandler(this.xmlPropertyGrid1_ValidationError);
			this.messageWindow1.Name = "messageWindow1";
			this.messageWindow1.Size = new System.Drawing.Size(600, 120);
			//
			// mainFrameBarManager1
			//
			this.mainFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("mainFrameBarManager1.BarPositionInfo")));
			this.mainFrameBarManager1.Bars.Add(this.barMenu);
			this.mainFrameBarManager1.Bars.Add(this.barToolbar);
			this.mainFrameBarManager1.Categories.Add("File");
			this.mainFrameBarManager1.Categories.Add("Popup");
			this.mainFrameBarManager1.Categories.Add("Edit");
			this.mainFrameBarManager1.Categories.Add("View");
			this.mainFrameBarManager1.Categories.Add("Online");
			this.mainFrameBarManager1.Categories.Add("Help");
			this.mainFrameBarManager1.EnableCustomizing = false;
			this.mainFrameBarManager1.Form = this;
			this.mainFrameBarManager1.ImageList = this.imageList1;
			List<BarItem> allItems = new List<BarItem>(new BarItem[] { parentBarItemFile, parentBarItemEdit, parentBarItemView, parentBarItemOnline, parentBarItemHelp });
			foreach (ParentBarItem parent in allItems.ToArray())
				foreach (BarItem item in parent.Items)
					allItems.Add(item);
			this.mainFrameBarManager1.Items.AddRange(allItems.ToArray());
			this.mainFrameBarManager1.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			//
			// barMenu
			//
			this.barMenu.BarName = "Menu";
			this.barMenu.BarStyle = BarStyle.IsMainMenu | BarStyle.RotateWhenVertical | BarStyle.Visible;
			this.barMenu.Caption = "Menu";
			this.barMenu.Items.AddRange(new BarItem[] { parentBarItemFile, parentBarItemEdit, parentBarItemView, parentBarItemOnline, parentBarItemHelp });
			this.barMenu.Manager = this.mainFrameBarManager1;
			//
			// barToolbar
			//
			this.barToolbar.BarName = "Toolbar";
			this.barToolbar.BarStyle = BarStyle.DrawDragBorder | BarStyle.RotateWhenVertical | BarStyle.Visible;
			this.barToolbar.Caption = "Toolbar";
			this.barToolbar.Items.AddRange(new BarItem[] { barItemNew, barItemOpen, barItemSave, barItemCut, barItemCopy, barItemPaste, barItemPrint, barItemPrintPreview, barItemUpload, barItemDownload });
			this.barToolbar.Manager = this.mainFrameBarManager1;
			//
			// imageList1
			//
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "New.ico");
			this.imageList1.Images.SetKeyName(1, "Open.ico");
			this.imageList1.Images.SetKeyName(2, "Save.ico");
			this.imageList1.Images.SetKeyName(3, "Cut.ico");
			this.imageList1.Images.SetKeyName(4, "Copy.ico");
			this.imageList1.Images.SetKeyName(5, "Paste.ico");
			this.imageList1.Images.SetKeyName(6, "printer.ico");
			this.imageList1.Images.SetKeyName(7, "PrintPreview.ico");
			this.imageList1.Images.SetKeyName(8, "Upload.ico");
			this.imageList1.Images.SetKeyName(9, "Download.ico");
			//
			// statusBar1
			//
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(776, 20);
			//
			// saveFileDialog1, openFileDialog1
			//
			this.saveFileDialog1.DefaultExt = "xml";
			this.saveFileDialog1.Filter = "Device configuration (*.xml)|*.xml|All files (*.*)|*.*";
			this.openFileDialog1.DefaultExt = "xml";
			this.openFileDialog1.Filter = "Device configuration (*.xml)|*.xml|All files (*.*)|*.*";
			//
			// MainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(776, 564);
			this.Controls.Add(this.statusBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "MainForm";
			this.Text = "Device Configurator";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
			((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
