/*
 * About box for the application. InitializeComponent lays out the labels, pictures and buttons,
 * and the Load handler then fills in the version and user-name text. sVerInfo holds public static
 * strings that other code may overwrite before the form loads.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace GalraRo
{
	/// <summary>
	/// Summary description for frmInfo.
	/// </summary>
	public class frmInfo : CallHelpForm
	{
		private Button bu_OK;
		private LinkLabel ll_lanverex;
		private PictureBox pb_Logo;
		private Label txtPrgName;
		private Label txtCopyright;
		private Label txtWrittenBy;
		private Label txtVersion;
		private PictureBox pbAppIcon;
		private Label txtLicensedTo;
		private Label txtEmpty;
		private Button btMore;
		private Label la_Info;


		
		public frmInfo()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// Must run after InitializeComponent, because the Controls collection is only filled
			// there.
			SystemTools.ToFlatStyle(Controls);
		}



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInfo));
			this.bu_OK = new System.Windows.Forms.Button();
			this.ll_lanverex = new System.Windows.Forms.LinkLabel();
			this.la_Info = new System.Windows.Forms.Label();
			this.pb_Logo = new System.Windows.Forms.PictureBox();
			this.txtPrgName = new System.Windows.Forms.Label();
			this.txtCopyright = new System.Windows.Forms.Label();
			this.txtWrittenBy = new System.Windows.Forms.Label();
			this.txtVersion = new System.Windows.Forms.Label();
			this.pbAppIcon = new System.Windows.Forms.PictureBox();
			this.txtLicensedTo = new System.Windows.Forms.Label();
			this.txtEmpty = new System.Windows.Forms.Label();
			this.btMore = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize) (this.pb_Logo)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.pbAppIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(149, 288);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(72, 24);
			this.bu_OK.TabIndex = 0;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// ll_lanverex
			// 
			this.ll_lanverex.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right));
			this.ll_lanverex.Location = new System.Drawing.Point(49, 64);
			this.ll_lanverex.Name = "ll_lanverex";
			this.ll_lanverex.Size = new System.Drawing.Size(265, 24);
			this.ll_lanverex.TabIndex = 1;
			this.ll_lanverex.TabStop = true;
			this.ll_lanverex.Text = "www.controls-support.example";
			this.ll_lanverex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ll_lanverex.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_lanverex_LinkClicked);
			// 
			// la_Info
			// 
			this.la_Info.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.la_Info.Location = new System.Drawing.Point(56, 240);
			this.la_Info.Name = "la_Info";
			this.la_Info.Size = new System.Drawing.Size(256, 32);
			this.la_Info.TabIndex = 2;
			this.la_Info.Text = "DEMONSTRATION VERSION";
			this.la_Info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pb_Logo
			// 
			this.pb_Logo.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.pb_Logo.Image = ((System.Drawing.Image) (resources.GetObject ("pb_Logo.Image")));
			this.pb_Logo.Location = new System.Drawing.Point(49, 8);
			this.pb_Logo.Name = "pb_Logo";
			this.pb_Logo.Size = new System.Drawing.Size(264, 56);
			this.pb_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pb_Logo.TabIndex = 3;
			this.pb_Logo.TabStop = false;
			// 
			// txtPrgName
			// 
			this.txtPrgName.BackColor = System.Drawing.SystemColors.Control;
			this.txtPrgName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.txtPrgName.Location = new System.Drawing.Point(56, 96);
			this.txtPrgName.Name = "txtPrgName";
			this.txtPrgName.Size = new System.Drawing.Size(264, 23);
			this.txtPrgName.TabIndex = 4;
			this.txtPrgName.Text = "ZALRIVO Lanverex PG5 BACnet Configurator";
			this.txtPrgName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCopyright
			// 
			this.txtCopyright.Location = new System.Drawing.Point(56, 120);
			this.txtCopyright.Name = "txtCopyright";
			this.txtCopyright.Size = new System.Drawing.Size(272, 23);
			this.txtCopyright.TabIndex = 5;
			this.txtCopyright.Text = "Copyright © Lanverex-Calvirel Controls AG, 1999-2006";
			this.txtCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtWrittenBy
			// 
			this.txtWrittenBy.BackColor = System.Drawing.SystemColors.Control;
			this.txtWrittenBy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtWrittenBy.Location = new System.Drawing.Point(56, 144);
			this.txtWrittenBy.Name = "txtWrittenBy";
			this.txtWrittenBy.Size = new System.Drawing.Size(264, 24);
			this.txtWrittenBy.TabIndex = 6;
			this.txtWrittenBy.Text = "Written by: R&&D Team";
			this.txtWrittenBy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtVersion
			// 
			this.txtVersion.BackColor = System.Drawing.SystemColors.Control;
			this.txtVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtVersion.Location = new System.Drawing.Point(56, 168);
			this.txtVersion.Name = "txtVersion";
			this.txtVersion.Size = new System.Drawing.Size(264, 24);
			this.txtVersion.TabIndex = 7;
			this.txtVersion.Text = "Version: ";
			this.txtVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbAppIcon
			// 
			this.pbAppIcon.Image = ((System.Drawing.Image) (resources.GetObject ("pbAppIcon.Image")));
			this.pbAppIcon.Location = new System.Drawing.Point(8, 96);
			this.pbAppIcon.Name = "pbAppIcon";
			this.pbAppIcon.Size = new System.Drawing.Size(32, 32);
			this.pbAppIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbAppIcon.TabIndex = 8;
			this.pbAppIcon.TabStop = false;
			// 
			// txtLicensedTo
			// 
			this.txtLicensedTo.Location = new System.Drawing.Point(56, 216);
			this.txtLicensedTo.Name = "txtLicensedTo";
			this.txtLicensedTo.Size = new System.Drawing.Size(176, 24);
			this.txtLicensedTo.TabIndex = 9;
			this.txtLicensedTo.Text = "This product is licensed to:";
			this.txtLicensedTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtEmpty
			// 
			this.txtEmpty.BackColor = System.Drawing.SystemColors.Control;
			this.txtEmpty.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtEmpty.Location = new System.Drawing.Point(56, 192);
			this.txtEmpty.Name = "txtEmpty";
			this.txtEmpty.Size = new System.Drawing.Size(264, 23);
			this.txtEmpty.TabIndex = 10;
			this.txtEmpty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btMore
			// 
			this.btMore.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						;
			this.btMore.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btMore.Location = new System.Drawing.Point(278, 288);
			this.btMore.Name = "btMore";
			this.btMore.Size = new System.Drawing.Size(72, 24);
			this.btMore.TabIndex = 11;
			this.btMore.Text = "More Info ...";
			this.btMore.Click += new System.EventHandler(this.btMore_Click);
			// 
			// frmInfo
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.bu_OK;
			this.ClientSize = new System.Drawing.Size(362, 320);
			this.Controls.Add(this.btMore);
			this.Controls.Add(this.txtEmpty);
			this.Controls.Add(this.txtLicensedTo);
			this.Controls.Add(this.pbAppIcon);
			this.Controls.Add(this.txtVersion);
			this.Controls.Add(this.txtWrittenBy);
			this.Controls.Add(this.txtCopyright);
			this.Controls.Add(this.txtPrgName);
			this.Controls.Add(this.pb_Logo);
			this.Controls.Add(this.ll_lanverex);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.la_Info);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About BACnet Configurator";
			this.Load += new System.EventHandler(this.frmInfo_Load);
			((System.ComponentModel.ISupportInitialize) (this.pb_Logo)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.pbAppIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}


		private void frmInfo_Load(object sender, System.EventArgs e)
		{
			txtVersion.Text +=  sVerInfo.cVersion;
			la_Info.Text = sVerInfo.cUserName;			

		}

		private void ll_lanverex_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string sLink = ll_lanverex.Text;
			// The link is launched only when the label text begins with "www".
			if(sLink != null && sLink.StartsWith ("www"))				
				Process.Start (sLink);
		}

		private void btMore_Click(object sender, System.EventArgs e)
		{
			ABoutConfig frmAbout = new ABoutConfig();
			frmAbout.ShowDialog (this);
		}
	}


	/// <summary>
	/// The struct contains the constant version informations.
	/// </summary>
	internal struct sVerInfo
	{
		public static string cVersion
		{
			get 	
			{ 	
				// Reads the version of the assembly that contains sVerInfo, giving all four parts
				// of the version.
				Assembly execAssembly = Assembly.GetExecutingAssembly(); 
				AssemblyName assemblyName = execAssembly.GetName(); 
				return assemblyName.Version.ToString(); 
			} 
		}
		public static string cAppName = "BACnet Configurator";
		public static string cConfigFormat = "1.4.1.6";
		/// <summary>
		/// la_Info shows this default unless it is set before the form loads.
		/// </summary>
		public static string cUserName = "Not found";
		public static string cConfigFormatFound = "";
		public static string cConfigSubersion = "";
		public static string cUserVersion = "";
	}
}
