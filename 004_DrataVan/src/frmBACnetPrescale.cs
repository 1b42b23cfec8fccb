/*
 * Edits a pair of unsigned numbers, a multiplier and a modulo divisor, held in two
 * ExtNumericUpDown controls. ScanPropertyString fills them from sProperty when the form loads. The
 * OK button calls BuildPropertyString, which writes them back as "(multiplier,modulo)".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Dialog for the BACnetPrescale datatype.
	/// </summary>
	public class frmBACnetPrescale : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private ExtendedComponents.ExtNumericUpDown nudMulti;
		private ExtendedComponents.ExtNumericUpDown nudModulo;
		private System.Windows.Forms.Label txtMulti;
		private System.Windows.Forms.Label txtModulo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override bool ScanPropertyString()
		{
			if (sProperty==null || sProperty=="" || sProperty=="---")
			{
				sProperty="";
				return true;
			}
			sProperty=DeleteUnusedBrackets(sProperty);
			if (sProperty==null || sProperty=="" || sProperty=="---")
			{
				sProperty="";
				return true;
			}
			string[] elems=ScanSequence(sProperty);
			// Anything other than exactly two elements leaves both controls at their current
			// values. A non-numeric element leaves only its own control unchanged.
			if (elems!=null && elems.Length==2)
			{
				if (IsNumeric(elems[0]))
					nudMulti.Value=(Decimal)uint.Parse(elems[0]);
				if (IsNumeric(elems[1]))
					nudModulo.Value=(Decimal)uint.Parse(elems[1]);
			}
			return true;
		}

		protected override bool BuildPropertyString()
		{
			if (sProperty==null)
				return false;

			// Uses the controls' displayed Text, so values 10 and 3 produce "(10,3)".
			sProperty="("+nudMulti.Text+","+nudModulo.Text+")";

			return true;
		}


		public frmBACnetPrescale(DTTextCtrl textctrl):base(textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ToFlatStyle(Controls);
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
			this.nudMulti = new ExtendedComponents.ExtNumericUpDown();
			this.nudModulo = new ExtendedComponents.ExtNumericUpDown();			
			this.txtMulti = new System.Windows.Forms.Label();
			this.txtModulo = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.nudMulti).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.nudModulo).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(152, 96);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(72, 96);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 80);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(224, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// nudMulti
			// 
			this.nudMulti.Location = new System.Drawing.Point(128, 16);
			this.nudMulti.Maximum = new System.Decimal(new int[] {-1,0,0,0});
			this.nudMulti.Name = "nudMulti";
			this.nudMulti.Size = new System.Drawing.Size(96, 20);
			this.nudMulti.TabIndex = 25;
			// 
			// nudModulo
			// 
			this.nudModulo.Location = new System.Drawing.Point(128, 48);
			this.nudModulo.Maximum = new System.Decimal(new int[] {-1,0,0,0});
			this.nudModulo.Name = "nudModulo";
			this.nudModulo.Size = new System.Drawing.Size(96, 20);
			this.nudModulo.TabIndex = 26;
			// 
			// txtMulti
			// 
			this.txtMulti.Location = new System.Drawing.Point(16, 15);
			this.txtMulti.Name = "txtMulti";
			this.txtMulti.TabIndex = 27;
			this.txtMulti.Text = "Multiplier:";
			this.txtMulti.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// txtModulo
			//
			this.txtModulo.Location = new System.Drawing.Point(16, 47);
			this.txtModulo.Name = "txtModulo";
			this.txtModulo.TabIndex = 28;
			this.txtModulo.Text = "Modulo Divide:";
			this.txtModulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmBACnetPrescale
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(242, 127);
			this.Controls.Add(this.txtModulo);
			this.Controls.Add(this.txtMulti);
			this.Controls.Add(this.nudModulo);
			this.Controls.Add(this.nudMulti);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetPrescale";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetPrescale";
			this.Load += new System.EventHandler(this.frmBACnetPrescale_Load);
			((System.ComponentModel.ISupportInitialize)this.nudMulti).EndInit();
			((System.ComponentModel.ISupportInitialize)this.nudModulo).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmBACnetPrescale_Load(object sender, System.EventArgs e)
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
			this.BuildPropertyString();
			// Closes the modal dialog with OK after sProperty has been rebuilt.
			this.DialogResult=DialogResult.OK;
		}
	}
}
