/*
 * Edits the BACnet IP and PTP datalink settings held in the public pcd3Datalink object, as a modal
 * dialog. The caller must set that field before the form loads. The Load handler copies the model
 * into the controls. The add, edit and delete handlers then change only list view rows and text
 * boxes, using small sub-dialogs. Only the OK handler writes back: it rebuilds every model list
 * from the rows and sets DialogResult.OK. Cancel closes without this form touching pcd3Datalink.
 * IP is always on; only PTP can be toggled, and the operating-mode combo decides whether the FD or
 * BBMD group is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GalraRo
{
	/// <summary>
	/// Zusammenfassung für frmBACNetDataLink.
	/// </summary>
	public class frmBACNetDataLink : CallHelpForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.ImageList il_ButtonPics;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gb_DLChoice;
		private System.Windows.Forms.CheckBox cb_IP;
		private System.Windows.Forms.CheckBox cb_PTP;
		private System.Windows.Forms.Label txtENABLE_DATALINK;
		private System.Windows.Forms.TabPage tp_DataLink_IP;
		private System.Windows.Forms.GroupBox gb_FD;
		private System.Windows.Forms.Label la_Static_014;
		private DrataVan.ExtendedComponents.ExtNumericUpDown ud_FD_Port;
		private System.Windows.Forms.Label la_Static_009;
		private System.Windows.Forms.Label la_Static_013;
		private System.Windows.Forms.GroupBox gb_BBMD;
		private System.Windows.Forms.ListView lv_BDT;
		private System.Windows.Forms.ColumnHeader ch_Addr;
		private System.Windows.Forms.ColumnHeader ch_Port;
		private System.Windows.Forms.ColumnHeader ch_Subnet;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.CheckBox cb_OneHop;
		private System.Windows.Forms.ComboBox cb_IP_Modus;
		private DrataVan.ExtendedComponents.ExtNumericUpDown ud_IP_UDPPort;
		private System.Windows.Forms.Label la_Static_002;
		private DrataVan.ExtendedComponents.ExtNumericUpDown ud_IP_NetNo;
		private System.Windows.Forms.Label la_Static_001;
		private System.Windows.Forms.TabPage tp_DataLink_PTP;
		private System.Windows.Forms.Button bu_AddAutoCon;
		private System.Windows.Forms.ListView lv_Remote;
		private System.Windows.Forms.ColumnHeader ch_NetNo;
		private System.Windows.Forms.ColumnHeader ch_RemoteNo;
		private System.Windows.Forms.ColumnHeader ch_RemotePwd;
		private System.Windows.Forms.ListView lv_Pwd;
		private System.Windows.Forms.ColumnHeader ch_Pwd;
		private System.Windows.Forms.TextBox tb_AutoCon;
		private System.Windows.Forms.Label la_Static_017;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label la_Static_016;
		private DrataVan.ExtendedComponents.ExtNumericUpDown ud_ConTO;
		private DrataVan.ExtendedComponents.ExtNumericUpDown ud_IdleTO;
		private System.Windows.Forms.Button bu_DelNo;
		private System.Windows.Forms.Button bu_EditNo;
		private System.Windows.Forms.Button bu_AddNo;
		private System.Windows.Forms.Label la_Static_004;
		private System.Windows.Forms.Button bu_DelPW;
		private System.Windows.Forms.Button bu_EditPW;
		private System.Windows.Forms.Button bu_AddPW;
		private System.Windows.Forms.Label la_Static_005;
		private System.Windows.Forms.TabControl tc_DataLink;
		public System.Windows.Forms.ComboBox cb_SerialPort;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btIPAutocon;
		private System.Windows.Forms.TextBox tbIPAutoCon;
		private System.Windows.Forms.Label txtIPAutoCon;
		private IpBox.IpBox ab_FD_Address;
		/// <summary>
		/// Read in Load and written back in OK on the same instance, so the caller sees the edits
		/// through its own reference; a null value makes Load throw.
		/// </summary>
		public PCD3Datalink pcd3Datalink;

		public frmBACNetDataLink( PCD3Config cfg )
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			SystemTools.ToFlatStyle( Controls );
			// The help key is copied into every sub-dialog this form opens.
			sHelpKey = cfg.Texts[TextCtrl.TextId.HELPKEY_DATALINK];
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBACNetDataLink));
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.il_ButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.gb_DLChoice = new System.Windows.Forms.GroupBox();
			this.cb_PTP = new System.Windows.Forms.CheckBox();
			this.cb_IP = new System.Windows.Forms.CheckBox();
			this.txtENABLE_DATALINK = new System.Windows.Forms.Label();
			this.tp_DataLink_IP = new System.Windows.Forms.TabPage();
			this.btIPAutocon = new System.Windows.Forms.Button();
			this.tbIPAutoCon = new System.Windows.Forms.TextBox();
			this.txtIPAutoCon = new System.Windows.Forms.Label();
			this.gb_FD = new System.Windows.Forms.GroupBox();
			this.ab_FD_Address = new IpBox.IpBox();
			this.la_Static_014 = new System.Windows.Forms.Label();
			this.ud_FD_Port = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.la_Static_009 = new System.Windows.Forms.Label();
			this.la_Static_013 = new System.Windows.Forms.Label();
			this.gb_BBMD = new System.Windows.Forms.GroupBox();
			this.lv_BDT = new System.Windows.Forms.ListView();
			this.ch_Addr = new System.Windows.Forms.ColumnHeader();
			this.ch_Port = new System.Windows.Forms.ColumnHeader();
			this.ch_Subnet = new System.Windows.Forms.ColumnHeader();
			this.bu_Del = new System.Windows.Forms.Button();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.bu_Add = new System.Windows.Forms.Button();
			this.cb_OneHop = new System.Windows.Forms.CheckBox();
			this.cb_IP_Modus = new System.Windows.Forms.ComboBox();
			this.ud_IP_UDPPort = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.la_Static_002 = new System.Windows.Forms.Label();
			this.ud_IP_NetNo = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.tp_DataLink_PTP = new System.Windows.Forms.TabPage();
			this.cb_SerialPort = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.bu_AddAutoCon = new System.Windows.Forms.Button();
			this.lv_Remote = new System.Windows.Forms.ListView();
			this.ch_NetNo = new System.Windows.Forms.ColumnHeader();
			this.ch_RemoteNo = new System.Windows.Forms.ColumnHeader();
			this.ch_RemotePwd = new System.Windows.Forms.ColumnHeader();
			this.lv_Pwd = new System.Windows.Forms.ListView();
			this.ch_Pwd = new System.Windows.Forms.ColumnHeader();
			this.tb_AutoCon = new System.Windows.Forms.TextBox();
			this.la_Static_017 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.la_Static_016 = new System.Windows.Forms.Label();
			this.ud_ConTO = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.ud_IdleTO = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.bu_DelNo = new System.Windows.Forms.Button();
			this.bu_EditNo = new System.Windows.Forms.Button();
			this.bu_AddNo = new System.Windows.Forms.Button();
			this.la_Static_004 = new System.Windows.Forms.Label();
			this.bu_DelPW = new System.Windows.Forms.Button();
			this.bu_EditPW = new System.Windows.Forms.Button();
			this.bu_AddPW = new System.Windows.Forms.Button();
			this.la_Static_005 = new System.Windows.Forms.Label();
			this.tc_DataLink = new System.Windows.Forms.TabControl();
			this.gb_DLChoice.SuspendLayout();
			this.tp_DataLink_IP.SuspendLayout();
			this.gb_FD.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ud_FD_Port)).BeginInit();
			this.gb_BBMD.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ud_IP_UDPPort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_IP_NetNo)).BeginInit();
			this.tp_DataLink_PTP.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ud_ConTO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_IdleTO)).BeginInit();
			this.tc_DataLink.SuspendLayout();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 512);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(362, 4);
			this.pa_Seperator_001.TabIndex = 10;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(297, 524);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(70, 25);
			this.bu_Cancel.TabIndex = 1;
			this.bu_Cancel.Text = "Cancel";
			this.bu_Cancel.Click += new System.EventHandler(this.bu_Cancel_Click);
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_OK.Location = new System.Drawing.Point(217, 524);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(70, 25);
			this.bu_OK.TabIndex = 0;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// il_ButtonPics
			// 
			this.il_ButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_ButtonPics.ImageStream")));
			this.il_ButtonPics.TransparentColor = System.Drawing.Color.Aqua;
			this.il_ButtonPics.Images.SetKeyName(0, "");
			this.il_ButtonPics.Images.SetKeyName(1, "");
			this.il_ButtonPics.Images.SetKeyName(2, "");
			this.il_ButtonPics.Images.SetKeyName(3, "");
			this.il_ButtonPics.Images.SetKeyName(4, "");
			this.il_ButtonPics.Images.SetKeyName(5, "");
			this.il_ButtonPics.Images.SetKeyName(6, "");
			this.il_ButtonPics.Images.SetKeyName(7, "");
			this.il_ButtonPics.Images.SetKeyName(8, "");
			// 
			// gb_DLChoice
			// 
			this.gb_DLChoice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gb_DLChoice.Controls.Add(this.cb_PTP);
			this.gb_DLChoice.Controls.Add(this.cb_IP);
			this.gb_DLChoice.Location = new System.Drawing.Point(8, 8);
			this.gb_DLChoice.Name = "gb_DLChoice";
			this.gb_DLChoice.Size = new System.Drawing.Size(362, 48);
			this.gb_DLChoice.TabIndex = 12;
			this.gb_DLChoice.TabStop = false;
			this.gb_DLChoice.Text = "Datalink";
			// 
			// cb_PTP
			// 
			this.cb_PTP.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.cb_PTP.Location = new System.Drawing.Point(8, 16);
			this.cb_PTP.Name = "cb_PTP";
			this.cb_PTP.Size = new System.Drawing.Size(72, 24);
			this.cb_PTP.TabIndex = 1;
			this.cb_PTP.Text = "PTP";
			this.cb_PTP.Click += new System.EventHandler(this.cb_Type_Click);
			// 
			// cb_IP
			// 
			this.cb_IP.Checked = true;
			this.cb_IP.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_IP.Enabled = false;
			this.cb_IP.Location = new System.Drawing.Point(80, 16);
			this.cb_IP.Name = "cb_IP";
			this.cb_IP.Size = new System.Drawing.Size(56, 24);
			this.cb_IP.TabIndex = 0;
			this.cb_IP.Text = "IP";
			this.cb_IP.Visible = false;
			this.cb_IP.Click += new System.EventHandler(this.cb_Type_Click);
			// 
			// txtENABLE_DATALINK
			// 
			this.txtENABLE_DATALINK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.txtENABLE_DATALINK.Location = new System.Drawing.Point(24, 525);
			this.txtENABLE_DATALINK.Name = "txtENABLE_DATALINK";
			this.txtENABLE_DATALINK.Size = new System.Drawing.Size(128, 23);
			this.txtENABLE_DATALINK.TabIndex = 13;
			this.txtENABLE_DATALINK.Text = "Please select at least one datalink type!";
			this.txtENABLE_DATALINK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtENABLE_DATALINK.Visible = false;
			// 
			// tp_DataLink_IP
			// 
			this.tp_DataLink_IP.Controls.Add(this.btIPAutocon);
			this.tp_DataLink_IP.Controls.Add(this.tbIPAutoCon);
			this.tp_DataLink_IP.Controls.Add(this.txtIPAutoCon);
			this.tp_DataLink_IP.Controls.Add(this.gb_FD);
			this.tp_DataLink_IP.Controls.Add(this.la_Static_013);
			this.tp_DataLink_IP.Controls.Add(this.gb_BBMD);
			this.tp_DataLink_IP.Controls.Add(this.cb_IP_Modus);
			this.tp_DataLink_IP.Controls.Add(this.ud_IP_UDPPort);
			this.tp_DataLink_IP.Controls.Add(this.la_Static_002);
			this.tp_DataLink_IP.Controls.Add(this.ud_IP_NetNo);
			this.tp_DataLink_IP.Controls.Add(this.la_Static_001);
			this.tp_DataLink_IP.ImageIndex = 3;
			this.tp_DataLink_IP.Location = new System.Drawing.Point(4, 22);
			this.tp_DataLink_IP.Name = "tp_DataLink_IP";
			this.tp_DataLink_IP.Size = new System.Drawing.Size(354, 419);
			this.tp_DataLink_IP.TabIndex = 0;
			this.tp_DataLink_IP.Text = "IP";
			this.tp_DataLink_IP.Click += new System.EventHandler(this.tp_DataLink_IP_Click);
			// 
			// btIPAutocon
			// 
			this.btIPAutocon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btIPAutocon.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btIPAutocon.ImageIndex = 1;
			this.btIPAutocon.ImageList = this.il_ButtonPics;
			this.btIPAutocon.Location = new System.Drawing.Point(325, 76);
			this.btIPAutocon.Name = "btIPAutocon";
			this.btIPAutocon.Size = new System.Drawing.Size(20, 20);
			this.btIPAutocon.TabIndex = 4;
			this.btIPAutocon.Text = "...";
			this.btIPAutocon.Click += new System.EventHandler(this.bu_AddIPCon_Click);
			// 
			// tbIPAutoCon
			// 
			this.tbIPAutoCon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbIPAutoCon.Location = new System.Drawing.Point(128, 76);
			this.tbIPAutoCon.Name = "tbIPAutoCon";
			this.tbIPAutoCon.Size = new System.Drawing.Size(197, 20);
			this.tbIPAutoCon.TabIndex = 3;
			// 
			// txtIPAutoCon
			// 
			this.txtIPAutoCon.Location = new System.Drawing.Point(8, 76);
			this.txtIPAutoCon.Name = "txtIPAutoCon";
			this.txtIPAutoCon.Size = new System.Drawing.Size(112, 23);
			this.txtIPAutoCon.TabIndex = 55;
			this.txtIPAutoCon.Text = "Autoconnect:";
			this.txtIPAutoCon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gb_FD
			// 
			this.gb_FD.Controls.Add(this.ab_FD_Address);
			this.gb_FD.Controls.Add(this.la_Static_014);
			this.gb_FD.Controls.Add(this.ud_FD_Port);
			this.gb_FD.Controls.Add(this.la_Static_009);
			this.gb_FD.Location = new System.Drawing.Point(8, 144);
			this.gb_FD.Name = "gb_FD";
			this.gb_FD.Size = new System.Drawing.Size(336, 56);
			this.gb_FD.TabIndex = 26;
			this.gb_FD.TabStop = false;
			this.gb_FD.Text = "Foreign Device (FD)";
			this.gb_FD.Visible = false;
			this.gb_FD.Enter += new System.EventHandler(this.gb_FD_Enter);
			// 
			// ab_FD_Address
			// 
			this.ab_FD_Address.GetIPAddress = ((System.Net.IPAddress)(resources.GetObject("ab_FD_Address.GetIPAddress")));
			this.ab_FD_Address.IP = "0.0.0.0";
			this.ab_FD_Address.Location = new System.Drawing.Point(138, 22);
			this.ab_FD_Address.Name = "ab_FD_Address";
			this.ab_FD_Address.Size = new System.Drawing.Size(112, 26);
			this.ab_FD_Address.TabIndex = 0;
			// 
			// la_Static_014
			// 
			this.la_Static_014.Location = new System.Drawing.Point(17, 24);
			this.la_Static_014.Name = "la_Static_014";
			this.la_Static_014.Size = new System.Drawing.Size(127, 23);
			this.la_Static_014.TabIndex = 5;
			this.la_Static_014.Text = "IP-Address of BBMD:";
			this.la_Static_014.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ud_FD_Port
			// 
			this.ud_FD_Port.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.ud_FD_Port.Location = new System.Drawing.Point(271, 28);
			this.ud_FD_Port.Maximum = new System.Decimal(new int[] {
																	   65535,
																	   0,
																	   0,
																	   0});
			this.ud_FD_Port.Name = "ud_FD_Port";
			this.ud_FD_Port.Size = new System.Drawing.Size(56, 20);
			this.ud_FD_Port.TabIndex = 1;
			this.ud_FD_Port.Value = new System.Decimal(new int[] {
																	  47808,
																	  0,
																	  0,
																	  0});
			// 
			// la_Static_009
			// 
			this.la_Static_009.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.la_Static_009.Location = new System.Drawing.Point(256, 24);
			this.la_Static_009.Name = "la_Static_009";
			this.la_Static_009.Size = new System.Drawing.Size(15, 20);
			this.la_Static_009.TabIndex = 1;
			this.la_Static_009.Text = ":";
			this.la_Static_009.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// la_Static_013
			// 
			this.la_Static_013.Location = new System.Drawing.Point(8, 112);
			this.la_Static_013.Name = "la_Static_013";
			this.la_Static_013.Size = new System.Drawing.Size(96, 24);
			this.la_Static_013.TabIndex = 27;
			this.la_Static_013.Text = "Operating Mode:";
			this.la_Static_013.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gb_BBMD
			// 
			this.gb_BBMD.Controls.Add(this.lv_BDT);
			this.gb_BBMD.Controls.Add(this.bu_Del);
			this.gb_BBMD.Controls.Add(this.bu_Edit);
			this.gb_BBMD.Controls.Add(this.bu_Add);
			this.gb_BBMD.Controls.Add(this.cb_OneHop);
			this.gb_BBMD.Location = new System.Drawing.Point(8, 144);
			this.gb_BBMD.Name = "gb_BBMD";
			this.gb_BBMD.Size = new System.Drawing.Size(336, 272);
			this.gb_BBMD.TabIndex = 26;
			this.gb_BBMD.TabStop = false;
			this.gb_BBMD.Text = "Broadcast Management Device (BBMD)";
			this.gb_BBMD.Visible = false;
			// 
			// lv_BDT
			// 
			this.lv_BDT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lv_BDT.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.ch_Addr,
																					 this.ch_Port,
																					 this.ch_Subnet});
			this.lv_BDT.FullRowSelect = true;
			this.lv_BDT.GridLines = true;
			this.lv_BDT.Location = new System.Drawing.Point(8, 18);
			this.lv_BDT.Name = "lv_BDT";
			this.lv_BDT.Size = new System.Drawing.Size(321, 174);
			this.lv_BDT.TabIndex = 0;
			this.lv_BDT.UseCompatibleStateImageBehavior = false;
			this.lv_BDT.View = System.Windows.Forms.View.Details;
			this.lv_BDT.DoubleClick += new System.EventHandler(this.bu_Edit_Click);
			// 
			// ch_Addr
			// 
			this.ch_Addr.Text = "Address";
			this.ch_Addr.Width = 97;
			// 
			// ch_Port
			// 
			this.ch_Port.Text = "Port";
			this.ch_Port.Width = 46;
			// 
			// ch_Subnet
			// 
			this.ch_Subnet.Text = "Subnet Mask";
			this.ch_Subnet.Width = 100;
			// 
			// bu_Del
			// 
			this.bu_Del.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Del.ImageIndex = 2;
			this.bu_Del.ImageList = this.il_ButtonPics;
			this.bu_Del.Location = new System.Drawing.Point(239, 200);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 3;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// bu_Edit
			// 
			this.bu_Edit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.bu_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Edit.ImageIndex = 1;
			this.bu_Edit.ImageList = this.il_ButtonPics;
			this.bu_Edit.Location = new System.Drawing.Point(123, 200);
			this.bu_Edit.Name = "bu_Edit";
			this.bu_Edit.Size = new System.Drawing.Size(88, 25);
			this.bu_Edit.TabIndex = 2;
			this.bu_Edit.Text = "Edit";
			this.bu_Edit.Click += new System.EventHandler(this.bu_Edit_Click);
			// 
			// bu_Add
			// 
			this.bu_Add.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Add.ImageIndex = 0;
			this.bu_Add.ImageList = this.il_ButtonPics;
			this.bu_Add.Location = new System.Drawing.Point(8, 200);
			this.bu_Add.Name = "bu_Add";
			this.bu_Add.Size = new System.Drawing.Size(89, 25);
			this.bu_Add.TabIndex = 1;
			this.bu_Add.Text = "Add";
			this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
			// 
			// cb_OneHop
			// 
			this.cb_OneHop.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cb_OneHop.Location = new System.Drawing.Point(8, 232);
			this.cb_OneHop.Name = "cb_OneHop";
			this.cb_OneHop.Size = new System.Drawing.Size(304, 32);
			this.cb_OneHop.TabIndex = 4;
			this.cb_OneHop.Text = "Apply direct broadcast in own IP subnet (one hop)";
			// 
			// cb_IP_Modus
			// 
			this.cb_IP_Modus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_IP_Modus.ItemHeight = 13;
			this.cb_IP_Modus.Items.AddRange(new object[] {
															 "Simple Device (Default)",
															 "Foreign Device (FD)",
															 "Broadcast Management Device (BBMD)"});
			this.cb_IP_Modus.Location = new System.Drawing.Point(128, 112);
			this.cb_IP_Modus.Name = "cb_IP_Modus";
			this.cb_IP_Modus.Size = new System.Drawing.Size(216, 21);
			this.cb_IP_Modus.TabIndex = 5;
			this.cb_IP_Modus.SelectedIndexChanged += new System.EventHandler(this.cb_Modus_SelectedIndexChanged);
			// 
			// ud_IP_UDPPort
			// 
			this.ud_IP_UDPPort.Location = new System.Drawing.Point(256, 40);
			this.ud_IP_UDPPort.Maximum = new System.Decimal(new int[] {
																		  65535,
																		  0,
																		  0,
																		  0});
			this.ud_IP_UDPPort.Name = "ud_IP_UDPPort";
			this.ud_IP_UDPPort.Size = new System.Drawing.Size(91, 20);
			this.ud_IP_UDPPort.TabIndex = 2;
			this.ud_IP_UDPPort.Value = new System.Decimal(new int[] {
																		47808,
																		0,
																		0,
																		0});
			// 
			// la_Static_002
			// 
			this.la_Static_002.Location = new System.Drawing.Point(8, 40);
			this.la_Static_002.Name = "la_Static_002";
			this.la_Static_002.Size = new System.Drawing.Size(216, 23);
			this.la_Static_002.TabIndex = 2;
			this.la_Static_002.Text = "UDP Port:";
			this.la_Static_002.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ud_IP_NetNo
			// 
			this.ud_IP_NetNo.Location = new System.Drawing.Point(256, 8);
			this.ud_IP_NetNo.Maximum = new System.Decimal(new int[] {
																		65535,
																		0,
																		0,
																		0});
			this.ud_IP_NetNo.Name = "ud_IP_NetNo";
			this.ud_IP_NetNo.Size = new System.Drawing.Size(91, 20);
			this.ud_IP_NetNo.TabIndex = 1;
			// 
			// la_Static_001
			// 
			this.la_Static_001.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.la_Static_001.Location = new System.Drawing.Point(8, 8);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(216, 24);
			this.la_Static_001.TabIndex = 0;
			this.la_Static_001.Text = "Network No:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tp_DataLink_PTP
			// 
			this.tp_DataLink_PTP.Controls.Add(this.cb_SerialPort);
			this.tp_DataLink_PTP.Controls.Add(this.label2);
			this.tp_DataLink_PTP.Controls.Add(this.bu_AddAutoCon);
			this.tp_DataLink_PTP.Controls.Add(this.lv_Remote);
			this.tp_DataLink_PTP.Controls.Add(this.lv_Pwd);
			this.tp_DataLink_PTP.Controls.Add(this.tb_AutoCon);
			this.tp_DataLink_PTP.Controls.Add(this.la_Static_017);
			this.tp_DataLink_PTP.Controls.Add(this.label1);
			this.tp_DataLink_PTP.Controls.Add(this.la_Static_016);
			this.tp_DataLink_PTP.Controls.Add(this.ud_ConTO);
			this.tp_DataLink_PTP.Controls.Add(this.ud_IdleTO);
			this.tp_DataLink_PTP.Controls.Add(this.bu_DelNo);
			this.tp_DataLink_PTP.Controls.Add(this.bu_EditNo);
			this.tp_DataLink_PTP.Controls.Add(this.bu_AddNo);
			this.tp_DataLink_PTP.Controls.Add(this.la_Static_004);
			this.tp_DataLink_PTP.Controls.Add(this.bu_DelPW);
			this.tp_DataLink_PTP.Controls.Add(this.bu_EditPW);
			this.tp_DataLink_PTP.Controls.Add(this.bu_AddPW);
			this.tp_DataLink_PTP.Controls.Add(this.la_Static_005);
			this.tp_DataLink_PTP.ImageIndex = 5;
			this.tp_DataLink_PTP.Location = new System.Drawing.Point(4, 22);
			this.tp_DataLink_PTP.Name = "tp_DataLink_PTP";
			this.tp_DataLink_PTP.Size = new System.Drawing.Size(354, 419);
			this.tp_DataLink_PTP.TabIndex = 1;
			this.tp_DataLink_PTP.Text = "PTP";
			// 
			// cb_SerialPort
			// 
			this.cb_SerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_SerialPort.Items.AddRange(new object[] {
															   "0",
															   "1"});
			this.cb_SerialPort.Location = new System.Drawing.Point(232, 24);
			this.cb_SerialPort.Name = "cb_SerialPort";
			this.cb_SerialPort.Size = new System.Drawing.Size(112, 21);
			this.cb_SerialPort.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.TabIndex = 54;
			this.label2.Text = "LANVEREX SerialPort:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bu_AddAutoCon
			// 
			this.bu_AddAutoCon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_AddAutoCon.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.bu_AddAutoCon.ImageIndex = 1;
			this.bu_AddAutoCon.ImageList = this.il_ButtonPics;
			this.bu_AddAutoCon.Location = new System.Drawing.Point(325, 88);
			this.bu_AddAutoCon.Name = "bu_AddAutoCon";
			this.bu_AddAutoCon.Size = new System.Drawing.Size(20, 20);
			this.bu_AddAutoCon.TabIndex = 53;
			this.bu_AddAutoCon.Text = "...";
			this.bu_AddAutoCon.Click += new System.EventHandler(this.bu_AddAutoCon_Click);
			// 
			// lv_Remote
			// 
			this.lv_Remote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lv_Remote.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.ch_NetNo,
																						this.ch_RemoteNo,
																						this.ch_RemotePwd});
			this.lv_Remote.FullRowSelect = true;
			this.lv_Remote.GridLines = true;
			this.lv_Remote.Location = new System.Drawing.Point(128, 272);
			this.lv_Remote.Name = "lv_Remote";
			this.lv_Remote.Size = new System.Drawing.Size(217, 120);
			this.lv_Remote.TabIndex = 12;
			this.lv_Remote.UseCompatibleStateImageBehavior = false;
			this.lv_Remote.View = System.Windows.Forms.View.Details;
			this.lv_Remote.DoubleClick += new System.EventHandler(this.bu_EditNo_Click);
			// 
			// ch_NetNo
			// 
			this.ch_NetNo.Text = "Network No";
			this.ch_NetNo.Width = 33;
			// 
			// ch_RemoteNo
			// 
			this.ch_RemoteNo.Text = "Phone No";
			this.ch_RemoteNo.Width = 95;
			// 
			// ch_RemotePwd
			// 
			this.ch_RemotePwd.Text = "Password";
			// 
			// lv_Pwd
			// 
			this.lv_Pwd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lv_Pwd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.ch_Pwd});
			this.lv_Pwd.FullRowSelect = true;
			this.lv_Pwd.GridLines = true;
			this.lv_Pwd.Location = new System.Drawing.Point(128, 136);
			this.lv_Pwd.Name = "lv_Pwd";
			this.lv_Pwd.Size = new System.Drawing.Size(217, 120);
			this.lv_Pwd.TabIndex = 8;
			this.lv_Pwd.UseCompatibleStateImageBehavior = false;
			this.lv_Pwd.View = System.Windows.Forms.View.Details;
			this.lv_Pwd.DoubleClick += new System.EventHandler(this.bu_EditPW_Click);
			// 
			// ch_Pwd
			// 
			this.ch_Pwd.Text = "Password";
			this.ch_Pwd.Width = 190;
			// 
			// tb_AutoCon
			// 
			this.tb_AutoCon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tb_AutoCon.Location = new System.Drawing.Point(128, 88);
			this.tb_AutoCon.Name = "tb_AutoCon";
			this.tb_AutoCon.Size = new System.Drawing.Size(197, 20);
			this.tb_AutoCon.TabIndex = 4;
			// 
			// la_Static_017
			// 
			this.la_Static_017.Location = new System.Drawing.Point(8, 88);
			this.la_Static_017.Name = "la_Static_017";
			this.la_Static_017.Size = new System.Drawing.Size(112, 23);
			this.la_Static_017.TabIndex = 49;
			this.la_Static_017.Text = "Autoconnect:";
			this.la_Static_017.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(210, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 23);
			this.label1.TabIndex = 48;
			this.label1.Text = "Idle Timeout:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_016
			// 
			this.la_Static_016.Location = new System.Drawing.Point(8, 56);
			this.la_Static_016.Name = "la_Static_016";
			this.la_Static_016.Size = new System.Drawing.Size(112, 23);
			this.la_Static_016.TabIndex = 47;
			this.la_Static_016.Text = "Connect Timeout:";
			this.la_Static_016.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ud_ConTO
			// 
			this.ud_ConTO.Location = new System.Drawing.Point(128, 56);
			this.ud_ConTO.Maximum = new System.Decimal(new int[] {
																	 10000,
																	 0,
																	 0,
																	 0});
			this.ud_ConTO.Name = "ud_ConTO";
			this.ud_ConTO.Size = new System.Drawing.Size(64, 20);
			this.ud_ConTO.TabIndex = 2;
			// 
			// ud_IdleTO
			// 
			this.ud_IdleTO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ud_IdleTO.Location = new System.Drawing.Point(281, 56);
			this.ud_IdleTO.Maximum = new System.Decimal(new int[] {
																	  10000,
																	  0,
																	  0,
																	  0});
			this.ud_IdleTO.Name = "ud_IdleTO";
			this.ud_IdleTO.Size = new System.Drawing.Size(64, 20);
			this.ud_IdleTO.TabIndex = 3;
			// 
			// bu_DelNo
			// 
			this.bu_DelNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_DelNo.ImageIndex = 2;
			this.bu_DelNo.ImageList = this.il_ButtonPics;
			this.bu_DelNo.Location = new System.Drawing.Point(8, 360);
			this.bu_DelNo.Name = "bu_DelNo";
			this.bu_DelNo.Size = new System.Drawing.Size(112, 25);
			this.bu_DelNo.TabIndex = 11;
			this.bu_DelNo.Text = "Delete";
			this.bu_DelNo.Click += new System.EventHandler(this.bu_DelNo_Click);
			// 
			// bu_EditNo
			// 
			this.bu_EditNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_EditNo.ImageIndex = 1;
			this.bu_EditNo.ImageList = this.il_ButtonPics;
			this.bu_EditNo.Location = new System.Drawing.Point(8, 328);
			this.bu_EditNo.Name = "bu_EditNo";
			this.bu_EditNo.Size = new System.Drawing.Size(112, 25);
			this.bu_EditNo.TabIndex = 10;
			this.bu_EditNo.Text = "Edit";
			this.bu_EditNo.Click += new System.EventHandler(this.bu_EditNo_Click);
			// 
			// bu_AddNo
			// 
			this.bu_AddNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_AddNo.ImageIndex = 0;
			this.bu_AddNo.ImageList = this.il_ButtonPics;
			this.bu_AddNo.Location = new System.Drawing.Point(8, 296);
			this.bu_AddNo.Name = "bu_AddNo";
			this.bu_AddNo.Size = new System.Drawing.Size(112, 25);
			this.bu_AddNo.TabIndex = 9;
			this.bu_AddNo.Text = "Add";
			this.bu_AddNo.Click += new System.EventHandler(this.bu_AddNo_Click);
			// 
			// la_Static_004
			// 
			this.la_Static_004.Location = new System.Drawing.Point(8, 272);
			this.la_Static_004.Name = "la_Static_004";
			this.la_Static_004.Size = new System.Drawing.Size(120, 16);
			this.la_Static_004.TabIndex = 36;
			this.la_Static_004.Text = "Phone Number (OUT):";
			// 
			// bu_DelPW
			// 
			this.bu_DelPW.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_DelPW.ImageIndex = 2;
			this.bu_DelPW.ImageList = this.il_ButtonPics;
			this.bu_DelPW.Location = new System.Drawing.Point(8, 224);
			this.bu_DelPW.Name = "bu_DelPW";
			this.bu_DelPW.Size = new System.Drawing.Size(112, 25);
			this.bu_DelPW.TabIndex = 7;
			this.bu_DelPW.Text = "Delete";
			this.bu_DelPW.Click += new System.EventHandler(this.bu_DelPW_Click);
			// 
			// bu_EditPW
			// 
			this.bu_EditPW.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_EditPW.ImageIndex = 1;
			this.bu_EditPW.ImageList = this.il_ButtonPics;
			this.bu_EditPW.Location = new System.Drawing.Point(8, 192);
			this.bu_EditPW.Name = "bu_EditPW";
			this.bu_EditPW.Size = new System.Drawing.Size(112, 25);
			this.bu_EditPW.TabIndex = 6;
			this.bu_EditPW.Text = "Edit";
			this.bu_EditPW.Click += new System.EventHandler(this.bu_EditPW_Click);
			// 
			// bu_AddPW
			// 
			this.bu_AddPW.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_AddPW.ImageIndex = 0;
			this.bu_AddPW.ImageList = this.il_ButtonPics;
			this.bu_AddPW.Location = new System.Drawing.Point(8, 160);
			this.bu_AddPW.Name = "bu_AddPW";
			this.bu_AddPW.Size = new System.Drawing.Size(112, 25);
			this.bu_AddPW.TabIndex = 5;
			this.bu_AddPW.Text = "Add";
			this.bu_AddPW.Click += new System.EventHandler(this.bu_AddPW_Click);
			// 
			// la_Static_005
			// 
			this.la_Static_005.Location = new System.Drawing.Point(8, 136);
			this.la_Static_005.Name = "la_Static_005";
			this.la_Static_005.Size = new System.Drawing.Size(112, 16);
			this.la_Static_005.TabIndex = 31;
			this.la_Static_005.Text = "Password (IN):";
			// 
			// tc_DataLink
			// 
			this.tc_DataLink.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tc_DataLink.Controls.Add(this.tp_DataLink_IP);
			this.tc_DataLink.Controls.Add(this.tp_DataLink_PTP);
			this.tc_DataLink.ImageList = this.il_ButtonPics;
			this.tc_DataLink.ItemSize = new System.Drawing.Size(43, 18);
			this.tc_DataLink.Location = new System.Drawing.Point(8, 64);
			this.tc_DataLink.Name = "tc_DataLink";
			this.tc_DataLink.SelectedIndex = 0;
			this.tc_DataLink.Size = new System.Drawing.Size(362, 445);
			this.tc_DataLink.TabIndex = 11;
			// 
			// frmBACNetDataLink
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(375, 559);
			this.Controls.Add(this.txtENABLE_DATALINK);
			this.Controls.Add(this.gb_DLChoice);
			this.Controls.Add(this.tc_DataLink);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACNetDataLink";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DataLink";
			this.Load += new System.EventHandler(this.frmBACNetPTP_Load);
			this.gb_DLChoice.ResumeLayout(false);
			this.tp_DataLink_IP.ResumeLayout(false);
			this.tp_DataLink_IP.PerformLayout();
			this.gb_FD.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ud_FD_Port)).EndInit();
			this.gb_BBMD.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ud_IP_UDPPort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_IP_NetNo)).EndInit();
			this.tp_DataLink_PTP.ResumeLayout(false);
			this.tp_DataLink_PTP.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ud_ConTO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_IdleTO)).EndInit();
			this.tc_DataLink.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the controls from pcd3Datalink, then syncs tab state and the visible IP group,
		/// because those depend on the checkbox and combo values set here.
		/// </summary>
		private void frmBACNetPTP_Load(object sender, System.EventArgs e)
		{
			// Forced on whatever ip.bEnable holds; cb_IP is hidden and disabled, so IP cannot be
			// switched off in this dialog.
			cb_IP.Checked = true;
			cb_PTP.Checked = pcd3Datalink.ptp.bEnable;

			ud_IP_NetNo.Value = pcd3Datalink.ip.nNetworkNo;
			ud_IP_UDPPort.Value = pcd3Datalink.ip.nUDPPort;
			// Combo items are ordered Simple (0), FD (1), BBMD (2), matching nOPMode; assigning
			// SelectedIndex also raises SelectedIndexChanged, which runs SetOPMode.
			cb_IP_Modus.SelectedIndex = pcd3Datalink.ip.nOPMode;
			tbIPAutoCon.Text = pcd3Datalink.ip.strEnableAutoCon;

			ud_FD_Port.Value = pcd3Datalink.ip.fd.nPort;
			ab_FD_Address.IP = pcd3Datalink.ip.fd.sAddr;

			// BBMD List
			lv_BDT.Items.Clear();
			// The check box holds the inverse of bTwoHop; OK inverts it back.
			cb_OneHop.Checked = !pcd3Datalink.ip.bbmd.bTwoHop;
			// Each row is laid out as address, port and mask, in that order; OK and bu_Edit_Click
			// read them back by subitem index 1 and 2.
			foreach( BACnet_BBMD_ListFormat bbmdlf in pcd3Datalink.ip.bbmd.alAddr )
			{
				ListViewItem li;
				li = new ListViewItem();
				li.Text = bbmdlf.sAddr;
				li.SubItems.Add( bbmdlf.nPort.ToString() );
				li.SubItems.Add( bbmdlf.sMask );
				lv_BDT.Items.Add( li );
			}

			// Out-of-range stored port numbers fall back to the first entry, so the combo always
			// has a selection and the saved nLanverexPort is always 0 or 1.
			if( (pcd3Datalink.ptp.port.nLanverexPort >= 0) && (pcd3Datalink.ptp.port.nLanverexPort <= cb_SerialPort.Items.Count - 1) )
			{
				cb_SerialPort.SelectedIndex = pcd3Datalink.ptp.port.nLanverexPort;
			}
			else
			{
				cb_SerialPort.SelectedIndex = 0;
			}

			ud_ConTO.Value = pcd3Datalink.ptp.nConTimeOut;
			ud_IdleTO.Value = pcd3Datalink.ptp.nIdleTimeOut;
			tb_AutoCon.Text = pcd3Datalink.ptp.sAutoCon;

			foreach( BACnet_PTP_ListPwd lp in pcd3Datalink.ptp.alPwd )
			{
				ListViewItem li;
				li = new ListViewItem();
				li.Text = lp.sPassword;
				lv_Pwd.Items.Add( li );
			}

			// Column 0 holds the network number as text, which OK and bu_EditNo_Click later parse
			// with int.Parse.
			foreach( BACnet_PTP_ListRemote lr in pcd3Datalink.ptp.alRemote )
			{
				ListViewItem li;
				li = new ListViewItem();
				li.Text = lr.nBACnetNo.ToString();
				li.SubItems.Add( lr.sRemoteNo );
				li.SubItems.Add( lr.sPassword );
				lv_Remote.Items.Add( li );
			}

			SetButtons();  
			// Must run after the checkboxes are set, since it reads their Checked state.
			SetTabPages();
			SetOPMode();
		}

		private void bu_Cancel_Click(object sender, System.EventArgs e)
		{
			// Writes nothing to pcd3Datalink, so any row edits made in the dialog are dropped.
			Close();
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// At least one datalink must be enabled, otherwise the dialog stays open after a
			// warning.
			bool bCorrect = false;
			// Throw a MessageBox if both checkboxes are unchecked
			if( cb_IP.Checked ) bCorrect = true;
			if( cb_PTP.Checked == true ) bCorrect = true;
			if( bCorrect == false )
			{
				// The warning text is taken from the hidden txtENABLE_DATALINK label.
				MessageBox.Show( this, txtENABLE_DATALINK.Text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				// bu_OK has no DialogResult set, so returning here keeps the modal dialog open.
				return;
			}

			pcd3Datalink.ip.bEnable = true;
			pcd3Datalink.ptp.bEnable = cb_PTP.Checked;

			// The decimal spinner values are cast to int, within each spinner's 0..Maximum range.
			pcd3Datalink.ip.nNetworkNo = (int)ud_IP_NetNo.Value;
			pcd3Datalink.ip.nUDPPort = (int)ud_IP_UDPPort.Value;
			pcd3Datalink.ip.nOPMode = cb_IP_Modus.SelectedIndex;
			pcd3Datalink.ip.strEnableAutoCon = tbIPAutoCon.Text;

			pcd3Datalink.ip.fd.nPort = (int)ud_FD_Port.Value;
			pcd3Datalink.ip.fd.sAddr = ab_FD_Address.IP;

			pcd3Datalink.ip.bbmd.bTwoHop = !cb_OneHop.Checked;
			// Each model list is cleared and rebuilt from the rows in display order, so deleted
			// rows vanish and edited rows replace the old entries.
			pcd3Datalink.ip.bbmd.alAddr.Clear();
			foreach( ListViewItem li in lv_BDT.Items )
			{
				BACnet_BBMD_ListFormat bbmdlf = new BACnet_BBMD_ListFormat();
				bbmdlf.sAddr = li.Text;
				bbmdlf.sMask = li.SubItems[2].Text;
				bbmdlf.nPort = int.Parse( li.SubItems[1].Text );
				pcd3Datalink.ip.bbmd.alAddr.Add( bbmdlf );
			}

			pcd3Datalink.ptp.nConTimeOut = (int)ud_ConTO.Value;
			pcd3Datalink.ptp.nIdleTimeOut = (int)ud_IdleTO.Value;
			pcd3Datalink.ptp.sAutoCon = tb_AutoCon.Text;

			pcd3Datalink.ptp.alPwd.Clear();
			foreach( ListViewItem li in lv_Pwd.Items )
			{
				BACnet_PTP_ListPwd lp = new BACnet_PTP_ListPwd();
				lp.sPassword = li.Text;
				pcd3Datalink.ptp.alPwd.Add( lp );
			}
			
			pcd3Datalink.ptp.alRemote.Clear();
			foreach( ListViewItem li in lv_Remote.Items )
			{
				BACnet_PTP_ListRemote lr = new BACnet_PTP_ListRemote();
				lr.nBACnetNo = int.Parse( li.Text );
				lr.sRemoteNo = li.SubItems[1].Text;
				lr.sPassword = li.SubItems[2].Text;
				pcd3Datalink.ptp.alRemote.Add( lr );
			}
			// Always 0 or 1, because Load guarantees the combo has a selection.
			pcd3Datalink.ptp.port.nLanverexPort = cb_SerialPort.SelectedIndex;

			// Setting DialogResult closes the modal form and returns OK to the ShowDialog caller.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Shows at most one of the FD and BBMD groups; both sit at the same location, so showing
		/// both would overlap them.
		/// </summary>
		void SetOPMode()
		{
			// No selection is treated as Simple Device. Setting index 0 re-enters this method once
			// through SelectedIndexChanged, and that call returns early.
			if( cb_IP_Modus.SelectedIndex == -1 )
				cb_IP_Modus.SelectedIndex = 0;

			gb_BBMD.Hide();
			gb_FD.Hide();

			if( cb_IP_Modus.SelectedIndex == 0 )  // Simple Device (Default)
				return;
			if( cb_IP_Modus.SelectedIndex == 1 )  // Foreign Device (FD)
				gb_FD.Show();
			if( cb_IP_Modus.SelectedIndex == 2 )  // BBMD
				gb_BBMD.Show();
		}

		void SetButtons()
		{
		}

		/// <summary>
		/// Enables each tab page from its checkbox and swaps its il_ButtonPics image, 3/4 for IP
		/// and 5/6 for PTP.
		/// </summary>
		void SetTabPages()
		{
			if( cb_IP.Checked )
			{
				tp_DataLink_IP.Enabled = true;
				tp_DataLink_IP.ImageIndex = 3;
			}
			else
			{
				tp_DataLink_IP.Enabled = false;
				tp_DataLink_IP.ImageIndex = 4;
			}
			if( cb_PTP.Checked )
			{
				tp_DataLink_PTP.ImageIndex = 5;
				tp_DataLink_PTP.Enabled = true;
			}
			else
			{
				tp_DataLink_PTP.ImageIndex = 6;
				tp_DataLink_PTP.Enabled = false;
			}
		}

		/// <summary>
		/// Shared by both checkboxes; a CheckBox toggles its state before raising Click, so
		/// SetTabPages sees the new value.
		/// </summary>
		private void cb_Type_Click(object sender, System.EventArgs e)
		{
			SetTabPages();
		}

		private void gb_FD_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void cb_Modus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetOPMode();
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			frmBACnetBBMD bbmd = new frmBACnetBBMD();
			bbmd.sHelpKey = sHelpKey;
			bbmd.lv_Scan = this.lv_BDT;
			
			if( bbmd.ShowDialog( this ) == DialogResult.OK )
			{
				ListViewItem li = new ListViewItem();
				string strMask = bbmd.ab_Addr.IP;
				li.Text = strMask.Replace( " ", "" );
				li.SubItems.Add( bbmd.ud_Port.Value.ToString() );
				strMask = bbmd.ab_Mask.IP;
				li.SubItems.Add( strMask.Replace( " ", "" ) );
				lv_BDT.Items.Add( li );
			}
		}

		/// <summary>
		/// Also wired to the list view's DoubleClick. Prefills the sub-dialog from the first
		/// selected row and writes back only on OK; int.Parse throws if the port column is not
		/// numeric.
		/// </summary>
		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			frmBACnetBBMD bbmd = new frmBACnetBBMD();
			bbmd.sHelpKey = sHelpKey;
			if( lv_BDT.SelectedItems.Count == 0 )
				return;
			bbmd.ab_Addr.IP = lv_BDT.SelectedItems[0].Text;
			bbmd.ud_Port.Value = int.Parse( lv_BDT.SelectedItems[0].SubItems[1].Text );
			bbmd.ab_Mask.IP = lv_BDT.SelectedItems[0].SubItems[2].Text;
			if( bbmd.ShowDialog( this ) == DialogResult.OK )
			{
				string strMask = bbmd.ab_Addr.IP;
				lv_BDT.SelectedItems[0].Text = strMask.Replace( " ", "" );
				lv_BDT.SelectedItems[0].SubItems[1].Text = bbmd.ud_Port.Value.ToString();
				strMask = bbmd.ab_Mask.IP;
				lv_BDT.SelectedItems[0].SubItems[2].Text = strMask.Replace( " ", "" );
			}
		}

		/// <summary>
		/// Removes only the first of the selected rows; the model changes only on OK.
		/// </summary>
		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if( lv_BDT.SelectedItems.Count == 0 )
				return;
			lv_BDT.Items.Remove( lv_BDT.SelectedItems[0] );
		}

		/// <summary>
		/// Edits the PTP autoconnect string in frmAutoCon; cancelling leaves the text box
		/// unchanged.
		/// </summary>
		private void bu_AddAutoCon_Click(object sender, System.EventArgs e)
		{
			frmAutoCon frm = new frmAutoCon();
			frm.sHelpKey = sHelpKey;
			frm.sAutoCon = tb_AutoCon.Text;
			if( frm.ShowDialog( this ) == DialogResult.OK )
			{
				tb_AutoCon.Text = frm.sAutoCon;
			}
		}

		/// <summary>
		/// Same flow as bu_AddAutoCon_Click, but for the IP autoconnect text box.
		/// </summary>
		private void bu_AddIPCon_Click(object sender, System.EventArgs e)
		{
			frmAutoCon frm = new frmAutoCon();
			frm.sHelpKey = sHelpKey;
			frm.sAutoCon = tbIPAutoCon.Text;
			if( frm.ShowDialog( this ) == DialogResult.OK )
			{
				tbIPAutoCon.Text = frm.sAutoCon;
			}
		}

		/// <summary>
		/// Appends the entered password as a single-column row of lv_Pwd.
		/// </summary>
		private void bu_AddPW_Click(object sender, System.EventArgs e)
		{
			frmPwdIn frm = new frmPwdIn();
			frm.sHelpKey = sHelpKey;
			if( frm.ShowDialog( this ) == DialogResult.OK )
			{
				ListViewItem li = new ListViewItem();
				li.Text = frm.tb_Pwd.Text;
				lv_Pwd.Items.Add( li );
			}
		}

		/// <summary>
		/// Also runs on double-click; it edits the first selected row in place.
		/// </summary>
		private void bu_EditPW_Click(object sender, System.EventArgs e)
		{
			frmPwdIn frm = new frmPwdIn();
			frm.sHelpKey = sHelpKey;
			if( lv_Pwd.SelectedItems.Count == 0 )
				return;
			frm.tb_Pwd.Text = lv_Pwd.SelectedItems[0].Text;
			if( frm.ShowDialog( this ) == DialogResult.OK )
			{
				lv_Pwd.SelectedItems[0].Text = frm.tb_Pwd.Text;
			}
		}

		private void bu_DelPW_Click(object sender, System.EventArgs e)
		{
			if( lv_Pwd.SelectedItems.Count == 0 )
				return;
			lv_Pwd.Items.Remove( lv_Pwd.SelectedItems[0] );
		}

		/// <summary>
		/// The row columns are network number, phone number and password, matching the order that
		/// bu_OK_Click parses.
		/// </summary>
		private void bu_AddNo_Click(object sender, System.EventArgs e)
		{
			frmRemoteOut frm = new frmRemoteOut();
			frm.sHelpKey = sHelpKey;
			if( frm.ShowDialog( this ) == DialogResult.OK )
			{
				ListViewItem li = new ListViewItem();
				li.Text = frm.ud_NetNo.Value.ToString();
				li.SubItems.Add( frm.tb_RemoteNo.Text );
				li.SubItems.Add( frm.tb_Pwd.Text );
				lv_Remote.Items.Add( li );
			}
		}

		/// <summary>
		/// Prefills from the first selected row, where int.Parse of column 0 throws on non-numeric
		/// text, and writes all three columns back on OK.
		/// </summary>
		private void bu_EditNo_Click(object sender, System.EventArgs e)
		{
			frmRemoteOut frm = new frmRemoteOut();
			frm.sHelpKey = sHelpKey;
			if( lv_Remote.SelectedItems.Count == 0 )
				return;
			frm.ud_NetNo.Value = int.Parse( lv_Remote.SelectedItems[0].Text );
			frm.tb_RemoteNo.Text = lv_Remote.SelectedItems[0].SubItems[1].Text;
			frm.tb_Pwd.Text = lv_Remote.SelectedItems[0].SubItems[2].Text;
			if( frm.ShowDialog( this ) == DialogResult.OK )
			{
				lv_Remote.SelectedItems[0].Text = frm.ud_NetNo.Value.ToString();
				lv_Remote.SelectedItems[0].SubItems[1].Text = frm.tb_RemoteNo.Text;
				lv_Remote.SelectedItems[0].SubItems[2].Text = frm.tb_Pwd.Text;
			}
		}

		/// <summary>
		/// Removes the first selected phone-number row only.
		/// </summary>
		private void bu_DelNo_Click(object sender, System.EventArgs e)
		{
			if( lv_Remote.SelectedItems.Count == 0 )
				return;
			lv_Remote.Items.Remove( lv_Remote.SelectedItems[0] );
		}

		private void tp_DataLink_IP_Click(object sender, System.EventArgs e)
		{
		
		}

	}
}
