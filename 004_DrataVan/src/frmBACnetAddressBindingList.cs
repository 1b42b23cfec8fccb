/*
 * Dialog that shows a bracketed list of address-binding entries as rows of object identifier and
 * device address, and lets the user add, edit and delete them. On Load, ScanPropertyString splits
 * sProperty into entries, and AddToList turns each entry into a row whose Tag keeps the entry's
 * original text. Add and Edit fill rows from a frmBACnetAddressBinding dialog. OK runs
 * BuildPropertyString, which joins the Tags back into sProperty, so the Tags, not the visible
 * columns, are what gets saved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan{
	public class frmBACnetAddressBindingList : DatatypeBaseForm {
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.ColumnHeader ch_ObjectId;
		private System.Windows.Forms.ColumnHeader ch_Address;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ImageList il_ButtonPics;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetAddressBindingList));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_ObjectId = new System.Windows.Forms.ColumnHeader();
			this.ch_Address = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.il_ButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                 this.ch_ObjectId,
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
			// ch_ObjectId
			// 
			this.ch_ObjectId.Text = "Device Object Identifier";
			this.ch_ObjectId.Width = 163;
			// 
			// ch_Address
			// 
			this.ch_Address.Text = "Device Address";
			this.ch_Address.Width = 186;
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
			this.bu_Edit.ImageList = this.il_ButtonPics;
			this.bu_Edit.ImageIndex = 1;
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
			this.bu_Add.ImageList = this.il_ButtonPics;
			this.bu_Add.ImageIndex = 0;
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
			this.bu_Del.ImageList = this.il_ButtonPics;
			this.bu_Del.ImageIndex = 2;
			this.bu_Del.Location = new System.Drawing.Point(200, 193);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 38;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// il_ButtonPics
			// 
			this.il_ButtonPics.ImageSize = new System.Drawing.Size(15, 15);
			this.il_ButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_ButtonPics.ImageStream")));
			this.il_ButtonPics.TransparentColor = System.Drawing.Color.Aqua;
			// 
			// frmBACnetAddressBindingList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 278);
			this.Controls.Add(this.bu_Add);
			this.Controls.Add(this.bu_Del);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.lv_List);
			this.Controls.Add(this.bu_Edit);
			this.CancelButton = this.bu_Cancel;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetAddressBindingList";
			this.Text = "List of BACnetAddressBinding";
			this.Load += new System.EventHandler(this.frmBACnetAddressBindingList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		//-------------------------------------------------------------------------

		protected override bool ScanPropertyString(){
			//Is input empty ?
			if(sProperty == null || sProperty == "" || sProperty == "---"){
				sProperty = "";
				return true;
			}
			sProperty = DeleteOuterBrackets(sProperty);
			//Is input empty ?
			if(sProperty == null || sProperty == ""){
				sProperty = "";
				return true;
			}
			// A null result from ScanSequence adds no rows.
			string[] str = ScanSequence(sProperty); 
			if(str != null) {
				foreach(string ss in str){
					AddToList(ss); 
				}
			}
			return true;
		}

		//-----------------------------------------------------------------------

		//adds an string with the format '(objectId, macaddress)' to the list
		private void AddToList(string str){
			// Entries that are empty after bracket removal, or that split into fewer than two
			// parts, are dropped without a message. Parts beyond the second are not shown but stay
			// in the Tag.
			string st = DeleteUnusedBrackets(str);
			if(st == null || string.Compare(st, "") == 0){
				return;
			}
			string[] su = ScanSequence(st); //get (objectId, macaddress)
			if(su == null || su.Length < 2){
				return;
			}
			//add objectid and device address to the list
			ListViewItem item = lv_List.Items.Add(DeleteUnusedBrackets(su[0]));
			if(item != null ) {
				item.SubItems.Add( DeleteUnusedBrackets(su[1]) );
				// The unstripped input is kept so that BuildPropertyString writes the entry back
				// exactly as it was received.
				item.Tag = str;
			}
		}

		//-----------------------------------------------------------------------

		protected override bool BuildPropertyString(){
			if(sProperty == null){
				return false;
			}
			// Each row's Tag is appended with a comma and the last comma is cut. Tags "(1,a)" and
			// "(2,b)" give "((1,a),(2,b))", and an empty list gives "()".
			sProperty = "(";
			foreach(ListViewItem li in lv_List.Items){
				sProperty += (string)li.Tag + ",";
			}
			//delete the last ','
			if(sProperty != "" && sProperty[sProperty.Length-1] == ','){
				sProperty = sProperty.Remove(sProperty.Length-1, 1);
			}
			sProperty += ")";
			return true;
		}
		
		//-----------------------------------------------------------------------
		// Event-Handling

		public frmBACnetAddressBindingList(DTTextCtrl textctrl) : base(textctrl) {	  
			InitializeComponent();
			// ToFlatStyle runs after InitializeComponent because it works on this.Controls, which
			// that method fills.
			ToFlatStyle(this.Controls);
		}
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void frmBACnetAddressBindingList_Load(object sender, System.EventArgs e) {
			try{
				// Any exception while parsing is swallowed, which leaves whatever rows were added
				// before it.
				ScanPropertyString();
			}catch{
				//nop
			}//end catch
		}

		private void bu_OK_Click(object sender, System.EventArgs e){
			// The dialog result is set to OK whatever BuildPropertyString returns.
			BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}
		private void bu_Add_Click(object sender, System.EventArgs e){
			frmBACnetAddressBinding frm = new frmBACnetAddressBinding(Texts);
			frm.SetPropertyString("");
			if(frm.ShowDialog(this) == DialogResult.OK){
				AddToList(frm.GetPropertyString());
			}
		}
		private void bu_Edit_Click(object sender, System.EventArgs e){
			if(lv_List.SelectedItems.Count == 0){
				return;
			}
			frmBACnetAddressBinding frm = new frmBACnetAddressBinding(Texts);
			// Only the first selected row is edited, and its Tag, not its visible text, prefills
			// the sub-dialog.
			frm.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
			if(frm.ShowDialog(this) == DialogResult.OK){
				string str = frm.GetPropertyString();
				string st = DeleteUnusedBrackets(str);
				// A non-empty result with at least two parts replaces the row's text, address and
				// Tag. Fewer parts leave the row unchanged, and an empty result deletes the row.
				// SubItems[1] exists because AddToList always adds one sub-item.
				if(st != null && string.Compare(st, "") != 0){
					string[] su = ScanSequence(st); //get (objectId, macaddress)
					if(su == null || su.Length < 2){
						return;
					}
					ListViewItem item = lv_List.SelectedItems[0];
					if(item != null){
						item.Text = DeleteUnusedBrackets(su[0]);
						item.SubItems[1].Text = DeleteUnusedBrackets(su[1]);
						item.Tag = str;
					}
				}else{
					ListViewItem item = lv_List.SelectedItems[0];
					if(item != null){
						item.Remove();
					}
				}
			}//end if
		}
		private void bu_Del_Click(object sender, System.EventArgs e){
			if(lv_List.SelectedItems.Count == 0){
				return;
			}
			//create string for message box
			string str = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach(ListViewItem li in lv_List.SelectedItems){
				str += li.Text + "\n";
			}//end foreach
			DialogResult forward = DialogResult.Yes;
			// The Yes/No confirmation, listing each selected row's text on its own line, appears
			// only when bSimple is true. Otherwise forward stays Yes and the rows are deleted at
			// once.
			if(bSimple) {
				forward = MessageBox.Show(this, str, Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			}
			if(forward == DialogResult.Yes){
				foreach(ListViewItem li in lv_List.SelectedItems){
					li.Remove();
				}
			}//end if
		}

		private void lv_List_DoubleClick(object sender, System.EventArgs e){
			bu_Edit_Click(sender, e);	
		}

	}//end class
}//end namespace
