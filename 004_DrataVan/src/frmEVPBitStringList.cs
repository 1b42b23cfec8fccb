/*
 * Lets the user edit a list of bitstring values through an embedded bitstring control, using a bit
 * count that callers set through BitCount before the form loads. On Load the stored property
 * string and the count are handed to that control. On OK the control's property string is copied
 * back and the form closes with OK. Exceptions while loading are swallowed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	///	Child form for the EVP BitString List editor.
	/// </summary>
	/// 
	/// <version>1.4.0.0 (10-03-2004), first initial release</version>
	/// 
	public class frmEVPBitStringList : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;

		/// <summary>
		/// Zero until a caller sets BitCount; it is read only when ScanPropertyString runs on Load,
		/// so later changes never reach the control.
		/// </summary>
		private uint nBitCount;
		private ctrlEVPChangeBitstring ctrlBitstring;
		/// <summary>
		///	Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		///	Get/Set BitCount
		/// </summary>
		public uint BitCount
		{
			get{return nBitCount;}
			set{nBitCount = value;}
		}

		/// <summary>
		///	..ctors.
		/// </summary>
		/// 
		public frmEVPBitStringList(DTTextCtrl textctrl):base(textctrl)
		{
			InitializeComponent();
			ToFlatStyle(this.Controls);
			nBitCount = 0;
		}

		/// <summary>
		///	Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Build the sProperty string.
		/// </summary>
		protected override bool BuildPropertyString()
		{
			if(this.sProperty == null) return false;

			sProperty = ctrlBitstring.PropertyString;

			return true;
		}
		/// <summary>
		/// Scan through the sProperty string.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			// There is no early return here: the control still receives the count, and it gets an
			// empty string when the data is missing or is ---.
			if(sProperty == null || sProperty == "" || sProperty == "---")
			{
				// No data are existing
				sProperty = "";
			}

			ctrlBitstring.BitCount = nBitCount;
			ctrlBitstring.PropertyString = sProperty;

			return true;
		}
		#region Component Designer generated code
		/// <summary>
		///	Required method for Designer support - do not modify
		///	the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.ctrlBitstring = new DrataVan.ctrlEVPChangeBitstring();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(423, 335);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(343, 335);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 319);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(495, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// ctrlBitstring
			// 
			this.ctrlBitstring.BitCount = ((uint)(0));
			this.ctrlBitstring.Location = new System.Drawing.Point(0, 8);
			this.ctrlBitstring.Name = "ctrlBitstring";
			this.ctrlBitstring.PropertyString = "(),()";
			this.ctrlBitstring.Size = new System.Drawing.Size(496, 307);
			this.ctrlBitstring.TabIndex = 25;
			// 
			// frmEVPBitStringList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(511, 368);
			this.Controls.Add(this.ctrlBitstring);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEVPBitStringList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "List of Bitstring Values";
			this.Load += new System.EventHandler(this.frmEVPBitStringList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Form event methods
		//-------------------------------------------------------------------------
		//  Handling events
		//
		private void frmEVPBitStringList_Load(object sender, System.EventArgs e)
		{
			try 
			{
				ScanPropertyString();
			}
			catch 
			{
			}
		}
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			// Overrides the Cancel result the button itself carries, so the dialog returns OK.
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
