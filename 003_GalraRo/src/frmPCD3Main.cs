/*
 * Hosts the main editing window of a single-instance configurator: a two-level tree of devices and
 * their objects on the left, and the properties of the selected node on the right. All project
 * data lives in pcd3Config, and each tree node's Tag points at the device or object it shows.
 * Selecting a node calls UpdateProps to refill the list, and edits go through dialogs that end in
 * SetPrjModified(true). A second started instance hands its arguments over a named pipe. Compiler
 * messages arriving that way or on the command line are parsed into the status bar and can jump to
 * the device, object or property they refer to. Actions that need a fully loaded form are deferred
 * through timWait4Load until bLoad is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace GalraRo
{
	/// ------------------------------------------------------------------
	/// <summary>	
	/// main form for BACnet-Config
	/// </summary>
	/// ------------------------------------------------------------------
	public class frmPCD3Main : System.Windows.Forms.Form
	{
        /// <summary>
        /// Set to true only at the end of frmPCD3Main_Load. OpenProject and SetMessage check it to
        /// decide whether to act now or to defer the work through timWait4Load.
        /// </summary>
        private bool bLoad = false;
		/// <summary>
		/// Shared model for the whole form: the device list, texts, paths, filter and mode flags.
		/// Every handler reads and writes through this one instance.
		/// </summary>
		public PCD3Config pcd3Config = new PCD3Config();
        private frmOutputLog OutputLog = new frmOutputLog();
		public object selObj = null;
		public bool bPrjModified = false;
        /// <summary>
        /// Holds the last compiler message, with the /ERROR= prefix and the surrounding quotes
        /// already removed. It is shown as the fallback status text and used for navigation on a
        /// double-click in the status bar. Saving, opening and new projects clear it.
        /// </summary>
        private string sCompiler = "";

        private Server.PipeManager PipeManager;
        /// <summary>
        /// Set by a click on a status bar panel and checked by stBar_DoubleClick. Navigation
        /// therefore happens only when the double-click landed on the sb_Info panel.
        /// </summary>
        private bool bsb_Info_Clicked = false;
        /// <summary>
        /// Drawing resources for the owner-drawn sb_Info panel. They live for the whole form and
        /// are released in Dispose.
        /// </summary>
        private System.Drawing.Pen penRed = new System.Drawing.Pen(Color.Red);
        private SolidBrush brYellowFontBrush = new SolidBrush(Color.Yellow);
        private SolidBrush brNormalFontBrush = new SolidBrush(SystemColors.MenuText);
        private SolidBrush brRedBackground = new SolidBrush(Color.Red);
        /// <summary>
        /// Classifies a parsed compiler message: Object points into the tree, Datalink opens the
        /// datalink dialog, and Text is shown as it is.
        /// </summary>
        private enum MessType { Object, Datalink, Text };

        /// <summary>
        /// Guards timWait4Load_Elapsed so that the deferred action runs at most once, even if
        /// another Elapsed event is still queued.
        /// </summary>
        private bool _bDone = false;
        /// <summary>
        /// Names the action that timWait4Load_Elapsed should run once the form has finished
        /// loading.
        /// </summary>
        private enum Wait4What { None, DataLink, NewDev };
		private Wait4What w4wFor = Wait4What.None;

		private System.Windows.Forms.ListView lv_Properties;
		private System.Windows.Forms.ToolBar tb_Main;
		private SortingTreeView tv_Device;
		private System.Windows.Forms.ImageList il_Toolbar;
		private System.Windows.Forms.ToolBarButton tb_Open;
		private System.Windows.Forms.ToolBarButton tb_New;
		private System.Windows.Forms.ToolBarButton tb_Save;
		private System.Windows.Forms.ToolBarButton tb_Help;
		private System.Windows.Forms.StatusBar stBar;
		private System.Windows.Forms.MainMenu mm_PCD3Config;
		private System.Windows.Forms.MenuItem mi_Project;
		private System.Windows.Forms.MenuItem mi_New;
		private System.Windows.Forms.MenuItem mi_Open;
		private System.Windows.Forms.MenuItem mi_Save;
		private System.Windows.Forms.MenuItem mi_Close;
		private System.Windows.Forms.MenuItem mi_View;
		private System.Windows.Forms.MenuItem mi_Help;
		private System.Windows.Forms.MenuItem mi_Info;
		private System.Windows.Forms.Splitter spl_Vertical;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem mi_Device_New;
		private System.Windows.Forms.MenuItem mi_Object_New;
		private System.Windows.Forms.MenuItem mi_Compile;
		private System.Windows.Forms.MenuItem mi_Seperator_001;
		private System.Windows.Forms.MenuItem mi_Seperator_002;
		private System.Windows.Forms.MenuItem mi_Seperator_003;
		private System.Windows.Forms.ImageList il_Device;
		private System.Windows.Forms.ColumnHeader ch_Name;
		private System.Windows.Forms.ColumnHeader ch_Value;
		private System.Windows.Forms.StatusBarPanel sb_ObjCount;
		private System.Windows.Forms.StatusBarPanel sb_Info;
		private System.Windows.Forms.ImageList il_Property;
		private System.Windows.Forms.ContextMenu cm_RightSide;
		private System.Windows.Forms.MenuItem mc_Right_Prop;
		private System.Windows.Forms.ContextMenu cm_LeftSide;
		private System.Windows.Forms.MenuItem mc_Left_NewDev;
		private System.Windows.Forms.MenuItem mc_Left_Del;
		private System.Windows.Forms.MenuItem mc_Left_Edit;
		private System.Windows.Forms.MenuItem mc_Left_NewObj;
		private System.Windows.Forms.MenuItem mi_Edit;
		private System.Windows.Forms.MenuItem mi_Seperator_009;
		private System.Windows.Forms.MenuItem mi_Seperator_010;
		private System.Windows.Forms.MenuItem mi_Seperator_012;
		private System.Windows.Forms.MenuItem mi_DevObj_Del;
		private System.Windows.Forms.MenuItem mi_DevObj_Prop;
		private System.Windows.Forms.MenuItem mi_Sort_TV;
		private System.Windows.Forms.MenuItem mi_Expand;
		private System.Windows.Forms.MenuItem mi_Expand_All;
		private System.Windows.Forms.MenuItem mi_Expand_Node;
		private System.Windows.Forms.MenuItem mi_Collapse;
		private System.Windows.Forms.MenuItem mi_Collapse_All;
		private System.Windows.Forms.MenuItem mi_Collapse_Node;
		private System.Windows.Forms.MenuItem mi_Left_View;
		private System.Windows.Forms.MenuItem mi_Left_Expand;
		private System.Windows.Forms.MenuItem mi_Left_Expand_All;
		private System.Windows.Forms.MenuItem mi_Left_Expand_Node;
		private System.Windows.Forms.MenuItem mi_Left_Collapse;
		private System.Windows.Forms.MenuItem mi_Left_Collapse_All;
		private System.Windows.Forms.MenuItem mi_Left_Collapse_Node;
		private System.Windows.Forms.MenuItem mi_Mask_New;
		private System.Windows.Forms.MenuItem mi_Seperator_008;
		private System.Windows.Forms.MenuItem mi_Left_NewMask;
		private System.Windows.Forms.MenuItem mi_Seperator_005;
		private System.Windows.Forms.ToolBarButton tb_Seperator_001;
		private System.Windows.Forms.ToolBarButton tb_NewDev;
		private System.Windows.Forms.ToolBarButton tb_NewObj;
		private System.Windows.Forms.ToolBarButton tb_Seperator_002;
		private System.Windows.Forms.ToolBarButton tb_DelElem;
		private System.Windows.Forms.OpenFileDialog openDlgPrj;
		private System.Windows.Forms.MenuItem mi_LogFile;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.SaveFileDialog saveDlgPrj;
		private System.Windows.Forms.MenuItem mi_Seperator_0035;
		private System.Windows.Forms.MenuItem mi_Config;
		private System.Windows.Forms.MenuItem mi_General;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem mi_Datalink;
		private System.Windows.Forms.ToolBarButton tb_Config;
		private System.Windows.Forms.ToolBarButton tb_Datalink;
		private System.Windows.Forms.ToolBarButton tb_Seperator_003;
		private System.Windows.Forms.ToolBarButton tb_Filter;
		private System.Windows.Forms.ToolBarButton tb_Seperator_004;
		private System.Windows.Forms.MenuItem mi_Filter;
		private System.Windows.Forms.MenuItem mi_SortByType;
		private System.Windows.Forms.MenuItem mi_SortByName;
		private System.Windows.Forms.MenuItem mi_Left_Sort;
		private System.Windows.Forms.MenuItem mi_Import;
		private System.Windows.Forms.MenuItem mi_ImportEde;
		private System.Windows.Forms.OpenFileDialog openDlgEde;
		private System.Windows.Forms.ToolBarButton tb_Ede;
		private System.Windows.Forms.ToolBarButton tb_Seperator_005;
		private System.Windows.Forms.OpenFileDialog openDlgEdeState;
		private System.Windows.Forms.MenuItem cm_Right_Del;
		private System.Windows.Forms.MenuItem mi_ShowHelp;
		private System.Windows.Forms.MenuItem mi_Export;
		private System.Windows.Forms.MenuItem mi_ExportExcel;
		private System.Windows.Forms.MenuItem mi_Import_Excel;
		private System.Timers.Timer timWait4Load;
		private System.Windows.Forms.ToolBarButton tbUplMerge;
		private System.Windows.Forms.MenuItem mi_UplMerge;
        private System.Windows.Forms.MenuItem mi_SaveAs;
        /// <summary>
        /// Node under the mouse at the last right-click on the tree. Context-menu handlers act on
        /// it in place of the selected node, then reset it to null, so a later menu or toolbar use
        /// falls back to the selection.
        /// </summary>
        private TreeNode leftSelectedNode = null;

        public bool SortByName
        {
            // Exposes the sort mode as the checked state of the "by Name" menu item. No separate
            // field is kept, so the menu is the single source of truth.
            get { return this.mi_SortByName.Checked; }
        }

		#region =2=Init,Exit,loading
		/// ---------------------------------------------------------------
		/// <summary>create main-form and show the tool</summary>
		/// ---------------------------------------------------------------
		public frmPCD3Main(string[] args) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // sb_Info uses OwnerDraw style, so its text only appears through this handler.
            this.stBar.DrawItem += new StatusBarDrawItemEventHandler(this.stBar_DrawItem);

            SystemTools.ToFlatStyle(this.Controls);

			// parse arguments: project file, cpu path, options
			if (args.Length > 0)
			{
				// Arguments are positional. Position 0 is the project file, 1 is the CPU path, and
				// every later one is an option. Example: {"a.bnt", "cpu", "/ERROR=\"msg\""} sets
				// both paths and stores msg as sCompiler.
				for (int i=0; i<args.Length; i++)
				{
					switch (i)
					{
						case 0:
							pcd3Config.sPrjFile = args[i];
							break;
						case 1:
							pcd3Config.sCPUPath = args[i];
							break;
						default:
							string arg = args[i].Trim();
							// Options starting with /PREEDIT are skipped. Among the others, only
							// /ERROR= is read, and only if a project file was given first.
							if (!arg.StartsWith("/PREEDIT"))
							{
								// Substring(7) drops the seven characters of "/ERROR=", and
								// Trim('"') removes the quotes around the text.
								if (arg.StartsWith("/ERROR=") && pcd3Config.sPrjFile != "")
									sCompiler = arg.Substring(7, arg.Length-7).Trim('"');
							}
							break;
					}
				}
			}
			// Preset folders are derived only from non-empty base paths, so an empty AppPath or
			// PrjPath leaves the matching preset path at its previous value.
			if (pcd3Config.AppPath != "")
			{
				pcd3Config.sServerPresetPath = pcd3Config.AppPath + "Preset\\";				
			}
			if (pcd3Config.PrjPath != "")
			{
				pcd3Config.sProjectPresetPath = pcd3Config.PrjPath + "Preset\\";				
			}

            // listen for arguments of further started instances
            PipeManager = new Server.PipeManager();
            // The handler is attached before Initialize, so a message arriving right after the
            // pipe starts is not missed. Messages may arrive on another thread, which is why the
            // handler marshals itself with Invoke.
            this.PipeManager.ReceivedMessage += new Server.PipeManagerAction(this.PipeManager_ReceivedMessage);
            PipeManager.Initialize();

			// Sets the initial window title and disables Save, because nothing has been edited
			// yet.
			this.SetPrjModified(false);
		}

		/// ---------------------------------------------------------------
		/// <summary>Clean up any resources being used.</summary>
		/// ---------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			// Designer-created components are disposed only on an explicit Dispose. The pen and
			// brushes are created by this class and released here as well.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			penRed.Dispose();
			brYellowFontBrush.Dispose();
			brNormalFontBrush.Dispose();
			brRedBackground.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPCD3Main));
			this.lv_Properties = new System.Windows.Forms.ListView();
			this.ch_Name = new System.Windows.Forms.ColumnHeader();
			this.ch_Value = new System.Windows.Forms.ColumnHeader();
			this.cm_RightSide = new System.Windows.Forms.ContextMenu();
			this.mc_Right_Prop = new System.Windows.Forms.MenuItem();
			this.cm_Right_Del = new System.Windows.Forms.MenuItem();
			this.il_Property = new System.Windows.Forms.ImageList(this.components);
			this.tb_Main = new System.Windows.Forms.ToolBar();
			this.tb_New = new System.Windows.Forms.ToolBarButton();
			this.tb_Open = new System.Windows.Forms.ToolBarButton();
			this.tb_Save = new System.Windows.Forms.ToolBarButton();
			this.tb_Seperator_001 = new System.Windows.Forms.ToolBarButton();
			this.tbUplMerge = new System.Windows.Forms.ToolBarButton();
			this.tb_Ede = new System.Windows.Forms.ToolBarButton();
			this.tb_Seperator_002 = new System.Windows.Forms.ToolBarButton();
			this.tb_NewDev = new System.Windows.Forms.ToolBarButton();
			this.tb_NewObj = new System.Windows.Forms.ToolBarButton();
			this.tb_DelElem = new System.Windows.Forms.ToolBarButton();
			this.tb_Seperator_003 = new System.Windows.Forms.ToolBarButton();
			this.tb_Filter = new System.Windows.Forms.ToolBarButton();
			this.tb_Seperator_004 = new System.Windows.Forms.ToolBarButton();
			this.tb_Datalink = new System.Windows.Forms.ToolBarButton();
			this.tb_Config = new System.Windows.Forms.ToolBarButton();
			this.tb_Seperator_005 = new System.Windows.Forms.ToolBarButton();
			this.tb_Help = new System.Windows.Forms.ToolBarButton();
			this.il_Toolbar = new System.Windows.Forms.ImageList(this.components);
			this.stBar = new System.Windows.Forms.StatusBar();
			this.sb_ObjCount = new System.Windows.Forms.StatusBarPanel();
			this.sb_Info = new System.Windows.Forms.StatusBarPanel();
			this.cm_LeftSide = new System.Windows.Forms.ContextMenu();
			this.mc_Left_NewDev = new System.Windows.Forms.MenuItem();
			this.mc_Left_NewObj = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_010 = new System.Windows.Forms.MenuItem();
			this.mi_Left_NewMask = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_005 = new System.Windows.Forms.MenuItem();
			this.mc_Left_Del = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_012 = new System.Windows.Forms.MenuItem();
			this.mi_Left_View = new System.Windows.Forms.MenuItem();
			this.mi_Left_Sort = new System.Windows.Forms.MenuItem();
			this.mi_Left_Expand = new System.Windows.Forms.MenuItem();
			this.mi_Left_Expand_All = new System.Windows.Forms.MenuItem();
			this.mi_Left_Expand_Node = new System.Windows.Forms.MenuItem();
			this.mi_Left_Collapse = new System.Windows.Forms.MenuItem();
			this.mi_Left_Collapse_All = new System.Windows.Forms.MenuItem();
			this.mi_Left_Collapse_Node = new System.Windows.Forms.MenuItem();
			this.mc_Left_Edit = new System.Windows.Forms.MenuItem();
			this.il_Device = new System.Windows.Forms.ImageList(this.components);
			this.spl_Vertical = new System.Windows.Forms.Splitter();
			this.mm_PCD3Config = new System.Windows.Forms.MainMenu(this.components);
			this.mi_Project = new System.Windows.Forms.MenuItem();
			this.mi_New = new System.Windows.Forms.MenuItem();
			this.mi_Open = new System.Windows.Forms.MenuItem();
			this.mi_Save = new System.Windows.Forms.MenuItem();
			this.mi_SaveAs = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_001 = new System.Windows.Forms.MenuItem();
			this.mi_UplMerge = new System.Windows.Forms.MenuItem();
			this.mi_Compile = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_002 = new System.Windows.Forms.MenuItem();
			this.mi_Import = new System.Windows.Forms.MenuItem();
			this.mi_ImportEde = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mi_Import_Excel = new System.Windows.Forms.MenuItem();
			this.mi_Export = new System.Windows.Forms.MenuItem();
			this.mi_ExportExcel = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mi_Close = new System.Windows.Forms.MenuItem();
			this.mi_Edit = new System.Windows.Forms.MenuItem();
			this.mi_Device_New = new System.Windows.Forms.MenuItem();
			this.mi_Object_New = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_003 = new System.Windows.Forms.MenuItem();
			this.mi_Mask_New = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_008 = new System.Windows.Forms.MenuItem();
			this.mi_DevObj_Del = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_009 = new System.Windows.Forms.MenuItem();
			this.mi_DevObj_Prop = new System.Windows.Forms.MenuItem();
			this.mi_Config = new System.Windows.Forms.MenuItem();
			this.mi_General = new System.Windows.Forms.MenuItem();
			this.mi_Seperator_0035 = new System.Windows.Forms.MenuItem();
			this.mi_Datalink = new System.Windows.Forms.MenuItem();
			this.mi_View = new System.Windows.Forms.MenuItem();
			this.mi_Sort_TV = new System.Windows.Forms.MenuItem();
			this.mi_SortByType = new System.Windows.Forms.MenuItem();
			this.mi_SortByName = new System.Windows.Forms.MenuItem();
			this.mi_Filter = new System.Windows.Forms.MenuItem();
			this.mi_Expand = new System.Windows.Forms.MenuItem();
			this.mi_Expand_All = new System.Windows.Forms.MenuItem();
			this.mi_Expand_Node = new System.Windows.Forms.MenuItem();
			this.mi_Collapse = new System.Windows.Forms.MenuItem();
			this.mi_Collapse_All = new System.Windows.Forms.MenuItem();
			this.mi_Collapse_Node = new System.Windows.Forms.MenuItem();
			this.mi_LogFile = new System.Windows.Forms.MenuItem();
			this.mi_Help = new System.Windows.Forms.MenuItem();
			this.mi_ShowHelp = new System.Windows.Forms.MenuItem();
			this.mi_Info = new System.Windows.Forms.MenuItem();
			this.openDlgPrj = new System.Windows.Forms.OpenFileDialog();
			this.saveDlgPrj = new System.Windows.Forms.SaveFileDialog();
			this.openDlgEde = new System.Windows.Forms.OpenFileDialog();
			this.openDlgEdeState = new System.Windows.Forms.OpenFileDialog();
			this.timWait4Load = new System.Timers.Timer();
			this.tv_Device = new SortingTreeView();
			((System.ComponentModel.ISupportInitialize)(this.sb_ObjCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sb_Info)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timWait4Load)).BeginInit();
			this.SuspendLayout();
			// 
			// lv_Properties
			// 
			this.lv_Properties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ch_Name,
				this.ch_Value});
			this.lv_Properties.ContextMenu = this.cm_RightSide;
			this.lv_Properties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lv_Properties.FullRowSelect = true;
			this.lv_Properties.GridLines = true;
			this.lv_Properties.HideSelection = false;
			this.lv_Properties.Location = new System.Drawing.Point(216, 28);
			this.lv_Properties.Name = "lv_Properties";
			this.lv_Properties.Size = new System.Drawing.Size(568, 396);
			this.lv_Properties.SmallImageList = this.il_Property;
			this.lv_Properties.TabIndex = 0;
			this.lv_Properties.UseCompatibleStateImageBehavior = false;
			this.lv_Properties.View = System.Windows.Forms.View.Details;
			this.lv_Properties.SelectedIndexChanged += new System.EventHandler(this.lv_Properties_SelectedIndexChanged);
			this.lv_Properties.DoubleClick += new System.EventHandler(this.lv_Properties_DoubleClick);
			this.lv_Properties.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_Properties_ColumnClick);
			// 
			// ch_Name
			// 
			this.ch_Name.Text = "Name";
			this.ch_Name.Width = 186;
			// 
			// ch_Value
			// 
			this.ch_Value.Text = "Value/Link";
			this.ch_Value.Width = 359;
			// 
			// cm_RightSide
			// 
			this.cm_RightSide.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mc_Right_Prop,
				this.cm_Right_Del});
			// 
			// mc_Right_Prop
			// 
			this.mc_Right_Prop.Index = 0;
			this.mc_Right_Prop.Text = "Properties";
			this.mc_Right_Prop.Click += new System.EventHandler(this.lv_Properties_DoubleClick);
			// 
			// cm_Right_Del
			// 
			this.cm_Right_Del.Index = 1;
			this.cm_Right_Del.Text = "Delete";
			this.cm_Right_Del.Click += new System.EventHandler(this.mi_DevObj_Del_Click);
			// 
			// il_Property
			// 
			this.il_Property.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_Property.ImageStream")));
			this.il_Property.TransparentColor = System.Drawing.Color.Transparent;
			this.il_Property.Images.SetKeyName(0, "");
			// 
			// tb_Main
			// 
			this.tb_Main.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tb_Main.AutoSize = false;
			this.tb_Main.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.tb_New,
				this.tb_Open,
				this.tb_Save,
				this.tb_Seperator_001,
				this.tbUplMerge,
				this.tb_Ede,
				this.tb_Seperator_002,
				this.tb_NewDev,
				this.tb_NewObj,
				this.tb_DelElem,
				this.tb_Seperator_003,
				this.tb_Filter,
				this.tb_Seperator_004,
				this.tb_Datalink,
				this.tb_Config,
				this.tb_Seperator_005,
				this.tb_Help});
			this.tb_Main.ButtonSize = new System.Drawing.Size(23, 22);
			this.tb_Main.Cursor = System.Windows.Forms.Cursors.Default;
			this.tb_Main.DropDownArrows = true;
			this.tb_Main.ImageList = this.il_Toolbar;
			this.tb_Main.Location = new System.Drawing.Point(0, 0);
			this.tb_Main.Name = "tb_Main";
			this.tb_Main.ShowToolTips = true;
			this.tb_Main.Size = new System.Drawing.Size(784, 28);
			this.tb_Main.TabIndex = 1;
			this.tb_Main.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tb_Main_ButtonClick);
			// 
			// tb_New
			// 
			this.tb_New.ImageIndex = 1;
			this.tb_New.Name = "tb_New";
			this.tb_New.ToolTipText = "Create a new Project";
			// 
			// tb_Open
			// 
			this.tb_Open.ImageIndex = 0;
			this.tb_Open.Name = "tb_Open";
			this.tb_Open.ToolTipText = "Open a Project";
			// 
			// tb_Save
			// 
			this.tb_Save.ImageIndex = 2;
			this.tb_Save.Name = "tb_Save";
			this.tb_Save.ToolTipText = "Save a Project";
			// 
			// tb_Seperator_001
			// 
			this.tb_Seperator_001.Name = "tb_Seperator_001";
			this.tb_Seperator_001.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbUplMerge
			// 
			this.tbUplMerge.ImageIndex = 12;
			this.tbUplMerge.Name = "tbUplMerge";
			this.tbUplMerge.ToolTipText = "Upload/Merge";
			// 
			// tb_Ede
			// 
			this.tb_Ede.ImageIndex = 11;
			this.tb_Ede.Name = "tb_Ede";
			this.tb_Ede.ToolTipText = "Import EDE-File";
			// 
			// tb_Seperator_002
			// 
			this.tb_Seperator_002.Name = "tb_Seperator_002";
			this.tb_Seperator_002.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tb_NewDev
			// 
			this.tb_NewDev.ImageIndex = 4;
			this.tb_NewDev.Name = "tb_NewDev";
			this.tb_NewDev.ToolTipText = "Create a new Device";
			// 
			// tb_NewObj
			// 
			this.tb_NewObj.ImageIndex = 5;
			this.tb_NewObj.Name = "tb_NewObj";
			this.tb_NewObj.ToolTipText = "Create a new Object";
			// 
			// tb_DelElem
			// 
			this.tb_DelElem.ImageIndex = 6;
			this.tb_DelElem.Name = "tb_DelElem";
			this.tb_DelElem.ToolTipText = "Delete an Element [Object/Device]";
			// 
			// tb_Seperator_003
			// 
			this.tb_Seperator_003.Name = "tb_Seperator_003";
			this.tb_Seperator_003.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tb_Filter
			// 
			this.tb_Filter.ImageIndex = 9;
			this.tb_Filter.Name = "tb_Filter";
			this.tb_Filter.ToolTipText = "Filter Objects in Tree";
			// 
			// tb_Seperator_004
			// 
			this.tb_Seperator_004.Name = "tb_Seperator_004";
			this.tb_Seperator_004.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tb_Datalink
			// 
			this.tb_Datalink.ImageIndex = 8;
			this.tb_Datalink.Name = "tb_Datalink";
			this.tb_Datalink.ToolTipText = "Datalink Configuration";
			// 
			// tb_Config
			// 
			this.tb_Config.ImageIndex = 7;
			this.tb_Config.Name = "tb_Config";
			this.tb_Config.ToolTipText = "General Configuration";
			// 
			// tb_Seperator_005
			// 
			this.tb_Seperator_005.Name = "tb_Seperator_005";
			this.tb_Seperator_005.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tb_Help
			// 
			this.tb_Help.ImageIndex = 3;
			this.tb_Help.Name = "tb_Help";
			this.tb_Help.ToolTipText = "Help";
			// 
			// il_Toolbar
			// 
			this.il_Toolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_Toolbar.ImageStream")));
			this.il_Toolbar.TransparentColor = System.Drawing.Color.Aqua;
			this.il_Toolbar.Images.SetKeyName(0, "");
			this.il_Toolbar.Images.SetKeyName(1, "");
			this.il_Toolbar.Images.SetKeyName(2, "");
			this.il_Toolbar.Images.SetKeyName(3, "");
			this.il_Toolbar.Images.SetKeyName(4, "");
			this.il_Toolbar.Images.SetKeyName(5, "");
			this.il_Toolbar.Images.SetKeyName(6, "");
			this.il_Toolbar.Images.SetKeyName(7, "");
			this.il_Toolbar.Images.SetKeyName(8, "");
			this.il_Toolbar.Images.SetKeyName(9, "");
			this.il_Toolbar.Images.SetKeyName(10, "");
			this.il_Toolbar.Images.SetKeyName(11, "");
			this.il_Toolbar.Images.SetKeyName(12, "PTP.bmp");
			// 
			// stBar
			// 
			this.stBar.Location = new System.Drawing.Point(0, 424);
			this.stBar.Name = "stBar";
			this.stBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.sb_ObjCount,
				this.sb_Info});
			this.stBar.ShowPanels = true;
			this.stBar.Size = new System.Drawing.Size(784, 22);
			this.stBar.TabIndex = 2;
			this.stBar.Text = "PCD3 Konfigurator";
			this.stBar.DoubleClick += new System.EventHandler(this.stBar_DoubleClick);
			this.stBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.stBar_PanelClick);
			this.stBar.Click += new System.EventHandler(this.stBar_Click);
			// 
			// sb_ObjCount
			// 
			this.sb_ObjCount.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sb_ObjCount.MinWidth = 100;
			this.sb_ObjCount.Name = "sb_ObjCount";
			this.sb_ObjCount.Text = "0 Objects";
			// 
			// sb_Info
			// 
			this.sb_Info.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sb_Info.Name = "sb_Info";
			this.sb_Info.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.sb_Info.Width = 667;
			// 
			// cm_LeftSide
			// 
			this.cm_LeftSide.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mc_Left_NewDev,
				this.mc_Left_NewObj,
				this.mi_Seperator_010,
				this.mi_Left_NewMask,
				this.mi_Seperator_005,
				this.mc_Left_Del,
				this.mi_Seperator_012,
				this.mi_Left_View,
				this.mc_Left_Edit});
			// 
			// mc_Left_NewDev
			// 
			this.mc_Left_NewDev.Index = 0;
			this.mc_Left_NewDev.Text = "New Device";
			this.mc_Left_NewDev.Click += new System.EventHandler(this.mi_Device_New_Click);
			// 
			// mc_Left_NewObj
			// 
			this.mc_Left_NewObj.Enabled = false;
			this.mc_Left_NewObj.Index = 1;
			this.mc_Left_NewObj.Text = "New Object";
			this.mc_Left_NewObj.Click += new System.EventHandler(this.mi_Object_New_Click);
			// 
			// mi_Seperator_010
			// 
			this.mi_Seperator_010.Index = 2;
			this.mi_Seperator_010.Text = "-";
			// 
			// mi_Left_NewMask
			// 
			this.mi_Left_NewMask.Enabled = false;
			this.mi_Left_NewMask.Index = 3;
			this.mi_Left_NewMask.Text = "Save Preset";
			this.mi_Left_NewMask.Click += new System.EventHandler(this.mi_Mask_New_Click);
			// 
			// mi_Seperator_005
			// 
			this.mi_Seperator_005.Index = 4;
			this.mi_Seperator_005.Text = "-";
			// 
			// mc_Left_Del
			// 
			this.mc_Left_Del.Index = 5;
			this.mc_Left_Del.Text = "Delete";
			this.mc_Left_Del.Click += new System.EventHandler(this.mi_DevObj_Del_Click);
			// 
			// mi_Seperator_012
			// 
			this.mi_Seperator_012.Index = 6;
			this.mi_Seperator_012.Text = "-";
			// 
			// mi_Left_View
			// 
			this.mi_Left_View.Index = 7;
			this.mi_Left_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_Left_Sort,
				this.mi_Left_Expand,
				this.mi_Left_Collapse});
			this.mi_Left_View.Text = "View";
			// 
			// mi_Left_Sort
			// 
			this.mi_Left_Sort.Index = 0;
			this.mi_Left_Sort.Text = "Sort by Type";
			this.mi_Left_Sort.Click += new System.EventHandler(this.mi_Left_Sort_Click);
			// 
			// mi_Left_Expand
			// 
			this.mi_Left_Expand.Index = 1;
			this.mi_Left_Expand.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_Left_Expand_All,
				this.mi_Left_Expand_Node});
			this.mi_Left_Expand.Text = "Expand";
			// 
			// mi_Left_Expand_All
			// 
			this.mi_Left_Expand_All.Index = 0;
			this.mi_Left_Expand_All.Text = "All";
			this.mi_Left_Expand_All.Click += new System.EventHandler(this.mi_Expand_All_Click);
			// 
			// mi_Left_Expand_Node
			// 
			this.mi_Left_Expand_Node.Index = 1;
			this.mi_Left_Expand_Node.Text = "Node";
			this.mi_Left_Expand_Node.Click += new System.EventHandler(this.mi_Expand_Node_Click);
			// 
			// mi_Left_Collapse
			// 
			this.mi_Left_Collapse.Index = 2;
			this.mi_Left_Collapse.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_Left_Collapse_All,
				this.mi_Left_Collapse_Node});
			this.mi_Left_Collapse.Text = "Collapse";
			// 
			// mi_Left_Collapse_All
			// 
			this.mi_Left_Collapse_All.Index = 0;
			this.mi_Left_Collapse_All.Text = "All";
			this.mi_Left_Collapse_All.Click += new System.EventHandler(this.mi_Collapse_All_Click);
			// 
			// mi_Left_Collapse_Node
			// 
			this.mi_Left_Collapse_Node.Index = 1;
			this.mi_Left_Collapse_Node.Text = "Node";
			this.mi_Left_Collapse_Node.Click += new System.EventHandler(this.mi_Collapse_Node_Click);
			// 
			// mc_Left_Edit
			// 
			this.mc_Left_Edit.Index = 8;
			this.mc_Left_Edit.Text = "Properties";
			this.mc_Left_Edit.Click += new System.EventHandler(this.mi_DevObj_Prop_Click);
			// 
			// il_Device
			// 
			this.il_Device.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_Device.ImageStream")));
			this.il_Device.TransparentColor = System.Drawing.Color.Transparent;
			this.il_Device.Images.SetKeyName(0, "");
			this.il_Device.Images.SetKeyName(1, "");
			this.il_Device.Images.SetKeyName(2, "");
			this.il_Device.Images.SetKeyName(3, "");
			// 
			// spl_Vertical
			// 
			this.spl_Vertical.Location = new System.Drawing.Point(216, 28);
			this.spl_Vertical.Name = "spl_Vertical";
			this.spl_Vertical.Size = new System.Drawing.Size(4, 396);
			this.spl_Vertical.TabIndex = 4;
			this.spl_Vertical.TabStop = false;
			// 
			// mm_PCD3Config
			// 
			this.mm_PCD3Config.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_Project,
				this.mi_Edit,
				this.mi_Config,
				this.mi_View,
				this.mi_Help});
			// 
			// mi_Project
			// 
			this.mi_Project.Index = 0;
			this.mi_Project.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_New,
				this.mi_Open,
				this.mi_Save,
				this.mi_SaveAs,
				this.mi_Seperator_001,
				this.mi_UplMerge,
				this.mi_Compile,
				this.mi_Seperator_002,
				this.mi_Import,
				this.mi_Export,
				this.menuItem6,
				this.mi_Close});
			this.mi_Project.Text = "&Project";
			// 
			// mi_New
			// 
			this.mi_New.Index = 0;
			this.mi_New.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.mi_New.Text = "&New";
			this.mi_New.Click += new System.EventHandler(this.mi_New_Click);
			// 
			// mi_Open
			// 
			this.mi_Open.Index = 1;
			this.mi_Open.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.mi_Open.Text = "&Open";
			this.mi_Open.Click += new System.EventHandler(this.mi_Open_Click);
			// 
			// mi_Save
			// 
			this.mi_Save.Index = 2;
			this.mi_Save.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mi_Save.Text = "&Save";
			this.mi_Save.Click += new System.EventHandler(this.mi_Save_Click);
			// 
			// mi_SaveAs
			// 
			this.mi_SaveAs.Index = 3;
			this.mi_SaveAs.Text = "Save &As ...";
			this.mi_SaveAs.Visible = false;
			this.mi_SaveAs.Click += new System.EventHandler(this.mi_SaveAs_Click);
			// 
			// mi_Seperator_001
			// 
			this.mi_Seperator_001.Index = 4;
			this.mi_Seperator_001.Text = "-";
			// 
			// mi_UplMerge
			// 
			this.mi_UplMerge.Index = 5;
			this.mi_UplMerge.Text = "Upload/Merge";
			this.mi_UplMerge.Click += new System.EventHandler(this.mi_UplMerge_Click);
			// 
			// mi_Compile
			// 
			this.mi_Compile.Enabled = false;
			this.mi_Compile.Index = 6;
			this.mi_Compile.Text = "Compile";
			this.mi_Compile.Visible = false;
			// 
			// mi_Seperator_002
			// 
			this.mi_Seperator_002.Index = 7;
			this.mi_Seperator_002.Text = "-";
			// 
			// mi_Import
			// 
			this.mi_Import.Index = 8;
			this.mi_Import.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_ImportEde,
				this.menuItem7,
				this.mi_Import_Excel});
			this.mi_Import.Text = "Import";
			// 
			// mi_ImportEde
			// 
			this.mi_ImportEde.Index = 0;
			this.mi_ImportEde.Text = "EDE";
			this.mi_ImportEde.Click += new System.EventHandler(this.mi_ImportEde_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem8,
				this.menuItem9});
			this.menuItem7.Text = "Templates";
			this.menuItem7.Visible = false;
			// 
			// menuItem8
			// 
			this.menuItem8.Enabled = false;
			this.menuItem8.Index = 0;
			this.menuItem8.Text = "Server";
			// 
			// menuItem9
			// 
			this.menuItem9.Enabled = false;
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "Project";
			// 
			// mi_Import_Excel
			// 
			this.mi_Import_Excel.Index = 2;
			this.mi_Import_Excel.Text = "CSV";
			this.mi_Import_Excel.Click += new System.EventHandler(this.mi_Import_Excel_Click);
			// 
			// mi_Export
			// 
			this.mi_Export.Index = 9;
			this.mi_Export.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_ExportExcel});
			this.mi_Export.Text = "Export";
			// 
			// mi_ExportExcel
			// 
			this.mi_ExportExcel.Index = 0;
			this.mi_ExportExcel.Text = "CSV";
			this.mi_ExportExcel.Click += new System.EventHandler(this.mi_ExportExcel_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 10;
			this.menuItem6.Text = "-";
			// 
			// mi_Close
			// 
			this.mi_Close.Index = 11;
			this.mi_Close.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.mi_Close.Text = "&Close";
			this.mi_Close.Click += new System.EventHandler(this.mi_Close_Click);
			// 
			// mi_Edit
			// 
			this.mi_Edit.Index = 1;
			this.mi_Edit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_Device_New,
				this.mi_Object_New,
				this.mi_Seperator_003,
				this.mi_Mask_New,
				this.mi_Seperator_008,
				this.mi_DevObj_Del,
				this.mi_Seperator_009,
				this.mi_DevObj_Prop});
			this.mi_Edit.Text = "&Edit";
			// 
			// mi_Device_New
			// 
			this.mi_Device_New.Index = 0;
			this.mi_Device_New.Text = "&New Device";
			this.mi_Device_New.Click += new System.EventHandler(this.mi_Device_New_Click);
			// 
			// mi_Object_New
			// 
			this.mi_Object_New.Enabled = false;
			this.mi_Object_New.Index = 1;
			this.mi_Object_New.Shortcut = System.Windows.Forms.Shortcut.Ins;
			this.mi_Object_New.Text = "&New Object";
			this.mi_Object_New.Click += new System.EventHandler(this.mi_Object_New_Click);
			// 
			// mi_Seperator_003
			// 
			this.mi_Seperator_003.Index = 2;
			this.mi_Seperator_003.Text = "-";
			// 
			// mi_Mask_New
			// 
			this.mi_Mask_New.Enabled = false;
			this.mi_Mask_New.Index = 3;
			this.mi_Mask_New.Text = "Save Preset";
			this.mi_Mask_New.Click += new System.EventHandler(this.mi_Mask_New_Click);
			// 
			// mi_Seperator_008
			// 
			this.mi_Seperator_008.Index = 4;
			this.mi_Seperator_008.Text = "-";
			// 
			// mi_DevObj_Del
			// 
			this.mi_DevObj_Del.Index = 5;
			this.mi_DevObj_Del.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.mi_DevObj_Del.Text = "Delete";
			this.mi_DevObj_Del.Click += new System.EventHandler(this.mi_DevObj_Del_Click);
			// 
			// mi_Seperator_009
			// 
			this.mi_Seperator_009.Index = 6;
			this.mi_Seperator_009.Text = "-";
			// 
			// mi_DevObj_Prop
			// 
			this.mi_DevObj_Prop.Index = 7;
			this.mi_DevObj_Prop.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.mi_DevObj_Prop.Text = "Properties";
			this.mi_DevObj_Prop.Click += new System.EventHandler(this.mi_DevObj_Prop_Click);
			// 
			// mi_Config
			// 
			this.mi_Config.Index = 2;
			this.mi_Config.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_General,
				this.mi_Seperator_0035,
				this.mi_Datalink});
			this.mi_Config.Text = "Configuration";
			// 
			// mi_General
			// 
			this.mi_General.Index = 0;
			this.mi_General.Text = "General";
			this.mi_General.Click += new System.EventHandler(this.mi_General_Click);
			// 
			// mi_Seperator_0035
			// 
			this.mi_Seperator_0035.Index = 1;
			this.mi_Seperator_0035.Text = "-";
			// 
			// mi_Datalink
			// 
			this.mi_Datalink.Index = 2;
			this.mi_Datalink.Text = "Datalink";
			this.mi_Datalink.Click += new System.EventHandler(this.mi_Datalink_Click);
			// 
			// mi_View
			// 
			this.mi_View.Index = 3;
			this.mi_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_Sort_TV,
				this.mi_Filter,
				this.mi_Expand,
				this.mi_Collapse,
				this.mi_LogFile});
			this.mi_View.Text = "View";
			// 
			// mi_Sort_TV
			// 
			this.mi_Sort_TV.Index = 0;
			this.mi_Sort_TV.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_SortByType,
				this.mi_SortByName});
			this.mi_Sort_TV.Text = "Sort";
			// 
			// mi_SortByType
			// 
			this.mi_SortByType.Index = 0;
			this.mi_SortByType.Text = "by Type";
			this.mi_SortByType.Click += new System.EventHandler(this.mi_SortByType_Click);
			// 
			// mi_SortByName
			// 
			this.mi_SortByName.Index = 1;
			this.mi_SortByName.Text = "by Name";
			this.mi_SortByName.Click += new System.EventHandler(this.mi_SortByName_Click);
			// 
			// mi_Filter
			// 
			this.mi_Filter.Index = 1;
			this.mi_Filter.Text = "Filter";
			this.mi_Filter.Click += new System.EventHandler(this.mi_Filter_Click);
			// 
			// mi_Expand
			// 
			this.mi_Expand.Index = 2;
			this.mi_Expand.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_Expand_All,
				this.mi_Expand_Node});
			this.mi_Expand.Text = "Expand";
			// 
			// mi_Expand_All
			// 
			this.mi_Expand_All.Index = 0;
			this.mi_Expand_All.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.mi_Expand_All.Text = "All";
			this.mi_Expand_All.Click += new System.EventHandler(this.mi_Expand_All_Click);
			// 
			// mi_Expand_Node
			// 
			this.mi_Expand_Node.Index = 1;
			this.mi_Expand_Node.Text = "Node";
			this.mi_Expand_Node.Click += new System.EventHandler(this.mi_Expand_Node_Click);
			// 
			// mi_Collapse
			// 
			this.mi_Collapse.Index = 3;
			this.mi_Collapse.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_Collapse_All,
				this.mi_Collapse_Node});
			this.mi_Collapse.Text = "Collapse";
			// 
			// mi_Collapse_All
			// 
			this.mi_Collapse_All.Index = 0;
			this.mi_Collapse_All.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.mi_Collapse_All.Text = "All";
			this.mi_Collapse_All.Click += new System.EventHandler(this.mi_Collapse_All_Click);
			// 
			// mi_Collapse_Node
			// 
			this.mi_Collapse_Node.Index = 1;
			this.mi_Collapse_Node.Text = "Node";
			this.mi_Collapse_Node.Click += new System.EventHandler(this.mi_Collapse_Node_Click);
			// 
			// mi_LogFile
			// 
			this.mi_LogFile.Index = 4;
			this.mi_LogFile.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.mi_LogFile.Text = "LogFile";
			this.mi_LogFile.Visible = false;
			// 
			// mi_Help
			// 
			this.mi_Help.Index = 4;
			this.mi_Help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mi_ShowHelp,
				this.mi_Info});
			this.mi_Help.Text = "Help";
			// 
			// mi_ShowHelp
			// 
			this.mi_ShowHelp.Index = 0;
			this.mi_ShowHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.mi_ShowHelp.Text = "Show Help ...";
			this.mi_ShowHelp.Click += new System.EventHandler(this.mi_ShowHelp_Click);
			// 
			// mi_Info
			// 
			this.mi_Info.Index = 1;
			this.mi_Info.Text = "About ...";
			this.mi_Info.Click += new System.EventHandler(this.mi_Info_Click);
			// 
			// openDlgPrj
			// 
			this.openDlgPrj.DefaultExt = "bnt";
			this.openDlgPrj.Filter = "Projekt Datei *.bnt|*.bnt|Alle Dateien *.*|*.*";
			this.openDlgPrj.RestoreDirectory = true;
			this.openDlgPrj.Title = "Projekt";
			// 
			// saveDlgPrj
			// 
			this.saveDlgPrj.Filter = "Projekt Datei *.bnt|*.bnt|Alle Dateien *.*|*.*";
			this.saveDlgPrj.RestoreDirectory = true;
			this.saveDlgPrj.Title = "Projekt speichern";
			// 
			// openDlgEde
			// 
			this.openDlgEde.DefaultExt = "csv";
			this.openDlgEde.Filter = "Projekt Datei *ede.csv|*ede.csv|*.csv|*.csv|Alle Dateien *.*|*.*";
			this.openDlgEde.RestoreDirectory = true;
			this.openDlgEde.Title = "Choose EDE-File";
			// 
			// openDlgEdeState
			// 
			this.openDlgEdeState.DefaultExt = "csv";
			this.openDlgEdeState.Filter = "Projekt Datei *State-Texts.csv|*State-Texts.csv|*.csv|*.csv|Alle Dateien *.*|*.*";
			this.openDlgEdeState.RestoreDirectory = true;
			this.openDlgEdeState.Title = "Choose State-Text-File";
			// 
			// timWait4Load
			// 
			this.timWait4Load.SynchronizingObject = this;
			this.timWait4Load.Elapsed += new System.Timers.ElapsedEventHandler(this.timWait4Load_Elapsed);
			// 
			// tv_Device
			// 
			this.tv_Device.ContextMenu = this.cm_LeftSide;
			this.tv_Device.Dock = System.Windows.Forms.DockStyle.Left;
			this.tv_Device.FullRowSelect = true;
			this.tv_Device.HideSelection = false;
			this.tv_Device.ImageIndex = 0;
			this.tv_Device.ImageList = this.il_Device;
			this.tv_Device.Location = new System.Drawing.Point(0, 28);
			this.tv_Device.Name = "tv_Device";
			this.tv_Device.SelectedImageIndex = 1;
			this.tv_Device.Size = new System.Drawing.Size(216, 396);
			this.tv_Device.TabIndex = 3;
			this.tv_Device.DoubleClick += new System.EventHandler(this.mi_DevObj_Prop_Click);
			this.tv_Device.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_Device_AfterSelect);
			this.tv_Device.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tv_Device_MouseDown);
			// 
			// frmPCD3Main
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(784, 446);
			this.Controls.Add(this.spl_Vertical);
			this.Controls.Add(this.lv_Properties);
			this.Controls.Add(this.tv_Device);
			this.Controls.Add(this.stBar);
			this.Controls.Add(this.tb_Main);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mm_PCD3Config;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "frmPCD3Main";
			this.Text = "BACnet Configurator";
			this.Load += new System.EventHandler(this.frmPCD3Main_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmPCD3Main_Closing);
			((System.ComponentModel.ISupportInitialize)(this.sb_ObjCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sb_Info)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timWait4Load)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// ---------------------------------------------------------------
		/// <summary>The main entry point for the application.</summary>
		/// ---------------------------------------------------------------
		[STAThread]
		static void Main(string[] args) 
		{
			// Only one process runs the form. A later start brings the running window forward,
			// sends its own command line through the pipe, and exits without creating a form.
			using (SpecialServices.SingleProgramInstance spi = new SpecialServices.SingleProgramInstance())
			{
				if (!spi.IsSingleInstance)
				{
					// pass arguments to the running instance
					spi.RaiseOtherProcess();
					SendArguments(args);
					return;
				}
			}
			// DoFlat is set just before it is tested, so visual styles are always enabled here.
			SystemTools.DoFlat = true;
			if (SystemTools.DoFlat)
			{
				Application.EnableVisualStyles();
				Application.DoEvents();
			}
			Application.Run(new frmPCD3Main(args));
		}

		/// <summary>
		/// Startup order: check the user key, install the tree sorter, make sure the server preset
		/// folder exists, read the configuration file, then the ini file, apply the mode-dependent
		/// menus, and finally open the given project or schedule the new-server dialog.
		/// </summary>
		private void frmPCD3Main_Load(object sender, System.EventArgs e)
		{
			// Without a valid user key the form closes before anything is loaded.
			// The close is posted: under Mono a form closed inside Load is still being created.
			if (!pcd3Config.CheckUserKey()) 
			{
				// The close is posted with BeginInvoke rather than called directly, so Load
				// returns first. Nothing else in the form is initialised on this path.
				this.BeginInvoke(new MethodInvoker(this.Close));
				return;
			}
            // NodeSorter receives this form and replaces the tree's default ordering. Every later
            // Sort call goes through it.
            this.tv_Device.Nodes.Clear();

			// Sort-Repository ersetzt den standard !
			this.tv_Device.TreeViewNodeSorter = new NodeSorter(this);
			
			// PresetPath erstellen falls noetig
			if (!Directory.Exists(pcd3Config.sServerPresetPath))
				Directory.CreateDirectory(pcd3Config.sServerPresetPath);

			// Datatypes und Defs aus der Konfigurationsdatei lesen
			if (!pcd3Config.ReadConfigXML(pcd3Config.AppPath + "GalraRo.bnp"))
			{
				// Without the configuration file there are no device definitions, so the form
				// shows the error text and closes the same way as above.
				MessageBox.Show(this, pcd3Config.Texts[TextCtrl.TextId.NO_CONFIG_READ]);
				this.BeginInvoke(new MethodInvoker(this.Close));
				return;
			}

			// PCD3-Ini Lesen (geaenderte werte in config)
			pcd3Config.ReadIni();

			// abhaengige update-ings anzeigen/verstecken
			this.mi_Export.Enabled = !pcd3Config.SimpleMode;
			// In simple mode, CSV export and import and the datalink dialog are disabled.
			// mi_General_Click repeats these lines after the settings change.
			this.mi_Import_Excel.Enabled = !pcd3Config.SimpleMode;
			this.mi_Datalink.Enabled = !pcd3Config.SimpleMode;
            // The toolbar button follows the menu item, so both entry points stay in step.
            this.tb_Datalink.Enabled = this.mi_Datalink.Enabled;

			// SortMode setzen
			this.mi_SortByName.Checked = true;
			// The default mode is sort by name. mi_Left_Sort always offers the other mode: with by
			// Name checked its text becomes "Sort by Type".
			this.mi_SortByType.Checked = false;
			this.mi_Left_Sort.Text = mi_Sort_TV.Text + " ";
			this.mi_Left_Sort.Text += (this.mi_SortByName.Checked ? this.mi_SortByType.Text:this.mi_SortByName.Text);

			// ggf Datei oeffnen (per Argument uebergeben)
			if (pcd3Config.sPrjFile != null && pcd3Config.sPrjFile != "")
			{
				// A project passed on the command line ties this instance to that file. New and
				// Open are hidden and disabled, so the user cannot switch to another project here.
				this.OpenProject(pcd3Config.sPrjFile);
				this.tb_New.Visible		= false;
				this.tb_New.Enabled		= false;
				this.tb_Open.Enabled	= false;
				this.tb_Open.Visible	= false;
				this.mi_New.Enabled		= false;
				this.mi_New.Visible		= false;
				this.mi_Open.Enabled	= false;
				this.mi_Open.Visible	= false;
			}
			else
			{
				// With no project, a new server device is requested after Load returns. NewDevice
				// opens a modal dialog, and the timer runs it later because bLoad is still false
				// at this point.
				this.w4wFor = Wait4What.NewDev;
				this.timWait4Load.Enabled = true;
			}
            // From here on, deferred actions can run directly instead of through timWait4Load.
            this.bLoad = true;
        }

		/// <summary>
		/// Prompts to save unsaved changes. Cancel, or a save that leaves the project modified (for
		/// example a cancelled file dialog), keeps the window open. The ini file is written and the
		/// pipe stopped only when closing continues.
		/// </summary>
		private void frmPCD3Main_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.bPrjModified)
			{
				DialogResult dr = MessageBox.Show(this, 
					pcd3Config.Texts.GetText(TextCtrl.TextId.SAVE_PROJ), 
					pcd3Config.Texts.GetText(TextCtrl.TextId.SAVE_PROJ_HEAD), 
					MessageBoxButtons.YesNoCancel, 
					MessageBoxIcon.Question);
				switch (dr)
				{
					case DialogResult.Yes:
						// SaveProject leaves bPrjModified set if no file was chosen or the export
						// failed, so this check stops the form from closing and losing data.
						this.SaveProject(false);
						if (this.bPrjModified)
						{
							e.Cancel = true;
							return;
						}
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						return;
					case DialogResult.No:
						break;
				}
				// Reached for both Yes and No. It clears the flag so that nothing else treats the
				// project as dirty while the form shuts down.
				SetPrjModified(false);
			}
			// PCD3-Ini Schreiben (geaenderte werte in config)
			pcd3Config.WriteIni();

            if (PipeManager != null)
            {
                // Stops listening so that no further message is marshalled into a form that is
                // closing.
                PipeManager.Stop();
            }

		}
		#endregion
		
		#region =2=StatusBar
		/// ---------------------------------------------------------------
		/// <summary>change color of sb_Info</summary>
		/// ---------------------------------------------------------------
        private void stBar_DrawItem(object sender, StatusBarDrawItemEventArgs sbdevent)
        {
            Console.WriteLine("stBar_DrawItem: Step 1!");
            // Draws the owner-drawn sb_Info panel. Text starting with "Error" or "Fatal Error" is
            // drawn in yellow on a red background, any other text in the normal menu colour, and
            // empty text draws nothing.
            Graphics g = sbdevent.Graphics;
            StatusBar sb = (StatusBar)sender;
            RectangleF stringRectangle = new RectangleF(sbdevent.Bounds.X,
                sbdevent.Bounds.Y, sbdevent.Bounds.Width, sbdevent.Bounds.Height);

            // The text is read from the sb_Info field directly and not from the event arguments,
            // because only this one panel is owner-drawn.
            if (sb_Info.Text != null && sb_Info.Text != "")
            {
                Console.WriteLine("stBar_DrawItem: Step 2!");
                if (sb_Info.Text.StartsWith("Error") || sb_Info.Text.StartsWith("Fatal Error"))
                {
                    g.DrawRectangle(penRed, sbdevent.Bounds);
                    sbdevent.Graphics.FillRectangle(brRedBackground, sbdevent.Bounds);
                    g.DrawString(sb_Info.Text, sb.Font, brYellowFontBrush, stringRectangle);
                    Console.WriteLine("stBar_DrawItem: Step 3a!");
                }
                else
                {
                    g.DrawString(sb_Info.Text, sb.Font, brNormalFontBrush, stringRectangle);
                    Console.WriteLine("stBar_DrawItem: Step 3b!");
                }
            }

        }

		#endregion

        #region =2=TreeView Kontrolle
		/// ---------------------------------------------------------------
		/// <summary>baut die devicetreeview anhand der devices auf</summary>
		/// ---------------------------------------------------------------
		public void BuildTree()
		{
			// Rebuilds the tree from pcd3Config.DeviceList. Each device is added first, and
			// AddDeviceNode selects it. Its objects are then added with AddObjectNode, which
			// attaches them under the selected node, so the order of these calls is what puts each
			// object under its own device.
			this.tv_Device.Nodes.Clear();
			foreach (PCD3Device pcdDev in pcd3Config.DeviceList)
			{
				AddDeviceNode(pcdDev);
				foreach (PCD3Object pcdObj in pcdDev.ObjList)
					AddObjectNode(pcdObj);
			}
			// Sorting happens once at the end instead of after each insert, with the NodeSorter
			// installed in Load.
			tv_Device.Sort();
		}

		/// ---------------------------------------------------------------
		/// <summary>fuege der treeview einen device node hinzu</summary>
		/// <returns>node für das device</returns>
		/// ---------------------------------------------------------------
		public TreeNode AddDeviceNode(PCD3Device dev)
		{
			// A null device adds nothing and returns null. Otherwise the new node becomes the
			// selected node, which later AddObjectNode calls depend on.
			if (dev == null) return null;
			TreeNode tn = null;

			tn = new TreeNode();
			tn.Tag=dev;
			// The node text depends on the sort mode, so ResortTree must rebuild it when the mode
			// changes.
			tn.Text = dev.BuildNodeName(this.mi_SortByName.Checked);
			// Image 0 and 2 are the normal and selected device icons. Objects use 1 and 3.
			tn.ImageIndex = 0;
			tn.SelectedImageIndex = 2;
			tv_Device.Nodes.Add(tn);
			tv_Device.SelectedNode = tn;
			tn.EnsureVisible();

			return tn;
		}

		/// ---------------------------------------------------------------
		/// <summary>fuege der treeview einen object node hinzu</summary>
		/// <returns>node für das object</returns>
		/// ---------------------------------------------------------------
		public TreeNode AddObjectNode(PCD3Object obj)
		{
			// Objects whose type shortcut is excluded by the current filter get no node, and null
			// is returned. The object stays in its device, so clearing the filter and calling
			// BuildTree shows it again.
			if (!pcd3Config.FilterContains(obj.ObjTypeShortCut))
				return null;
			TreeNode tn = null;

			tn = new TreeNode();
			tn.Tag=obj;
			tn.Text = obj.BuildNodeName(this.mi_SortByName.Checked);
			tn.ImageIndex = 1;
			tn.SelectedImageIndex = 3;

            // The object goes under the selected node if that node is a device, or next to it if
            // an object is selected. With no selection the node is created but attached nowhere,
            // and is still returned.
            if (tv_Device.SelectedNode != null)
            {
                if (tv_Device.SelectedNode.Parent == null)
                {
                    tv_Device.SelectedNode.Nodes.Add(tn);
                }
                else
                {
                    tv_Device.SelectedNode.Parent.Nodes.Add(tn);
                }
            }

			return tn;
		}

		/// ---------------------------------------------------------------
		/// <summary>find if tree contains node</summary>
		/// <returns>the node if found, else null</returns>
		/// ---------------------------------------------------------------
		private TreeNode TreeContainsNode(TreeNode tn)
		{
			// Searches only the two levels this tree uses, devices and their objects. A node
			// matches either by reference or by having the same Tag. This lets a new node whose
			// Tag is an existing model object find its counterpart after a rebuild.
			foreach (TreeNode main in this.tv_Device.Nodes)
			{
				if (main == tn || tn.Tag == main.Tag)
				{
					return main;
				}
				foreach (TreeNode child in main.Nodes)
				{
					if (child == tn || tn.Tag == child.Tag)
					{
						return child;
					}
				}
			}
			return null;
		}

		/// ---------------------------------------------------------------
		/// <summary>tree jump to node with tag</summary>
		/// ---------------------------------------------------------------
		public void Jump2TreeTag(Object obj)
		{
			if (obj == null) return;
			// A throw-away node carries the Tag, so TreeContainsNode can look up the real node by
			// its model object.
			TreeNode tn = new TreeNode("help");
			tn.Tag = obj;
			TreeNode tnRet = this.TreeContainsNode(tn);
			if (tnRet != null)
			{
				tnRet.EnsureVisible();
				// Selecting the node raises AfterSelect, which refills the property list.
				// Jump2Property depends on this when it is called right after.
				this.tv_Device.SelectedNode = tnRet;
			}
		}

		/// ---------------------------------------------------------------
		/// <summary>rebuild the node names and resort the tree</summary>
		/// ---------------------------------------------------------------
		private void ResortTree()
		{
			// Node texts embed the sort key, so every device and object text is rebuilt before
			// Sort. Otherwise the sorter and the visible text would disagree.
			foreach (TreeNode tn in this.tv_Device.Nodes)
			{
				// sort device
				if (tn.Tag != null)
				{
					tn.Text = ((PCD3Device)tn.Tag).BuildNodeName(this.mi_SortByName.Checked);
				}
				// sort objects
				foreach (TreeNode obj in tn.Nodes)
				{
					if (obj.Tag != null)
					{
						obj.Text = ((PCD3Object)obj.Tag).BuildNodeName(this.mi_SortByName.Checked);
					}
				}
			}
			this.tv_Device.Sort();
			// Refreshes the context-menu label so that it always names the mode not currently
			// active.
			this.mi_Left_Sort.Text = mi_Sort_TV.Text + " ";
			this.mi_Left_Sort.Text += (this.mi_SortByName.Checked ? this.mi_SortByType.Text:this.mi_SortByName.Text);
		}

		#endregion

		#region =2=TreeView Event Handling
		/// ---------------------------------------------------------------
		/// <summary>update the property list for the selected node</summary>
		/// ---------------------------------------------------------------
		private void tv_Device_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Every selection change, by user or by code, refills the property list.
			this.UpdateProps();
		}



        /// ---------------------------------------------------------------------------
        /// <summary>update property-list view</summary>
        /// ---------------------------------------------------------------------------
        public void UpdateProps()
        {
            // if selection is lost -> go to top
            if (this.tv_Device.SelectedNode == null)
                this.tv_Device.SelectedNode = this.tv_Device.TopNode;

            // if selection is lost -> clear lv_Properties
            if (this.tv_Device.SelectedNode == null)
            {
                // An empty tree leaves nothing to show, so the list, the count and the status
                // message are cleared.
                this.lv_Properties.Items.Clear();
                this.sb_ObjCount.Text = "";
                this.SetMessage("", false);
                return;
            }

            // aktivate some menues
            this.mi_Object_New.Enabled = true;
            // At least one node exists now, so creating objects and saving presets become
            // possible. These items start disabled in the designer.
            this.mc_Left_NewObj.Enabled = true;
            this.mi_Mask_New.Enabled = true;
            this.mi_Left_NewMask.Enabled = true;

            // select selected property if aviable
            int iSelectedIndex = 0;
            if (this.lv_Properties.SelectedIndices.Count > 0)
            {
                // The row index of the current selection is kept, and after the list is rebuilt
                // the row at the same position is selected again, as long as it still exists.
                iSelectedIndex = this.lv_Properties.SelectedIndices[0];
            }
            
            // select propperties
            this.lv_Properties.Items.Clear();
            // A root node is a device and a child node is an object. Both branches use the same
            // visibility rules and row layout.
            if (tv_Device.SelectedNode.Parent == null)
            {
                // device selected
                PCD3Device pcdDev = (PCD3Device)(this.tv_Device.SelectedNode.Tag);
                PCD3Property pcdProp = null;

                for (int i=0; i<pcdDev.PropList.Count; i++)
                {
                    pcdProp = (PCD3Property)pcdDev.PropList[i];
                    // Hidden properties are never listed. HideSimple ones are listed only outside
                    // simple mode.
                    if (pcdProp.CheckFlag(EnumFlag.Hide))
                        continue;
                    if (pcd3Config.SimpleMode && pcdProp.CheckFlag(EnumFlag.HideSimple))
                        continue;
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = pcdProp.sName;
                    // A property with a dialog type and a partner parameter shows the partner's
                    // name in parentheses, such as "Name (Partner)". If the partner cannot be
                    // found, the plain name is kept.
                    if (pcdProp.DialogType != DrataVan.DataType.none && pcdProp.sDialogParam != "")
                    {
                        PCD3Property param = pcdDev.GetProperty(pcdProp.sDialogParam);
                        if (param != null)
                        {
                            lvi.Text += " (" + param.sName + ")";
                        }
                    }

                    lvi.Tag = pcdProp;
                    if (pcdProp.CheckFlag(EnumFlag.Disable) || pcd3Config.SimpleMode && pcdProp.CheckFlag(EnumFlag.DisableSimple))
                    {
                        // Disabled properties are still listed but greyed.
                        // lv_Properties_DoubleClick refuses to edit them.
                        lvi.ForeColor = Color.Gray;
                    }
                    if (pcdProp.CheckFlag(EnumFlag.Required))
                    {
                        // Image 0 of il_Property marks required properties.
                        lvi.ImageIndex = 0;
                    }

                    if (pcdProp.oValue != null)
                    {
                        lvi.SubItems.Add(pcdProp.oValue.ToString());
                    }
                    else
                    {
                        // "---" is shown for a missing value. Deleting a property writes the same
                        // text into the value.
                        lvi.SubItems.Add("---");
                    }
                    this.lv_Properties.Items.Add (lvi);
                }

                // count items for statusbar
                this.sb_ObjCount.Text = "Number of Objects: " + this.tv_Device.SelectedNode.GetNodeCount(false);
            }
            else
            {
                // object selected
                PCD3Object pcdObj = (PCD3Object)(this.tv_Device.SelectedNode.Tag);

                bool bClient = false;
                // Objects of a non-server device count as client objects. In simple mode their
                // visibility comes from sClientMode == "Expert" instead of the HideSimple flag.
                if (pcdObj.Device != null && !pcdObj.Device.IsServer())
                    bClient = true;

                // show global BACnet props
                PCD3Property pcdProp = null;
                int iPropHide = 0, iPropWoGroup = 0;
                // Global properties are listed first, then the object's own properties. Both loops
                // use identical rules.
                for (int i=0; i < pcdObj.GblPropList.Count; i++)
                {
                    pcdProp = (PCD3Property)pcdObj.GblPropList[i];

                    // check hidden by client/server mode
                    bool bPropHide = false;
                    if (!bClient)
                    {
                        bPropHide = pcd3Config.SimpleMode && pcdProp.CheckFlag(EnumFlag.HideSimple);
                    }
                    else
                    {
                        bPropHide = pcd3Config.SimpleMode && pcdProp.sClientMode == "Expert";
                    }

                    bool bHide = pcdProp.CheckFlag(EnumFlag.Hide)? true:bPropHide;
                    if (bHide == true)
                        iPropHide++;

                    // A property in any group the object does not show is skipped, whatever its
                    // flags say. Such properties are counted in iPropWoGroup.
                    bool bHideGroup = false; // is group shown ?
                    foreach (string sGroup in pcdProp.GroupList)
                    {
                        if (! pcdObj.IsShowGroup(sGroup))
                        {
                            bHideGroup = true;
                            iPropWoGroup++;
                            if (bHide == true)
                            {
                                iPropHide--;
                            }
                            break;
                        }
                    }

                    if (!bHide && !bHideGroup)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Text = pcdProp.sName;
                        if (pcdProp.DialogType != DrataVan.DataType.none && pcdProp.sDialogParam != "")
                        {
                            PCD3Property param = pcdObj.GetProperty(pcdProp.sDialogParam);
                            if (param != null)
                            {
                                lvi.Text += " (" + param.sName + ")";
                            }
                        }
                        lvi.Tag = pcdProp;
                        if (pcdProp.CheckFlag(EnumFlag.Disable) || 
                            pcd3Config.SimpleMode && pcdProp.CheckFlag(EnumFlag.DisableSimple))
                        {
                            lvi.ForeColor = Color.Gray;
                        }
                        if (pcdProp.CheckFlag(EnumFlag.Required))
                        {
                            lvi.ImageIndex = 0;
                        }

                        if (pcdProp.oValue != null)
                        {
                            lvi.SubItems.Add(pcdProp.oValue.ToString());
                        }
                        else
                        {
                            lvi.SubItems.Add("---");
                        }
                        this.lv_Properties.Items.Add(lvi);
                    }
                }

                // show groups BACnet props
                for (int i=0; i < pcdObj.PropList.Count; i++)
                {
                    pcdProp = (PCD3Property)pcdObj.PropList[i];

                    // check hidden by client/server mode
                    bool bPropHide = false;
                    if (!bClient)
                    {
                        bPropHide = pcd3Config.SimpleMode && pcdProp.CheckFlag(EnumFlag.HideSimple);
                    }
                    else
                    {
                        bPropHide = pcd3Config.SimpleMode && pcdProp.sClientMode == "Expert";
                    }

                    bool bHide = pcdProp.CheckFlag(EnumFlag.Hide)? true:bPropHide;
                    if (bHide == true)
                        iPropHide++;

                    bool bHideGroup = false; // is group shown ?
                    foreach (string sGroup in pcdProp.GroupList)
                    {
                        if (! pcdObj.IsShowGroup(sGroup))
                        {
                            bHideGroup = true;
                            iPropWoGroup++;
                            if (bHide == true)
                            {
                                iPropHide--;
                            }
                            break;
                        }
                    }

                    if (!bHide && !bHideGroup)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Text = pcdProp.sName;
                        if (pcdProp.DialogType != DrataVan.DataType.none && pcdProp.sDialogParam != "")
                        {
                            PCD3Property param = pcdObj.GetProperty(pcdProp.sDialogParam);
                            if (param != null)
                            {
                                lvi.Text += " (" + param.sName + ")";
                            }
                        }

                        lvi.Tag = pcdProp;
                        if (pcdProp.CheckFlag(EnumFlag.Disable) || 
                            pcd3Config.SimpleMode && pcdProp.CheckFlag(EnumFlag.DisableSimple))
                        {
                            lvi.ForeColor = Color.Gray;
                        }
                        if (pcdProp.CheckFlag(EnumFlag.Required))
                        {
                            lvi.ImageIndex = 0;
                        }

                        if (pcdProp.oValue != null)
                        {
                            lvi.SubItems.Add(pcdProp.oValue.ToString());
                        }
                        else
                        {
                            lvi.SubItems.Add("---");
                        }
                        this.lv_Properties.Items.Add (lvi);
                    }
                }

                // count items for statusbar
                int iPropCount = pcdObj.PropList.Count + pcdObj.GblPropList.Count;
                // The count excludes only properties in hidden groups. Example: 4 global and 10
                // own properties with 3 in hidden groups gives "Number of Properties: 11", even if
                // some of those 11 are flag-hidden.
                this.sb_ObjCount.Text = "Number of Properties: " + (iPropCount-iPropWoGroup);
            }

            // make seceleted property visible again
            if (this.lv_Properties.Items.Count > 0 && this.lv_Properties.Items.Count > iSelectedIndex)
            {
                // Restores the earlier row position. If the list shrank below that index, nothing
                // is selected.
                this.lv_Properties.Items[iSelectedIndex].Selected = true;
            }
        }

        /// ---------------------------------------------------------------
		/// <summary>doppel klick auf auf den eintrag</summary>
		/// ---------------------------------------------------------------
		private void lv_Properties_DoubleClick(object sender, System.EventArgs e)
		{
			// selected Item valid?
			if (this.lv_Properties.SelectedItems.Count == 0)
				return;
			
			// select associated datatype
			PCD3Property pcdProp = (PCD3Property)(this.lv_Properties.SelectedItems[0].Tag);
			// Rows without a property Tag are ignored. The same handler also serves the
			// context-menu Properties item, and mi_Datalink_Click calls it with null arguments.
			if (pcdProp == null) return;

			string sTitle = pcd3Config.Texts.GetText(TextCtrl.TextId.ATTENTION_HEAD);
			if (pcdProp.CheckFlag(EnumFlag.Disable))
			{
				MessageBox.Show(this,
					pcd3Config.Texts.GetText(TextCtrl.TextId.NO_EDIT_PROP),
					sTitle, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			else if (pcd3Config.SimpleMode && pcdProp.CheckFlag(EnumFlag.DisableSimple))
			{
				MessageBox.Show(this,
					pcd3Config.Texts.GetText(TextCtrl.TextId.NO_SIMPLE_EDIT_PROP),
					sTitle, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			// select selected BACnet-Object or BACnet-Device
			string shortcut = "";
            // bServer is true when the owning device is not a server. In that case the
            // client-property editor is used and the generic editors are skipped.
            bool bServer = false; // if the client is selected but server address is expected => always server !
			object o =  tv_Device.SelectedNode.Tag;
			if (tv_Device.SelectedNode.Parent == null)
			{
				shortcut = ((PCD3Device)o).sShortcut;
                // For an object, the device is read from the parent node's Tag. This relies on the
                // two-level tree layout.
                bServer = !(((PCD3Device)o).IsServer());
			}
			else
			{
				shortcut = ((PCD3Object)o).sShortcut;
                bServer = !((PCD3Device)tv_Device.SelectedNode.Parent.Tag).IsServer();
			}

            // open dialog based in the properties definitions
			Form f = null;
            if (!bServer)
            {
                // A property with a partner parameter opens the combined editor on both
                // properties. If the partner is missing, an error naming sDialogParam is shown and
                // no dialog opens.
                if (pcdProp.DialogType != DrataVan.DataType.none && pcdProp.sDialogParam != "")
                {
                    PCD3Property param = null;
                    if (o is PCD3Device)
                    {
                        PCD3Device dev = o as PCD3Device;
                        param = dev.GetProperty(pcdProp.sDialogParam);
                    }
                    else if (o is PCD3Object)
                    {
                        PCD3Object obj = o as PCD3Object;
                        param = obj.GetProperty(pcdProp.sDialogParam);
                    }
                    
                    if (param != null)
                    {
                        f = new frmEditCombinedProperty(pcd3Config, pcdProp, param, shortcut, bServer);
                    }
                    else
                    {
                        string errMess = pcd3Config.Texts[TextCtrl.TextId.ERR_COMBINED_PROPMISS];
                        errMess = string.Format(errMess, pcdProp.sDialogParam);

                        MessageBox.Show(errMess,
                            pcd3Config.Texts[TextCtrl.TextId.ERROR_HEAD],
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                    }
                }
                else
                {
                    f = new frmEditProperty(pcd3Config, pcdProp, shortcut, bServer);
                }
            }
            else
            {
                // bind only for client-properties (server is ever compiled with server-address)
                f = new frmEditClProperty(pcd3Config, pcdProp, shortcut);
            }

            if (f != null)
            {
                // Only OK changes anything. The list is refreshed to show the new value, and the
                // project is marked modified.
                if (f.ShowDialog (this) == DialogResult.OK)
                {
                    this.UpdateProps();
                    SetPrjModified(true);
                }
            }
		}

		/// ---------------------------------------------------------------
		/// <summary>click auf sorting header</summary>
		/// ---------------------------------------------------------------
		private void lv_Properties_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking a column header toggles between ascending and unsorted. Setting Sorting to
			// None does not restore the original order, so UpdateProps rebuilds the list in model
			// order.
			if (this.lv_Properties.Sorting != SortOrder.None)
			{
				this.lv_Properties.Sorting = SortOrder.None;
				this.UpdateProps();
			}
			else
			{
				this.lv_Properties.Sorting = SortOrder.Ascending;
			}
		}


		/// ---------------------------------------------------------------
		/// <summary>show message of selected property</summary>
		/// ---------------------------------------------------------------
		private void lv_Properties_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lv_Properties.SelectedItems.Count > 0)
			{
				// Shows the property's own message if it has one, otherwise the last compiler
				// message. This keeps a compiler error visible while moving through properties
				// without messages.
				if (this.lv_Properties.SelectedItems[0].Tag is PCD3Property)
				{
					PCD3Property prop = this.lv_Properties.SelectedItems[0].Tag as PCD3Property;
					string mess = prop.sMessage;
					if (mess != "")
						SetMessage(mess, false);
					else
						SetMessage(this.sCompiler, false);
				}
			}
		}

		#endregion
		
		#region =2=tb_Main Event Handling
		/// ------------------------------------------------
		/// <summary>handle click on toolbar button</summary>
		/// ------------------------------------------------
		private void tb_Main_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Each toolbar button forwards to the matching menu handler, so both paths share one
			// implementation. The help button opens the About box.
			if (e.Button == this.tb_New)
			{
				this.mi_New_Click(sender, e);
			}
			else if (e.Button == this.tb_Open)
			{
				this.mi_Open_Click(sender, e);
			}
			else if (e.Button == this.tb_Save)
			{
				this.mi_Save_Click(sender, e);
			}
			else if (e.Button == this.tb_NewDev)
			{
				this.mi_Device_New_Click(sender, e);
			}
			else if (e.Button == this.tb_NewObj)
			{
				this.mi_Object_New_Click(sender, e);
			}
			else if (e.Button == this.tb_DelElem)
			{
				this.mi_DevObj_Del_Click(sender, e);
			}
			else if (e.Button == this.tb_Help)
			{
				this.mi_Info_Click(sender, e);
			}
			else if (e.Button == this.tb_Config)
			{
				this.mi_General_Click(sender, e);
			}
			else if (e.Button == this.tb_Datalink)
			{
				this.mi_Datalink_Click(sender, e);
			}
			else if (e.Button == this.tb_Filter)
			{
				this.mi_Filter_Click(sender, e);
			}
			else if (e.Button == this.tb_Ede)
			{
				this.mi_ImportEde_Click(sender, e);
			}
			else if (e.Button == this.tbUplMerge)
			{
				this.mi_UplMerge_Click(sender, e);
			}
		}
		#endregion


		#region =2=Menu_Edit Funktionen
		/// ---------------------------------------------------------------
		/// <summary>create a new device</summary>
		/// ---------------------------------------------------------------
		private void mi_Device_New_Click(object sender, System.EventArgs e)
		{
            // Clears any right-click node so that the device dialog is not tied to it.
            this.leftSelectedNode = null;
			this.NewDevice(false);
		}

		/// ---------------------------------------------------------------
		/// <summary>create a new object</summary>
		/// <remarks>
		/// Bsp. for using wildcard {0} : Instanz: 3000 -> Name: AI_3000_IP-Zust; PCD3 sets ONLY NAME
		/// </remarks>
		/// ---------------------------------------------------------------
		private void mi_Object_New_Click(object sender, System.EventArgs e)
		{
			this.leftSelectedNode = null;
			// Creates one or more objects on the device of the selection. If an object is
			// selected, its parent device is used and the object is passed to the dialog as a
			// template hint.
			frmNewObject fnw = new frmNewObject (pcd3Config);
			// get device selected
			if (tv_Device.SelectedNode == null)
			{
				MessageBox.Show (this, pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_NO_DEV_SELECTED));
				return;
			}
			PCD3Device pcdDev = null;	
			if (tv_Device.SelectedNode.Parent == null)
			{
				pcdDev = (tv_Device.SelectedNode.Tag is PCD3Device)?(PCD3Device)tv_Device.SelectedNode.Tag : null;
				fnw.selectedObj = null;
			}
			else
			{
				pcdDev = (tv_Device.SelectedNode.Parent.Tag is PCD3Device)?(PCD3Device)tv_Device.SelectedNode.Parent.Tag:null;
				fnw.selectedObj = (PCD3Object)tv_Device.SelectedNode.Tag;
			}
			fnw.pcdDev = pcdDev;
			// pcdDev is used here without a null check. The tree layout gives it a device whenever
			// a node is selected.
			bool bServer = pcdDev.IsServer();
            fnw.bServer = bServer;

			// show form
			if (fnw.ShowDialog(this) == DialogResult.OK)
			{
				PCD3Object newObject = null;
				// Count, increment and start instance come from the dialog's up/down fields as
				// text and are parsed as integers.
				int iIncrement = int.Parse(fnw.ud_Increment.Text);
				int iObjCount = int.Parse(fnw.ud_ObjCount.Text);
				int iStartInstance = int.Parse(fnw.ud_StartInstanz.Text);
				decimal maxInstanz = fnw.ud_StartInstanz.Maximum;

				// Generates iObjCount instances. Example: start 3000, count 3, increment 10 gives
				// 3000, 3010 and 3020. A name "AI_{0}" becomes AI_3000, AI_3010 and AI_3020.
				for(int start = iStartInstance; start < iStartInstance + (iObjCount*iIncrement); start += iIncrement)
				{
					// Instances above the up/down maximum end the loop with an error naming the
					// first instance out of range. Objects created before it are kept.
					if (start <= maxInstanz)
					{
						PCD3Object o = (PCD3Object)fnw.cb_ObjType.SelectedItem;
						// No object type chosen: Yes skips this instance and goes on, No stops the
						// whole run.
						if (o == null)
						{
							if (MessageBox.Show (this, 
								this.pcd3Config.Texts[TextCtrl.TextId.ERR_NO_OBJ_TYPE_FOUND],
								this.pcd3Config.Texts[TextCtrl.TextId.ERROR_HEAD],
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Stop) == DialogResult.No)
								return;
							continue;
						}
						else
						{
							newObject = new PCD3Object();
							// The new object takes its property definitions from the chosen type
							// and the device's global object properties, and the instance number
							// becomes its id.
							newObject.Init (o.PropList, // copy meta list
								pcdDev.GblObjPropList,
								o.sShortcut, 
								o.sType,
								fnw.tb_Name.Text.Replace ("{0}", start.ToString()), // insert instanz-number in name
								start);
						}
						// Objects whose address or name already exists on the device are rejected
						// with an error, and the loop moves on to the next instance.
						if(pcdDev != null && !this.pcd3Config.CheckIfObjExist(pcdDev, newObject, newObject.GetAddr(), newObject.sName))
						{
							bool bOperation = true;
							pcdDev.AddObject(newObject);

							// An item whose second character is 'P' is read from the project
							// preset folder, any other from the server preset folder. The first
							// four characters are then dropped to leave the file name. Example:
							// "[P] Pump.bnv" reads Pump.bnv from sProjectPresetPath.
							if (fnw.cb_Mask.Items.Count >= 0 && fnw.cb_Mask.SelectedItem != null) 
							{
								string sPath = fnw.cb_Mask.SelectedItem.ToString();
								string sPreset;
								if (sPath[1] == 'P')
									sPreset = this.pcd3Config.sProjectPresetPath;
								else
									sPreset = this.pcd3Config.sServerPresetPath;
								sPath = sPath.Remove(0,4);

								// get Preset Object
								PCD3Object presetObject = this.pcd3Config.GetPresetObject(sPreset, sPath, newObject.nID);
								if (presetObject != null)
								{
									// if Preset-object cant be taken properly - message
									if (presetObject.bError)
									{
										// If the preset loaded with an error, Yes still copies its
										// values, No keeps the object with default values, and
										// Cancel ends the run. The object has already been added
										// to the device by then.
										DialogResult dlgResult = MessageBox.Show(this,
											string.Format(pcd3Config.Texts[TextCtrl.TextId.ERR_MAIN_OBJPRESET],
											newObject.sName, presetObject.sMessage),	
											pcd3Config.Texts[TextCtrl.TextId.ERROR_HEAD],
											MessageBoxButtons.YesNoCancel,
											MessageBoxIcon.Stop);
										if (dlgResult == DialogResult.No)
											bOperation = false;
										else if (dlgResult == DialogResult.Cancel)
											return; // no print out, no treatment
									}

									// copy values from preset
									newObject.UpdatePropValues(presetObject);
								}
							}

							if (bOperation)
							{
								// check visibility of groups
								foreach (CheckBox cb in fnw.groupBoxes)
								{
                                    // display all as default for object
									if (cb.Checked)
									{
										// Checked groups are shown. An unchecked group is removed
										// and hidden, so its properties disappear from both the
										// list and the count.
										newObject.ShowGroup(cb.Text);
									}
                                    else // nonchecked is only possible by debugging purposes
									{
										newObject.DeleteGroup(cb.Text);
										newObject.HideGroup(cb.Text);
									}
								}

								// update treeview
								TreeNode tn = this.AddObjectNode(newObject);
								// Sorting after each object keeps the tree ordered. The new node
								// is then selected, which also refreshes the property list.
								this.tv_Device.Sort();

								// set treenode selected
								if (tn != null)
								{
									this.tv_Device.SelectedNode = tn;
									tn.EnsureVisible();
								}
								this.SetPrjModified(true);
							}
						}
						else
						{
							string errHead = pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_ADDRESS_HEAD);
							string errMess = string.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_ADDRESS_FORMAT), newObject.GetAddr(), newObject.sName);

							MessageBox.Show (this,errMess, errHead,
								MessageBoxButtons.OK,MessageBoxIcon.Stop);
						}
					}
					else
					{
						string errHead = pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_ADDRESS_HEAD);
						string errMess = string.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_ADDRESS_INSTANCE), start);
						
						MessageBox.Show (this, errMess, errHead,
							MessageBoxButtons.OK, MessageBoxIcon.Stop);
						break;
					}
				}
			}
		}

		/// ---------------------------------------------------------------
		/// <summary>expand all tree nodes</summary>
		/// ---------------------------------------------------------------
		private void mi_Expand_All_Click(object sender, System.EventArgs e)
		{
            // Expand All and Collapse All act on the whole tree, so a stored right-click node is
            // only cleared.
            this.leftSelectedNode = null;
			this.tv_Device.ExpandAll();
		}

		/// ---------------------------------------------------------------
		/// <summary>collapse all tree nodes</summary>
		/// ---------------------------------------------------------------
		private void mi_Collapse_All_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			this.tv_Device.CollapseAll();
		}

		/// ---------------------------------------------------------------
		/// <summary>expand selected tree nodes</summary>
		/// ---------------------------------------------------------------
		private void mi_Expand_Node_Click(object sender, System.EventArgs e)
		{
            // A node picked by right-click takes precedence over the selection. It is consumed
            // here so later commands fall back to the selection.
            TreeNode curNode = (this.leftSelectedNode == null)?this.tv_Device.SelectedNode:this.leftSelectedNode;
            this.leftSelectedNode = null;
            if (curNode != null)
            {
                curNode.Expand();
            }
		}

		/// ---------------------------------------------------------------
		/// <summary>collapse selected tree nodes</summary>
		/// ---------------------------------------------------------------
		private void mi_Collapse_Node_Click(object sender, System.EventArgs e)
		{
            TreeNode curNode = (this.leftSelectedNode == null)?this.tv_Device.SelectedNode:this.leftSelectedNode;
            this.leftSelectedNode = null;
            if (curNode != null)
            {
                curNode.Collapse();
            }
		}
		/// ---------------------------------------------------------------
		/// <summary>hide/show messages</summary>
		/// ---------------------------------------------------------------
		private void mi_LogFile_Click(object sender, System.EventArgs e)
		{
			this.leftSelectedNode = null;
			// Toggles the log window and keeps the menu check mark in step. The menu item itself
			// is hidden in the designer.
			if (this.mi_LogFile.Checked)
			{
				this.OutputLog.Hide();
				this.mi_LogFile.Checked = false;
			}
			else
			{
				this.OutputLog.Show();
				this.mi_LogFile.Checked = true;
			}
		}
		#endregion


		#region =2=Menu_Property Funktionen
		/// ---------------------------------------------------------------
		/// <summary>save current object as template</summary>
		/// ---------------------------------------------------------------
		private void mi_Mask_New_Click(object sender, System.EventArgs e)
		{
			// Saves the right-clicked or selected device or object as a preset file (.bnv). The
			// dialog is given a suggested file name.
			TreeNode curNode = (this.leftSelectedNode == null)?this.tv_Device.SelectedNode:this.leftSelectedNode;
			this.leftSelectedNode = null;

			frmSaveTemplate fSaveT = new frmSaveTemplate(this.pcd3Config);

			if (curNode != null)
			{
				// set suggestion for a name for the preset
				if (curNode.Parent == null)
				{
					PCD3Device pcdDev = (PCD3Device)curNode.Tag;
					// A server device is named after itself. A client device is named from its
					// shortcut and the client object shortcut. Objects use their own name.
					if (pcdDev.IsServer())
						fSaveT.tb_Name.Text = pcdDev.sName+".bnv";
					else
						fSaveT.tb_Name.Text = pcdDev.sShortcut+"_"+pcd3Config.sClientObjShortcut+".bnv";
				}
				else
				{
					PCD3Object pcdObj = (PCD3Object)curNode.Tag;
					PCD3Device pcdDev = (PCD3Device)curNode.Parent.Tag;

					fSaveT.tb_Name.Text = pcdObj.sName+".bnv";
					
				}
				// Colons are replaced by underscores in the suggested name, because they are not
				// allowed in Windows file names.
				fSaveT.tb_Name.Text = fSaveT.tb_Name.Text.Replace(":", "_");

				// Without a project preset folder, the type list is locked on its first entry.
				// Otherwise it is enabled with the second entry preselected.
				if (this.pcd3Config.sProjectPresetPath == "")
				{
					// disable only preset
					fSaveT.cb_Type.Enabled = false;
					fSaveT.cb_Type.SelectedIndex = 0;
				}
				else
				{
					// enable select list
					fSaveT.cb_Type.Enabled = true;
					fSaveT.cb_Type.SelectedIndex = 1;
				}

				fSaveT.objToSave = curNode.Tag;
				fSaveT.ShowDialog();
			}
		}
		#endregion


		#region =2=Menu_Project Funktionen
		/// ---------------------------------------------------------------
		/// <summary>save the project to configfile</summary>
		/// ---------------------------------------------------------------
		private void mi_Save_Click(object sender, System.EventArgs e)
		{
            // After saving, the compiler message is cleared, because it referred to the file as it
            // was before.
            this.leftSelectedNode = null;
			this.SaveProject(false);
			sCompiler = "";
			this.SetMessage(this.sCompiler, false);
		}

		/// ---------------------------------------------------------------
		/// <summary>save the project to configfile</summary>
		/// ---------------------------------------------------------------
        private void mi_SaveAs_Click(object sender, System.EventArgs e)
        {
            this.leftSelectedNode = null;
            // Always asks for a file name, even when the project already has one.
            this.SaveProject(true);
            sCompiler = "";
            this.SetMessage(this.sCompiler, false);
        }

		/// ---------------------------------------------------------------
		/// <summary>clear the project</summary>
		/// ---------------------------------------------------------------
		private void mi_New_Click(object sender, System.EventArgs e)
		{
			// NewProject asks about unsaved changes itself, so this handler only forwards.
			this.leftSelectedNode = null;
			this.NewProject();
		}

		/// ---------------------------------------------------------------
		/// <summary>open a project from configfile</summary>
		/// ---------------------------------------------------------------
		private void mi_Open_Click(object sender, System.EventArgs e)
		{
			this.leftSelectedNode = null;
            // Unsaved changes are handled before the file dialog opens. Yes saves and aborts if
            // the save did not go through, No discards the project, and Cancel keeps everything.
            if (this.bPrjModified)
			{
				DialogResult dr = MessageBox.Show(this, 
					pcd3Config.Texts.GetText(TextCtrl.TextId.SAVE_PROJ), 
					pcd3Config.Texts.GetText(TextCtrl.TextId.SAVE_PROJ_HEAD), 
					MessageBoxButtons.YesNoCancel, 
					MessageBoxIcon.Question);
				switch (dr)
				{
					case DialogResult.Yes:
						this.SaveProject(false);
						if (this.bPrjModified)
							return;
						break;
					case DialogResult.No:
						this.CloseProject();
						break;
					case DialogResult.Cancel:
						return;
				}
				SetPrjModified(false);
			}

			// Cancelling the file dialog after the No choice leaves an empty project, because
			// CloseProject has already run.
			if (openDlgPrj.ShowDialog(this) != DialogResult.OK)
				return;
			
			sCompiler = "";
			this.SetMessage(this.sCompiler, false);
			// sCompiler is cleared first, so a message for the previous project is not applied to
			// the new one.
			this.OpenProject(openDlgPrj.FileName);
		}
		/// ---------------------------------------------------------------
		/// <summary>show About-Box</summary>
		/// ---------------------------------------------------------------
		private void mi_Info_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			// The About box is used for both the Help toolbar button and the menu item.
			frmInfo fInfo = new frmInfo();
			fInfo.ShowDialog(this);
		}

		/// ---------------------------------------------------------------
		/// <summary>delete device or object</summary>
		/// ---------------------------------------------------------------
		private void mi_DevObj_Del_Click(object sender, System.EventArgs e)
		{
			// action depending on focus
			if (tv_Device.Focused)
			{
				// device or object selected
                TreeNode scNode = (this.leftSelectedNode == null)?this.tv_Device.SelectedNode:this.leftSelectedNode;
                this.leftSelectedNode = null;
				// Deletes the right-clicked or selected tree node and its model element, or clears
				// the selected property, depending on which control has focus. With neither
				// focused, nothing happens.
				if (scNode == null)
					return;

				string delElem = string.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.DELETE_ELEMENT), scNode.Text);
				DialogResult dlgResult = DialogResult.Yes;
				// A confirmation is asked only in simple mode. Outside it the deletion happens at
				// once.
				if (this.pcd3Config.SimpleMode)
					dlgResult = MessageBox.Show (this, delElem,	
						"Warning",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning);
				if (dlgResult == DialogResult.Yes)
				{
					// delete node in tree
					object o = scNode.Tag;
					// A device is removed from the configuration together with its objects. An
					// object is removed from the device found in its parent node's Tag.
					if (o is PCD3Device)
					{
						// delete device
						pcd3Config.DelDevice (o as PCD3Device);
						
					}
					else if (o is PCD3Object)
					{
						// delete object from device
						PCD3Object obj = (PCD3Object)o;
						
						// bring out object index
						object od = (scNode.Parent != null)?scNode.Parent.Tag:null;
						if (od != null && od is PCD3Device)
						{
							PCD3Device dev = (PCD3Device)od;
							dev.DelObject (obj);
						}
					}
					else
					{
						MessageBox.Show (this, pcd3Config.Texts.GetText(TextCtrl.TextId.UNKNOWN_ERROR));
					}
					// The selection is checked before the node is removed. Only when the deleted
					// node was selected does the selection move to the top node, so a right-click
					// delete of another node leaves the current selection alone.
					bool bSelected = (this.tv_Device.SelectedNode == scNode);
					scNode.Remove();
					if (bSelected)
						this.tv_Device.SelectedNode = this.tv_Device.TopNode;
					this.UpdateProps();
					this.SetPrjModified(true);

					// check number of servers -> need min 1
					bool bFound = false;
					// At least one server device must remain. If this deletion removed the last
					// one, the new-device dialog is opened with a server forced.
					foreach (PCD3Device d in this.pcd3Config.DeviceList)
					{
						if (d.IsServer())
						{
							bFound = true;
							break;
						}
					}
					if (!bFound)
					{
						this.NewDevice(true);
					}
				}
				
			}
			else if (lv_Properties.Focused) 
			{// property is selected for deleting - no tree-operation
                this.leftSelectedNode = null;
				// Property deletion follows the same edit restrictions as double-click editing.
				// Disabled, or simple-mode-disabled, properties cannot be cleared.
				if (this.lv_Properties.SelectedItems.Count == 0) return;
		
				// select associated datatype
				PCD3Property pcdProp = (PCD3Property)(this.lv_Properties.SelectedItems[0].Tag);
				if (pcdProp == null) return;

				string sTitle = pcd3Config.Texts.GetText(TextCtrl.TextId.ATTENTION_HEAD);
				if (pcdProp.CheckFlag(EnumFlag.Disable))
				{
					MessageBox.Show(this,
						pcd3Config.Texts.GetText(TextCtrl.TextId.NO_EDIT_PROP),
						sTitle, 
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}
				else if (this.pcd3Config.SimpleMode && pcdProp.CheckFlag(EnumFlag.DisableSimple))
				{
					MessageBox.Show(this,
						pcd3Config.Texts.GetText(TextCtrl.TextId.NO_SIMPLE_EDIT_PROP),
						sTitle, 
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}
		
				// delete or not ?
				string delElem = string.Format(pcd3Config.Texts[TextCtrl.TextId.DELETE_ELEMENT], pcdProp.sName);
				DialogResult dlgResult = DialogResult.Yes;
				if (this.pcd3Config.SimpleMode)
					dlgResult = MessageBox.Show (this, delElem,	
						pcd3Config.Texts[TextCtrl.TextId.WARNING_HEAD],
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning);
				// delete property
				if (dlgResult == DialogResult.Yes)
				{
					// Clearing writes the "---" text instead of null, so the value shown is the
					// same as for a missing value.
					pcdProp.oValue = "---";
					this.UpdateProps();			
					this.SetPrjModified(true);
				}
			}
		}

		/// ---------------------------------------------------------------
		/// <summary>edit device or object</summary>
		/// ---------------------------------------------------------------
		private void mi_DevObj_Prop_Click(object sender, System.EventArgs e)
		{
			// Opens the edit dialog for the right-clicked or selected node. It is also wired to
			// the tree's double-click.
			if (this.tv_Device.SelectedNode == null && leftSelectedNode == null)
				return;
			// select Treenode
            TreeNode selTreeNode = (this.leftSelectedNode == null)?this.tv_Device.SelectedNode:this.leftSelectedNode;
            this.leftSelectedNode = null;

			// call appropriate form-dialog
			if (selTreeNode.Parent == null)
			{// device selected
				// edit device-dialog
				frmNewDevice fnd = new frmNewDevice(this.pcd3Config);
				// Editing an existing device: the preset list and the client/server choice are
				// locked, and only id and name can change.
				fnd.sHelpKey = null;

				PCD3Device pcdDev = (PCD3Device)selTreeNode.Tag;
				fnd.ud_ID.Text = pcdDev.nID.ToString();
				fnd.bEditDev = true;
				fnd.tb_Name.Text = pcdDev.sName;
				fnd.cb_Mask.Enabled = false;
				fnd.gb_CSMode.Enabled = false;
				if (pcdDev.IsServer())
					fnd.rb_Server.Checked = true;
				else
					fnd.rb_Client.Checked = true;
				fnd.devSelf = pcdDev;
				
				// if update wanted, rename treenode name
				if (fnd.ShowDialog(this) == DialogResult.OK)
				{					
					
					// Node text is rebuilt after the change, because id and name are part of it,
					// and the tree is re-sorted.
					pcdDev.nID = int.Parse(fnd.ud_ID.Text);
					pcdDev.sName = fnd.tb_Name.Text;
					selTreeNode.Text = pcdDev.BuildNodeName(this.mi_SortByName.Checked);
					this.tv_Device.Sort();
					this.SetPrjModified(true);
				}
			}
			else
			{// object selected
				
				// get device of object
				PCD3Device pcdDev = (PCD3Device)selTreeNode.Parent.Tag;

				// get selected object
				PCD3Object pcdObj = (PCD3Object)selTreeNode.Tag;

				// update dlg
				frmEditObject fEdit = new frmEditObject(pcdDev, pcdObj);
				fEdit.pcd3Config = this.pcd3Config;
			    if(fEdit.ShowDialog(this) == DialogResult.OK)
				{
					// The object's id and name are written back from the dialog. Group changes are
					// then handled one by one.
					pcdObj.nID = int.Parse(fEdit.ud_ObjID.Text);
					pcdObj.sName = fEdit.tb_ObjName.Text;
					selTreeNode.Text = pcdObj.BuildNodeName(this.mi_SortByName.Checked);
					this.tv_Device.Sort();
					this.SetPrjModified(true);

					bool bGroupVisibleChanged = false;

					// check visibility of groups
					foreach (CheckBox cb in fEdit.groupBoxes)
					{
						// Only groups the dialog tagged "Group_Changed" are processed. Untouched
						// groups keep their state and values.
						if (cb.Tag.ToString() == "Group_Changed")
						{
							if (cb.Checked)
							{
								// take the group properties from the preset
								if (fEdit.cb_Mask.Items.Count >= 0 && fEdit.cb_Mask.SelectedItem != null) 
								{
									string sPath = fEdit.cb_Mask.SelectedItem.ToString();
									string sPreset;
									// Same preset item format as in mi_Object_New_Click: the
									// second character chooses the folder and the first four
									// characters are dropped.
									if (sPath[1] == 'P')
										sPreset = this.pcd3Config.sProjectPresetPath;
									else
										sPreset = this.pcd3Config.sServerPresetPath;
									sPath = sPath.Remove(0,4);

									bool bOperation = true;
									// get Preset Object
									PCD3Object presetObject = this.pcd3Config.GetPresetObject(sPreset, sPath, pcdObj.nID);
									if (presetObject != null)
									{
										// if Preset-object cant be taken properly - message
										if (presetObject.bError)
										{
											DialogResult dlgResult = MessageBox.Show(this,
												string.Format(pcd3Config.Texts[TextCtrl.TextId.ERR_MAIN_OBJGROUPPRESET],
												pcdObj.sName, presetObject.sMessage, cb.Text),	
												pcd3Config.Texts[TextCtrl.TextId.ERROR_HEAD],
												MessageBoxButtons.YesNoCancel,
												MessageBoxIcon.Stop);
											if (dlgResult == DialogResult.No)
												bOperation = false;
											else if (dlgResult == DialogResult.Cancel)
												return; // no print out, no treatment
										}

										if (bOperation)
										{
											// copy values from preset
											pcdObj.UpdatePropValuesOfGroup(presetObject, cb.Text);
										}
									}
								}
                                
								// make property visible
								pcdObj.ShowGroup(cb.Text);
							}
							else
							{
                                // A deselected group has its properties deleted and is hidden, so
                                // re-enabling it later starts from preset or default values.
                                pcdObj.DeleteGroup(cb.Text);
								// make property invisible
								pcdObj.HideGroup(cb.Text);
							}
							bGroupVisibleChanged = true;
						}
					}
					
					// update display for new visible Properties
					if (bGroupVisibleChanged)
					{
						// The list is refreshed only when a group's visibility changed. Id and
						// name changes do not affect it.
						this.UpdateProps();
					}
				}
			}

		}
		#endregion
		
		#region =2=Menu_Close Funktionen
		/// ---------------------------------------------------------------
		/// <summary>close the tool</summary>
		/// ---------------------------------------------------------------
		private void mi_Close_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			// Goes through the normal Closing handler, so the unsaved-changes prompt still
			// applies.
			this.Close();
		}
		#endregion	
		
		#region =2=Menu_Edit Funktionen
		/// --------------------------------------------------------------------
		/// <summary>general settings</summary>
		/// --------------------------------------------------------------------
		private void mi_General_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			frmConfGeneral fconfGen = new frmConfGeneral(this.pcd3Config);
			// The settings dialog may switch simple mode, so the property list and the
			// mode-dependent menus are refreshed as in Load.
			if (fconfGen.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateProps();
				
				// abhaengige update-ings anzeigen/verstecken
				this.mi_Export.Enabled = !pcd3Config.SimpleMode;
				this.mi_Import_Excel.Enabled = !pcd3Config.SimpleMode;
				this.mi_Datalink.Enabled = !pcd3Config.SimpleMode;
				this.tb_Datalink.Enabled = this.mi_Datalink.Enabled;

			}
		}
		/// --------------------------------------------------------------------
		/// <summary>datalink settings</summary>
		/// --------------------------------------------------------------------
		private void mi_Datalink_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			frmBACNetDataLink frmBACNetDataLink = new frmBACNetDataLink(this.pcd3Config);
			// The dialog edits the datalink object held in the configuration itself, so OK needs
			// no copy-back. Only the modified flag is set.
			frmBACNetDataLink.pcd3Datalink = this.pcd3Config.pcd3Datalink;
			if (frmBACNetDataLink.ShowDialog(this) == DialogResult.OK)
			{
				// Setzen des Geaendert-Flags
				SetPrjModified(true);
				
				// MaxAPDU-Message
				string mess = pcd3Config.Texts[TextCtrl.TextId.MESS_MAX_APDU];
				// The same message is later stored on the jumped-to property, so it stays visible
				// in the status bar while the user edits it.
				MessageBox.Show(this,
					mess, 
					pcd3Config.Texts[TextCtrl.TextId.ATTENTION_HEAD],
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				
				// Auswahl des naechsten Schrittes im Hinweis
				PCD3Device serverDev = this.pcd3Config.GetServerDevice();
				// MSTP-Schritt 1 auswaehlen
				this.Jump2TreeTag(serverDev);
				if (serverDev != null)
				{
					// servieren ggf. MstpMaxMaster
					foreach (PCD3Property p in serverDev.PropList)
					{
						// The first server property whose sInfo is "JumpFromDataLink" is selected
						// and its editor opened through the double-click handler. The loop ends
						// after that first one.
						if (p.sInfo.Trim() == "JumpFromDataLink")
						{
							// Messagefuer Property setzen
							p.sMessage = mess;
							// Property anspringen und Editierung aufrufen
							this.Jump2Property(p);
							this.lv_Properties_DoubleClick(null, null);
							return;
						}
					}
				}
			}
		}

		/// --------------------------------------------------------------------
		/// <summary>edit filter properties (e.g. object)</summary>
		/// --------------------------------------------------------------------
		private void mi_Filter_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
            // After a filter change, the tree is rebuilt from the model and the previous selection
            // is restored if its element is still visible.
            frmFilter f = new frmFilter(this.pcd3Config);
			if (f.ShowDialog(this) == DialogResult.OK)
			{
				// get selected node
                TreeNode tnSelected = this.tv_Device.SelectedNode;
				// Records whether an object, rather than a device or nothing, was selected, before
				// BuildTree replaces every node.
				bool bIsRootNode = true;
				if (tnSelected != null && tnSelected.Parent != null)
					bIsRootNode = false;

				// rebuilt the tree
				this.BuildTree();

				// expand selected tree
				if (!bIsRootNode && this.tv_Device.SelectedNode != null)
				{
					// BuildTree leaves the last added device selected. It is expanded only if an
					// object was selected before.
					this.tv_Device.SelectedNode.Expand();
				}

				// reselect last node if possible
				TreeNode tnNew = this.TreeContainsNode(tnSelected);
				if (tnSelected != null && tnNew != null)
				{
					this.tv_Device.SelectedNode = tnNew;
					tnNew.EnsureVisible();
				}

				// mark toolbar-button
				if (f.Filter)
				{
					// Image 10 shows that a filter is active and image 9 that none is.
					tb_Filter.ImageIndex = 10;
				}
				else
				{
					tb_Filter.ImageIndex = 9;
				}
			}
		}

		/// ---------------------------------------------------------------
		/// <summary>sort TreeView by type</summary>
		/// ---------------------------------------------------------------
		private void mi_SortByType_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
            // Switching modes only when the other one is checked makes a repeated click a no-op
            // and keeps exactly one item checked.
            if (this.mi_SortByName.Checked)
			{
				this.mi_SortByName.Checked = false;
				this.mi_SortByType.Checked = true;
				ResortTree();
			}
		}

		/// ---------------------------------------------------------------
		/// <summary>sort TreeView by name</summary>
		/// ---------------------------------------------------------------
		private void mi_SortByName_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
            if (this.mi_SortByType.Checked)
			{
				this.mi_SortByType.Checked = false;
				this.mi_SortByName.Checked = true;
				this.ResortTree();
			}
		}

		/// ---------------------------------------------------------------
		/// <summary>toggle sorting of the treeview</summary>
		/// ---------------------------------------------------------------
		private void mi_Left_Sort_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			// Toggles to whichever mode is not active, through the same handlers as the View menu.
			if (this.mi_SortByName.Checked)
			{
				this.mi_SortByType_Click(sender, e);
			}
			else
			{
				this.mi_SortByName_Click(sender, e);
			}
		}

		/// ---------------------------------------------------------------
		/// <summary>importing ede-file and fill in the new objects and info</summary>
		/// ---------------------------------------------------------------
		private void mi_ImportEde_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			if (this.openDlgEde.ShowDialog(this) != DialogResult.OK)
				return;

			EDEFile ede = new EDEFile(this.pcd3Config);
			// The tree is rebuilt only when the import reports a change. The third argument is
			// passed as an empty string.
			bool bChanged = ede.Import(this, this.openDlgEde.FileName, "");

			if (bChanged)
			{
				this.SetPrjModified(true);
				this.BuildTree();
			}
		}
		#endregion

		#region =2=Menu_Info Funktionen
		/// ---------------------------------------------------------------
		/// <summary>show help</summary>
		/// ---------------------------------------------------------------
		private void mi_ShowHelp_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
            // A null keyword opens the table of contents (see ShowHelp).
            this.ShowHelp(null);
		}
		#endregion

		#region =2=Menu_Export/Import
		/// ---------------------------------------------------------------
		/// <summary>export whole project to csv</summary>
		/// ---------------------------------------------------------------
		private void mi_ExportExcel_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			// The wait cursor is restored after the export returns.
			Cursor oldCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			// export all objects of device
			ExcelFile csv = new ExcelFile(this.pcd3Config);
			csv.Export(this);

			this.Cursor = oldCursor;
		}

		/// ---------------------------------------------------------------
		/// <summary>import whole devices or objects to csv</summary>
		/// ---------------------------------------------------------------
		private void mi_Import_Excel_Click(object sender, System.EventArgs e)
		{
            this.leftSelectedNode = null;
			Cursor oldCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			// import objects of devices
			ExcelFile csv = new ExcelFile(this.pcd3Config);
			// Any change made by the import is handled inside ExcelFile.Import, which receives the
			// form.
			csv.Import(this, "");

			this.Cursor = oldCursor;
		}
		#endregion

        #region =2=Menu_Reverse/Wirkbearbeiten
        // run upload/merge
        private void mi_UplMerge_Click(object sender, System.EventArgs e)
        {
            this.leftSelectedNode = null;
            UploadMerge uplMerge = new UploadMerge(this.pcd3Config);
            // Any exception from the upload/merge is shown in a message box instead of ending the
            // program.
            try
            {
                uplMerge.Run(this);
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(this, exc.Message, pcd3Config.Texts[TextCtrl.TextId.ERROR_HEAD], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        #endregion


		#region =2=Datenkontrolle
		/// ---------------------------------------------------------------
		/// <summary>shows project title and SaveStatus in WindowsTitle</summary>
		/// ---------------------------------------------------------------
		public void UpdateWndText()
		{
			// Title format: file name, an asterisk if modified, the project name in brackets, then
			// the application name. Example: "a.bnt* [P1] - App".
			if (bPrjModified)
				this.Text = this.pcd3Config.FileName+"* [" + 
					this.pcd3Config.PrjName + 
					"] - " + sVerInfo.cAppName;
			else
				this.Text = this.pcd3Config.FileName+" [" + 
					this.pcd3Config.PrjName + 
					"] - " + sVerInfo.cAppName;
		}

		/// ---------------------------------------------------------------
		/// <summary>change edit mode and reflect in UI</summary>
		/// ---------------------------------------------------------------
		public void SetPrjModified(bool bMod)
		{
			// Single place that changes the modified flag. The title and the Save button and menu
			// item follow it, so Save is enabled only while there are unsaved changes.
			this.bPrjModified = bMod;
			// reflect changes in ui components
			this.UpdateWndText();
			this.tb_Save.Enabled = bMod;
			this.mi_Save.Enabled = bMod;
		}

        /// ---------------------------------------------------------------
        /// <summary>save project file usable for cli-starter</summary>
        /// ---------------------------------------------------------------
        public void SaveProject (bool bSaveAs)
        {
            // A file name is asked for when none is set or for Save As. Cancelling the dialog
            // keeps the old name, so with no name nothing is written and the project stays
            // modified.
            if (pcd3Config.sPrjFile == null || pcd3Config.sPrjFile == "" || bSaveAs)
            {
                if (saveDlgPrj.ShowDialog() == DialogResult.OK)
                    pcd3Config.sPrjFile = saveDlgPrj.FileName;
            }
            if (pcd3Config.sPrjFile != null && pcd3Config.sPrjFile != "")
            {
                BACNetFile prj = new BACNetFile(this.pcd3Config);
                // Only after a successful project export is the flag cleared and the secondary
                // files written: two EDE exports, with modes 2 and 1, and a text export.
                if (prj.Export (this, pcd3Config.sPrjFile))
                {
                    this.SetPrjModified (false);

                    EDEFile ede = new EDEFile(this.pcd3Config);
                    ede.Export(this, 2);
                    ede.Export(this, 1);
                    
                    // Neue ASCI Io-Liste ausgeben
                    TextFile txt = new TextFile(this.pcd3Config);
                    txt.Export();
                }
            }
            this.UpdateWndText();
        }

		/// ---------------------------------------------------------------
		/// <summary>clear the project content</summary>
		/// ---------------------------------------------------------------
		public void NewProject()
		{
			// clear previous project
			if (bPrjModified)
			{
				// Yes saves and gives up if the save did not complete, Cancel gives up, and No
				// falls through and discards the changes.
				DialogResult dr = MessageBox.Show(this, 
					pcd3Config.Texts.GetText(TextCtrl.TextId.SAVE_PROJ), 
					pcd3Config.Texts.GetText(TextCtrl.TextId.SAVE_PROJ_HEAD), 
					MessageBoxButtons.YesNoCancel, 
					MessageBoxIcon.Question);
				switch (dr)
				{
					case DialogResult.Yes:
						this.SaveProject(false);
						if (this.bPrjModified)
							return;
						break;
					case DialogResult.Cancel:
						return;
				}
				SetPrjModified(false);
			}
			this.CloseProject();
            // A new project gets a fresh datalink configuration and no compiler message. It then
            // starts with the forced new-server dialog.
            this.pcd3Config.pcd3Datalink = new PCD3Datalink();
            this.sCompiler = "";
            this.SetMessage(this.sCompiler, false);
			this.NewDevice(true);

		}

		/// ---------------------------------------------------------------
		/// <summary>read the project content from filename</summary>
		/// ---------------------------------------------------------------
		/// <param name="sFileName">configfilename</param>
		public void OpenProject(string sFileName)
		{
			// clear previous project
			this.CloseProject();

			// read file into project
			BACNetFile prj = new BACNetFile(this.pcd3Config);
			// CloseProject runs first, so a failed import leaves an empty project and not the
			// previous one.
			bool bRet = prj.Import(this, sFileName, false);

			// update info
			if (bRet)
			{
				// print errors in logfile
				if (prj.sError.Count != 0)
				{
					// Import problems that did not stop loading go to the output log window.
					this.OutputLog.AddLines (prj.sError);
				}

				// insert new information
				this.BuildTree();
				// The file name is set after BuildTree, because CloseProject had cleared it.
				pcd3Config.sPrjFile = sFileName;
				this.UpdateProps();
				this.UpdateWndText();
			}
			// server needed !!! else no asn is generated
			// show at least one device !
			bool bFound = false;
			// check number of servers -> need min 1
			foreach (PCD3Device d in this.pcd3Config.DeviceList)
			{
				// A project without a server device gets the forced new-server dialog. During
				// startup this is deferred through the timer, because the form is not loaded yet.
				if (d.IsServer())
				{
					bFound = true;
					break;
				}
			}
			if (!bFound)
			{
				if (this.bLoad)
					this.NewDevice(true);
				else // wait until the form is loaded
				{
					this.w4wFor = Wait4What.NewDev;
					this.timWait4Load.Enabled = true;
					// While the form is still loading, the compiler message is only shown.
					// Navigation happens only in the branch where a server exists.
					if (sCompiler != "")
						this.SetMessage(this.sCompiler, false);
				}
			}
			else
			{
				// With a server present, the message is shown and the form navigates to the
				// element it names.
				if (sCompiler != "")
					this.SetMessage(this.sCompiler, true);
			}

		}

		/// ---------------------------------------------------------------
		/// <summary>close the current project</summary>
		/// ---------------------------------------------------------------
		public void CloseProject()
		{
			// The tree, the list, the model devices and the file name are cleared together, so the
			// view and pcd3Config stay consistent.
			this.tv_Device.Nodes.Clear();
			this.lv_Properties.Items.Clear();
			this.pcd3Config.DeviceList.Clear();
			pcd3Config.sPrjFile = "";
			this.UpdateWndText();
			this.sb_ObjCount.Text = "";
			this.SetMessage("", false);
		}
		#endregion

		#region =2=Datenmanipulation

		/// ---------------------------------------------------------------
		/// <summary>call dialog for new device</summary>
		/// ---------------------------------------------------------------
		private void NewDevice(bool bForceServer)
		{
			// bForceServer makes the dialog create a server device. This is used when no server is
			// left after deleting, opening or starting a new project.
			frmNewDevice fnw = new frmNewDevice(this.pcd3Config);
			fnw.bForceServer = bForceServer;
			fnw.sServerPresetPath = pcd3Config.sServerPresetPath;
			fnw.sProjectPresetPath = pcd3Config.sProjectPresetPath;
			// If a server already exists, the dialog is locked to client mode. Otherwise server is
			// preselected and the user may switch.
			if (pcd3Config.CheckIfServerExist())
			{
				fnw.rb_Client.Checked = true;
				fnw.gb_CSMode.Enabled = false;
			}
			else
			{
				fnw.rb_Server.Checked = true;
				fnw.gb_CSMode.Enabled = true;
			}
			if(fnw.ShowDialog(this) == DialogResult.OK)
			{
				PCD3Device newDevice = null;
				// The preset item format is the same as for objects: the second character chooses
				// the folder and the first four characters are dropped. The dialog's name replaces
				// the preset's name.
				if (fnw.cb_Mask.Items.Count >= 0 && fnw.cb_Mask.SelectedItem != null) 
				{
					string sPath = fnw.cb_Mask.SelectedItem.ToString();
					string sPreset;
					if (sPath[1] == 'P')
						sPreset = this.pcd3Config.sProjectPresetPath;
					else
						sPreset = this.pcd3Config.sServerPresetPath;
					sPath = sPath.Remove(0,4);
					// get device from preset
					newDevice = this.pcd3Config.GetPresetDevice(sPreset, sPath, int.Parse(fnw.ud_ID.Text), fnw.rb_Server.Checked);
					if (newDevice != null)
						newDevice.sName = fnw.tb_Name.Text;
				}
				else
				{// client or server new blank
					// Without a preset, the device is built from the default server or client
					// definition with the entered id.
					newDevice = new PCD3Device();
					if (fnw.rb_Server.Checked)
					{
						newDevice.Init (this.pcd3Config.DefaultServerDevice, int.Parse(fnw.ud_ID.Text), true);
						if (newDevice != null)
							newDevice.sName = fnw.tb_Name.Text;
					}
					else
					{
						newDevice.Init (this.pcd3Config.DefaultClientDevice, int.Parse(fnw.ud_ID.Text), false);
						if (newDevice != null)
							newDevice.sName = fnw.tb_Name.Text;
					}

				}
				bool bOK = newDevice != null;
				// A device that loaded with an error is added only if the user confirms with Yes.
				if (bOK && newDevice.bError)
				{
					bOK = MessageBox.Show(this,
						string.Format(pcd3Config.Texts[TextCtrl.TextId.ERR_MAIN_DEVPRESET], newDevice.sMessage),	
						pcd3Config.Texts[TextCtrl.TextId.ERROR_HEAD],
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Stop) == DialogResult.Yes;
				}

				if (bOK)
				{
					// The model is updated before the tree. AddDeviceNode selects the new node,
					// and the explicit selection below repeats that after sorting.
					this.pcd3Config.AddDevice(newDevice);
					TreeNode tn = this.AddDeviceNode (newDevice);
					this.tv_Device.Sort();
					
					// set treenode selected
					if (tn != null)
					{
						this.tv_Device.SelectedNode = tn;
						tn.EnsureVisible();
					}
					this.SetPrjModified(true);
				}
			}
		}
		#endregion
		
		#region =2=Hilfe Funktionen
		/// ---------------------------------------------------------------
		/// <summary>call defined helpfile with keyword</summary>
		/// ---------------------------------------------------------------
		public void ShowHelp(string keyword)
		{
			// A null keyword opens the table of contents, any other value opens the keyword index
			// for that keyword.
			HelpNavigator hn = HelpNavigator.TableOfContents;
			if (keyword != null)
				hn = HelpNavigator.KeywordIndex;
			Help.ShowHelp(this, pcd3Config.HelpFile, hn, keyword);
		}

		/// ---------------------------------------------------------------
		/// <summary>jump ot an object by shortcut and id</summary>
		/// ---------------------------------------------------------------
		public void Jump2Object (PCD3Device dev, string shortcut, int nID)
		{
			// Finds the first object on the device with the given shortcut and id and selects its
			// node. If the filter hides that object, nothing is selected.
			if (dev == null) return;
			foreach (PCD3Object obj in dev.ObjList)
				if (obj.sShortcut == shortcut && obj.nID == nID)
				{
					this.Jump2TreeTag(obj);
					break;
				}
		}

		/// ---------------------------------------------------------------
		/// <summary>jump ot an object by name</summary>
		/// ---------------------------------------------------------------
		public void Jump2Object (PCD3Device dev, string name)
		{
			// The object name is compared against the trimmed argument. The object's own name is
			// not trimmed.
			if (dev == null || name == null) return;
			foreach (PCD3Object obj in dev.ObjList)
				if (obj.sName == name.Trim())
				{
					this.Jump2TreeTag(obj);
					break;
				}
		}

		/// ---------------------------------------------------------------
		/// <summary>jump ot an property by Definition, eg. WR.ADR</summary>
		/// ---------------------------------------------------------------
		public void Jump2Property (object obj, string sDefinition)
		{
            // The property is looked up on the given device or object before the jump. Any other
            // type leaves prop null, and only the tree jump happens.
            PCD3Property prop = null;
            if (obj is PCD3Device)
            {
                PCD3Device dev = obj as PCD3Device;
                prop = dev.GetProperty(sDefinition);
            }
            else if (obj is PCD3Object)
            {
                PCD3Object o = obj as PCD3Object;
                prop = o.GetProperty(sDefinition);
            }
			// Order matters: selecting the tree node refills the list first, and only then can the
			// property's row be found.
			this.Jump2TreeTag(obj);
			this.Jump2Property(prop);
		}

		/// ---------------------------------------------------------------
		/// <summary>jump ot an property by name</summary>
		/// ---------------------------------------------------------------
		public void Jump2Property (PCD3Property prop)
		{
			// Rows are matched by Tag reference, so this works only when the property belongs to
			// the node currently listed.
			if (prop == null) return;
			// seek property list for property
			foreach (ListViewItem li in this.lv_Properties.Items)
			{
				if (li.Tag == prop)
				{
					// mark property
					this.lv_Properties.SelectedItems.Clear();
					li.Selected = true;
					this.lv_Properties.Focus();
					li.Focused = true;
					break;
				}
			}
		}
		#endregion

        #region =2=Handling the Pipe to another instance
        /// ---------------------------------------------------------------
        /// <summary>handle the arguments sent by another instance</summary>
        /// ---------------------------------------------------------------
        /// <param name="gotMessage">Arguments under which the tool is executed by the CLI (Project-Path/cputype/preedit/error warnings), separated by '*'</param>
        private void PipeManager_ReceivedMessage(string gotMessage)
        {
            // Pipe messages arrive off the UI thread. The call re-enters itself through Invoke and
            // runs the real work on the form's thread.
            if (this.InvokeRequired)
            {
                Invoke(new Server.PipeManagerAction(this.PipeManager_ReceivedMessage), new object[] { gotMessage }); 
                return;
            }

            // get parameter
            string[] args = gotMessage.Trim().Split(new char[] { '*' },3); // last parameter tells SPLIT to have max 3 entries

            // check if valid
            if (args == null || args.Length != 3)
            {
                return;
            }

            // parse arguments for compiler message
            string arg0 = "";
            string arg1 = "";
            string arg = "";
            for (int i=0; i<args.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        arg0 = args[i];
                        break;
                    case 1:
                        arg1 = args[i];
                        break;
                    default:
                        arg = args[i].Trim();
                        // As in the constructor, only an /ERROR= option is read, and only while a
                        // project file is set.
                        if (arg.StartsWith("/ERROR=") && pcd3Config.sPrjFile != "")
                            sCompiler = arg.Substring(7, arg.Length - 7).Trim('"');
                        break;
                }
            }

            // check if Config are differend
            if (arg0 != pcd3Config.sPrjFile || arg1 != pcd3Config.sCPUPath)
            {
                string message = string.Format(pcd3Config.Texts[TextCtrl.TextId.COMP_MESS_DIFFFILE],
                        arg0, arg1);

                MessageBox.Show(this, message,
                    pcd3Config.Texts[TextCtrl.TextId.WARNING_HEAD], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (bPrjModified)
            {
                // Unsaved edits are only warned about. The compiler message is still shown and
                // navigated to.
                MessageBox.Show(this,
                    pcd3Config.Texts[TextCtrl.TextId.COMP_MESS_FILECHANGED],
                    pcd3Config.Texts[TextCtrl.TextId.WARNING_HEAD], 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
            }


            // show compiler message
            if (pcd3Config.sPrjFile != "")
            {
                if (sCompiler != "")
                {
                    SetMessage(sCompiler, true);
                }
            }
        }

        /// ---------------------------------------------------------------
        /// <summary>send the arguments to the running instance by pipe</summary>
        /// ---------------------------------------------------------------
        /// <param name="args">Arguments under which the tool is executed by the CLI</param>

        public static void SendArguments(string[] args)
        {
            // Arguments are joined with '*' for PipeManager_ReceivedMessage to split again.
            // Example: {"a.bnt", "cpu"} becomes "a.bnt*cpu*", and Trim('*') removes the trailing
            // separator.
            string allArgs = "";
            // parse arguments
            foreach (string arg in args)
            {
                allArgs += arg + "*";
            }

            AppModule.InterProcessComm.IInterProcessConnection cln = null;
            try 
            {
                // "." connects to the pipe on the local machine. The connection is opened, written
                // once and closed again.
                cln = new AppModule.NamedPipes.ClientPipeConnection(Server.PipeManager.PipeName, ".");
                cln.Connect();
                cln.Write(allArgs.Trim('*'));
                cln.Close();
            }
            catch (System.Exception exc)
            {
                // Errors go only to the console. The second instance exits in any case.
                Console.WriteLine("THREAD-ERROR-H: " + exc.Message);
                cln.Dispose();
            }
        }


        #endregion

        #region =2=Message Handling
        /// ---------------------------------------------------------------
        /// <summary>sets the message box in statusbar</summary>
        /// ---------------------------------------------------------------
        private void SetMessage(string mess, bool bNav)
        {
            // split message in sections
            if (mess.StartsWith("Error:") || mess.StartsWith("Warning:"))
            {
                // Messages starting with "Error:" or "Warning:" are split on ':'. The part after
                // the keyword is parsed as a header to decide whether the message is about a
                // device or object, the datalink, or plain text. Any other message is shown
                // unchanged.
                object ret = null;
                string val = null;
                MessType ty = MessType.Text;
                string[] sLines = mess.Trim().Split(':');
                if (sLines != null && sLines.Length > 1)
                {
                    // print error/warning
                    string text = sLines[0] + ": ";

                    // check type of message
                    string[] cmp = BACNetFile.ParseHeader(sLines[1].Trim());
                    // "header" leaves the type as Text, so the whole message is shown as it is.
                    // "data_link", "fd" and "bbmd" mean datalink. Any other header is looked up as
                    // a device or object.
                    if (cmp != null && cmp.Length > 0)
                    {
                        // mark object type in message
                        switch (cmp[0])
                        {
                            case "header":
                                break;
                            case "data_link":
                            case "fd":
                            case "bbmd":
                                ty = MessType.Datalink;
                                break;
                            default:
                                ret = GetHeaderObject(sLines[1].Trim());
                                if (ret is PCD3Device)
                                {
                                    text += pcd3Config.Texts[TextCtrl.TextId.COMP_MESS_DEVICE] + sLines[1].Trim();
                                }
                                else if (ret is PCD3Object)
                                {
                                    text += pcd3Config.Texts[TextCtrl.TextId.COMP_MESS_OBJECT] + sLines[1].Trim();
                                }
                                else
                                {
                                    text += pcd3Config.Texts[TextCtrl.TextId.COMP_MESS_UNKNOWNREF] + sLines[1].Trim();
                                }
                                ty = MessType.Object;
                                break;
                        }
                        // The formatted text is shown only when the message has more than two
                        // ':'-separated parts.
                        if (sLines.Length > 2)
                        {
                            switch (ty)
                            {
                                case MessType.Text:
                                    text = mess;
                                    break;
                                case MessType.Datalink:
                                    text += pcd3Config.Texts[TextCtrl.TextId.COMP_MESS_DATALINK] + sLines[1].Trim() + ": ";
                                    // The parts after the header are joined again with ':' and the
                                    // trailing ':' is removed, so colons inside the message text
                                    // survive the split.
                                    for (int i = 2; i < sLines.Length; i++)
                                    {
                                        text += sLines[i] + ":";
                                    }
                                    text = text.TrimEnd(':');
                                    break;
                                case MessType.Object:
                                    // Exactly three parts: the third is the message text. With
                                    // more, a third part containing a comma is text (quotes
                                    // removed), and one without a comma is a property name, kept
                                    // in val for the jump.
                                    if (sLines.Length == 3)
                                    {
                                        text += " - " + sLines[2];
                                    }
                                    else if (sLines.Length > 3)
                                    {
                                        // property available ?
                                        if (sLines[2].IndexOf(",") > -1)
                                        {
                                            text += " - " + sLines[2].Replace("'", "").Trim();
                                        }
                                        else
                                        {
                                            // property seems to be available
                                            val = sLines[2].Trim().Trim('\'');
                                            text += pcd3Config.Texts[TextCtrl.TextId.COMP_MESS_PROPERTY] + val + " - ";
                                        }
                                        for (int i = 3; i < sLines.Length; i++)
                                        {
                                            text += sLines[i] + ":";
                                        }
                                        text = text.TrimEnd(':');
                                    }
                                    break;
                            }
                            this.sb_Info.Text = text;
                            this.sb_Info.ToolTipText = text;
                        }
                    }
                    else
                    {
                        this.sb_Info.Text = mess;
                        this.sb_Info.ToolTipText = mess;
                    }
                }
                else
                {
                    this.sb_Info.Text = mess;
                    this.sb_Info.ToolTipText = mess;
                }

                // jump ot the correct location
                if (bNav && ty == MessType.Object && OwnedForms.Length == 0)
                {
                    if (ty == MessType.Object && ret != null)
                    {
                        if (val != null && val != "")
                            Jump2Property(ret, val);
                        else
                        {
                            Jump2TreeTag(ret);
                        }
                    }
                }
                else if (bNav && ty == MessType.Datalink && OwnedForms.Length == 0 && !pcd3Config.SimpleMode)
                {
                    // A datalink message opens the datalink dialog. It is skipped in simple mode,
                    // and deferred until Load finishes if needed.
                    if (this.bLoad)
                        this.mi_Datalink_Click(this, new EventArgs());
                    else
                    {
                        this.w4wFor = Wait4What.DataLink;
                        this.timWait4Load.Enabled = true;
                    }
                }
            } // otherwise only simple text
            else
            {
                this.sb_Info.Text = mess;
                this.sb_Info.ToolTipText = mess;
            }
        }

        /// ---------------------------------------------------------------
        /// <summary>Timer-Event used to wait until the form is loaded</summary>
        /// though the timer is disabled, but windows sends an event
        /// ---------------------------------------------------------------
        private void timWait4Load_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // With SynchronizingObject set to the form, Elapsed runs on the UI thread. Before Load
            // has finished, each tick does nothing and the timer keeps running.
            if (this.bLoad && !this._bDone)
            {
                this._bDone = true;
                this.timWait4Load.Enabled = false;
                // Close releases the timer for good, so each form instance runs at most one
                // deferred action.
                this.timWait4Load.Close(); // disable timer
                // Only the last value written to w4wFor runs. A datalink request set after a
                // NewDev request replaces it.
                switch (this.w4wFor)
                {
                    case Wait4What.NewDev:
                        this.NewDevice(true);
                        break;
                    case Wait4What.DataLink:
                        this.mi_Datalink_Click(this, new EventArgs());
                        break;
                }
            }
        }

        /// ---------------------------------------------------------------
        /// <summary>find the object where the error occures</summary>
        /// ---------------------------------------------------------------
        private object GetHeaderObject(string sCmd)
        {
            // A two-part header names either the server device itself (its shortcut matches the
            // default server shortcut) or a server object by shortcut and id.
            string[] cmp = BACNetFile.ParseHeader(sCmd);
            if (cmp != null && cmp.GetLength(0) == 2)
            {
                if (cmp[0] == this.pcd3Config.DefaultServerDevice.sShortcut)
                {
                    return this.pcd3Config.GetServerDevice();
                }
            }
            if (cmp.GetLength(0) == 2)
            {
                PCD3Device dev = this.pcd3Config.GetServerDevice();
                if (dev == null) return null;
                foreach (PCD3Object obj in dev.ObjList)
                {
                    if (obj.sShortcut == cmp[0].Trim() && obj.nID.ToString() == cmp[1].Trim())
                    {
                        return (obj);
                    }
                }
            }
            else if (cmp.GetLength(0) == 3)
            {
                PCD3Device device = null;
                foreach (PCD3Device dev in this.pcd3Config.DeviceList)
                {
                    if (dev.nID.ToString() == cmp[0].Trim())
                    {
                        // The loop does not break, so if several devices share the id, the last
                        // one in the list is used.
                        device = dev;
                    }
                }
                if (device == null) return null;
                if (cmp[1] == this.pcd3Config.DefaultClientDevice.sShortcut)
                {
                    return device;
                }
                else
                {
                    foreach (PCD3Object obj in device.ObjList)
                    {
                        string shortFilt = cmp[1].Trim() + "_" + this.pcd3Config.sClientObjShortcut;
                        if (obj.sShortcut == shortFilt && obj.nID.ToString() == cmp[2].Trim())
                        {
                            return (obj);
                        }
                    }
                }
            }
            // Null means the header matched nothing. SetMessage then reports an unknown reference
            // and does not navigate.
            return null;
        }
        #endregion

        #region =2=statusBar-Event handling, navigate to the error location
        /// ---------------------------------------------------------------
        /// <summary>set flag for focused click</summary>
        /// ---------------------------------------------------------------
        private void stBar_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e)
        {
            // Records whether the click hit sb_Info. Only then does a following double-click
            // navigate.
            bsb_Info_Clicked = (e.StatusBarPanel == sb_Info);
        }

        /// -----------------------------------------------------------------
        /// <summary>navigate to the compiler message if doubleclicked</summary>
        /// -----------------------------------------------------------------
        private void stBar_DoubleClick(object sender, System.EventArgs e)
        {
            if (bsb_Info_Clicked)
            {
                // Navigation reuses sCompiler and not the panel text, because the panel holds the
                // reformatted message.
                if (sb_Info.Text.StartsWith("Error") || sb_Info.Text.StartsWith("Warning"))
                {
                    SetMessage(sCompiler, true);
                }
            }
            // The flag is reset after every double-click, so the next navigation needs another
            // click on sb_Info.
            bsb_Info_Clicked = false;
        }

        /// ---------------------------------------------------------------
        /// <summary>reset flag for focused click</summary>
        /// ---------------------------------------------------------------
        private void stBar_Click(object sender, System.EventArgs e)
        {
            bsb_Info_Clicked = false;
        }
        #endregion  

        #region =2=MouseEvent right-click-menu
        /// <summary>
        /// A right-click stores the node under the cursor without changing the selection, so
        /// context-menu commands act on it. Any other button clears the stored node.
        /// </summary>
        private void tv_Device_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			if (e.Button == MouseButtons.Right)
			{
				// HitTest returns a null node when the click hits empty space. Handlers then fall
				// back to the selected node.
				leftSelectedNode = tv_Device.HitTest(e.Location).Node;
			}
			else
			{
				leftSelectedNode = null;
			}
        }
        #endregion
	}
}
