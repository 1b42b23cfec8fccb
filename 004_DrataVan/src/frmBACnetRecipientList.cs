/*
 * Edits a list of recipients kept in sProperty as a bracketed, comma-separated sequence. On load,
 * ScanPropertyString splits the string and adds one list item per element, showing the element
 * with unused brackets removed and keeping the raw element in Tag. OK rebuilds sProperty by
 * joining those Tags. Add and Edit pass single elements to and from a frmBACnetRecipient dialog
 * through its property string.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetRecipientList.
	/// </summary>
	public class frmBACnetRecipientList : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ImageList il_ButtonPics;
		private System.Windows.Forms.ColumnHeader ch_Recipient;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetRecipientList));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_Recipient = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.il_ButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.ch_Recipient});
			this.lv_List.FullRowSelect = true;
			this.lv_List.GridLines = true;
			this.lv_List.LabelWrap = false;
			this.lv_List.Location = new System.Drawing.Point(8, 8);
			this.lv_List.Name = "lv_List";
			this.lv_List.Size = new System.Drawing.Size(312, 176);
			this.lv_List.TabIndex = 0;
			this.lv_List.View = System.Windows.Forms.View.Details;
			this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
			// 
			// ch_Recipient
			// 
			this.ch_Recipient.Text = "Recipient";
			this.ch_Recipient.Width = 286;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(248, 248);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 35;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(168, 248);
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
			this.bu_Edit.ImageList = this.il_ButtonPics;
			this.bu_Edit.Location = new System.Drawing.Point(104, 193);
			this.bu_Edit.Name = "bu_Edit";
			this.bu_Edit.Size = new System.Drawing.Size(88, 25);
			this.bu_Edit.TabIndex = 37;
			this.bu_Edit.Text = "Edit";
			this.bu_Edit.Click += new System.EventHandler(this.bu_Edit_Click);
			// 
			// il_ButtonPics
			// 
			this.il_ButtonPics.ImageSize = new System.Drawing.Size(15, 15);
			this.il_ButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_ButtonPics.ImageStream")));
			this.il_ButtonPics.TransparentColor = System.Drawing.Color.Aqua;
			// 
			// bu_Add
			// 
			this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Add.ImageIndex = 0;
			this.bu_Add.ImageList = this.il_ButtonPics;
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
			this.bu_Del.ImageList = this.il_ButtonPics;
			this.bu_Del.Location = new System.Drawing.Point(200, 193);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 38;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// frmBACnetRecipientList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(330, 278);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.bu_Add,
																		  this.bu_Del,
																		  this.bu_Cancel,
																		  this.bu_OK,
																		  this.pa_Seperator_001,
																		  this.lv_List,
																		  this.bu_Edit});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetRecipientList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetRecipient";
			this.Load += new System.EventHandler(this.frmBACnetRecipientList_Load);
			this.ResumeLayout(false);

		}

		protected override bool ScanPropertyString()
		{
			// Empty or "---" input leaves the list empty and normalises sProperty to "".
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}

			sProperty = DeleteOuterBrackets(sProperty);
			if (sProperty == null || sProperty == "")
			{
				sProperty = "";
				return true;
			}

			string[] grpContent = ScanSequence(sProperty);
			if (null!=grpContent)
			{
				foreach (string s in grpContent)
				{
					AddToList(s);
				}
			}
			return true;

		}

		private void AddToList(string str)
		{
			string val = DeleteUnusedBrackets (str);
			// Elements that reduce to an empty string get no item, so they are also absent from
			// the string rebuilt on OK.
			if (val==null || String.Compare(val, "") == 0)return;
			ListViewItem item = lv_List.Items.Add(val);
			// Tag keeps the unmodified element, which BuildPropertyString and bu_Edit_Click read
			// back.
			if (item != null)
				item.Tag = str;

		}

		protected override bool BuildPropertyString ()
		{
			// A null sProperty returns false and stays null. Otherwise Tags "A" and "B" give
			// "(A,B)", and an empty list gives "()".
			if (sProperty == null)return false;
			sProperty = "(";
			foreach (ListViewItem item in lv_List.Items)
			{
				sProperty += (string)item.Tag + ",";
			}

			if (sProperty != "" && sProperty[sProperty.Length-1] == ',')
			{
				sProperty = sProperty.Remove(sProperty.Length-1, 1);
			}
			sProperty += ")";
			return true;
		}


		public frmBACnetRecipientList(DTTextCtrl textctrl) : base (textctrl)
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

		private void frmBACnetRecipientList_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Exceptions from malformed input are swallowed, so the list keeps whatever items
				// were added before the failure.
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			// Set after the rebuild so a caller seeing OK can read the new string.
			this.DialogResult = DialogResult.OK;
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			// In Zeile Eintragen
			frmBACnetRecipient fBACnetRecipient = new frmBACnetRecipient(Texts);
			// A new recipient starts from an empty property string.
			fBACnetRecipient.SetPropertyString("");
			if (fBACnetRecipient.ShowDialog(this) == DialogResult.OK)
			{
				AddToList(fBACnetRecipient.GetPropertyString());
			}
		}

		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count == 0)
			{
				return;
			}
			frmBACnetRecipient fBACnetRecipient = new frmBACnetRecipient(Texts);
			fBACnetRecipient.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
			if (fBACnetRecipient.ShowDialog(this) == DialogResult.OK)
			{
				string str = fBACnetRecipient.GetPropertyString();
				string val = DeleteUnusedBrackets (str);
				// An edit that reduces to an empty string removes the item instead of updating it.
				if (val != null && String.Compare(val, "") != 0)
				{
					ListViewItem item = lv_List.SelectedItems[0];
					if (item != null)
					{
						item.Text = val;
						item.Tag = str;
					}
				}
				else // wenn leer kann auch geloescht werden
				{
					ListViewItem item = lv_List.SelectedItems[0];
					if (item != null)
					{
						item.Remove();
					}
				}
			}
		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count == 0)
			{
				return;
			}
			string qStr = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach (ListViewItem i in lv_List.SelectedItems)
			{
				// The prompt lists each selected item's text on its own line.
				qStr = qStr + i.Text + "\n";
			}


			// Abfrage popup  
			DialogResult result = DialogResult.Yes;
			// Confirmation is asked only when bSimple is set; otherwise result stays Yes and the
			// items are removed without asking.
			if (bSimple)
			{
				result = MessageBox.Show(this, 
				qStr, 
				Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Warning);
			}
			if (result == DialogResult.Yes)
			{
				foreach (ListViewItem i in lv_List.SelectedItems)
				{
					i.Remove();
				}
			}
		}

		private void lv_List_DoubleClick(object sender, System.EventArgs e)
		{
			bu_Edit_Click(sender, e);
		}
}
}
