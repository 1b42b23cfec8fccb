using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Zusammenfassung für frmBACnetDateTime.
	/// </summary>
	public class frmBACnetDateTime : DatatypeBaseForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private ctrlBACnetTime ctrlTime;
		private ctrlBACnetDate ctrlDate;
		private System.Windows.Forms.GroupBox grpDate;
		private System.Windows.Forms.GroupBox grpTime;
		private System.ComponentModel.Container components;

		public frmBACnetDateTime(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
            ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.ctrlTime = new ctrlBACnetTime();
			this.ctrlDate = new ctrlBACnetDate();
			this.grpDate = new System.Windows.Forms.GroupBox();
			this.grpTime = new System.Windows.Forms.GroupBox();
			this.grpDate.SuspendLayout();
			this.grpTime.SuspendLayout();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 224);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(304, 4);
			this.pa_Seperator_001.TabIndex = 19;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(240, 240);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(152, 240);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// ctrlTime
			// 
			this.ctrlTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlTime.Location = new System.Drawing.Point(3, 16);
			this.ctrlTime.Name = "ctrlTime";
			this.ctrlTime.PropertyString = "(?:?:?.?)";
			this.ctrlTime.Size = new System.Drawing.Size(298, 101);
			this.ctrlTime.TabIndex = 24;
			// 
			// ctrlDate
			// 
			this.ctrlDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlDate.Location = new System.Drawing.Point(3, 16);
			this.ctrlDate.Name = "ctrlDate";
			this.ctrlDate.PropertyString = "";
			this.ctrlDate.Size = new System.Drawing.Size(298, 61);
			this.ctrlDate.TabIndex = 25;
			// 
			// grpDate
			// 
			this.grpDate.Controls.Add(this.ctrlDate);
			this.grpDate.Location = new System.Drawing.Point(8, 8);
			this.grpDate.Name = "grpDate";
			this.grpDate.Size = new System.Drawing.Size(304, 80);
			this.grpDate.TabIndex = 26;
			this.grpDate.TabStop = false;
			this.grpDate.Text = "Date";
			// 
			// grpTime
			// 
			this.grpTime.Controls.Add(this.ctrlTime);
			this.grpTime.Location = new System.Drawing.Point(8, 96);
			this.grpTime.Name = "grpTime";
			this.grpTime.Size = new System.Drawing.Size(304, 120);
			this.grpTime.TabIndex = 27;
			this.grpTime.TabStop = false;
			this.grpTime.Text = "Time";
			// 
			// frmBACnetDateTime
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(322, 271);
			this.Controls.Add(this.grpTime);
			this.Controls.Add(this.grpDate);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetDateTime";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetDateTime";
			this.Load += new System.EventHandler(this.frmBACnetDateTime_Load);
			this.grpDate.ResumeLayout(false);
			this.grpTime.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region Text with Datatype
        protected override bool ScanPropertyString()
        {
            if ( (sProperty == null) || (sProperty == "") || (sProperty == "---") )
            {
                sProperty = "";
                return true;
            }
            sProperty = DeleteUnusedBrackets(sProperty);
            if( (sProperty == null) || (sProperty == "") )
            {
                sProperty = "";
                return true;
            }

			// Split string in Elements
			string[] SubElements = ScanSequence(sProperty);

			if ( (SubElements != null) && (SubElements.Length == 2)) 
			{
				ctrlDate.PropertyString = SubElements[0];
				ctrlTime.PropertyString = SubElements[1];
			}
            return true;
        }

        protected override bool BuildPropertyString()
        {
            // Composite Sequence
            sProperty = "(";
			sProperty += ctrlDate.PropertyString + ",";
			sProperty += ctrlTime.PropertyString;
            sProperty += ")";
            return true;
        }

		private void bu_OK_Click(object sender, EventArgs e)
		{
            BuildPropertyString();
            DialogResult = DialogResult.OK;
		}
		#endregion

		private void frmBACnetDateTime_Load(object sender, EventArgs e)
		{
            try
			{
				ScanPropertyString();
            }catch{}
		}
	}
}
