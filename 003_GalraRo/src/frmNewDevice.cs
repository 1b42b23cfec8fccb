/*
 * Dialog for entering a new device, or editing an existing one: ID, name, client or server mode,
 * and a preset. The caller fills the public fields such as devSelf, bEditDev, bForceServer and the
 * two preset paths before the form loads, and frmNewDevice_Load reads them. The caller reads the
 * results from the public controls. The preset list is filled from *.bnv files in the server and
 * project preset folders, prefixed [S] or [P], and only files for which GetPresetDevice returns a
 * device are listed. OK validates the entries and sets DialogResult to OK.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;


#endregion Using directives

namespace GalraRo
{
	public class frmNewDevice : CallHelpForm
	{
		private Label la_Static_001;
		public TextBox tb_Name;
		private Label la_Static_002;
		private Button bu_OK;
		private Button bu_Cancel;
		private Panel pa_Seperator_001;
		private Label la_Static_003;
		public ComboBox cb_Mask;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// InitializeComponent builds this control's Maximum with the decimal(int[]) constructor,
        /// using only the low word 4194302, so the Maximum is 4194302.
        /// </summary>
        public DrataVan.ExtendedComponents.ExtNumericUpDown ud_ID;
        public System.Windows.Forms.GroupBox gb_CSMode;
        public System.Windows.Forms.RadioButton rb_Client;
        public System.Windows.Forms.RadioButton rb_Server;
        public PCD3Config pcd3Config;
        private Label la_Static_004;
        private Label txtEdit;
        /// <summary>
        /// These fields must be set before the form is shown, because frmNewDevice_Load and
        /// LoadCbMask read them at load time. devSelf is passed with the entered ID to
        /// CheckIfDevExist.
        /// </summary>
        public PCD3Device devSelf = null;
        public bool bEditDev = false;
        public bool bForceServer = false;
        public string sServerPresetPath = "";
        public string sProjectPresetPath = "";

		public frmNewDevice(PCD3Config cfg)
        {
			InitializeComponent();
			SystemTools.ToFlatStyle(this.Controls);
            this.pcd3Config = cfg;
            this.sHelpKey = this.pcd3Config.Texts[TextCtrl.TextId.HELPKEY_NEW_DEVICE];
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.la_Static_001 = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.la_Static_002 = new System.Windows.Forms.Label();
            this.bu_OK = new System.Windows.Forms.Button();
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.cb_Mask = new System.Windows.Forms.ComboBox();
            this.la_Static_003 = new System.Windows.Forms.Label();
            this.gb_CSMode = new System.Windows.Forms.GroupBox();
            this.rb_Server = new System.Windows.Forms.RadioButton();
            this.rb_Client = new System.Windows.Forms.RadioButton();
            this.la_Static_004 = new System.Windows.Forms.Label();
            this.txtEdit = new System.Windows.Forms.Label();
            this.ud_ID = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.ud_ID)).BeginInit();
            this.gb_CSMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // la_Static_001
            // 
            this.la_Static_001.Location = new System.Drawing.Point(8, 64);
            this.la_Static_001.Name = "la_Static_001";
            this.la_Static_001.Size = new System.Drawing.Size(72, 20);
            this.la_Static_001.TabIndex = 7;
            this.la_Static_001.Text = "Device ID:";
            this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(88, 96);
            this.tb_Name.MaxLength = 255;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(160, 20);
            this.tb_Name.TabIndex = 3;
            this.tb_Name.Text = "";
            // 
            // la_Static_002
            // 
            this.la_Static_002.Location = new System.Drawing.Point(8, 96);
            this.la_Static_002.Name = "la_Static_002";
            this.la_Static_002.Size = new System.Drawing.Size(72, 20);
            this.la_Static_002.TabIndex = 8;
            this.la_Static_002.Text = "Name:";
            this.la_Static_002.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bu_OK
            // 
            this.bu_OK.Location = new System.Drawing.Point(96, 176);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.TabIndex = 5;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(176, 176);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.TabIndex = 0;
            this.bu_Cancel.Text = "Cancel";
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(8, 160);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(240, 4);
            this.pa_Seperator_001.TabIndex = 10;
            // 
            // cb_Mask
            // 
            this.cb_Mask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Mask.Location = new System.Drawing.Point(88, 128);
            this.cb_Mask.Name = "cb_Mask";
            this.cb_Mask.Size = new System.Drawing.Size(160, 21);
            this.cb_Mask.TabIndex = 4;
            // 
            // la_Static_003
            // 
            this.la_Static_003.Location = new System.Drawing.Point(8, 128);
            this.la_Static_003.Name = "la_Static_003";
            this.la_Static_003.Size = new System.Drawing.Size(72, 23);
            this.la_Static_003.TabIndex = 9;
            this.la_Static_003.Text = "Preset:";
            this.la_Static_003.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gb_CSMode
            // 
            this.gb_CSMode.Controls.Add(this.rb_Server);
            this.gb_CSMode.Controls.Add(this.rb_Client);
            this.gb_CSMode.Location = new System.Drawing.Point(88, 8);
            this.gb_CSMode.Name = "gb_CSMode";
            this.gb_CSMode.Size = new System.Drawing.Size(160, 48);
            this.gb_CSMode.TabIndex = 1;
            this.gb_CSMode.TabStop = false;
            // 
            // rb_Server
            // 
            this.rb_Server.Checked = true;
            this.rb_Server.Location = new System.Drawing.Point(8, 16);
            this.rb_Server.Name = "rb_Server";
            this.rb_Server.Size = new System.Drawing.Size(72, 24);
            this.rb_Server.TabIndex = 0;
            this.rb_Server.TabStop = true;
            this.rb_Server.Text = "Server";
            this.rb_Server.CheckedChanged += new System.EventHandler(this.rb_Server_CheckedChanged);
            // 
            // rb_Client
            // 
            this.rb_Client.Location = new System.Drawing.Point(96, 16);
            this.rb_Client.Name = "rb_Client";
            this.rb_Client.Size = new System.Drawing.Size(56, 24);
            this.rb_Client.TabIndex = 1;
            this.rb_Client.Text = "Client";
            // 
            // la_Static_004
            // 
            this.la_Static_004.Location = new System.Drawing.Point(8, 16);
            this.la_Static_004.Name = "la_Static_004";
            this.la_Static_004.Size = new System.Drawing.Size(72, 40);
            this.la_Static_004.TabIndex = 6;
            this.la_Static_004.Text = "Client/ServerMode:";
            this.la_Static_004.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtEdit
            // 
            this.txtEdit.Location = new System.Drawing.Point(8, 176);
            this.txtEdit.Name = "txtEdit";
            this.txtEdit.Size = new System.Drawing.Size(80, 23);
            this.txtEdit.TabIndex = 11;
            this.txtEdit.Text = "Edit Device";
            this.txtEdit.Visible = false;
            // 
            // ud_ID
            // 
            this.ud_ID.Location = new System.Drawing.Point(88, 64);
            DrataVan.ExtendedComponents.ExtNumericUpDown i = this.ud_ID;

            System.Int32[] e = new int[4];
            e[0] = 4194302;
            i.Maximum = new decimal(e);
            this.ud_ID.Name = "ud_ID";
            this.ud_ID.Size = new System.Drawing.Size(160, 20);
            this.ud_ID.TabIndex = 2;
            // 
            // frmNewDevice
            // 
            this.AcceptButton = this.bu_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(258, 207);
            this.Controls.Add(this.txtEdit);
            this.Controls.Add(this.la_Static_004);
            this.Controls.Add(this.gb_CSMode);
            this.Controls.Add(this.ud_ID);
            this.Controls.Add(this.la_Static_003);
            this.Controls.Add(this.cb_Mask);
            this.Controls.Add(this.pa_Seperator_001);
            this.Controls.Add(this.bu_Cancel);
            this.Controls.Add(this.bu_OK);
            this.Controls.Add(this.tb_Name);
            this.Controls.Add(this.la_Static_002);
            this.Controls.Add(this.la_Static_001);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewDevice";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Device";
            this.Load += new System.EventHandler(this.frmNewDevice_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ud_ID)).EndInit();
            this.gb_CSMode.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		/// <summary>
		/// The ID check runs first, so a duplicate ID is reported before a missing name. A name is
		/// required only in server mode, so a client device may have an empty name. Either failure
		/// leaves the dialog open.
		/// </summary>
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
            string sErrorHead = pcd3Config.Texts.GetText(TextCtrl.TextId.ERROR_HEAD);

            //Check if ID is already in use
            if (pcd3Config.CheckIfDevExist(this.devSelf, Int32.Parse(ud_ID.Text)))
            {
                MessageBox.Show(this, 
                    pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_DEV_ID_EXIST),
                    sErrorHead, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //Is the name given?
            if (tb_Name.Text == "" && rb_Server.Checked == true)
            {
                MessageBox.Show(this, 
                    pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_ENTER_DEV_NAME), 
                    sErrorHead, MessageBoxButtons.OK, MessageBoxIcon.Error); 
                return;
            }

            this.DialogResult = DialogResult.OK;
		}

        private void frmNewDevice_Load(object sender, System.EventArgs e)
        {
            // Forcing server mode removes every way to cancel: the Cancel button, Esc through
            // CancelButton, the control box, and the client option. Only OK can close the dialog.
            if (this.bForceServer)
            {
                this.bu_Cancel.Enabled = false;
                this.CancelButton = null;
                this.rb_Client.Enabled = false;
                this.ControlBox = false;
            }
            // When editing, the title comes from the hidden txtEdit label. The ID is editable only
            // outside SimpleMode, and the preset list is disabled and not loaded.
            if (this.bEditDev)
            {
                this.Text = txtEdit.Text;
                this.ud_ID.Enabled = !this.pcd3Config.SimpleMode;
                this.cb_Mask.Enabled = false;
            }
            else
            {
                LoadCbMask();
            }
        }

        private void ud_ID_ValueChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Toggling either radio button changes rb_Server, so this runs on every mode switch. Both
        /// branches enable the preset list and reload it, because GetPresetDevice receives the
        /// current rb_Server.Checked value.
        /// </summary>
        private void rb_Server_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rb_Server.Checked == true)
            {
                cb_Mask.Enabled = true;
                LoadCbMask();
            }
            else
            {
                cb_Mask.Enabled = true;
                LoadCbMask();
            }
		}

        private void LoadCbMask()
        {
            cb_Mask.Items.Clear();
            // Index 0 is the server preset folder, marked [S], and index 1 is the project folder,
            // marked [P]. An empty path is skipped.
            String [] sPaths = { this.sServerPresetPath, this.sProjectPresetPath };

            for (int p=0; p<=1; p++)
            {
                if (sPaths[p] != "")
                {
                    DirectoryInfo di; 
                    try
                    {
                        di = new DirectoryInfo(sPaths[p]);
                        FileInfo[] fiDeviceFiles = di.GetFiles("*.bnv");
                        foreach (FileInfo fi in fiDeviceFiles)
                        {
                            PCD3Device dev = null;
                            // A null result leaves the file out of the list.
                            dev = this.pcd3Config.GetPresetDevice(sPaths[p], fi.Name, -1, rb_Server.Checked);
                            if (dev != null)
                            {
                                if (p==0)
                                {
                                    cb_Mask.Items.Add("[S] " + fi.Name);
                                }
                                else
                                {
                                    cb_Mask.Items.Add("[P] " + fi.Name);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing folder is only traced, and the loop goes on to the next path.
                        Trace.WriteLine("frmNewDevice_Load(...)", ex.Message);
                    }
                    // After each non-empty path, the first entry is selected if the list has any.
                    if (cb_Mask.Items.Count >= 1)
                        cb_Mask.SelectedIndex = 0;
                }
            }
        } // LoadCbMask
	}
}
