/*
 * Shows a yes/no prompt during an upload/merge, picking one of three message labels and filling
 * its format placeholders from the objects passed in. Each of the four buttons stores a KeepAnswer
 * in Answer and sets DialogResult to OK, so the caller reads Answer after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace GalraRo
{
	/// <summary>
	/// Asks whether to keep an item during upload/merge.
	/// </summary>
	public class UploadMergeDecideProgress : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button btYesOnce;
		private System.Windows.Forms.Button btYesAll;
		private System.Windows.Forms.Button btNoOnce;
		private System.Windows.Forms.Button btNoAll;
		private System.Windows.Forms.Label txtClientDev;
		private System.Windows.Forms.Label txtObject;
		private System.Windows.Forms.Label txtSymbol;
		/// <summary>
		/// Stays NO_ONCE unless a button is clicked; the form has no control box, so the buttons
		/// are the normal way out.
		/// </summary>
		internal UploadMerge.KeepAnswer Answer = UploadMerge.KeepAnswer.NO_ONCE;

		public enum InfType
		{
			ClientDev,
			Object,
			Symbol
		}

		/// <summary>
		/// obj must match the chosen type (PCD3Device, PCD3Object or PCD3Property), because the as
		/// casts give null otherwise and the field access then throws; obj2 is read only for
		/// Symbol.
		/// </summary>
		public UploadMergeDecideProgress(object obj, object obj2, InfType type)
		{
			InitializeComponent();
			SystemTools.ToFlatStyle(Controls);

			UploadMergeDecideProgress.InfType e = type;
			switch (e)
			{
				case InfType.ClientDev:
					txtClientDev.Visible = true;
					txtClientDev.Text = String.Format(txtClientDev.Text, (obj as PCD3Device).sName);
					break;
				case InfType.Object:
					txtObject.Visible = true;
					// For example, device "D1" and object "O7" give "Device D1: Object O7 not
					// found in upload. Keep it in project?".
					txtObject.Text = String.Format(txtObject.Text, (obj as PCD3Object).Device.sName, (obj as PCD3Object).sName);
					break;
				case InfType.Symbol:
					txtSymbol.Visible = true;
					txtSymbol.Text = String.Format(txtSymbol.Text, (obj as PCD3Property).sName, (obj as PCD3Property).oValue.ToString(), (obj2 as PCD3Property).oValue.ToString());
					break;
			}
		}

		private void btYesOnce_Click(object sender, System.EventArgs e)
		{
			Answer = UploadMerge.KeepAnswer.YES_ONCE;
			// Setting DialogResult closes a form shown with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		private void btYesAll_Click(object sender, System.EventArgs e)
		{
			Answer = UploadMerge.KeepAnswer.YES_ALL;
			DialogResult = DialogResult.OK;
		}

		private void btNoOnce_Click(object sender, System.EventArgs e)
		{
			Answer = UploadMerge.KeepAnswer.NO_ONCE;
			DialogResult = DialogResult.OK;
		}

		private void btNoAll_Click(object sender, System.EventArgs e)
		{
			Answer = UploadMerge.KeepAnswer.NO_ALL;
			DialogResult = DialogResult.OK;
		}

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
			this.btYesOnce = new System.Windows.Forms.Button();
			this.btYesAll = new System.Windows.Forms.Button();
			this.btNoOnce = new System.Windows.Forms.Button();
			this.btNoAll = new System.Windows.Forms.Button();
			this.txtClientDev = new System.Windows.Forms.Label();
			this.txtObject = new System.Windows.Forms.Label();
			this.txtSymbol = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(12, 132);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(322, 4);
			this.pa_Seperator_001.TabIndex = 11;
			// 
			// btYesOnce
			// 
			this.btYesOnce.Location = new System.Drawing.Point(12, 148);
			this.btYesOnce.Name = "btYesOnce";
			this.btYesOnce.Size = new System.Drawing.Size(75, 23);
			this.btYesOnce.TabIndex = 12;
			this.btYesOnce.Text = "Yes";
			this.btYesOnce.UseVisualStyleBackColor = true;
			this.btYesOnce.Click += new System.EventHandler(this.btYesOnce_Click);
			// 
			// btYesAll
			// 
			this.btYesAll.Location = new System.Drawing.Point(93, 148);
			this.btYesAll.Name = "btYesAll";
			this.btYesAll.Size = new System.Drawing.Size(75, 23);
			this.btYesAll.TabIndex = 12;
			this.btYesAll.Text = "Yes - All";
			this.btYesAll.UseVisualStyleBackColor = true;
			this.btYesAll.Click += new System.EventHandler(this.btYesAll_Click);
			// 
			// btNoOnce
			// 
			this.btNoOnce.Location = new System.Drawing.Point(174, 148);
			this.btNoOnce.Name = "btNoOnce";
			this.btNoOnce.Size = new System.Drawing.Size(75, 23);
			this.btNoOnce.TabIndex = 12;
			this.btNoOnce.Text = "No";
			this.btNoOnce.UseVisualStyleBackColor = true;
			this.btNoOnce.Click += new System.EventHandler(this.btNoOnce_Click);
			// 
			// btNoAll
			// 
			this.btNoAll.Location = new System.Drawing.Point(255, 148);
			this.btNoAll.Name = "btNoAll";
			this.btNoAll.Size = new System.Drawing.Size(75, 23);
			this.btNoAll.TabIndex = 12;
			this.btNoAll.Text = "No - All";
			this.btNoAll.UseVisualStyleBackColor = true;
			this.btNoAll.Click += new System.EventHandler(this.btNoAll_Click);
			// 
			// txtClientDev
			// 
			this.txtClientDev.Location = new System.Drawing.Point(38, -1);
			this.txtClientDev.Name = "txtClientDev";
			this.txtClientDev.Size = new System.Drawing.Size(267, 130);
			this.txtClientDev.TabIndex = 13;
			this.txtClientDev.Text = "Clientdevice {0} not found in upload. Keep it in project?";
			this.txtClientDev.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.txtClientDev.Visible = false;
			// 
			// txtObject
			// 
			this.txtObject.Location = new System.Drawing.Point(36, -1);
			this.txtObject.Name = "txtObject";
			this.txtObject.Size = new System.Drawing.Size(269, 130);
			this.txtObject.TabIndex = 13;
			this.txtObject.Text = "Device {0}: Object {1} not found in upload. Keep it in project?";
			this.txtObject.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.txtObject.Visible = false;
			// 
			// txtSymbol
			// 
			this.txtSymbol.Location = new System.Drawing.Point(31, -1);
			this.txtSymbol.Name = "txtSymbol";
			this.txtSymbol.Size = new System.Drawing.Size(299, 130);
			this.txtSymbol.TabIndex = 13;
			this.txtSymbol.Text = "Property {0}: Symbol \"{1}\" is \"{2}\" in upload. Keep Symbolname?";
			this.txtSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.txtSymbol.Visible = false;
			// 
			// UploadMergeDecideProgress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(344, 183);
			this.ControlBox = false;
			this.Controls.Add(this.txtSymbol);
			this.Controls.Add(this.txtObject);
			this.Controls.Add(this.txtClientDev);
			this.Controls.Add(this.btNoAll);
			this.Controls.Add(this.btNoOnce);
			this.Controls.Add(this.btYesAll);
			this.Controls.Add(this.btYesOnce);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UploadMergeDecideProgress";
			this.Text = "Upload/Merge";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
