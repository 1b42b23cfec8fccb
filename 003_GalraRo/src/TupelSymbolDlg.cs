/*
 * Edits a pair of symbols, a value and a flag, that travel as one comma-separated string. The
 * constructor splits the incoming string into the two text boxes. Each "..." button opens
 * OpenSymbolDlg and copies the chosen symbol back into its box. OK closes the dialog only when
 * both boxes are filled, and the caller then reads the joined pair from SymbolString.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalraRo
{
	public class TupelSymbolDlg : CallHelpForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		public PCD3Config pcd3Conf;
		private System.Windows.Forms.Button bu_SymbList_Val;
		private System.Windows.Forms.TextBox tb_Symbol_Val;
		private System.Windows.Forms.Button bu_SymbList_Null;
		private System.Windows.Forms.TextBox tb_Symbol_Null;
		private System.Windows.Forms.Label txtVal;
		private System.Windows.Forms.Label txtNull;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Symbol filter for the value picker, taken from the constructor; the flag picker uses its
		/// own fixed flag set.
		/// </summary>
		private int nFilter = 1;

		public TupelSymbolDlg(string str, int filter, PCD3Config conf)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			pcd3Conf=conf;
			nFilter = filter;

			if(str!="")
			{
				char[] szSep = new char[]{','};
				// Only the first two parts are used, so "A,B,C" fills the value with A and the
				// flag with B. A string without a comma leaves the flag box empty.
				string[] arrStr = str.Split(szSep);
				if(arrStr!=null && arrStr.Length>0)
				{
					tb_Symbol_Val.Text = arrStr[0];
					if(arrStr.Length>1)
					{
						tb_Symbol_Null.Text = arrStr[1];
					}
				}
			}
			Controls.ToFlatStyle();
		}

		public string SymbolString
		{
			get
			{
				// A half-filled pair yields the empty string, so the caller sees it the same as no
				// symbol at all.
				if(tb_Symbol_Val.Text!="" && tb_Symbol_Null.Text!="")
				{
					return tb_Symbol_Val.Text+","+tb_Symbol_Null.Text;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TupelSymbolDlg));
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.bu_SymbList_Val = new System.Windows.Forms.Button();
			this.tb_Symbol_Val = new System.Windows.Forms.TextBox();
			this.bu_SymbList_Null = new System.Windows.Forms.Button();
			this.tb_Symbol_Null = new System.Windows.Forms.TextBox();
			this.txtVal = new System.Windows.Forms.Label();
			this.txtNull = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 104);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(416, 4);
			this.pa_Seperator_001.TabIndex = 25;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(344, 128);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 22);
			this.bu_Cancel.TabIndex = 5;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bu_OK.Location = new System.Drawing.Point(256, 128);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 22);
			this.bu_OK.TabIndex = 4;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// bu_SymbList_Val
			// 
			this.bu_SymbList_Val.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.bu_SymbList_Val.Location = new System.Drawing.Point(392, 16);
			this.bu_SymbList_Val.Name = "bu_SymbList_Val";
			this.bu_SymbList_Val.Size = new System.Drawing.Size(24, 20);
			this.bu_SymbList_Val.TabIndex = 1;
			this.bu_SymbList_Val.Text = "...";
			this.bu_SymbList_Val.Click += new System.EventHandler(this.bu_SymbList_Val_Click);
			// 
			// tb_Symbol_Val
			// 
			this.tb_Symbol_Val.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.tb_Symbol_Val.Location = new System.Drawing.Point(136, 16);
			this.tb_Symbol_Val.Name = "tb_Symbol_Val";
			this.tb_Symbol_Val.Size = new System.Drawing.Size(241, 20);
			this.tb_Symbol_Val.TabIndex = 0;
			this.tb_Symbol_Val.Text = "";
			// 
			// bu_SymbList_Null
			// 
			this.bu_SymbList_Null.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.bu_SymbList_Null.Location = new System.Drawing.Point(392, 56);
			this.bu_SymbList_Null.Name = "bu_SymbList_Null";
			this.bu_SymbList_Null.Size = new System.Drawing.Size(24, 20);
			this.bu_SymbList_Null.TabIndex = 3;
			this.bu_SymbList_Null.Text = "...";
			this.bu_SymbList_Null.Click += new System.EventHandler(this.bu_SymbList_Null_Click);
			// 
			// tb_Symbol_Null
			// 
			this.tb_Symbol_Null.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.tb_Symbol_Null.Location = new System.Drawing.Point(136, 56);
			this.tb_Symbol_Null.Name = "tb_Symbol_Null";
			this.tb_Symbol_Null.Size = new System.Drawing.Size(241, 20);
			this.tb_Symbol_Null.TabIndex = 2;
			this.tb_Symbol_Null.Text = "";
			// 
			// txtVal
			// 
			this.txtVal.Location = new System.Drawing.Point(8, 16);
			this.txtVal.Name = "txtVal";
			this.txtVal.TabIndex = 30;
			this.txtVal.Text = "Value:";
			this.txtVal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNull
			// 
			this.txtNull.Location = new System.Drawing.Point(8, 56);
			this.txtNull.Name = "txtNull";
			this.txtNull.TabIndex = 31;
			this.txtNull.Text = "Flag:";
			this.txtNull.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TupelSymbolDlg
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(432, 158);
			this.Controls.Add(this.txtNull);
			this.Controls.Add(this.txtVal);
			this.Controls.Add(this.bu_SymbList_Null);
			this.Controls.Add(this.tb_Symbol_Null);
			this.Controls.Add(this.tb_Symbol_Val);
			this.Controls.Add(this.bu_SymbList_Val);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TupelSymbolDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Symbol ...";
			this.ResumeLayout(false);

		}
		#endregion

		private void bu_SymbList_Val_Click(object sender, System.EventArgs e)
		{
			OpenSymbolDlg dlg = new OpenSymbolDlg(pcd3Conf.Texts);
			dlg.ShowDlg(pcd3Conf.sCPUPath, nFilter);
			tb_Symbol_Val.Text = dlg.sSymbol;
		}

		private void bu_SymbList_Null_Click(object sender, System.EventArgs e)
		{
			OpenSymbolDlg dlg = new OpenSymbolDlg(pcd3Conf.Texts);
			dlg.ShowDlg(pcd3Conf.sCPUPath, OpenSymbolDlg.ParseSymbolFlags("PCDTYPEFLAG_F|PCDTYPEFLAG_I|PCDTYPEFLAG_O"));
			tb_Symbol_Null.Text = dlg.sSymbol;
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// bu_OK has no DialogResult of its own, so the form stays open on this early return;
			// only the assignment below closes it.
			if(tb_Symbol_Val.Text=="" || tb_Symbol_Null.Text=="")
			{
				MessageBox.Show(pcd3Conf.Texts[TextCtrl.TextId.SYM_TUPEL_EMPTY],pcd3Conf.Texts[TextCtrl.TextId.ERROR_HEAD],MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
			this.DialogResult = DialogResult.OK ;
		}
	}
}
