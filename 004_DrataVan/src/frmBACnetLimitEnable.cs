/*
 * Edits a two-flag value, shown as the Low and High limit check boxes. On load, ScanPropertyString
 * reads the two comma-separated flags from sProperty into the boxes. OK calls BuildPropertyString,
 * which writes them back as text such as "(1,0)" and closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Description of the dialog for the datatype "BACnetLimitEnable".
	/// </summary>
	public class frmBACnetLimitEnable : DatatypeBaseForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.CheckBox cbLow;
		private System.Windows.Forms.CheckBox cbHigh;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor. Is called at opening the BACnetLimitEnable dialog.
		/// </summary>
		/// <param name="textctrl">The DTTextCtrl object with access to the BACnetLimitEnable property string.</param>
		/// 
		public frmBACnetLimitEnable(DTTextCtrl textctrl):base(textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ToFlatStyle(this.Controls);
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
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.cbLow = new System.Windows.Forms.CheckBox();
			this.cbHigh = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 64);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(160, 4);
			this.pa_Seperator_001.TabIndex = 19;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(88, 80);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(8, 80);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// cbLow
			// 
			this.cbLow.Location = new System.Drawing.Point(8, 8);
			this.cbLow.Name = "cbLow";
			this.cbLow.Size = new System.Drawing.Size(160, 24);
			this.cbLow.TabIndex = 24;
			this.cbLow.Text = "enable Low Limit";
			// 
			// cbHigh
			// 
			this.cbHigh.Location = new System.Drawing.Point(8, 34);
			this.cbHigh.Name = "cbHigh";
			this.cbHigh.Size = new System.Drawing.Size(160, 24);
			this.cbHigh.TabIndex = 25;
			this.cbHigh.Text = "enable High Limit";
			// 
			// frmBACnetLimitEnable
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(178, 119);
			this.Controls.Add(this.cbHigh);
			this.Controls.Add(this.cbLow);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetLimitEnable";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetLimitEnable";
			this.Load += new System.EventHandler(this.frmBACnetLimitEnable_Load);
			this.ResumeLayout(false);

		}
		#endregion

		protected override bool ScanPropertyString()
		{
			if (sProperty==null || sProperty=="" || sProperty=="---")
			{
				sProperty="";
				return true;
			}
			// A value that becomes "---" only after bracket removal is also treated as empty.
			sProperty=DeleteUnusedBrackets(sProperty);
			if (sProperty==null || sProperty=="" || sProperty=="---")
			{
				sProperty="";
				return true;
			}
			char[] sep={','};
			// Splits at the first comma only, so "1,1,0" gives "1" and "1,0"; the second part then
			// matches no set form and High is unchecked. Text without a comma yields one part and
			// is reported as a parse error.
			string[] temp=sProperty.Split(sep,2);
			if (temp.Length!=2)
			{
				MessageBox.Show(this,
					Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_LIMIT_ENABLE),
					Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			try 
			{
				temp[0]=temp[0].Trim();
				// Only "t", "T" and "1" count as set; any other text, including "true", clears the
				// box.
				if (temp[0]=="t" || temp[0]=="T" || temp[0]=="1")
					cbLow.Checked=true;
				else
					cbLow.Checked=false;

				temp[1]=temp[1].Trim();
				if (temp[1]=="t" || temp[1]=="T" || temp[1]=="1")
					cbHigh.Checked=true;
				else
					cbHigh.Checked=false;
			}
			catch
			{
				MessageBox.Show(this,
					Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_LIMIT_ENABLE),
					Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		protected override bool BuildPropertyString()
		{
			if (sProperty==null)
				return false;

			// Always writes 1 or 0, whatever form was read: Low checked and High clear give
			// "(1,0)".
			sProperty="(";
			if (cbLow.Checked)
				sProperty+="1,";
			else
				sProperty+="0,";

			if (cbHigh.Checked)
				sProperty+="1";
			else
				sProperty+="0";

			sProperty+=")";
			return true;
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			this.BuildPropertyString();
			this.DialogResult=DialogResult.OK;
		}

		private void frmBACnetLimitEnable_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Exceptions are discarded here; ScanPropertyString itself shows the error box for
				// a missing second flag.
				ScanPropertyString();
			}
			catch
			{
			}
		}
	}
}
