/*
 * Edits an autoconnect setting string through sAutoCon, which the caller sets before showing the
 * dialog and reads back after OK. On load, a leading '+' checks the every-request option, a
 * leading '-' checks the establish-connection-only option, and any other text is read as a list of
 * service codes that checks the matching boxes. OK rebuilds the string from the controls. The
 * service boxes are usable only in user-defined mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace GalraRo
{
	/// <summary>
	/// Summary description for frmAutoCon.
	/// </summary>
	public class frmAutoCon : CallHelpForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.CheckBox cb_C2;
		private System.Windows.Forms.GroupBox gb_Services;
		private System.Windows.Forms.CheckBox cb_C15;
		private System.Windows.Forms.CheckBox cb_C16;
		private System.Windows.Forms.CheckBox cb_U3;
		private System.Windows.Forms.GroupBox gb_AutoConType;
		private System.Windows.Forms.RadioButton rb_plus;
		private System.Windows.Forms.RadioButton rb_minus;
		private System.Windows.Forms.RadioButton rb_User;
		private System.Windows.Forms.CheckBox cb_C14;
		private System.Windows.Forms.CheckBox cb_C12;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Load trims this value and upper-cases it in user-defined mode, so after Cancel the
		/// caller still sees that normalized text.
		/// </summary>
		public string sAutoCon="";
		public frmAutoCon()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SystemTools.ToFlatStyle( Controls );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.cb_C2 = new System.Windows.Forms.CheckBox();
			this.gb_Services = new System.Windows.Forms.GroupBox();
			this.cb_C14 = new System.Windows.Forms.CheckBox();
			this.cb_C12 = new System.Windows.Forms.CheckBox();
			this.cb_U3 = new System.Windows.Forms.CheckBox();
			this.cb_C16 = new System.Windows.Forms.CheckBox();
			this.cb_C15 = new System.Windows.Forms.CheckBox();
			this.gb_AutoConType = new System.Windows.Forms.GroupBox();
			this.rb_User = new System.Windows.Forms.RadioButton();
			this.rb_minus = new System.Windows.Forms.RadioButton();
			this.rb_plus = new System.Windows.Forms.RadioButton();
			this.gb_Services.SuspendLayout();
			this.gb_AutoConType.SuspendLayout();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(192, 312);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_OK.Location = new System.Drawing.Point(112, 312);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(13, 296);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(251, 4);
			this.pa_Seperator_001.TabIndex = 21;
			// 
			// cb_C2
			// 
			this.cb_C2.Location = new System.Drawing.Point(8, 8);
			this.cb_C2.Name = "cb_C2";
			this.cb_C2.Size = new System.Drawing.Size(224, 24);
			this.cb_C2.TabIndex = 24;
			this.cb_C2.Text = "confirmed Event Notification";
			// 
			// gb_Services
			// 
			this.gb_Services.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.cb_C14,
																					  this.cb_C12,
																					  this.cb_U3,
																					  this.cb_C16,
																					  this.cb_C15,
																					  this.cb_C2});
			this.gb_Services.Location = new System.Drawing.Point(16, 128);
			this.gb_Services.Name = "gb_Services";
			this.gb_Services.Size = new System.Drawing.Size(248, 160);
			this.gb_Services.TabIndex = 25;
			this.gb_Services.TabStop = false;
			// 
			// cb_C14
			// 
			this.cb_C14.Location = new System.Drawing.Point(8, 104);
			this.cb_C14.Name = "cb_C14";
			this.cb_C14.Size = new System.Drawing.Size(224, 24);
			this.cb_C14.TabIndex = 29;
			this.cb_C14.Text = "Read Property Multiple";
			// 
			// cb_C12
			// 
			this.cb_C12.Location = new System.Drawing.Point(8, 80);
			this.cb_C12.Name = "cb_C12";
			this.cb_C12.Size = new System.Drawing.Size(224, 24);
			this.cb_C12.TabIndex = 28;
			this.cb_C12.Text = "Read Property";
			// 
			// cb_U3
			// 
			this.cb_U3.Location = new System.Drawing.Point(8, 128);
			this.cb_U3.Name = "cb_U3";
			this.cb_U3.Size = new System.Drawing.Size(224, 24);
			this.cb_U3.TabIndex = 27;
			this.cb_U3.Text = "unconfirmed Event Notification";
			// 
			// cb_C16
			// 
			this.cb_C16.Location = new System.Drawing.Point(8, 56);
			this.cb_C16.Name = "cb_C16";
			this.cb_C16.Size = new System.Drawing.Size(224, 24);
			this.cb_C16.TabIndex = 26;
			this.cb_C16.Text = "Write Property Multiple";
			// 
			// cb_C15
			// 
			this.cb_C15.Location = new System.Drawing.Point(8, 32);
			this.cb_C15.Name = "cb_C15";
			this.cb_C15.Size = new System.Drawing.Size(224, 24);
			this.cb_C15.TabIndex = 25;
			this.cb_C15.Text = "Write Property";
			// 
			// gb_AutoConType
			// 
			this.gb_AutoConType.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.rb_User,
																						 this.rb_minus,
																						 this.rb_plus});
			this.gb_AutoConType.Location = new System.Drawing.Point(16, 8);
			this.gb_AutoConType.Name = "gb_AutoConType";
			this.gb_AutoConType.Size = new System.Drawing.Size(248, 120);
			this.gb_AutoConType.TabIndex = 26;
			this.gb_AutoConType.TabStop = false;
			this.gb_AutoConType.Text = "Autoconnect Type";
			this.gb_AutoConType.Enter += new System.EventHandler(this.gb_AutoConType_Enter);
			// 
			// rb_User
			// 
			this.rb_User.Location = new System.Drawing.Point(8, 88);
			this.rb_User.Name = "rb_User";
			this.rb_User.Size = new System.Drawing.Size(232, 24);
			this.rb_User.TabIndex = 2;
			this.rb_User.Text = "user defined";
			this.rb_User.CheckedChanged += new System.EventHandler(this.rb_User_CheckedChanged);
			// 
			// rb_minus
			// 
			this.rb_minus.Location = new System.Drawing.Point(8, 48);
			this.rb_minus.Name = "rb_minus";
			this.rb_minus.Size = new System.Drawing.Size(232, 32);
			this.rb_minus.TabIndex = 1;
			this.rb_minus.Text = "only \"establish-connection-to-network\" trigger build up connection";
			this.rb_minus.CheckedChanged += new System.EventHandler(this.rb_minus_CheckedChanged);
			// 
			// rb_plus
			// 
			this.rb_plus.Location = new System.Drawing.Point(8, 16);
			this.rb_plus.Name = "rb_plus";
			this.rb_plus.Size = new System.Drawing.Size(232, 32);
			this.rb_plus.TabIndex = 0;
			this.rb_plus.Text = "every request trigger build up connection";
			this.rb_plus.CheckedChanged += new System.EventHandler(this.rb_plus_CheckedChanged);
			// 
			// frmAutoCon
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(274, 343);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gb_AutoConType,
																		  this.gb_Services,
																		  this.bu_Cancel,
																		  this.bu_OK,
																		  this.pa_Seperator_001});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAutoCon";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AutoConnect";
			this.Load += new System.EventHandler(this.frmAutoCon_Load);
			this.gb_Services.ResumeLayout(false);
			this.gb_AutoConType.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Called on load and on every radio change so the service boxes follow the user-defined
		/// option.
		/// </summary>
		private void SetButton()
		{
			gb_Services.Enabled = false;
			if (rb_User.Checked)
				gb_Services.Enabled = true;
		}

		private void gb_AutoConType_Enter(object sender, System.EventArgs e)
		{
		}

		private void frmAutoCon_Load(object sender, System.EventArgs e)
		{
			sAutoCon = sAutoCon.Trim();
			// An empty string checks no radio button, so the services stay disabled; pressing OK
			// then takes the user-defined branch and yields "" unless boxes are ticked.
			if ((sAutoCon.Length > 0) || (sAutoCon != ""))
			{
				if (sAutoCon[0] == '+')
				{
					rb_plus.Checked = true;
				}
				else if ( sAutoCon[0] == '-' )
				{
					rb_minus.Checked = true;
				}
				else
				{
					rb_User.Checked = true;
					sAutoCon =sAutoCon.ToUpper();
					char [] separator = new char [2] {',',';'};
					// The limit of 6 pieces fits the six known codes; a seventh code stays joined
					// to the sixth piece and matches no case, and a space after a separator also
					// prevents a match.
					string [] strSeq = sAutoCon.Split (separator, 6);
					foreach ( string str in strSeq )
					{
						switch ( str )
						{
							case "C2":
								cb_C2.Checked = true;
								break;
							case "C12":
								cb_C12.Checked = true;
								break;
							case "C14":
								cb_C14.Checked = true;
								break;
							case "C15":
								cb_C15.Checked = true;
								break;
							case "C16":
								cb_C16.Checked = true;
								break;
							case "U3":
								cb_U3.Checked = true;
								break;
							default:
								break;
						}
					}
				}
			}
			SetButton();
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			if ( rb_minus.Checked )
				sAutoCon = "-";	//only EvNotify-SERVICES also no default behave
			else  if ( rb_plus.Checked )
				sAutoCon = "+";	//every request as a trigger also default beavior
			else 
			{
				//user defined
				sAutoCon = "";	
				// Codes are appended in a fixed order, each with a trailing comma except U3.
				if ( cb_C2.Checked )
					sAutoCon += "C2,";	//confirmed EvNotify
				if ( cb_C12.Checked )
					sAutoCon += "C12,";	//Rp
				if ( cb_C14.Checked )
					sAutoCon += "C14,";	//RPM
				if ( cb_C15.Checked )
					sAutoCon += "C15,";	//Wp
				if ( cb_C16.Checked )
					sAutoCon += "C16,";	//WPM
				if ( cb_U3.Checked )
					sAutoCon += "U3";	//unconfirmed EvNotify
				// Removes the trailing comma, e.g. C2 and C15 ticked gives "C2,C15," and then
				// "C2,C15".
				if ( sAutoCon.Length > 1 )
				{
					if ( sAutoCon[sAutoCon.Length-1] == ',' )
						sAutoCon = sAutoCon.Remove( sAutoCon.Length-1, 1 );
				}
			}
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}


		private void rb_plus_CheckedChanged(object sender, System.EventArgs e)
		{
			SetButton();
		}

		private void rb_minus_CheckedChanged(object sender, System.EventArgs e)
		{
			SetButton();
		}

		private void rb_User_CheckedChanged(object sender, System.EventArgs e)
		{
			SetButton();
		}
	}
}
