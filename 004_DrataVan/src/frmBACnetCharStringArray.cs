/*
 * A dialog for editing a list of character strings that is held in the inherited sProperty string.
 * On load, ScanPropertyString splits the bracketed sequence into list items. Each item shows its
 * element without surrounding double quotes, and the item's Tag keeps the element as it was. Add
 * and Edit open frmBACnetCharacterString for one element, and Delete removes the selected items.
 * OK rebuilds sProperty from the Tags, so the Tag, not the displayed text, is what gets written
 * back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	public class frmBACnetCharStringArray : DatatypeBaseForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ColumnHeader ch_String;
		private System.Windows.Forms.ImageList ilButtonPics;
		private System.ComponentModel.IContainer components;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetCharStringArray));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_String = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.ch_String});
			this.lv_List.FullRowSelect = true;
			this.lv_List.GridLines = true;
			this.lv_List.LabelWrap = false;
			this.lv_List.Location = new System.Drawing.Point(8, 8);
			this.lv_List.Name = "lv_List";
			this.lv_List.Size = new System.Drawing.Size(320, 176);
			this.lv_List.TabIndex = 0;
			this.lv_List.View = System.Windows.Forms.View.Details;
			this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
			// 
			// ch_String
			// 
			this.ch_String.Text = "Character String";
			this.ch_String.Width = 303;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(256, 248);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 35;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(176, 248);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 34;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 232);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(320, 4);
			this.pa_Seperator_001.TabIndex = 33;
			// 
			// bu_Edit
			// 
			this.bu_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Edit.ImageIndex = 1;
			this.bu_Edit.ImageList = this.ilButtonPics;
			this.bu_Edit.Location = new System.Drawing.Point(104, 193);
			this.bu_Edit.Name = "bu_Edit";
			this.bu_Edit.Size = new System.Drawing.Size(88, 25);
			this.bu_Edit.TabIndex = 37;
			this.bu_Edit.Text = "Edit";
			this.bu_Edit.Click += new System.EventHandler(this.bu_Edit_Click);
			// 
			// bu_Add
			// 
			this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Add.ImageIndex = 0;
			this.bu_Add.ImageList = this.ilButtonPics;
			this.bu_Add.Location = new System.Drawing.Point(8, 193);
			this.bu_Add.Name = "bu_Add";
			this.bu_Add.Size = new System.Drawing.Size(89, 25);
			this.bu_Add.TabIndex = 36;
			this.bu_Add.Text = "Add";
			this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
			// 
			// bu_Del
			// 
			this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Del.ImageIndex = 2;
			this.bu_Del.ImageList = this.ilButtonPics;
			this.bu_Del.Location = new System.Drawing.Point(200, 193);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 38;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// ilButtonPics
			// 
			this.ilButtonPics.ImageSize = new System.Drawing.Size(15, 15);
			this.ilButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPics.ImageStream")));
			this.ilButtonPics.TransparentColor = System.Drawing.Color.Aqua;
			// 
			// frmBACnetCharStringArray
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(338, 278);
			this.Controls.Add(this.bu_Add);
			this.Controls.Add(this.bu_Del);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.lv_List);
			this.Controls.Add(this.bu_Edit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetCharStringArray";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Array of BACnetCharacterString";
			this.Load += new System.EventHandler(this.frmBACnetCharStringArray_Load);
			this.ResumeLayout(false);

		}
		protected override bool ScanPropertyString()
		{
			// Null, empty or "---" input becomes an empty array, and the list stays empty.
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			// The outer brackets are removed before splitting, and an empty remainder is again
			// treated as an empty array.
			sProperty = DeleteOuterBrackets(sProperty);
			if (sProperty == null || sProperty == "")
			{
				sProperty = "";
				return true;
			}
			string[] sa = ScanSequence(sProperty);
			if (sa != null)
			{
				foreach (string s in sa)
				{
					char[]	quotes = {'"'};
					// Trim removes only leading and trailing double quotes, for display. The Tag
					// keeps the element unchanged so BuildPropertyString can write it back
					// verbatim.
					string sTemp = s.Trim(quotes);
					ListViewItem lvi = lv_List.Items.Add(sTemp);
					lvi.Tag = s;
				}
			}
			return true;
		}


		protected override bool BuildPropertyString()
		{
			// A null sProperty returns false and is left as is. Otherwise the previous content is
			// discarded and rebuilt from the list.
			if (sProperty == null)
			{
				return false;
			}
			sProperty = "(";
			foreach (ListViewItem lvi in lv_List.Items)
			{
				// Each element is taken from the item's Tag and followed by a comma.
				sProperty = sProperty + (string)lvi.Tag + ",";
			}
			// This drops the final comma. Tags x and y give "(x,y)", and an empty list gives "()".
			if (sProperty != "" && sProperty[sProperty.Length-1] == ',')
			{
				sProperty = sProperty.Remove((sProperty.Length-1), 1);
			}
			sProperty = sProperty + ")";
			return true;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="textctrl"></param>
		public frmBACnetCharStringArray(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Switch to Flat style
			//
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

		private void frmBACnetCharStringArray_Load(object sender, System.EventArgs e)
		{
			// Parse `sOldProperty' and fill the fields
			try
			{
				// Parse exceptions are swallowed, so the list may be left partly filled.
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// Create a new `sProperty' string
			BuildPropertyString();
			// The return value of BuildPropertyString is ignored, so the dialog closes with OK
			// either way.
			DialogResult = DialogResult.OK;
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			// Editor öffnen
			frmBACnetCharacterString frmString = new frmBACnetCharacterString(Texts);
			// An empty string opens the element editor blank.
			frmString.SetPropertyString("");
			if ( frmString.ShowDialog(this) == DialogResult.OK )
			{
				char[]	quotes = {'"'};
				string sString = frmString.GetPropertyString();
				string strname = sString.Trim(quotes);
				ListViewItem lvi = lv_List.Items.Add(strname);
				// The Tag holds the untrimmed string from the editor, and the item text holds the
				// quote-trimmed form.
				if (lvi != null)
				{
					lvi.Tag = sString;
				}
			}
		}

		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count == 0)
			{
				return;
			}
			frmBACnetCharacterString frmString = new frmBACnetCharacterString(Texts);
			// Only the first selected item is edited, even when several are selected.
			frmString.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
			if ( frmString.ShowDialog(this) == DialogResult.OK )
			{
				char[]	quotes = {'"'};
				string sString = frmString.GetPropertyString();
				string strname = sString.Trim(quotes);
				lv_List.SelectedItems[0].Text = strname;
				lv_List.SelectedItems[0].Tag = sString;
			}
		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count == 0)
			{
				return;
			}
			// The confirmation text lists each selected item's text on its own line.
			string msg = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach(ListViewItem lvi in lv_List.SelectedItems)
			{
				msg = msg + lvi.Text + "\n";
			}
			DialogResult dr = DialogResult.Yes;
			// The question is asked only when bSimple is true. Otherwise the answer stays Yes and
			// the items are removed at once.
			if(bSimple)
			{
				dr = MessageBox.Show(this, msg, Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
			}
			if(dr == DialogResult.Yes)
			{
				foreach(ListViewItem lvi in lv_List.SelectedItems)
				{
					lvi.Remove();
				}
			}
		}

		private void lv_List_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click does the same as the Edit button and needs a selected item.
			bu_Edit_Click(sender, e);
		}
	}
}
