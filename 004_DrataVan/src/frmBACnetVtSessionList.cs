/*
 * Edits a list of VT sessions in a three-column list view and converts it to and from the
 * parenthesized, comma-separated string in sProperty. Each top-level element of the string becomes
 * one item that shows its first three parts, while the item's Tag keeps the element text unchanged
 * so it can be written back as is. Add and Edit open a frmBACnetVtSession dialog for one element
 * and pass its result through the same parsing. Delete removes the selected items, and OK joins
 * the Tags back into sProperty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan
{
	public class frmBACnetVtSessionList : DatatypeBaseForm
	{
		#region wondows form tools

		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ColumnHeader ch_LocalId;
		private System.Windows.Forms.ColumnHeader ch_RemoteId;
		private System.Windows.Forms.ImageList ilButtonPics;
		private System.Windows.Forms.ColumnHeader ch_Address;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetVtSessionList));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_LocalId = new System.Windows.Forms.ColumnHeader();
			this.ch_RemoteId = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.ch_Address = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.ch_LocalId,
																					  this.ch_RemoteId,
																					  this.ch_Address});
			this.lv_List.FullRowSelect = true;
			this.lv_List.GridLines = true;
			this.lv_List.LabelWrap = false;
			this.lv_List.Location = new System.Drawing.Point(8, 8);
			this.lv_List.Name = "lv_List";
			this.lv_List.Size = new System.Drawing.Size(376, 176);
			this.lv_List.TabIndex = 0;
			this.lv_List.View = System.Windows.Forms.View.Details;
			this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
			// 
			// ch_LocalId
			// 
			this.ch_LocalId.Text = "Local VT-Session Id.";
			this.ch_LocalId.Width = 113;
			// 
			// ch_RemoteId
			// 
			this.ch_RemoteId.Text = "Remote VT-Session Id.";
			this.ch_RemoteId.Width = 122;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(304, 248);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 35;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(224, 248);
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
			this.pa_Seperator_001.Size = new System.Drawing.Size(376, 4);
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
			// ch_Address
			// 
			this.ch_Address.Text = "Remote VT-Address";
			this.ch_Address.Width = 116;
			// 
			// frmBACnetVtSessionList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(394, 278);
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
			this.Name = "frmBACnetVtSessionList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "List of BACnetVTSession";
			this.Load += new System.EventHandler(this.frmBACnetVtSessionList_Load);
			this.ResumeLayout(false);

		}
		#endregion
		
		// scan property string from data base and set flags, text,...
		protected override bool ScanPropertyString()
		{
			if(sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}

			// delete spezial brackets        
			sProperty = DeleteOuterBrackets(sProperty);
			// Unlike the class list, this check does not test for "---" after the brackets are
			// removed.
			if( sProperty == null || sProperty == "" )
			{
				sProperty = "";
				return true;
			}

			// split sequence in single values
			string[] sSequence = ScanSequence(sProperty);
			if(sSequence == null)
				return true;

			foreach(string e in sSequence)
			{
				AddToList(e);
			}
			
			return true;
		}


		/// <summary>
		/// Turns one element into a list item. Elements that are empty after bracket removal, or
		/// that split into fewer than three parts, are skipped without error.
		/// </summary>
		private void AddToList(string str)
		{
			string s = DeleteUnusedBrackets(str);
			if(s == null || string.Compare(s, "")==0)
				return;

			string[] at = ScanSequence(s);
			if(at == null || at.Length < 3)
				return;

			ListViewItem item = lv_List.Items.Add(at[0]);
			if(item == null)
				return;

			item.SubItems.Add(at[1]);
			// The third part has its own brackets stripped for display only.
			item.SubItems.Add(DeleteUnusedBrackets(at[2]));
			// The Tag keeps the original text, brackets included. BuildPropertyString writes it
			// back, and Edit passes it to the child dialog.
			item.Tag = str;
		}

		// set property string after changes (FORMAT SEQUENCE OF BACnetVTSession)
		protected override bool BuildPropertyString()
		{
			if(sProperty == null)
				return false;

			sProperty = "(";
			foreach(ListViewItem i in lv_List.Items)
			{
				// Tags are joined with commas and the last comma is cut off: Tags "A" and "B" give
				// "(A,B)", and no items give "()".
				sProperty += (string)i.Tag + ",";
			}
			if(sProperty != "" && sProperty[sProperty.Length-1] == ',')
				sProperty = sProperty.Remove(sProperty.Length-1, 1);

			sProperty += ")";

			return true;
		}
		
		// constructor
		public frmBACnetVtSessionList(DTTextCtrl textctrl) :base(textctrl)
		{
			InitializeComponent();

			ToFlatStyle(this.Controls);
		}


		// clean up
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

		// Methode wird beim Laden aufgerufen
		private void frmBACnetVtSessionList_Load(object sender, System.EventArgs e)
		{
			try
			{
				ScanPropertyString();
			}
			catch{}	
		}

		// ok button
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();					
			this.DialogResult = DialogResult.OK;
		}

		// Button Add
		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			frmBACnetVtSession frmBACnetVtSessionTemp = new frmBACnetVtSession(this.Texts);
			// Starts the child dialog with an empty string. Its result is added only if the user
			// chooses OK and it splits into at least three parts.
			frmBACnetVtSessionTemp.SetPropertyString("");
			if(frmBACnetVtSessionTemp.ShowDialog(this) != DialogResult.OK)
				return;
			this.AddToList(frmBACnetVtSessionTemp.GetPropertyString());
		}

		// Button Edit 
		private void bu_Edit_Click(object sender, System.EventArgs e)
		{			
			if(lv_List.SelectedItems.Count == 0)
				return;

			frmBACnetVtSession frmBACnetVtSessionTemp = new frmBACnetVtSession(this.Texts);
			frmBACnetVtSessionTemp.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
			if(frmBACnetVtSessionTemp.ShowDialog(this) != DialogResult.OK)
				return;

			string s = frmBACnetVtSessionTemp.GetPropertyString();
			string ss = DeleteUnusedBrackets(s);
			// If the child dialog returns an empty element, the edited item is removed instead of
			// updated.
			if(ss == null || string.Compare(ss, "")==0)
			{
				// remove the item  
				ListViewItem i = lv_List.SelectedItems[0];
				if(i != null)
				{
					i.Remove();
				}
			}
			else
			{
                string[] at = ScanSequence(ss);
				// A result with fewer than three parts leaves the item unchanged.
				if(at == null || at.Length < 3)
					return;

				ListViewItem i = lv_List.SelectedItems[0];
				if(i == null)
					return;

				i.Text = at[0];
				i.SubItems[1].Text = at[1];
				i.SubItems[2].Text = DeleteUnusedBrackets(at[2]);
				i.Tag = s;
			}
		}

		// Button Delete
		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if(lv_List.SelectedItems.Count == 0)
				return;

			string str = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach(ListViewItem i in lv_List.SelectedItems)
			{
				str += i.Text + "\n";
			}

			DialogResult answ = DialogResult.Yes;
			// A confirmation listing the selected items' texts is shown only when bSimple is set;
			// otherwise the items are removed without asking.
			if(bSimple)
				answ = MessageBox.Show(this, 
				str, 
				Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Warning);
			
			if(answ == DialogResult.Yes)
			{
				foreach(ListViewItem i in lv_List.SelectedItems)
				{
					i.Remove();
				}
			}
		}

		private void lv_List_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking acts like Edit and works on the first selected item.
			bu_Edit_Click(sender, e);
		}
	}
}
