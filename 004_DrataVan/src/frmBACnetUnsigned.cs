/*
 * A dialog that edits one unsigned number in nudValue. Load reads the text held in sProperty into
 * the field, and OK writes the field's value back as decimal digits. An empty or "---" text leaves
 * the field at its start value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Edits one Unsigned value, written as its decimal digits, e.g. "42".
	/// </summary>
	public class frmBACnetUnsigned : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Label txtValue;
		private ExtendedComponents.ExtNumericUpDown nudValue;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A value that is not a whole number of 0 or more leaves the field at 0 and returns false.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			sProperty = DeleteUnusedBrackets(sProperty.Trim());
			// The range check runs before Value is set, because the setter would throw for a
			// number above the maximum set in InitializeComponent; such a text returns false and
			// leaves the field unchanged.
			if (!IsNumeric(sProperty) || decimal.Parse(sProperty) > nudValue.Maximum)
				return false;
			nudValue.Value = decimal.Parse(sProperty);
			return true;
		}

		protected override bool BuildPropertyString()
		{
			if (sProperty == null)
				return false;
			// Convert.ToString writes the decimal without grouping, so 42 becomes "42".
			sProperty = Convert.ToString(nudValue.Value);
			return true;
		}

		public frmBACnetUnsigned(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
			ToFlatStyle(this.Controls);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.txtValue = new System.Windows.Forms.Label();
			this.nudValue = new ExtendedComponents.ExtNumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(184, 72);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 3;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(104, 72);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 2;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 56);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(248, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(16, 24);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(64, 20);
			this.txtValue.TabIndex = 0;
			this.txtValue.Text = "Value:";
			this.txtValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudValue
			// 
			this.nudValue.Location = new System.Drawing.Point(88, 24);
			this.nudValue.Maximum = new System.Decimal(new int[] {
																 -1,
																 0,
																 0,
																 0});
			this.nudValue.Name = "nudValue";
			this.nudValue.Size = new System.Drawing.Size(168, 20);
			this.nudValue.TabIndex = 1;
			// 
			// frmBACnetUnsigned
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(266, 111);
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.nudValue);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetUnsigned";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Unsigned";
			this.Load += new System.EventHandler(this.frmBACnetUnsigned_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void frmBACnetUnsigned_Load(object sender, System.EventArgs e)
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
			this.DialogResult = DialogResult.OK;
		}
	}
}
