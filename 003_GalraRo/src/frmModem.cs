/*
 * Modal dialog for serial port settings: port, baud rate, data bits, stop bits, parity, handshake
 * and an init string. Its combo boxes and text box are public, so the caller fills them before
 * showing the dialog and reads them afterwards. Connection type sits at the same position as the
 * baud rate but starts hidden. OK sets the result to OK. Cancel is both the cancel button and
 * carries a Cancel result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalraRo
{
	/// <summary>
	/// Summary description for frmModem.
	/// </summary>
	public class frmModem : CallHelpForm
	{
		private System.Windows.Forms.Label la_Static_001;
		private System.Windows.Forms.Label la_Static_002;
		private System.Windows.Forms.Label la_Static_003;
		private System.Windows.Forms.Label la_Static_004;
		private System.Windows.Forms.Label la_Static_005;
		private System.Windows.Forms.Label la_Static_006;
		private System.Windows.Forms.Label la_Static_009;
		private System.Windows.Forms.Label la_Static_008;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		/// <summary>
		/// These inputs are public so the caller can set and read them directly. Each is a
		/// drop-down list, so SelectedIndex stays -1 until a value is chosen.
		/// </summary>
		public System.Windows.Forms.ComboBox cb_Port;
		public System.Windows.Forms.ComboBox cb_Baudrate;
		public System.Windows.Forms.ComboBox cb_Databits;
		public System.Windows.Forms.ComboBox cb_Stopbits;
		public System.Windows.Forms.ComboBox cb_Parity;
		public System.Windows.Forms.ComboBox cb_Handshake;
		public System.Windows.Forms.ComboBox cb_ConType;
		public System.Windows.Forms.TextBox tb_Init;
		private System.ComponentModel.Container components = null;

		public frmModem()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, because the controls have to exist before they can
			// be restyled.
			SystemTools.ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not during finalization.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.la_Static_002 = new System.Windows.Forms.Label();
			this.la_Static_003 = new System.Windows.Forms.Label();
			this.la_Static_004 = new System.Windows.Forms.Label();
			this.la_Static_005 = new System.Windows.Forms.Label();
			this.la_Static_006 = new System.Windows.Forms.Label();
			this.la_Static_009 = new System.Windows.Forms.Label();
			this.la_Static_008 = new System.Windows.Forms.Label();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.cb_Port = new System.Windows.Forms.ComboBox();
			this.cb_Baudrate = new System.Windows.Forms.ComboBox();
			this.cb_Databits = new System.Windows.Forms.ComboBox();
			this.cb_Stopbits = new System.Windows.Forms.ComboBox();
			this.cb_Parity = new System.Windows.Forms.ComboBox();
			this.cb_Handshake = new System.Windows.Forms.ComboBox();
			this.cb_ConType = new System.Windows.Forms.ComboBox();
			this.tb_Init = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// la_Static_001
			// 
			this.la_Static_001.Location = new System.Drawing.Point(8, 40);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(136, 23);
			this.la_Static_001.TabIndex = 0;
			this.la_Static_001.Text = "Baudrate:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_002
			// 
			this.la_Static_002.Location = new System.Drawing.Point(8, 72);
			this.la_Static_002.Name = "la_Static_002";
			this.la_Static_002.Size = new System.Drawing.Size(136, 23);
			this.la_Static_002.TabIndex = 1;
			this.la_Static_002.Text = "Databits:";
			this.la_Static_002.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_003
			// 
			this.la_Static_003.Location = new System.Drawing.Point(8, 104);
			this.la_Static_003.Name = "la_Static_003";
			this.la_Static_003.Size = new System.Drawing.Size(136, 23);
			this.la_Static_003.TabIndex = 2;
			this.la_Static_003.Text = "Stopbits:";
			this.la_Static_003.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_004
			// 
			this.la_Static_004.Location = new System.Drawing.Point(8, 136);
			this.la_Static_004.Name = "la_Static_004";
			this.la_Static_004.Size = new System.Drawing.Size(136, 23);
			this.la_Static_004.TabIndex = 3;
			this.la_Static_004.Text = "Parity:";
			this.la_Static_004.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_005
			// 
			this.la_Static_005.Location = new System.Drawing.Point(8, 168);
			this.la_Static_005.Name = "la_Static_005";
			this.la_Static_005.Size = new System.Drawing.Size(136, 23);
			this.la_Static_005.TabIndex = 4;
			this.la_Static_005.Text = "Handshake:";
			this.la_Static_005.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_006
			// 
			this.la_Static_006.Location = new System.Drawing.Point(8, 40);
			this.la_Static_006.Name = "la_Static_006";
			this.la_Static_006.Size = new System.Drawing.Size(136, 23);
			this.la_Static_006.TabIndex = 5;
			this.la_Static_006.Text = "Connection Type:";
			this.la_Static_006.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_006.Visible = false;
			// 
			// la_Static_009
			// 
			this.la_Static_009.Location = new System.Drawing.Point(8, 8);
			this.la_Static_009.Name = "la_Static_009";
			this.la_Static_009.Size = new System.Drawing.Size(136, 23);
			this.la_Static_009.TabIndex = 7;
			this.la_Static_009.Text = "LANVEREX SerialPort:";
			this.la_Static_009.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_008
			// 
			this.la_Static_008.Location = new System.Drawing.Point(8, 200);
			this.la_Static_008.Name = "la_Static_008";
			this.la_Static_008.Size = new System.Drawing.Size(96, 23);
			this.la_Static_008.TabIndex = 8;
			this.la_Static_008.Text = "Init String:";
			this.la_Static_008.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 240);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(256, 4);
			this.pa_Seperator_001.TabIndex = 11;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(192, 256);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 10;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(112, 256);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 9;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// cb_Port
			// 
			this.cb_Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Port.Items.AddRange(new object[] {
														 "0",
														 "1",
														 "2"});
			this.cb_Port.Location = new System.Drawing.Point(176, 8);
			this.cb_Port.Name = "cb_Port";
			this.cb_Port.Size = new System.Drawing.Size(88, 21);
			this.cb_Port.TabIndex = 12;
			// 
			// cb_Baudrate
			// 
			this.cb_Baudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Baudrate.Items.AddRange(new object[] {
															 "300",
															 "1200",
															 "2400",
															 "9600",
															 "19200",
															 "38400",
															 "57600",
															 "115200"});
			this.cb_Baudrate.Location = new System.Drawing.Point(176, 40);
			this.cb_Baudrate.Name = "cb_Baudrate";
			this.cb_Baudrate.Size = new System.Drawing.Size(88, 21);
			this.cb_Baudrate.TabIndex = 13;
			this.cb_Baudrate.Tag = "";
			// 
			// cb_Databits
			// 
			this.cb_Databits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Databits.Items.AddRange(new object[] {
															 "5",
															 "6",
															 "7",
															 "8"});
			this.cb_Databits.Location = new System.Drawing.Point(176, 72);
			this.cb_Databits.Name = "cb_Databits";
			this.cb_Databits.Size = new System.Drawing.Size(88, 21);
			this.cb_Databits.TabIndex = 14;
			// 
			// cb_Stopbits
			// 
			this.cb_Stopbits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Stopbits.Items.AddRange(new object[] {
															 "1",
															 "2"});
			this.cb_Stopbits.Location = new System.Drawing.Point(176, 104);
			this.cb_Stopbits.Name = "cb_Stopbits";
			this.cb_Stopbits.Size = new System.Drawing.Size(88, 21);
			this.cb_Stopbits.TabIndex = 15;
			// 
			// cb_Parity
			// 
			this.cb_Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Parity.Items.AddRange(new object[] {
														   "none",
														   "even",
														   "odd"});
			this.cb_Parity.Location = new System.Drawing.Point(176, 136);
			this.cb_Parity.Name = "cb_Parity";
			this.cb_Parity.Size = new System.Drawing.Size(88, 21);
			this.cb_Parity.TabIndex = 16;
			// 
			// cb_Handshake
			// 
			this.cb_Handshake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Handshake.Items.AddRange(new object[] {
															  "none",
															  "software",
															  "hardware"});
			this.cb_Handshake.Location = new System.Drawing.Point(176, 168);
			this.cb_Handshake.Name = "cb_Handshake";
			this.cb_Handshake.Size = new System.Drawing.Size(88, 21);
			this.cb_Handshake.TabIndex = 17;
			// 
			// cb_ConType
			// 
			this.cb_ConType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_ConType.Items.AddRange(new object[] {
															"cable",
															"modem",
															"remote"});
			this.cb_ConType.Location = new System.Drawing.Point(176, 40);
			this.cb_ConType.Name = "cb_ConType";
			this.cb_ConType.Size = new System.Drawing.Size(88, 21);
			this.cb_ConType.TabIndex = 18;
			this.cb_ConType.Visible = false;
			// 
			// tb_Init
			// 
			this.tb_Init.Location = new System.Drawing.Point(104, 200);
			this.tb_Init.Name = "tb_Init";
			this.tb_Init.Size = new System.Drawing.Size(160, 20);
			this.tb_Init.TabIndex = 19;
			this.tb_Init.Text = "";
			// 
			// frmModem
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(274, 296);
			this.Controls.Add(this.tb_Init);
			this.Controls.Add(this.cb_Handshake);
			this.Controls.Add(this.cb_Parity);
			this.Controls.Add(this.cb_Stopbits);
			this.Controls.Add(this.cb_Databits);
			this.Controls.Add(this.cb_Baudrate);
			this.Controls.Add(this.cb_Port);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.la_Static_008);
			this.Controls.Add(this.la_Static_009);
			this.Controls.Add(this.la_Static_005);
			this.Controls.Add(this.la_Static_004);
			this.Controls.Add(this.la_Static_003);
			this.Controls.Add(this.la_Static_002);
			this.Controls.Add(this.la_Static_001);
			this.Controls.Add(this.cb_ConType);
			this.Controls.Add(this.la_Static_006);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmModem";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Port Parameter";
			this.Load += new System.EventHandler(this.frmModem_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmModem_Load(object sender, System.EventArgs e)
		{
		
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it. No input is validated here, so the
			// caller receives whatever is selected.
			DialogResult = DialogResult.OK;
		}
	}
}
