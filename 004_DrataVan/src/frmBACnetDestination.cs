/*
 * Dialog that edits a BACnetDestination kept as text in the inherited sProperty field. On load it
 * sets default values, then ScanPropertyString splits the text into seven components. It pushes
 * these into the day check boxes, the two time controls, the recipient control, the process-ID
 * spinner, the confirmation combo and the transitions control. On OK, BuildPropertyString
 * reassembles the same seven components from the controls, in the same order, and writes them back
 * to sProperty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DrataVan.ExtendedComponents;

namespace DrataVan
{
	/// <summary>
	/// Dialog for editing a BACnetDestination value.
	/// </summary>
	public class frmBACnetDestination : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.GroupBox grpDays;
		private System.Windows.Forms.CheckBox cbMon;
		private System.Windows.Forms.CheckBox cbTue;
		private System.Windows.Forms.CheckBox cbWed;
		private System.Windows.Forms.CheckBox cbThur;
		private System.Windows.Forms.CheckBox cbFri;
		private System.Windows.Forms.CheckBox cbSat;
		private System.Windows.Forms.CheckBox cbSun;
		private System.Windows.Forms.Label txtMon;
		private System.Windows.Forms.Label txtTue;
		private System.Windows.Forms.Label txtWed;
		private System.Windows.Forms.Label txtThur;
		private System.Windows.Forms.Label txtFri;
		private System.Windows.Forms.Label txtSat;
		private System.Windows.Forms.Label txtSun;
		private ctrlBACnetTime ctrlFromTime;
		private ctrlBACnetTime ctrlToTime;
		private System.Windows.Forms.GroupBox grpFromTime;
		private System.Windows.Forms.GroupBox grpToTime;
		private ExtendedComponents.ExtNumericUpDown nudProcID;
		private System.Windows.Forms.Label txtProcID;
        private System.Windows.Forms.Label txtIsConfNotif;
		private ctrlBACnetRecipient ctrlRecipient;
		private System.Windows.Forms.GroupBox grpRecipient;
        private System.Windows.Forms.ComboBox cbbIsConfNotif;
		private System.Windows.Forms.GroupBox grpTransitions;
		private ctrlBACnetEventTransitionsBits ctrlEventTransitionsBits;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Every return is true. Null, empty or "---" input, checked both before and after
		/// DeleteUnusedBrackets, becomes "" and leaves the Load defaults in place. A sequence with
		/// other than seven parts changes nothing. The process ID is set only when IsNumeric
		/// accepts it. The confirm combo takes index 1 for "T" or "1" and index 0 otherwise.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			string p;
			string[] s;
			string[] c;
			
			
			
			if(this.sProperty == null || this.sProperty == "" || this.sProperty == "---")
			{
				this.sProperty = "";
				return true;
			}

			this.sProperty = this.DeleteUnusedBrackets(this.sProperty);
			if(this.sProperty == null || this.sProperty == "" || this.sProperty == "---")
			{
				this.sProperty = "";
				return true;
			}

			c = this.ScanSequence(this.sProperty);
			if(c == null || c.Length != 7)
				return true;

			// 1. Scan Days
			p = this.DeleteUnusedBrackets(c[0]);
			
			s = this.ScanSequence(p);
			// A day list is applied only if it has seven entries, index 0 = Monday through 6 =
			// Sunday. "1" or "T" checks a box and any other token clears it, so (1,1,1,1,1,0,0)
			// checks Monday to Friday only.
			if(s != null && s.Length == 7)
			{
				for(int i=0; i < 7; i++)
				{
					bool b = false;
					if(s[i] == "1" || s[i] == "T")
						b = true;
					switch(i)
					{
						case 0:
							this.cbMon.Checked = b;
							break;
						case 1:
							this.cbTue.Checked = b;
							break;
						case 2:
							this.cbWed.Checked = b;
							break;
						case 3:
							this.cbThur.Checked = b;
							break;
						case 4:
							this.cbFri.Checked = b;
							break;
						case 5:
							this.cbSat.Checked = b;
							break;
						case 6:
							this.cbSun.Checked = b;
							break;
						default:
							break;
					}
				}
			}

			// 2. Scan From-Time
			this.ctrlFromTime.PropertyString = c[1];		
			
			// 3. Scan To-Time
			this.ctrlToTime.PropertyString = c[2];
			
			// 4. Scan Recipient
			this.ctrlRecipient.PropertyString = c[3];

			// 5. Process ID
			if(this.IsNumeric(c[4]))
				this.nudProcID.Value = uint.Parse(c[4]);

			// 6. Issue Confirmed Notifications
			if(c[5] == "T" || c[5]== "1")
				cbbIsConfNotif.SelectedIndex = 1;
			else
				cbbIsConfNotif.SelectedIndex = 0;

			// 7. Transitions
			ctrlEventTransitionsBits.PropertyString = c[6];
				
			return true;		
		}

		/// <summary>
		/// Writes the fields in the order ScanPropertyString reads them. The days form a bracketed
		/// list of seven 0/1 flags. From-time, to-time and recipient pass through
		/// DeleteUnusedBrackets, followed by the process ID and 1 or 0 for the combo. The
		/// transitions string is appended as given, and one outer bracket pair wraps everything. A
		/// null sProperty returns false and builds nothing.
		/// </summary>
		protected override bool BuildPropertyString()
		{
			if(this.sProperty == null)
				return false;
			
			this.sProperty = "(";
				// 1. Days
			this.sProperty += "(";
			this.sProperty += this.cbMon.Checked ? "1," : "0,";
			this.sProperty += this.cbTue.Checked ? "1," : "0,";
			this.sProperty += this.cbWed.Checked ? "1," : "0,";
			this.sProperty += this.cbThur.Checked ? "1," : "0,";
			this.sProperty += this.cbFri.Checked ? "1," : "0,";
			this.sProperty += this.cbSat.Checked ? "1," : "0,";
			// Sunday has no trailing comma because "),", appended next, closes the day list.
			this.sProperty += this.cbSun.Checked ? "1" : "0";
			this.sProperty += "),";
				// 2. From-Time
			this.sProperty += this.DeleteUnusedBrackets(this.ctrlFromTime.PropertyString) + ",";
				// 3. To-Time
			this.sProperty += this.DeleteUnusedBrackets(this.ctrlToTime.PropertyString) + ",";
				// 4. Recipient
			this.sProperty += this.DeleteUnusedBrackets(this.ctrlRecipient.PropertyString) + ",";
				// 5. Process-Identifier
			this.sProperty += System.Convert.ToString(this.nudProcID.Value) + ",";
				// 6. Issue Confirmed Notifications
			this.sProperty += (this.cbbIsConfNotif.SelectedIndex == 1) ? "1," : "0,";
				// 7. Transitions
			this.sProperty += this.ctrlEventTransitionsBits.PropertyString;
			this.sProperty += ")";
	
			return true;
		}

		/// <summary>
		/// ToFlatStyle runs after InitializeComponent because only then does Controls hold the
		/// child controls.
		/// </summary>
		public frmBACnetDestination(DTTextCtrl textctrl):base(textctrl)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			this.ToFlatStyle( this.Controls );
        }

		/// <summary>
		/// Clean up any resources being used.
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

		#region Vom Designer erstellter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.grpDays = new System.Windows.Forms.GroupBox();
			this.txtSun = new System.Windows.Forms.Label();
			this.txtSat = new System.Windows.Forms.Label();
			this.txtFri = new System.Windows.Forms.Label();
			this.txtThur = new System.Windows.Forms.Label();
			this.txtWed = new System.Windows.Forms.Label();
			this.txtTue = new System.Windows.Forms.Label();
			this.txtMon = new System.Windows.Forms.Label();
			this.cbSun = new System.Windows.Forms.CheckBox();
			this.cbSat = new System.Windows.Forms.CheckBox();
			this.cbFri = new System.Windows.Forms.CheckBox();
			this.cbThur = new System.Windows.Forms.CheckBox();
			this.cbWed = new System.Windows.Forms.CheckBox();
			this.cbTue = new System.Windows.Forms.CheckBox();
			this.cbMon = new System.Windows.Forms.CheckBox();
			this.ctrlFromTime = new ctrlBACnetTime();
			this.ctrlToTime = new ctrlBACnetTime();
			this.grpFromTime = new System.Windows.Forms.GroupBox();
			this.grpToTime = new System.Windows.Forms.GroupBox();
			this.nudProcID = new ExtendedComponents.ExtNumericUpDown();
			this.txtProcID = new System.Windows.Forms.Label();
			this.txtIsConfNotif = new System.Windows.Forms.Label();
			this.cbbIsConfNotif = new System.Windows.Forms.ComboBox();
			this.ctrlRecipient = new ctrlBACnetRecipient();
			this.grpRecipient = new System.Windows.Forms.GroupBox();
			this.grpTransitions = new System.Windows.Forms.GroupBox();
			this.ctrlEventTransitionsBits = new DrataVan.ctrlBACnetEventTransitionsBits();
			this.grpDays.SuspendLayout();
			this.grpToTime.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudProcID)).BeginInit();
			this.grpRecipient.SuspendLayout();
			this.grpTransitions.SuspendLayout();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(604, 372);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(524, 372);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(0, 356);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(692, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// grpDays
			// 
			this.grpDays.Controls.Add(this.txtSun);
			this.grpDays.Controls.Add(this.txtSat);
			this.grpDays.Controls.Add(this.txtFri);
			this.grpDays.Controls.Add(this.txtThur);
			this.grpDays.Controls.Add(this.txtWed);
			this.grpDays.Controls.Add(this.txtTue);
			this.grpDays.Controls.Add(this.txtMon);
			this.grpDays.Controls.Add(this.cbSun);
			this.grpDays.Controls.Add(this.cbSat);
			this.grpDays.Controls.Add(this.cbFri);
			this.grpDays.Controls.Add(this.cbThur);
			this.grpDays.Controls.Add(this.cbWed);
			this.grpDays.Controls.Add(this.cbTue);
			this.grpDays.Controls.Add(this.cbMon);
			this.grpDays.Location = new System.Drawing.Point(8, 8);
			this.grpDays.Name = "grpDays";
			this.grpDays.Size = new System.Drawing.Size(296, 80);
			this.grpDays.TabIndex = 25;
			this.grpDays.TabStop = false;
			this.grpDays.Text = "Valid Days";
			// 
			// txtSun
			// 
			this.txtSun.Location = new System.Drawing.Point(260, 24);
			this.txtSun.Name = "txtSun";
			this.txtSun.Size = new System.Drawing.Size(24, 23);
			this.txtSun.TabIndex = 13;
			this.txtSun.Text = "Su";
			this.txtSun.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtSat
			// 
			this.txtSat.Location = new System.Drawing.Point(220, 24);
			this.txtSat.Name = "txtSat";
			this.txtSat.Size = new System.Drawing.Size(24, 23);
			this.txtSat.TabIndex = 12;
			this.txtSat.Text = "Sa";
			this.txtSat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtFri
			// 
			this.txtFri.Location = new System.Drawing.Point(176, 24);
			this.txtFri.Name = "txtFri";
			this.txtFri.Size = new System.Drawing.Size(16, 23);
			this.txtFri.TabIndex = 11;
			this.txtFri.Text = "Fr";
			this.txtFri.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtThur
			// 
			this.txtThur.Location = new System.Drawing.Point(132, 24);
			this.txtThur.Name = "txtThur";
			this.txtThur.Size = new System.Drawing.Size(24, 23);
			this.txtThur.TabIndex = 10;
			this.txtThur.Text = "Th";
			this.txtThur.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtWed
			// 
			this.txtWed.Location = new System.Drawing.Point(92, 24);
			this.txtWed.Name = "txtWed";
			this.txtWed.Size = new System.Drawing.Size(24, 23);
			this.txtWed.TabIndex = 9;
			this.txtWed.Text = "We";
			this.txtWed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtTue
			// 
			this.txtTue.Location = new System.Drawing.Point(52, 24);
			this.txtTue.Name = "txtTue";
			this.txtTue.Size = new System.Drawing.Size(24, 23);
			this.txtTue.TabIndex = 8;
			this.txtTue.Text = "Tu";
			this.txtTue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMon
			// 
			this.txtMon.Location = new System.Drawing.Point(12, 24);
			this.txtMon.Name = "txtMon";
			this.txtMon.Size = new System.Drawing.Size(24, 23);
			this.txtMon.TabIndex = 7;
			this.txtMon.Text = "Mo";
			this.txtMon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbSun
			// 
			this.cbSun.Checked = true;
			this.cbSun.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSun.Location = new System.Drawing.Point(264, 48);
			this.cbSun.Name = "cbSun";
			this.cbSun.Size = new System.Drawing.Size(16, 24);
			this.cbSun.TabIndex = 6;
			this.cbSun.Tag = "6";
			// 
			// cbSat
			// 
			this.cbSat.Checked = true;
			this.cbSat.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSat.Location = new System.Drawing.Point(224, 48);
			this.cbSat.Name = "cbSat";
			this.cbSat.Size = new System.Drawing.Size(16, 24);
			this.cbSat.TabIndex = 5;
			this.cbSat.Tag = "5";
			// 
			// cbFri
			// 
			this.cbFri.Checked = true;
			this.cbFri.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFri.Location = new System.Drawing.Point(176, 48);
			this.cbFri.Name = "cbFri";
			this.cbFri.Size = new System.Drawing.Size(16, 24);
			this.cbFri.TabIndex = 4;
			this.cbFri.Tag = "4";
			// 
			// cbThur
			// 
			this.cbThur.Checked = true;
			this.cbThur.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbThur.Location = new System.Drawing.Point(136, 48);
			this.cbThur.Name = "cbThur";
			this.cbThur.Size = new System.Drawing.Size(16, 24);
			this.cbThur.TabIndex = 3;
			this.cbThur.Tag = "3";
			// 
			// cbWed
			// 
			this.cbWed.Checked = true;
			this.cbWed.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbWed.Location = new System.Drawing.Point(96, 48);
			this.cbWed.Name = "cbWed";
			this.cbWed.Size = new System.Drawing.Size(16, 24);
			this.cbWed.TabIndex = 2;
			this.cbWed.Tag = "2";
			// 
			// cbTue
			// 
			this.cbTue.Checked = true;
			this.cbTue.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbTue.Location = new System.Drawing.Point(56, 48);
			this.cbTue.Name = "cbTue";
			this.cbTue.Size = new System.Drawing.Size(16, 24);
			this.cbTue.TabIndex = 1;
			this.cbTue.Tag = "1";
			// 
			// cbMon
			// 
			this.cbMon.Checked = true;
			this.cbMon.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbMon.Location = new System.Drawing.Point(16, 48);
			this.cbMon.Name = "cbMon";
			this.cbMon.Size = new System.Drawing.Size(16, 24);
			this.cbMon.TabIndex = 0;
			this.cbMon.Tag = "0";
			// 
			// ctrlFromTime
			// 
			this.ctrlFromTime.Location = new System.Drawing.Point(28, 114);
			this.ctrlFromTime.Name = "ctrlFromTime";
			this.ctrlFromTime.PropertyString = "?:?:?.?";
			this.ctrlFromTime.Size = new System.Drawing.Size(264, 96);
			this.ctrlFromTime.TabIndex = 26;
			// 
			// ctrlToTime
			// 
			this.ctrlToTime.Location = new System.Drawing.Point(24, 16);
			this.ctrlToTime.Name = "ctrlToTime";
			this.ctrlToTime.PropertyString = "?:?:?.?";
			this.ctrlToTime.Size = new System.Drawing.Size(264, 96);
			this.ctrlToTime.TabIndex = 27;
			// 
			// grpFromTime
			// 
			this.grpFromTime.Location = new System.Drawing.Point(8, 96);
			this.grpFromTime.Name = "grpFromTime";
			this.grpFromTime.Size = new System.Drawing.Size(296, 120);
			this.grpFromTime.TabIndex = 28;
			this.grpFromTime.TabStop = false;
			this.grpFromTime.Text = "From-Time";
			// 
			// grpToTime
			// 
			this.grpToTime.Controls.Add(this.ctrlToTime);
			this.grpToTime.Location = new System.Drawing.Point(8, 224);
			this.grpToTime.Name = "grpToTime";
			this.grpToTime.Size = new System.Drawing.Size(296, 120);
			this.grpToTime.TabIndex = 29;
			this.grpToTime.TabStop = false;
			this.grpToTime.Text = "To-Time";
			// 
			// nudProcID
			// 
			this.nudProcID.Location = new System.Drawing.Point(542, 173);
			this.nudProcID.Maximum = new decimal(new int[] {
															   -1,
															   0,
															   0,
															   0});
			this.nudProcID.Name = "nudProcID";
			this.nudProcID.Size = new System.Drawing.Size(112, 20);
			this.nudProcID.TabIndex = 30;
			// 
			// txtProcID
			// 
			this.txtProcID.Location = new System.Drawing.Point(320, 170);
			this.txtProcID.Name = "txtProcID";
			this.txtProcID.Size = new System.Drawing.Size(100, 23);
			this.txtProcID.TabIndex = 31;
			this.txtProcID.Text = "Process Identifier:";
			this.txtProcID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtIsConfNotif
			// 
			this.txtIsConfNotif.Location = new System.Drawing.Point(320, 202);
			this.txtIsConfNotif.Name = "txtIsConfNotif";
			this.txtIsConfNotif.Size = new System.Drawing.Size(168, 23);
			this.txtIsConfNotif.TabIndex = 32;
			this.txtIsConfNotif.Text = "Issue Confirmed Notifications:";
			this.txtIsConfNotif.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbbIsConfNotif
			// 
			this.cbbIsConfNotif.Items.AddRange(new object[] {
																"F",
																"T"});
			this.cbbIsConfNotif.Location = new System.Drawing.Point(598, 204);
			this.cbbIsConfNotif.Name = "cbbIsConfNotif";
			this.cbbIsConfNotif.Size = new System.Drawing.Size(56, 21);
			this.cbbIsConfNotif.TabIndex = 33;
			this.cbbIsConfNotif.Text = "T";
			// 
			// ctrlRecipient
			// 
			this.ctrlRecipient.Location = new System.Drawing.Point(16, 16);
			this.ctrlRecipient.Name = "ctrlRecipient";
			this.ctrlRecipient.PropertyString = "([0] (device,0))";
			this.ctrlRecipient.Size = new System.Drawing.Size(345, 137);
			this.ctrlRecipient.TabIndex = 37;
			// 
			// grpRecipient
			// 
			this.grpRecipient.Controls.Add(this.ctrlRecipient);
			this.grpRecipient.Location = new System.Drawing.Point(312, 8);
			this.grpRecipient.Name = "grpRecipient";
			this.grpRecipient.Size = new System.Drawing.Size(367, 159);
			this.grpRecipient.TabIndex = 38;
			this.grpRecipient.TabStop = false;
			this.grpRecipient.Text = "Recipient";
			// 
			// grpTransitions
			// 
			this.grpTransitions.Controls.Add(this.ctrlEventTransitionsBits);
			this.grpTransitions.Location = new System.Drawing.Point(320, 240);
			this.grpTransitions.Name = "grpTransitions";
			this.grpTransitions.Size = new System.Drawing.Size(359, 104);
			this.grpTransitions.TabIndex = 42;
			this.grpTransitions.TabStop = false;
			this.grpTransitions.Text = "Transitions";
			// 
			// ctrlEventTransitionsBits
			// 
			this.ctrlEventTransitionsBits.Location = new System.Drawing.Point(119, 16);
			this.ctrlEventTransitionsBits.Name = "ctrlEventTransitionsBits";
			this.ctrlEventTransitionsBits.PropertyString = "(0,0,0)";
			this.ctrlEventTransitionsBits.Size = new System.Drawing.Size(160, 88);
			this.ctrlEventTransitionsBits.TabIndex = 0;
			// 
			// frmBACnetDestination
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(702, 411);
			this.Controls.Add(this.ctrlFromTime);
			this.Controls.Add(this.grpTransitions);
			this.Controls.Add(this.grpRecipient);
			this.Controls.Add(this.cbbIsConfNotif);
			this.Controls.Add(this.txtIsConfNotif);
			this.Controls.Add(this.txtProcID);
			this.Controls.Add(this.nudProcID);
			this.Controls.Add(this.grpToTime);
			this.Controls.Add(this.grpFromTime);
			this.Controls.Add(this.grpDays);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetDestination";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetDestination";
			this.Load += new System.EventHandler(this.frmBACnetDestination_Load);
			this.grpDays.ResumeLayout(false);
			this.grpToTime.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudProcID)).EndInit();
			this.grpRecipient.ResumeLayout(false);
			this.grpTransitions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Defaults are set before scanning so that the parsed fields overwrite them. An empty,
		/// "---" or malformed string therefore leaves confirmed notifications on, 00:00:00.00 to
		/// 23:59:59.99, all three transitions set, and all days checked by the designer.
		/// </summary>
		private void frmBACnetDestination_Load(object sender, System.EventArgs e)
		{
			cbbIsConfNotif.SelectedIndex = 1;
			ctrlFromTime.PropertyString ="(00:00:00.00)";
			ctrlToTime.PropertyString = "(23:59:59.99)";
			ctrlEventTransitionsBits.PropertyString="(1,1,1)";
			
			// Exceptions while scanning are swallowed, so the dialog still opens and fields after
			// the failing one keep their defaults. For example, if IsNumeric accepts a number too
			// large for uint, uint.Parse throws, and the confirm flag and transitions stay at
			// their defaults.
			try
			{
				this.ScanPropertyString();
			}
			catch
			{
			}
		}

		/// <summary>
		/// sProperty is built before DialogResult is set to OK, which closes the modal dialog.
		/// </summary>
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			this.BuildPropertyString();
			this.DialogResult = DialogResult.OK;			
		}
	}
}
