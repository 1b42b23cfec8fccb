using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace GalraRo {
	/// <summary>
	/// TextCtrl class
	/// 
	/// Description :	This class provides the centralized spy-
	///					container for internationalization - just
	///					add a label with the appropriate name and
	///					text (in the desired language) and use it
	///					by calling for example 
	///					GetText(TextCtrl.TextId.NO_CONFIG_READ);
	/// 
	/// </summary>
	internal class TextCtrl : UserControl {

		#region Label declarations		
		private Label NO_CONFIG_READ;
		private Label ERR_NO_DEV_SELECTED;
		private Label ERR_NO_CLIENT_OBJ;
		private Label ERR_NO_OBJ_TYPE_FOUND;
		private Label ERR_ADDRESS_HEAD;
		private Label ERR_ADDRESS_FORMAT;
		private Label DELETE_ELEMENT;
		private Label UNKNOWN_ERROR;
		private Label ATTENTION_HEAD;
		private Label NO_EDIT_PROP;
		private Label NO_SIMPLE_EDIT_PROP;
		private Label SAVE_PROJ_HEAD;
		private Label SAVE_PROJ;
		
		private Label ERR_FILE_SAVE_HEAD;
		private Label ERR_TEMPLATE_SAVE;
		private Label ERR_WRONG_CONFIG_VERSION;
	
		private Label WARNING_HEAD;
		private Label ERR_IO_HEAD;
		private Label ERR_FILE_IN_USE;
		
		private Label ERROR_HEAD;
		private Label ERR_DEV_ID_EXIST;
		private Label ERR_ENTER_DEV_NAME;
		
		private Label ERR_EDE_IMPORT_EDE;
		private Label ERR_EDE_IMPORT_STATE;
		private Label EDE_ERR_REPORT;
		private Label EDE_ERR_VERSION;
		private Label EDE_ERR_VERSION_NOT_SUPPORTED;
		private Label EDE_ERR_VERSION_INCONSIST;
		private Label EDE_ERR_MANDATORY_INCONSIST;
		private Label EDE_ERR_COLUMN_INCONSIST;
		private Label EDE_ERR_UNKNOWN_TYPE;
		private Label EDE_ERR_OBJCET_INCONSIST;
		
		private Label EDE_ERR_MAND_MISS_CLIENT_DEV;
		private Label EDE_ERR_INVAL_ID_CLIENT_DEV;
		private Label EDE_ERR_MAND_MISS_OBJ;
		private Label EDE_ERR_NO_DEFAULT_OBJ;
		private Label EDE_ERR_INVAL_DEVID_OBJ;
		private Label EDE_ERR_INVAL_ID_OBJ;
		private Label SYMBOL_DLG_DLL_MISS;
		private Label EDE_ERR_DOUBLE_ID_OBJ;
		
		private Label ED_PROP_CORR_ADDRESS;
		private Label ED_PROP_CORR_SYMBOL;
		private Label ERR_FILE_IN_USE_NO_EXPORT;
		private Label ERR_FILE_IN_USE_NO_IMPORT;
		private Label EDE_ERR_EDE_UNKNOWN_FORMAT;
		private Label ERR_BNT_FILE_FORMAT;
		private Label WARN_EXPERT_MODE;
		private Label ERR_ADDRESS_INSTANCE;
		private Label SYM_TUPEL_EMPTY;
		private Label BNT_DEPRECATED_KNOWN;
		private Label BNT_DEPRECATED_UNKNOWN;
		private Label BNT_DEPRECATED_V1;
		private Label TEMPLATE_NOCLIENT_DEV;
		private Label ERR_NEW_OBJ_NO_INDEXER;
		private System.Windows.Forms.Label BNT_DEPRECATED_V2;
		private System.Windows.Forms.Label MESS_MAX_APDU;
		private System.Windows.Forms.Label NO_USER_KEY;
		private System.Windows.Forms.Label COMP_MESS_DEVICE;
		private System.Windows.Forms.Label COMP_MESS_OBJECT;
		private System.Windows.Forms.Label COMP_MESS_UNKNOWNREF;
		private System.Windows.Forms.Label COMP_MESS_PROPERTY;
		private System.Windows.Forms.Label COMP_MESS_DATALINK;
		private System.Windows.Forms.Label COMP_MESS_DIFFFILE;
		private System.Windows.Forms.Label COMP_MESS_FILECHANGED;
		private System.Windows.Forms.Label EXCEL_IMP_ERROR;
		private System.Windows.Forms.Label EXCEL_IMP_NOTFOUND;
		private System.Windows.Forms.Label ERR_COMBINED_PROPMISS;
		private System.Windows.Forms.Label EXC_PARSEOFFSET;
		private System.Windows.Forms.Label OBJ_DESCR;
		private System.Windows.Forms.Label ERR_MAIN_OBJPRESET;
		private System.Windows.Forms.Label ERR_MAIN_DEVPRESET;
		private System.Windows.Forms.Label ERR_MAIN_OBJGROUPPRESET;
		private System.Windows.Forms.Label ERR_MERGE_READ;
		private System.Windows.Forms.Label MERGE_INST_USED;
		private System.Windows.Forms.Label ERR_MERGE_NOFILE;
		private System.Windows.Forms.Label MERGE_OBJNAME_USED;
		private System.Windows.Forms.Label MERGE_SRVINST_DIFFER;
		private System.Windows.Forms.Label MERGE_HEAD;
		private System.Windows.Forms.Label MERGE_ERR_CALL;
		private System.Windows.Forms.Label HELPKEY_NEW_DEVICE;
		private System.Windows.Forms.Label HELPKEY_NEW_OBJECT;
		private System.Windows.Forms.Label HELPKEY_EDIT_PROP;
		private System.Windows.Forms.Label HELPKEY_CONF_GENERAL;
		private System.Windows.Forms.Label HELPKEY_FILTER;
		private System.Windows.Forms.Label HELPKEY_DATALINK;
		private System.Windows.Forms.Label OVERWRITE_PRESET;
		
		#endregion

		#region Other declarations
		private System.ComponentModel.Container components = null;
		#endregion


		#region Constructor, UserControl-Generated Code
		internal TextCtrl() {
			// Required to initialize controls
			InitializeComponent();
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// 
		/// <param name="disposing"> Dispose </param>
		///  
		/// <returns> no returns </returns>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		///  
		/// <returns> no returns </returns>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources =
						new System.ComponentModel.ComponentResourceManager(typeof(TextCtrl));
			this.NO_CONFIG_READ = new System.Windows.Forms.Label();
			this.ERR_NO_DEV_SELECTED = new System.Windows.Forms.Label();
			this.ERR_NO_CLIENT_OBJ = new System.Windows.Forms.Label();
			this.ERR_NO_OBJ_TYPE_FOUND = new System.Windows.Forms.Label();
			this.ERR_ADDRESS_HEAD = new System.Windows.Forms.Label();
			this.ERR_ADDRESS_FORMAT = new System.Windows.Forms.Label();
			this.DELETE_ELEMENT = new System.Windows.Forms.Label();
			this.UNKNOWN_ERROR = new System.Windows.Forms.Label();
			this.ATTENTION_HEAD = new System.Windows.Forms.Label();
			this.NO_EDIT_PROP = new System.Windows.Forms.Label();
			this.NO_SIMPLE_EDIT_PROP = new System.Windows.Forms.Label();
			this.SAVE_PROJ_HEAD = new System.Windows.Forms.Label();
			this.SAVE_PROJ = new System.Windows.Forms.Label();
			this.ERR_FILE_SAVE_HEAD = new System.Windows.Forms.Label();
			this.ERR_TEMPLATE_SAVE = new System.Windows.Forms.Label();
			this.ERR_WRONG_CONFIG_VERSION = new System.Windows.Forms.Label();
			this.WARNING_HEAD = new System.Windows.Forms.Label();
			this.ERR_FILE_IN_USE = new System.Windows.Forms.Label();
			this.ERR_IO_HEAD = new System.Windows.Forms.Label();
			this.ERROR_HEAD = new System.Windows.Forms.Label();
			this.ERR_DEV_ID_EXIST = new System.Windows.Forms.Label();
			this.ERR_ENTER_DEV_NAME = new System.Windows.Forms.Label();
			this.ERR_EDE_IMPORT_EDE = new System.Windows.Forms.Label();
			this.ERR_EDE_IMPORT_STATE = new System.Windows.Forms.Label();
			this.EDE_ERR_REPORT = new System.Windows.Forms.Label();
			this.EDE_ERR_VERSION = new System.Windows.Forms.Label();
			this.EDE_ERR_VERSION_NOT_SUPPORTED = new System.Windows.Forms.Label();
			this.EDE_ERR_VERSION_INCONSIST = new System.Windows.Forms.Label();
			this.EDE_ERR_MANDATORY_INCONSIST = new System.Windows.Forms.Label();
			this.EDE_ERR_COLUMN_INCONSIST = new System.Windows.Forms.Label();
			this.EDE_ERR_UNKNOWN_TYPE = new System.Windows.Forms.Label();
			this.EDE_ERR_OBJCET_INCONSIST = new System.Windows.Forms.Label();
			this.EDE_ERR_MAND_MISS_CLIENT_DEV = new System.Windows.Forms.Label();
			this.EDE_ERR_INVAL_ID_CLIENT_DEV = new System.Windows.Forms.Label();
			this.EDE_ERR_MAND_MISS_OBJ = new System.Windows.Forms.Label();
			this.EDE_ERR_NO_DEFAULT_OBJ = new System.Windows.Forms.Label();
			this.EDE_ERR_INVAL_DEVID_OBJ = new System.Windows.Forms.Label();
			this.EDE_ERR_INVAL_ID_OBJ = new System.Windows.Forms.Label();
			this.EDE_ERR_DOUBLE_ID_OBJ = new System.Windows.Forms.Label();
			this.SYMBOL_DLG_DLL_MISS = new System.Windows.Forms.Label();
			this.ED_PROP_CORR_ADDRESS = new System.Windows.Forms.Label();
			this.ED_PROP_CORR_SYMBOL = new System.Windows.Forms.Label();
			this.ERR_FILE_IN_USE_NO_EXPORT = new System.Windows.Forms.Label();
			this.ERR_FILE_IN_USE_NO_IMPORT = new System.Windows.Forms.Label();
			this.EDE_ERR_EDE_UNKNOWN_FORMAT = new System.Windows.Forms.Label();
			this.ERR_BNT_FILE_FORMAT = new System.Windows.Forms.Label();
			this.WARN_EXPERT_MODE = new System.Windows.Forms.Label();
			this.ERR_ADDRESS_INSTANCE = new System.Windows.Forms.Label();
			this.SYM_TUPEL_EMPTY = new System.Windows.Forms.Label();
			this.BNT_DEPRECATED_KNOWN = new System.Windows.Forms.Label();
			this.BNT_DEPRECATED_UNKNOWN = new System.Windows.Forms.Label();
			this.BNT_DEPRECATED_V1 = new System.Windows.Forms.Label();
			this.TEMPLATE_NOCLIENT_DEV = new System.Windows.Forms.Label();
			this.ERR_NEW_OBJ_NO_INDEXER = new System.Windows.Forms.Label();
			this.BNT_DEPRECATED_V2 = new System.Windows.Forms.Label();
			this.MESS_MAX_APDU = new System.Windows.Forms.Label();
			this.NO_USER_KEY = new System.Windows.Forms.Label();
			this.COMP_MESS_DEVICE = new System.Windows.Forms.Label();
			this.COMP_MESS_OBJECT = new System.Windows.Forms.Label();
			this.COMP_MESS_UNKNOWNREF = new System.Windows.Forms.Label();
			this.COMP_MESS_PROPERTY = new System.Windows.Forms.Label();
			this.COMP_MESS_DATALINK = new System.Windows.Forms.Label();
			this.COMP_MESS_DIFFFILE = new System.Windows.Forms.Label();
			this.COMP_MESS_FILECHANGED = new System.Windows.Forms.Label();
			this.EXCEL_IMP_ERROR = new System.Windows.Forms.Label();
			this.EXCEL_IMP_NOTFOUND = new System.Windows.Forms.Label();
			this.ERR_COMBINED_PROPMISS = new System.Windows.Forms.Label();
			this.EXC_PARSEOFFSET = new System.Windows.Forms.Label();
			this.OBJ_DESCR = new System.Windows.Forms.Label();
			this.ERR_MAIN_OBJPRESET = new System.Windows.Forms.Label();
			this.ERR_MAIN_DEVPRESET = new System.Windows.Forms.Label();
			this.ERR_MAIN_OBJGROUPPRESET = new System.Windows.Forms.Label();
			this.ERR_MERGE_READ = new System.Windows.Forms.Label();
			this.MERGE_INST_USED = new System.Windows.Forms.Label();
			this.ERR_MERGE_NOFILE = new System.Windows.Forms.Label();
			this.MERGE_OBJNAME_USED = new System.Windows.Forms.Label();
			this.MERGE_SRVINST_DIFFER = new System.Windows.Forms.Label();
			this.MERGE_HEAD = new System.Windows.Forms.Label();
			this.MERGE_ERR_CALL = new System.Windows.Forms.Label();
			this.HELPKEY_NEW_DEVICE = new System.Windows.Forms.Label();
			this.HELPKEY_NEW_OBJECT = new System.Windows.Forms.Label();
			this.HELPKEY_EDIT_PROP = new System.Windows.Forms.Label();
			this.HELPKEY_CONF_GENERAL = new System.Windows.Forms.Label();
			this.HELPKEY_FILTER = new System.Windows.Forms.Label();
			this.HELPKEY_DATALINK = new System.Windows.Forms.Label();
			this.OVERWRITE_PRESET = new System.Windows.Forms.Label();
			this.SuspendLayout();

			// 
			// NO_CONFIG_READ
			// 
			this.NO_CONFIG_READ.Location = new System.Drawing.Point(16, 0);
			this.NO_CONFIG_READ.Name = "NO_CONFIG_READ";
			this.NO_CONFIG_READ.Size = new System.Drawing.Size(912, 23);
			this.NO_CONFIG_READ.TabIndex = 0;
			this.NO_CONFIG_READ.Text = "Cannot read GalraRo.bnp!";
			this.NO_CONFIG_READ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_NO_DEV_SELECTED
			// 
			this.ERR_NO_DEV_SELECTED.Location = new System.Drawing.Point(16, 26);
			this.ERR_NO_DEV_SELECTED.Name = "ERR_NO_DEV_SELECTED";
			this.ERR_NO_DEV_SELECTED.Size = new System.Drawing.Size(912, 23);
			this.ERR_NO_DEV_SELECTED.TabIndex = 1;
			this.ERR_NO_DEV_SELECTED.Text = "Error: No Device selected!";
			this.ERR_NO_DEV_SELECTED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_NO_CLIENT_OBJ
			// 
			this.ERR_NO_CLIENT_OBJ.Location = new System.Drawing.Point(16, 52);
			this.ERR_NO_CLIENT_OBJ.Name = "ERR_NO_CLIENT_OBJ";
			this.ERR_NO_CLIENT_OBJ.Size = new System.Drawing.Size(912, 23);
			this.ERR_NO_CLIENT_OBJ.TabIndex = 2;
			this.ERR_NO_CLIENT_OBJ.Text = "Error: No ClientObject found. Clientmode not possible!";
			this.ERR_NO_CLIENT_OBJ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_NO_OBJ_TYPE_FOUND
			// 
			this.ERR_NO_OBJ_TYPE_FOUND.Location = new System.Drawing.Point(16, 78);
			this.ERR_NO_OBJ_TYPE_FOUND.Name = "ERR_NO_OBJ_TYPE_FOUND";
			this.ERR_NO_OBJ_TYPE_FOUND.Size = new System.Drawing.Size(912, 23);
			this.ERR_NO_OBJ_TYPE_FOUND.TabIndex = 3;
			this.ERR_NO_OBJ_TYPE_FOUND.Text = "Error: No Object Type found!@Continue?";
			this.ERR_NO_OBJ_TYPE_FOUND.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_ADDRESS_HEAD
			// 
			this.ERR_ADDRESS_HEAD.Location = new System.Drawing.Point(16, 104);
			this.ERR_ADDRESS_HEAD.Name = "ERR_ADDRESS_HEAD";
			this.ERR_ADDRESS_HEAD.Size = new System.Drawing.Size(912, 23);
			this.ERR_ADDRESS_HEAD.TabIndex = 4;
			this.ERR_ADDRESS_HEAD.Text = "Address Error";
			this.ERR_ADDRESS_HEAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_ADDRESS_FORMAT
			// 
			this.ERR_ADDRESS_FORMAT.Location = new System.Drawing.Point(16, 130);
			this.ERR_ADDRESS_FORMAT.Name = "ERR_ADDRESS_FORMAT";
			this.ERR_ADDRESS_FORMAT.Size = new System.Drawing.Size(912, 23);
			this.ERR_ADDRESS_FORMAT.TabIndex = 5;
			this.ERR_ADDRESS_FORMAT.Text = "Address [{0}] or Name [{1}] already exists!";
			this.ERR_ADDRESS_FORMAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DELETE_ELEMENT
			// 
			this.DELETE_ELEMENT.Location = new System.Drawing.Point(16, 156);
			this.DELETE_ELEMENT.Name = "DELETE_ELEMENT";
			this.DELETE_ELEMENT.Size = new System.Drawing.Size(912, 23);
			this.DELETE_ELEMENT.TabIndex = 6;
			this.DELETE_ELEMENT.Text = "Delete Element: {0} ?";
			this.DELETE_ELEMENT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UNKNOWN_ERROR
			// 
			this.UNKNOWN_ERROR.Location = new System.Drawing.Point(16, 182);
			this.UNKNOWN_ERROR.Name = "UNKNOWN_ERROR";
			this.UNKNOWN_ERROR.Size = new System.Drawing.Size(912, 23);
			this.UNKNOWN_ERROR.TabIndex = 7;
			this.UNKNOWN_ERROR.Text = "Unknown Error!";
			this.UNKNOWN_ERROR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ATTENTION_HEAD
			// 
			this.ATTENTION_HEAD.Location = new System.Drawing.Point(16, 208);
			this.ATTENTION_HEAD.Name = "ATTENTION_HEAD";
			this.ATTENTION_HEAD.Size = new System.Drawing.Size(912, 23);
			this.ATTENTION_HEAD.TabIndex = 8;
			this.ATTENTION_HEAD.Text = "Attention:";
			this.ATTENTION_HEAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NO_EDIT_PROP
			// 
			this.NO_EDIT_PROP.Location = new System.Drawing.Point(16, 234);
			this.NO_EDIT_PROP.Name = "NO_EDIT_PROP";
			this.NO_EDIT_PROP.Size = new System.Drawing.Size(912, 23);
			this.NO_EDIT_PROP.TabIndex = 9;
			this.NO_EDIT_PROP.Text = "This Property is \'read only\'!";
			this.NO_EDIT_PROP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NO_SIMPLE_EDIT_PROP
			// 
			this.NO_SIMPLE_EDIT_PROP.Location = new System.Drawing.Point(16, 260);
			this.NO_SIMPLE_EDIT_PROP.Name = "NO_SIMPLE_EDIT_PROP";
			this.NO_SIMPLE_EDIT_PROP.Size = new System.Drawing.Size(912, 23);
			this.NO_SIMPLE_EDIT_PROP.TabIndex = 10;
			this.NO_SIMPLE_EDIT_PROP.Text = "This Property cannot be edited in Simple User Mode!";
			this.NO_SIMPLE_EDIT_PROP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SAVE_PROJ_HEAD
			// 
			this.SAVE_PROJ_HEAD.Location = new System.Drawing.Point(16, 286);
			this.SAVE_PROJ_HEAD.Name = "SAVE_PROJ_HEAD";
			this.SAVE_PROJ_HEAD.Size = new System.Drawing.Size(912, 23);
			this.SAVE_PROJ_HEAD.TabIndex = 11;
			this.SAVE_PROJ_HEAD.Text = "Save Project";
			this.SAVE_PROJ_HEAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SAVE_PROJ
			// 
			this.SAVE_PROJ.Location = new System.Drawing.Point(16, 312);
			this.SAVE_PROJ.Name = "SAVE_PROJ";
			this.SAVE_PROJ.Size = new System.Drawing.Size(912, 23);
			this.SAVE_PROJ.TabIndex = 12;
			this.SAVE_PROJ.Text = "Do you want to save the current Project ?";
			this.SAVE_PROJ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_FILE_SAVE_HEAD
			// 
			this.ERR_FILE_SAVE_HEAD.Location = new System.Drawing.Point(16, 338);
			this.ERR_FILE_SAVE_HEAD.Name = "ERR_FILE_SAVE_HEAD";
			this.ERR_FILE_SAVE_HEAD.Size = new System.Drawing.Size(912, 23);
			this.ERR_FILE_SAVE_HEAD.TabIndex = 13;
			this.ERR_FILE_SAVE_HEAD.Text = "File Save Error";
			this.ERR_FILE_SAVE_HEAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_TEMPLATE_SAVE
			// 
			this.ERR_TEMPLATE_SAVE.Location = new System.Drawing.Point(16, 364);
			this.ERR_TEMPLATE_SAVE.Name = "ERR_TEMPLATE_SAVE";
			this.ERR_TEMPLATE_SAVE.Size = new System.Drawing.Size(912, 23);
			this.ERR_TEMPLATE_SAVE.TabIndex = 14;
			this.ERR_TEMPLATE_SAVE.Text = "Cannot save Template file!!@ {0}";
			this.ERR_TEMPLATE_SAVE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_WRONG_CONFIG_VERSION
			// 
			this.ERR_WRONG_CONFIG_VERSION.Location = new System.Drawing.Point(16, 390);
			this.ERR_WRONG_CONFIG_VERSION.Name = "ERR_WRONG_CONFIG_VERSION";
			this.ERR_WRONG_CONFIG_VERSION.Size = new System.Drawing.Size(912, 23);
			this.ERR_WRONG_CONFIG_VERSION.TabIndex = 15;
			this.ERR_WRONG_CONFIG_VERSION.Text = "Configuration Format Version {0} does not fit valid format Version {1}!@@Continue?";
			this.ERR_WRONG_CONFIG_VERSION.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WARNING_HEAD
			// 
			this.WARNING_HEAD.Location = new System.Drawing.Point(16, 416);
			this.WARNING_HEAD.Name = "WARNING_HEAD";
			this.WARNING_HEAD.Size = new System.Drawing.Size(912, 23);
			this.WARNING_HEAD.TabIndex = 16;
			this.WARNING_HEAD.Text = "Warning";
			this.WARNING_HEAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_FILE_IN_USE
			// 
			this.ERR_FILE_IN_USE.Location = new System.Drawing.Point(16, 442);
			this.ERR_FILE_IN_USE.Name = "ERR_FILE_IN_USE";
			this.ERR_FILE_IN_USE.Size = new System.Drawing.Size(912, 23);
			this.ERR_FILE_IN_USE.TabIndex = 17;
			this.ERR_FILE_IN_USE.Text = "File {0} is used by another process.@";
			this.ERR_FILE_IN_USE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_IO_HEAD
			// 
			this.ERR_IO_HEAD.Location = new System.Drawing.Point(16, 468);
			this.ERR_IO_HEAD.Name = "ERR_IO_HEAD";
			this.ERR_IO_HEAD.Size = new System.Drawing.Size(912, 23);
			this.ERR_IO_HEAD.TabIndex = 18;
			this.ERR_IO_HEAD.Text = "IO Error";
			this.ERR_IO_HEAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERROR_HEAD
			// 
			this.ERROR_HEAD.Location = new System.Drawing.Point(16, 494);
			this.ERROR_HEAD.Name = "ERROR_HEAD";
			this.ERROR_HEAD.Size = new System.Drawing.Size(912, 23);
			this.ERROR_HEAD.TabIndex = 19;
			this.ERROR_HEAD.Text = "Error!";
			this.ERROR_HEAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_DEV_ID_EXIST
			// 
			this.ERR_DEV_ID_EXIST.Location = new System.Drawing.Point(16, 520);
			this.ERR_DEV_ID_EXIST.Name = "ERR_DEV_ID_EXIST";
			this.ERR_DEV_ID_EXIST.Size = new System.Drawing.Size(912, 23);
			this.ERR_DEV_ID_EXIST.TabIndex = 20;
			this.ERR_DEV_ID_EXIST.Text = "The DeviceID already exists!";
			this.ERR_DEV_ID_EXIST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_ENTER_DEV_NAME
			// 
			this.ERR_ENTER_DEV_NAME.Location = new System.Drawing.Point(16, 546);
			this.ERR_ENTER_DEV_NAME.Name = "ERR_ENTER_DEV_NAME";
			this.ERR_ENTER_DEV_NAME.Size = new System.Drawing.Size(912, 23);
			this.ERR_ENTER_DEV_NAME.TabIndex = 21;
			this.ERR_ENTER_DEV_NAME.Text = "Enter a Devicename!";
			this.ERR_ENTER_DEV_NAME.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_EDE_IMPORT_EDE
			// 
			this.ERR_EDE_IMPORT_EDE.Location = new System.Drawing.Point(16, 572);
			this.ERR_EDE_IMPORT_EDE.Name = "ERR_EDE_IMPORT_EDE";
			this.ERR_EDE_IMPORT_EDE.Size = new System.Drawing.Size(912, 23);
			this.ERR_EDE_IMPORT_EDE.TabIndex = 22;
			this.ERR_EDE_IMPORT_EDE.Text = "Cannot open EDE-File!";
			this.ERR_EDE_IMPORT_EDE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_EDE_IMPORT_STATE
			// 
			this.ERR_EDE_IMPORT_STATE.Location = new System.Drawing.Point(16, 598);
			this.ERR_EDE_IMPORT_STATE.Name = "ERR_EDE_IMPORT_STATE";
			this.ERR_EDE_IMPORT_STATE.Size = new System.Drawing.Size(912, 23);
			this.ERR_EDE_IMPORT_STATE.TabIndex = 23;
			this.ERR_EDE_IMPORT_STATE.Text = "Cannot open State-Text-File!";
			this.ERR_EDE_IMPORT_STATE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_REPORT
			// 
			this.EDE_ERR_REPORT.Location = new System.Drawing.Point(16, 624);
			this.EDE_ERR_REPORT.Name = "EDE_ERR_REPORT";
			this.EDE_ERR_REPORT.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_REPORT.TabIndex = 24;
			this.EDE_ERR_REPORT.Text = "EDE-Import Error Report";
			this.EDE_ERR_REPORT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_VERSION
			// 
			this.EDE_ERR_VERSION.Location = new System.Drawing.Point(16, 650);
			this.EDE_ERR_VERSION.Name = "EDE_ERR_VERSION";
			this.EDE_ERR_VERSION.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_VERSION.TabIndex = 25;
			this.EDE_ERR_VERSION.Text = "EDE Line {0}: Could not determine \"Version of Layout\"!";
			this.EDE_ERR_VERSION.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_VERSION_NOT_SUPPORTED
			// 
			this.EDE_ERR_VERSION_NOT_SUPPORTED.Location = new System.Drawing.Point(16, 676);
			this.EDE_ERR_VERSION_NOT_SUPPORTED.Name = "EDE_ERR_VERSION_NOT_SUPPORTED";
			this.EDE_ERR_VERSION_NOT_SUPPORTED.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_VERSION_NOT_SUPPORTED.TabIndex = 26;
			this.EDE_ERR_VERSION_NOT_SUPPORTED.Text = "EDE Line {0}: Version of Layout not supported!";
			this.EDE_ERR_VERSION_NOT_SUPPORTED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_VERSION_INCONSIST
			// 
			this.EDE_ERR_VERSION_INCONSIST.Location = new System.Drawing.Point(16, 702);
			this.EDE_ERR_VERSION_INCONSIST.Name = "EDE_ERR_VERSION_INCONSIST";
			this.EDE_ERR_VERSION_INCONSIST.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_VERSION_INCONSIST.TabIndex = 27;
			this.EDE_ERR_VERSION_INCONSIST.Text = "EDE Line {0}: Tried to determine Version of Layout, but line is not consistent!";
			this.EDE_ERR_VERSION_INCONSIST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_MANDATORY_INCONSIST
			// 
			this.EDE_ERR_MANDATORY_INCONSIST.Location = new System.Drawing.Point(16, 728);
			this.EDE_ERR_MANDATORY_INCONSIST.Name = "EDE_ERR_MANDATORY_INCONSIST";
			this.EDE_ERR_MANDATORY_INCONSIST.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_MANDATORY_INCONSIST.TabIndex = 28;
			this.EDE_ERR_MANDATORY_INCONSIST.Text = "EDE Line {0}: Tried to determine mandatory columns, but line is not consistent!";
			this.EDE_ERR_MANDATORY_INCONSIST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_COLUMN_INCONSIST
			// 
			this.EDE_ERR_COLUMN_INCONSIST.Location = new System.Drawing.Point(16, 754);
			this.EDE_ERR_COLUMN_INCONSIST.Name = "EDE_ERR_COLUMN_INCONSIST";
			this.EDE_ERR_COLUMN_INCONSIST.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_COLUMN_INCONSIST.TabIndex = 29;
			this.EDE_ERR_COLUMN_INCONSIST.Text = "EDE Line {0}: Tried to determine column header, but line is not consistent!";
			this.EDE_ERR_COLUMN_INCONSIST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_UNKNOWN_TYPE
			// 
			this.EDE_ERR_UNKNOWN_TYPE.Location = new System.Drawing.Point(16, 780);
			this.EDE_ERR_UNKNOWN_TYPE.Name = "EDE_ERR_UNKNOWN_TYPE";
			this.EDE_ERR_UNKNOWN_TYPE.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_UNKNOWN_TYPE.TabIndex = 30;
			this.EDE_ERR_UNKNOWN_TYPE.Text = "EDE Line {0}: Unknown object type {1}!";
			this.EDE_ERR_UNKNOWN_TYPE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_OBJCET_INCONSIST
			// 
			this.EDE_ERR_OBJCET_INCONSIST.Location = new System.Drawing.Point(16, 806);
			this.EDE_ERR_OBJCET_INCONSIST.Name = "EDE_ERR_OBJCET_INCONSIST";
			this.EDE_ERR_OBJCET_INCONSIST.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_OBJCET_INCONSIST.TabIndex = 31;
			this.EDE_ERR_OBJCET_INCONSIST.Text = "EDE Line {0}: Tried to read object line, but line is not consistent!";
			this.EDE_ERR_OBJCET_INCONSIST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_MAND_MISS_CLIENT_DEV
			// 
			this.EDE_ERR_MAND_MISS_CLIENT_DEV.Location = new System.Drawing.Point(16, 832);
			this.EDE_ERR_MAND_MISS_CLIENT_DEV.Name = "EDE_ERR_MAND_MISS_CLIENT_DEV";
			this.EDE_ERR_MAND_MISS_CLIENT_DEV.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_MAND_MISS_CLIENT_DEV.TabIndex = 32;
			this.EDE_ERR_MAND_MISS_CLIENT_DEV.Text = "Construct from EDE: Missing mandatory Field {0} in Client Device, keyname {1}!";
			this.EDE_ERR_MAND_MISS_CLIENT_DEV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_INVAL_ID_CLIENT_DEV
			// 
			this.EDE_ERR_INVAL_ID_CLIENT_DEV.Location = new System.Drawing.Point(16, 858);
			this.EDE_ERR_INVAL_ID_CLIENT_DEV.Name = "EDE_ERR_INVAL_ID_CLIENT_DEV";
			this.EDE_ERR_INVAL_ID_CLIENT_DEV.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_INVAL_ID_CLIENT_DEV.TabIndex = 33;
			this.EDE_ERR_INVAL_ID_CLIENT_DEV.Text = "Construct from EDE: Cannot build Client Device - ID {0} not valid!";
			this.EDE_ERR_INVAL_ID_CLIENT_DEV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_MAND_MISS_OBJ
			// 
			this.EDE_ERR_MAND_MISS_OBJ.Location = new System.Drawing.Point(16, 884);
			this.EDE_ERR_MAND_MISS_OBJ.Name = "EDE_ERR_MAND_MISS_OBJ";
			this.EDE_ERR_MAND_MISS_OBJ.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_MAND_MISS_OBJ.TabIndex = 34;
			this.EDE_ERR_MAND_MISS_OBJ.Text = "Construct from EDE: Missing mandatory Field {0} in Object, keyname {1}!";
			this.EDE_ERR_MAND_MISS_OBJ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_NO_DEFAULT_OBJ
			// 
			this.EDE_ERR_NO_DEFAULT_OBJ.Location = new System.Drawing.Point(16, 910);
			this.EDE_ERR_NO_DEFAULT_OBJ.Name = "EDE_ERR_NO_DEFAULT_OBJ";
			this.EDE_ERR_NO_DEFAULT_OBJ.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_NO_DEFAULT_OBJ.TabIndex = 35;
			this.EDE_ERR_NO_DEFAULT_OBJ.Text = "Construct from EDE: Cannot build Object Id {0}, type {1} - no default object found" +
					"!";
			this.EDE_ERR_NO_DEFAULT_OBJ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_INVAL_DEVID_OBJ
			// 
			this.EDE_ERR_INVAL_DEVID_OBJ.Location = new System.Drawing.Point(16, 936);
			this.EDE_ERR_INVAL_DEVID_OBJ.Name = "EDE_ERR_INVAL_DEVID_OBJ";
			this.EDE_ERR_INVAL_DEVID_OBJ.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_INVAL_DEVID_OBJ.TabIndex = 36;
			this.EDE_ERR_INVAL_DEVID_OBJ.Text = "Construct from EDE: Cannot build Object - Device-ID {0} not valid!";
			this.EDE_ERR_INVAL_DEVID_OBJ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_INVAL_ID_OBJ
			// 
			this.EDE_ERR_INVAL_ID_OBJ.Location = new System.Drawing.Point(16, 962);
			this.EDE_ERR_INVAL_ID_OBJ.Name = "EDE_ERR_INVAL_ID_OBJ";
			this.EDE_ERR_INVAL_ID_OBJ.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_INVAL_ID_OBJ.TabIndex = 37;
			this.EDE_ERR_INVAL_ID_OBJ.Text = "Construct from EDE: Cannot build Object - ID {0} not valid!";
			this.EDE_ERR_INVAL_ID_OBJ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_DOUBLE_ID_OBJ
			// 
			this.EDE_ERR_DOUBLE_ID_OBJ.Location = new System.Drawing.Point(16, 988);
			this.EDE_ERR_DOUBLE_ID_OBJ.Name = "EDE_ERR_DOUBLE_ID_OBJ";
			this.EDE_ERR_DOUBLE_ID_OBJ.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_DOUBLE_ID_OBJ.TabIndex = 38;
			this.EDE_ERR_DOUBLE_ID_OBJ.Text = "Construct from EDE: Cannot build Object - ID {0} already exists in Device {1}!";
			this.EDE_ERR_DOUBLE_ID_OBJ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SYMBOL_DLG_DLL_MISS
			// 
			this.SYMBOL_DLG_DLL_MISS.Location = new System.Drawing.Point(16, 1016);
			this.SYMBOL_DLG_DLL_MISS.Name = "SYMBOL_DLG_DLL_MISS";
			this.SYMBOL_DLG_DLL_MISS.Size = new System.Drawing.Size(912, 23);
			this.SYMBOL_DLG_DLL_MISS.TabIndex = 39;
			this.SYMBOL_DLG_DLL_MISS.Text = "Cannot find SymDlg.dll!";
			this.SYMBOL_DLG_DLL_MISS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ED_PROP_CORR_ADDRESS
			// 
			this.ED_PROP_CORR_ADDRESS.Location = new System.Drawing.Point(16, 1040);
			this.ED_PROP_CORR_ADDRESS.Name = "ED_PROP_CORR_ADDRESS";
			this.ED_PROP_CORR_ADDRESS.Size = new System.Drawing.Size(912, 23);
			this.ED_PROP_CORR_ADDRESS.TabIndex = 40;
			this.ED_PROP_CORR_ADDRESS.Text = "Please enter a correct address!";
			this.ED_PROP_CORR_ADDRESS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ED_PROP_CORR_SYMBOL
			// 
			this.ED_PROP_CORR_SYMBOL.Location = new System.Drawing.Point(16, 1064);
			this.ED_PROP_CORR_SYMBOL.Name = "ED_PROP_CORR_SYMBOL";
			this.ED_PROP_CORR_SYMBOL.Size = new System.Drawing.Size(912, 23);
			this.ED_PROP_CORR_SYMBOL.TabIndex = 41;
			this.ED_PROP_CORR_SYMBOL.Text = "Please enter a correct symbol!";
			this.ED_PROP_CORR_SYMBOL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_FILE_IN_USE_NO_EXPORT
			// 
			this.ERR_FILE_IN_USE_NO_EXPORT.Location = new System.Drawing.Point(16, 1088);
			this.ERR_FILE_IN_USE_NO_EXPORT.Name = "ERR_FILE_IN_USE_NO_EXPORT";
			this.ERR_FILE_IN_USE_NO_EXPORT.Size = new System.Drawing.Size(912, 23);
			this.ERR_FILE_IN_USE_NO_EXPORT.TabIndex = 42;
			this.ERR_FILE_IN_USE_NO_EXPORT.Text = "Cannot complete export!";
			this.ERR_FILE_IN_USE_NO_EXPORT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_FILE_IN_USE_NO_IMPORT
			// 
			this.ERR_FILE_IN_USE_NO_IMPORT.Location = new System.Drawing.Point(16, 1112);
			this.ERR_FILE_IN_USE_NO_IMPORT.Name = "ERR_FILE_IN_USE_NO_IMPORT";
			this.ERR_FILE_IN_USE_NO_IMPORT.Size = new System.Drawing.Size(912, 23);
			this.ERR_FILE_IN_USE_NO_IMPORT.TabIndex = 43;
			this.ERR_FILE_IN_USE_NO_IMPORT.Text = "Cannot import file!";
			this.ERR_FILE_IN_USE_NO_IMPORT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EDE_ERR_EDE_UNKNOWN_FORMAT
			// 
			this.EDE_ERR_EDE_UNKNOWN_FORMAT.Location = new System.Drawing.Point(16, 1136);
			this.EDE_ERR_EDE_UNKNOWN_FORMAT.Name = "EDE_ERR_EDE_UNKNOWN_FORMAT";
			this.EDE_ERR_EDE_UNKNOWN_FORMAT.Size = new System.Drawing.Size(912, 23);
			this.EDE_ERR_EDE_UNKNOWN_FORMAT.TabIndex = 44;
			this.EDE_ERR_EDE_UNKNOWN_FORMAT.Text = "Cannot read EDE-File!@Unknown Format!";
			this.EDE_ERR_EDE_UNKNOWN_FORMAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_BNT_FILE_FORMAT
			// 
			this.ERR_BNT_FILE_FORMAT.Location = new System.Drawing.Point(16, 1159);
			this.ERR_BNT_FILE_FORMAT.Name = "ERR_BNT_FILE_FORMAT";
			this.ERR_BNT_FILE_FORMAT.Size = new System.Drawing.Size(912, 23);
			this.ERR_BNT_FILE_FORMAT.TabIndex = 45;
			this.ERR_BNT_FILE_FORMAT.Text = "Cannot read project file!@Unknown Format!";
			this.ERR_BNT_FILE_FORMAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WARN_EXPERT_MODE
			// 
			this.WARN_EXPERT_MODE.Location = new System.Drawing.Point(16, 1182);
			this.WARN_EXPERT_MODE.Name = "WARN_EXPERT_MODE";
			this.WARN_EXPERT_MODE.Size = new System.Drawing.Size(912, 23);
			this.WARN_EXPERT_MODE.TabIndex = 46;
			this.WARN_EXPERT_MODE.Text = resources.GetString("WARN_EXPERT_MODE.Text");
			this.WARN_EXPERT_MODE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_ADDRESS_INSTANCE
			// 
			this.ERR_ADDRESS_INSTANCE.Location = new System.Drawing.Point(16, 1205);
			this.ERR_ADDRESS_INSTANCE.Name = "ERR_ADDRESS_INSTANCE";
			this.ERR_ADDRESS_INSTANCE.Size = new System.Drawing.Size(912, 23);
			this.ERR_ADDRESS_INSTANCE.TabIndex = 47;
			this.ERR_ADDRESS_INSTANCE.Text = "Address {0} is out of Range!";
			this.ERR_ADDRESS_INSTANCE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SYM_TUPEL_EMPTY
			// 
			this.SYM_TUPEL_EMPTY.Location = new System.Drawing.Point(16, 1228);
			this.SYM_TUPEL_EMPTY.Name = "SYM_TUPEL_EMPTY";
			this.SYM_TUPEL_EMPTY.Size = new System.Drawing.Size(912, 23);
			this.SYM_TUPEL_EMPTY.TabIndex = 48;
			this.SYM_TUPEL_EMPTY.Text = "You have to fill both fields!";
			this.SYM_TUPEL_EMPTY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BNT_DEPRECATED_KNOWN
			// 
			this.BNT_DEPRECATED_KNOWN.Location = new System.Drawing.Point(16, 1251);
			this.BNT_DEPRECATED_KNOWN.Name = "BNT_DEPRECATED_KNOWN";
			this.BNT_DEPRECATED_KNOWN.Size = new System.Drawing.Size(912, 23);
			this.BNT_DEPRECATED_KNOWN.TabIndex = 49;
			this.BNT_DEPRECATED_KNOWN.Text = "The version of this project file is deprecated.@Found version: {0} - Actual " +
					"version {1}.@The Following functionality might be missing:@";
			this.BNT_DEPRECATED_KNOWN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BNT_DEPRECATED_UNKNOWN
			// 
			this.BNT_DEPRECATED_UNKNOWN.Location = new System.Drawing.Point(16, 1274);
			this.BNT_DEPRECATED_UNKNOWN.Name = "BNT_DEPRECATED_UNKNOWN";
			this.BNT_DEPRECATED_UNKNOWN.Size = new System.Drawing.Size(912, 23);
			this.BNT_DEPRECATED_UNKNOWN.TabIndex = 50;
			this.BNT_DEPRECATED_UNKNOWN.Text = "The version of this project file is unknown.@Found Version: {0} - Actual Ver" +
					"sion {1}.";
			this.BNT_DEPRECATED_UNKNOWN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BNT_DEPRECATED_V1
			// 
			this.BNT_DEPRECATED_V1.Location = new System.Drawing.Point(16, 1297);
			this.BNT_DEPRECATED_V1.Name = "BNT_DEPRECATED_V1";
			this.BNT_DEPRECATED_V1.Size = new System.Drawing.Size(912, 23);
			this.BNT_DEPRECATED_V1.TabIndex = 51;
			this.BNT_DEPRECATED_V1.Text = "- Schedule-Object-Consistency: In version 2 schedule-objects are typed@ Your" +
					" schedule-objects might be shown as an untyped default.@ Consult the documen" +
					"tation for further details.@";
			this.BNT_DEPRECATED_V1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TEMPLATE_NOCLIENT_DEV
			// 
			this.TEMPLATE_NOCLIENT_DEV.Location = new System.Drawing.Point(16, 1320);
			this.TEMPLATE_NOCLIENT_DEV.Name = "TEMPLATE_NOCLIENT_DEV";
			this.TEMPLATE_NOCLIENT_DEV.Size = new System.Drawing.Size(912, 23);
			this.TEMPLATE_NOCLIENT_DEV.TabIndex = 52;
			this.TEMPLATE_NOCLIENT_DEV.Text = "You cannot save a preset for a client device!";
			this.TEMPLATE_NOCLIENT_DEV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_NEW_OBJ_NO_INDEXER
			// 
			this.ERR_NEW_OBJ_NO_INDEXER.Location = new System.Drawing.Point(16, 1343);
			this.ERR_NEW_OBJ_NO_INDEXER.Name = "ERR_NEW_OBJ_NO_INDEXER";
			this.ERR_NEW_OBJ_NO_INDEXER.Size = new System.Drawing.Size(912, 23);
			this.ERR_NEW_OBJ_NO_INDEXER.TabIndex = 53;
			this.ERR_NEW_OBJ_NO_INDEXER.Text = "If more than one object is to be created,@{0} has to be inserted in the obje" +
					"ct name.@Adding {0} to the end of the object name.@Continue?";
			this.ERR_NEW_OBJ_NO_INDEXER.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BNT_DEPRECATED_V2
			// 
			this.BNT_DEPRECATED_V2.Location = new System.Drawing.Point(16, 1366);
			this.BNT_DEPRECATED_V2.Name = "BNT_DEPRECATED_V2";
			this.BNT_DEPRECATED_V2.Size = new System.Drawing.Size(912, 23);
			this.BNT_DEPRECATED_V2.TabIndex = 54;
			this.BNT_DEPRECATED_V2.Text = resources.GetString("BNT_DEPRECATED_V2.Text");
			this.BNT_DEPRECATED_V2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MESS_MAX_APDU
			// 
			this.MESS_MAX_APDU.Location = new System.Drawing.Point(16, 1389);
			this.MESS_MAX_APDU.Name = "MESS_MAX_APDU";
			this.MESS_MAX_APDU.Size = new System.Drawing.Size(912, 23);
			this.MESS_MAX_APDU.TabIndex = 55;
			this.MESS_MAX_APDU.Text = "Please select \"Max APDU Length Accepted\" according to your datalink-settings!";
			this.MESS_MAX_APDU.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NO_USER_KEY
			// 
			this.NO_USER_KEY.Location = new System.Drawing.Point(16, 1412);
			this.NO_USER_KEY.Name = "NO_USER_KEY";
			this.NO_USER_KEY.Size = new System.Drawing.Size(912, 23);
			this.NO_USER_KEY.TabIndex = 56;
			this.NO_USER_KEY.Text = "Unable to confirm PG5-Installation.@Please check the installation.";
			this.NO_USER_KEY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// COMP_MESS_DEVICE
			// 
			this.COMP_MESS_DEVICE.Location = new System.Drawing.Point(16, 1435);
			this.COMP_MESS_DEVICE.Name = "COMP_MESS_DEVICE";
			this.COMP_MESS_DEVICE.Size = new System.Drawing.Size(912, 23);
			this.COMP_MESS_DEVICE.TabIndex = 57;
			this.COMP_MESS_DEVICE.Text = "Device ";
			this.COMP_MESS_DEVICE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// COMP_MESS_OBJECT
			// 
			this.COMP_MESS_OBJECT.Location = new System.Drawing.Point(16, 1458);
			this.COMP_MESS_OBJECT.Name = "COMP_MESS_OBJECT";
			this.COMP_MESS_OBJECT.Size = new System.Drawing.Size(912, 23);
			this.COMP_MESS_OBJECT.TabIndex = 57;
			this.COMP_MESS_OBJECT.Text = "Object ";
			this.COMP_MESS_OBJECT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// COMP_MESS_UNKNOWNREF
			// 
			this.COMP_MESS_UNKNOWNREF.Location = new System.Drawing.Point(16, 1481);
			this.COMP_MESS_UNKNOWNREF.Name = "COMP_MESS_UNKNOWNREF";
			this.COMP_MESS_UNKNOWNREF.Size = new System.Drawing.Size(912, 23);
			this.COMP_MESS_UNKNOWNREF.TabIndex = 57;
			this.COMP_MESS_UNKNOWNREF.Text = "Unknown reference ";
			this.COMP_MESS_UNKNOWNREF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// COMP_MESS_PROPERTY
			// 
			this.COMP_MESS_PROPERTY.Location = new System.Drawing.Point(16, 1504);
			this.COMP_MESS_PROPERTY.Name = "COMP_MESS_PROPERTY";
			this.COMP_MESS_PROPERTY.Size = new System.Drawing.Size(912, 23);
			this.COMP_MESS_PROPERTY.TabIndex = 57;
			this.COMP_MESS_PROPERTY.Text = ", Property ";
			this.COMP_MESS_PROPERTY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// COMP_MESS_DATALINK
			// 
			this.COMP_MESS_DATALINK.Location = new System.Drawing.Point(16, 1527);
			this.COMP_MESS_DATALINK.Name = "COMP_MESS_DATALINK";
			this.COMP_MESS_DATALINK.Size = new System.Drawing.Size(912, 23);
			this.COMP_MESS_DATALINK.TabIndex = 57;
			this.COMP_MESS_DATALINK.Text = "Datalink - ";
			this.COMP_MESS_DATALINK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// COMP_MESS_DIFFFILE
			// 
			this.COMP_MESS_DIFFFILE.Location = new System.Drawing.Point(16, 1550);
			this.COMP_MESS_DIFFFILE.Name = "COMP_MESS_DIFFFILE";
			this.COMP_MESS_DIFFFILE.Size = new System.Drawing.Size(912, 23);
			this.COMP_MESS_DIFFFILE.TabIndex = 57;
			this.COMP_MESS_DIFFFILE.Text = "A message was received for the file@{0}, CPU {1}@Please close the configurat" +
					"or and repeat the call.";
			this.COMP_MESS_DIFFFILE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// COMP_MESS_FILECHANGED
			// 
			this.COMP_MESS_FILECHANGED.Location = new System.Drawing.Point(16, 1573);
			this.COMP_MESS_FILECHANGED.Name = "COMP_MESS_FILECHANGED";
			this.COMP_MESS_FILECHANGED.Size = new System.Drawing.Size(912, 23);
			this.COMP_MESS_FILECHANGED.TabIndex = 57;
			this.COMP_MESS_FILECHANGED.Text = "A message was received, but the file has been altered.@The open file might di" +
					"ffer from the one the message refers to.";
			this.COMP_MESS_FILECHANGED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EXCEL_IMP_ERROR
			// 
			this.EXCEL_IMP_ERROR.Location = new System.Drawing.Point(8, 1608);
			this.EXCEL_IMP_ERROR.Name = "EXCEL_IMP_ERROR";
			this.EXCEL_IMP_ERROR.Size = new System.Drawing.Size(912, 23);
			this.EXCEL_IMP_ERROR.TabIndex = 57;
			this.EXCEL_IMP_ERROR.Text = "Error importing project from excel-save.";
			this.EXCEL_IMP_ERROR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EXCEL_IMP_NOTFOUND
			// 
			this.EXCEL_IMP_NOTFOUND.Location = new System.Drawing.Point(8, 1632);
			this.EXCEL_IMP_NOTFOUND.Name = "EXCEL_IMP_NOTFOUND";
			this.EXCEL_IMP_NOTFOUND.Size = new System.Drawing.Size(912, 23);
			this.EXCEL_IMP_NOTFOUND.TabIndex = 57;
			this.EXCEL_IMP_NOTFOUND.Text = "No excel-save found.";
			this.EXCEL_IMP_NOTFOUND.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_COMBINED_PROPMISS
			// 
			this.ERR_COMBINED_PROPMISS.Location = new System.Drawing.Point(8, 1655);
			this.ERR_COMBINED_PROPMISS.Name = "ERR_COMBINED_PROPMISS";
			this.ERR_COMBINED_PROPMISS.Size = new System.Drawing.Size(912, 23);
			this.ERR_COMBINED_PROPMISS.TabIndex = 57;
			this.ERR_COMBINED_PROPMISS.Text = "Unable to find property {0}.@Cannot edit combined property!";
			this.ERR_COMBINED_PROPMISS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EXC_PARSEOFFSET
			// 
			this.EXC_PARSEOFFSET.Location = new System.Drawing.Point(8, 1678);
			this.EXC_PARSEOFFSET.Name = "EXC_PARSEOFFSET";
			this.EXC_PARSEOFFSET.Size = new System.Drawing.Size(912, 23);
			this.EXC_PARSEOFFSET.TabIndex = 57;
			this.EXC_PARSEOFFSET.Text = "Error in preset-definition of Property {0}: {1} Resulting value {2} is invali" +
					"d!";
			this.EXC_PARSEOFFSET.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// OBJ_DESCR
			// 
			this.OBJ_DESCR.Location = new System.Drawing.Point(8, 1701);
			this.OBJ_DESCR.Name = "OBJ_DESCR";
			this.OBJ_DESCR.Size = new System.Drawing.Size(912, 23);
			this.OBJ_DESCR.TabIndex = 57;
			this.OBJ_DESCR.Text = "Object {0}:";
			this.OBJ_DESCR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_MAIN_OBJPRESET
			// 
			this.ERR_MAIN_OBJPRESET.Location = new System.Drawing.Point(8, 1724);
			this.ERR_MAIN_OBJPRESET.Name = "ERR_MAIN_OBJPRESET";
			this.ERR_MAIN_OBJPRESET.Size = new System.Drawing.Size(912, 23);
			this.ERR_MAIN_OBJPRESET.TabIndex = 57;
			this.ERR_MAIN_OBJPRESET.Text = "Error creating object {0}!@{1}@Create anyway?";
			this.ERR_MAIN_OBJPRESET.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_MAIN_DEVPRESET
			// 
			this.ERR_MAIN_DEVPRESET.Location = new System.Drawing.Point(8, 1747);
			this.ERR_MAIN_DEVPRESET.Name = "ERR_MAIN_DEVPRESET";
			this.ERR_MAIN_DEVPRESET.Size = new System.Drawing.Size(912, 23);
			this.ERR_MAIN_DEVPRESET.TabIndex = 57;
			this.ERR_MAIN_DEVPRESET.Text = "Error creating device!@{0}@Create anyway?";
			this.ERR_MAIN_DEVPRESET.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_MAIN_OBJGROUPPRESET
			// 
			this.ERR_MAIN_OBJGROUPPRESET.Location = new System.Drawing.Point(8, 1770);
			this.ERR_MAIN_OBJGROUPPRESET.Name = "ERR_MAIN_OBJGROUPPRESET";
			this.ERR_MAIN_OBJGROUPPRESET.Size = new System.Drawing.Size(912, 23);
			this.ERR_MAIN_OBJGROUPPRESET.TabIndex = 57;
			this.ERR_MAIN_OBJGROUPPRESET.Text = "Error changing object {0}!@{1}@ Create properties of group \"{2}\" anyway?";
			this.ERR_MAIN_OBJGROUPPRESET.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_MERGE_READ
			// 
			this.ERR_MERGE_READ.Location = new System.Drawing.Point(8, 1809);
			this.ERR_MERGE_READ.Name = "ERR_MERGE_READ";
			this.ERR_MERGE_READ.Size = new System.Drawing.Size(912, 23);
			this.ERR_MERGE_READ.TabIndex = 57;
			this.ERR_MERGE_READ.Text = "Error in Upload/Merge!@ Could not read  {0}!";
			this.ERR_MERGE_READ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MERGE_INST_USED
			// 
			this.MERGE_INST_USED.Location = new System.Drawing.Point(8, 1855);
			this.MERGE_INST_USED.Name = "MERGE_INST_USED";
			this.MERGE_INST_USED.Size = new System.Drawing.Size(912, 23);
			this.MERGE_INST_USED.TabIndex = 57;
			this.MERGE_INST_USED.Text = "Instance No. is already in use!";
			this.MERGE_INST_USED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ERR_MERGE_NOFILE
			// 
			this.ERR_MERGE_NOFILE.Location = new System.Drawing.Point(8, 1832);
			this.ERR_MERGE_NOFILE.Name = "ERR_MERGE_NOFILE";
			this.ERR_MERGE_NOFILE.Size = new System.Drawing.Size(912, 23);
			this.ERR_MERGE_NOFILE.TabIndex = 57;
			this.ERR_MERGE_NOFILE.Text = "Error in Upload/Merge!@Input File {0} not found!";
			this.ERR_MERGE_NOFILE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MERGE_OBJNAME_USED
			// 
			this.MERGE_OBJNAME_USED.Location = new System.Drawing.Point(8, 1878);
			this.MERGE_OBJNAME_USED.Name = "MERGE_OBJNAME_USED";
			this.MERGE_OBJNAME_USED.Size = new System.Drawing.Size(912, 23);
			this.MERGE_OBJNAME_USED.TabIndex = 57;
			this.MERGE_OBJNAME_USED.Text = "Object Name is already in use!";
			this.MERGE_OBJNAME_USED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MERGE_SRVINST_DIFFER
			// 
			this.MERGE_SRVINST_DIFFER.Location = new System.Drawing.Point(8, 1901);
			this.MERGE_SRVINST_DIFFER.Name = "MERGE_SRVINST_DIFFER";
			this.MERGE_SRVINST_DIFFER.Size = new System.Drawing.Size(912, 23);
			this.MERGE_SRVINST_DIFFER.TabIndex = 57;
			this.MERGE_SRVINST_DIFFER.Text = "Serverinstances differ:@Upload: {0}, {1}@Project: {2}, {3}@Merge anyway?";
			this.MERGE_SRVINST_DIFFER.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MERGE_HEAD
			// 
			this.MERGE_HEAD.Location = new System.Drawing.Point(8, 1924);
			this.MERGE_HEAD.Name = "MERGE_HEAD";
			this.MERGE_HEAD.Size = new System.Drawing.Size(912, 23);
			this.MERGE_HEAD.TabIndex = 57;
			this.MERGE_HEAD.Text = "Upload/Merge";
			this.MERGE_HEAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MERGE_ERR_CALL
			// 
			this.MERGE_ERR_CALL.Location = new System.Drawing.Point(8, 1947);
			this.MERGE_ERR_CALL.Name = "MERGE_ERR_CALL";
			this.MERGE_ERR_CALL.Size = new System.Drawing.Size(912, 23);
			this.MERGE_ERR_CALL.TabIndex = 57;
			this.MERGE_ERR_CALL.Text = "Error calling {0}!@";
			this.MERGE_ERR_CALL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HELPKEY_NEW_DEVICE
			// 
			this.HELPKEY_NEW_DEVICE.Location = new System.Drawing.Point(8, 1981);
			this.HELPKEY_NEW_DEVICE.Name = "HELPKEY_NEW_DEVICE";
			this.HELPKEY_NEW_DEVICE.Size = new System.Drawing.Size(158, 23);
			this.HELPKEY_NEW_DEVICE.TabIndex = 57;
			this.HELPKEY_NEW_DEVICE.Text = "Adding a new device";
			this.HELPKEY_NEW_DEVICE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HELPKEY_NEW_OBJECT
			// 
			this.HELPKEY_NEW_OBJECT.Location = new System.Drawing.Point(147, 1981);
			this.HELPKEY_NEW_OBJECT.Name = "HELPKEY_NEW_OBJECT";
			this.HELPKEY_NEW_OBJECT.Size = new System.Drawing.Size(112, 23);
			this.HELPKEY_NEW_OBJECT.TabIndex = 57;
			this.HELPKEY_NEW_OBJECT.Text = "Adding a new object";
			this.HELPKEY_NEW_OBJECT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HELPKEY_EDIT_PROP
			// 
			this.HELPKEY_EDIT_PROP.Location = new System.Drawing.Point(265, 1981);
			this.HELPKEY_EDIT_PROP.Name = "HELPKEY_EDIT_PROP";
			this.HELPKEY_EDIT_PROP.Size = new System.Drawing.Size(210, 23);
			this.HELPKEY_EDIT_PROP.TabIndex = 57;
			this.HELPKEY_EDIT_PROP.Text = "Connecting PCD resources to properties";
			this.HELPKEY_EDIT_PROP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HELPKEY_CONF_GENERAL
			// 
			this.HELPKEY_CONF_GENERAL.Location = new System.Drawing.Point(493, 1981);
			this.HELPKEY_CONF_GENERAL.Name = "HELPKEY_CONF_GENERAL";
			this.HELPKEY_CONF_GENERAL.Size = new System.Drawing.Size(84, 23);
			this.HELPKEY_CONF_GENERAL.TabIndex = 57;
			this.HELPKEY_CONF_GENERAL.Text = "Expert mode";
			this.HELPKEY_CONF_GENERAL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HELPKEY_FILTER
			// 
			this.HELPKEY_FILTER.Location = new System.Drawing.Point(611, 1981);
			this.HELPKEY_FILTER.Name = "HELPKEY_FILTER";
			this.HELPKEY_FILTER.Size = new System.Drawing.Size(112, 23);
			this.HELPKEY_FILTER.TabIndex = 57;
			this.HELPKEY_FILTER.Text = "Filter functions";
			this.HELPKEY_FILTER.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HELPKEY_DATALINK
			// 
			this.HELPKEY_DATALINK.Location = new System.Drawing.Point(740, 1981);
			this.HELPKEY_DATALINK.Name = "HELPKEY_DATALINK";
			this.HELPKEY_DATALINK.Size = new System.Drawing.Size(112, 23);
			this.HELPKEY_DATALINK.TabIndex = 57;
			this.HELPKEY_DATALINK.Text = "Data-Link-Layer";
			this.HELPKEY_DATALINK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// OVERWRITE_PRESET
			// 
			this.OVERWRITE_PRESET.Location = new System.Drawing.Point(8, 2013);
			this.OVERWRITE_PRESET.Name = "OVERWRITE_PRESET";
			this.OVERWRITE_PRESET.Size = new System.Drawing.Size(158, 23);
			this.OVERWRITE_PRESET.TabIndex = 57;
			this.OVERWRITE_PRESET.Text = "The Presetfile \"{0}\" already exists.@Overwrite?";
			this.OVERWRITE_PRESET.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextCtrl
			// 
			this.Controls.Add(this.COMP_MESS_DEVICE);
			this.Controls.Add(this.NO_USER_KEY);
			this.Controls.Add(this.MESS_MAX_APDU);
			this.Controls.Add(this.BNT_DEPRECATED_V2);
			this.Controls.Add(this.ERR_NEW_OBJ_NO_INDEXER);
			this.Controls.Add(this.TEMPLATE_NOCLIENT_DEV);
			this.Controls.Add(this.BNT_DEPRECATED_V1);
			this.Controls.Add(this.BNT_DEPRECATED_UNKNOWN);
			this.Controls.Add(this.BNT_DEPRECATED_KNOWN);
			this.Controls.Add(this.SYM_TUPEL_EMPTY);
			this.Controls.Add(this.ERR_ADDRESS_INSTANCE);
			this.Controls.Add(this.WARN_EXPERT_MODE);
			this.Controls.Add(this.ERR_BNT_FILE_FORMAT);
			this.Controls.Add(this.EDE_ERR_EDE_UNKNOWN_FORMAT);
			this.Controls.Add(this.ERR_FILE_IN_USE_NO_IMPORT);
			this.Controls.Add(this.ERR_FILE_IN_USE_NO_EXPORT);
			this.Controls.Add(this.ED_PROP_CORR_SYMBOL);
			this.Controls.Add(this.ED_PROP_CORR_ADDRESS);
			this.Controls.Add(this.SYMBOL_DLG_DLL_MISS);
			this.Controls.Add(this.EDE_ERR_DOUBLE_ID_OBJ);
			this.Controls.Add(this.EDE_ERR_INVAL_ID_OBJ);
			this.Controls.Add(this.EDE_ERR_INVAL_DEVID_OBJ);
			this.Controls.Add(this.EDE_ERR_NO_DEFAULT_OBJ);
			this.Controls.Add(this.EDE_ERR_MAND_MISS_OBJ);
			this.Controls.Add(this.EDE_ERR_INVAL_ID_CLIENT_DEV);
			this.Controls.Add(this.EDE_ERR_MAND_MISS_CLIENT_DEV);
			this.Controls.Add(this.EDE_ERR_OBJCET_INCONSIST);
			this.Controls.Add(this.EDE_ERR_UNKNOWN_TYPE);
			this.Controls.Add(this.EDE_ERR_COLUMN_INCONSIST);
			this.Controls.Add(this.EDE_ERR_MANDATORY_INCONSIST);
			this.Controls.Add(this.EDE_ERR_VERSION_INCONSIST);
			this.Controls.Add(this.EDE_ERR_VERSION_NOT_SUPPORTED);
			this.Controls.Add(this.EDE_ERR_VERSION);
			this.Controls.Add(this.EDE_ERR_REPORT);
			this.Controls.Add(this.ERR_EDE_IMPORT_STATE);
			this.Controls.Add(this.ERR_EDE_IMPORT_EDE);
			this.Controls.Add(this.ERR_ENTER_DEV_NAME);
			this.Controls.Add(this.ERR_DEV_ID_EXIST);
			this.Controls.Add(this.ERROR_HEAD);
			this.Controls.Add(this.ERR_IO_HEAD);
			this.Controls.Add(this.ERR_FILE_IN_USE);
			this.Controls.Add(this.WARNING_HEAD);
			this.Controls.Add(this.ERR_WRONG_CONFIG_VERSION);
			this.Controls.Add(this.ERR_TEMPLATE_SAVE);
			this.Controls.Add(this.ERR_FILE_SAVE_HEAD);
			this.Controls.Add(this.SAVE_PROJ);
			this.Controls.Add(this.SAVE_PROJ_HEAD);
			this.Controls.Add(this.NO_SIMPLE_EDIT_PROP);
			this.Controls.Add(this.NO_EDIT_PROP);
			this.Controls.Add(this.ATTENTION_HEAD);
			this.Controls.Add(this.UNKNOWN_ERROR);
			this.Controls.Add(this.DELETE_ELEMENT);
			this.Controls.Add(this.ERR_ADDRESS_FORMAT);
			this.Controls.Add(this.ERR_ADDRESS_HEAD);
			this.Controls.Add(this.ERR_NO_OBJ_TYPE_FOUND);
			this.Controls.Add(this.ERR_NO_CLIENT_OBJ);
			this.Controls.Add(this.ERR_NO_DEV_SELECTED);
			this.Controls.Add(this.NO_CONFIG_READ);
			this.Controls.Add(this.COMP_MESS_OBJECT);
			this.Controls.Add(this.COMP_MESS_UNKNOWNREF);
			this.Controls.Add(this.COMP_MESS_PROPERTY);
			this.Controls.Add(this.COMP_MESS_DATALINK);
			this.Controls.Add(this.COMP_MESS_DIFFFILE);
			this.Controls.Add(this.COMP_MESS_FILECHANGED);
			this.Controls.Add(this.EXCEL_IMP_ERROR);
			this.Controls.Add(this.ERR_MERGE_NOFILE);
			this.Controls.Add(this.HELPKEY_EDIT_PROP);
			this.Controls.Add(this.HELPKEY_DATALINK);
			this.Controls.Add(this.HELPKEY_FILTER);
			this.Controls.Add(this.HELPKEY_CONF_GENERAL);
			this.Controls.Add(this.HELPKEY_NEW_OBJECT);
			this.Controls.Add(this.OVERWRITE_PRESET);
			this.Controls.Add(this.HELPKEY_NEW_DEVICE);
			this.Controls.Add(this.MERGE_ERR_CALL);
			this.Controls.Add(this.MERGE_HEAD);
			this.Controls.Add(this.MERGE_SRVINST_DIFFER);
			this.Controls.Add(this.MERGE_OBJNAME_USED);
			this.Controls.Add(this.MERGE_INST_USED);
			this.Controls.Add(this.ERR_MERGE_READ);
			this.Controls.Add(this.ERR_MAIN_OBJGROUPPRESET);
			this.Controls.Add(this.ERR_MAIN_DEVPRESET);
			this.Controls.Add(this.ERR_MAIN_OBJPRESET);
			this.Controls.Add(this.OBJ_DESCR);
			this.Controls.Add(this.EXC_PARSEOFFSET);
			this.Controls.Add(this.ERR_COMBINED_PROPMISS);
			this.Controls.Add(this.EXCEL_IMP_NOTFOUND);
			this.Name = "TextCtrl";
			this.Size = new System.Drawing.Size(944, 2074);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Public interface of the spy container

		/// <summary>
		/// Text Id
		/// </summary>
		internal enum TextId {
			NO_CONFIG_READ,
			ERR_NO_DEV_SELECTED,
			ERR_NO_CLIENT_OBJ,
			ERR_NO_OBJ_TYPE_FOUND,
			ERR_ADDRESS_HEAD,
			ERR_ADDRESS_FORMAT,
			DELETE_ELEMENT,
			UNKNOWN_ERROR,
			ATTENTION_HEAD,
			NO_EDIT_PROP,
			NO_SIMPLE_EDIT_PROP,
			SAVE_PROJ_HEAD,
			SAVE_PROJ,
			ERR_FILE_SAVE_HEAD,
			ERR_TEMPLATE_SAVE,
			ERR_WRONG_CONFIG_VERSION,
			WARNING_HEAD,
			ERR_IO_HEAD,
			ERR_FILE_IN_USE,
			ERROR_HEAD,
			ERR_DEV_ID_EXIST,
			ERR_ENTER_DEV_NAME,
			ERR_EDE_IMPORT_EDE,
			ERR_EDE_IMPORT_STATE,
			EDE_ERR_REPORT,
			EDE_ERR_VERSION,
			EDE_ERR_VERSION_NOT_SUPPORTED,
			EDE_ERR_VERSION_INCONSIST,
			EDE_ERR_MANDATORY_INCONSIST,
			EDE_ERR_COLUMN_INCONSIST,
			EDE_ERR_UNKNOWN_TYPE,
			EDE_ERR_OBJCET_INCONSIST,
			EDE_ERR_MAND_MISS_CLIENT_DEV,
			EDE_ERR_INVAL_ID_CLIENT_DEV,
			EDE_ERR_MAND_MISS_OBJ,
			EDE_ERR_NO_DEFAULT_OBJ,
			EDE_ERR_INVAL_ID_OBJ,
			EDE_ERR_INVAL_DEVID_OBJ,
			EDE_ERR_DOUBLE_ID_OBJ,
			SYMBOL_DLG_DLL_MISS,
			ED_PROP_CORR_ADDRESS,
			ED_PROP_CORR_SYMBOL,
			ERR_FILE_IN_USE_NO_EXPORT,
			ERR_FILE_IN_USE_NO_IMPORT,
			EDE_ERR_EDE_UNKNOWN_FORMAT,
			ERR_BNT_FILE_FORMAT,
			WARN_EXPERT_MODE,
			ERR_ADDRESS_INSTANCE,
			SYM_TUPEL_EMPTY,
			BNT_DEPRECATED_KNOWN,
			BNT_DEPRECATED_UNKNOWN,
			BNT_DEPRECATED_V1,
			TEMPLATE_NOCLIENT_DEV,
			ERR_NEW_OBJ_NO_INDEXER,
			BNT_DEPRECATED_V2,
			MESS_MAX_APDU,
			NO_USER_KEY,
			COMP_MESS_DATALINK,
			COMP_MESS_DEVICE,
			COMP_MESS_OBJECT,
			COMP_MESS_PROPERTY,
			COMP_MESS_UNKNOWNREF,
			COMP_MESS_DIFFFILE,
			COMP_MESS_FILECHANGED,
			EXCEL_IMP_ERROR,
			EXCEL_IMP_NOTFOUND,
			ERR_COMBINED_PROPMISS,
			EXC_PARSEOFFSET,
			OBJ_DESCR,
			ERR_MAIN_OBJPRESET,
			ERR_MAIN_DEVPRESET,
			ERR_MAIN_OBJGROUPPRESET,
			ERR_MERGE_READ,
			ERR_MERGE_NOFILE,
			MERGE_INST_USED,
			MERGE_OBJNAME_USED,
			MERGE_SRVINST_DIFFER,
			MERGE_HEAD,
			MERGE_ERR_CALL,
			HELPKEY_NEW_DEVICE,
			HELPKEY_NEW_OBJECT,
			HELPKEY_EDIT_PROP,
			HELPKEY_CONF_GENERAL,
			HELPKEY_FILTER,
			HELPKEY_DATALINK,
			OVERWRITE_PRESET
		}
		#endregion
		
		#region Method to get a text

		/// <summary>
		/// get a text from the controls stored inside the control
		/// Description: The method will get the text to display
		/// </summary>
		/// 
		///<param name = "id"> The id of the text</param>
		///
		///<returns> The text</returns> 
		internal string this[TextId id] 
		{
			get
			{
				return GetText(id);
			}
		}

		/// <summary>
		/// get a text from the controls stored inside the control
		/// Description: The method will get the text to display
		/// </summary>
		/// 
		///<param name = "id"> The id of the text</param>
		///
		///<returns> The text</returns> 
		internal string GetText(TextId id) {
			foreach (Control conLoop in Controls) {
				if (conLoop.Name == id.ToString()) {
					return conLoop.Text.Replace("@", "\n");
				}
			}
			return "";
		}
		#endregion
	}
}
