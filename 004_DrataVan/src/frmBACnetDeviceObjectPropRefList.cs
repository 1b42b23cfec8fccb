/*
 * Edits a list of entries held as one string in sProperty, showing one ListView row per entry. On
 * Load, ScanPropertyString cuts the string with ScanSequence and adds rows through SplitToListItem
 * and AddListItem. Add and Edit open a frmBACnetDevObjPropReference per entry and feed its result
 * back through the same row logic, and Delete removes selected rows. OK calls BuildPropertyString,
 * which rebuilds sProperty only from each row's Tag, so the columns are for display and Tag is the
 * state that matters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace DrataVan
{
	public class frmBACnetDeviceObjectPropRefList : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		/// <summary>
		/// Each row keeps its entry's full text in Tag, column 0 the first piece, and the other two
		/// columns the pieces chosen in AddListItem.
		/// </summary>
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ColumnHeader ch_Object;
		private System.Windows.Forms.ColumnHeader ch_Property;
		/// <summary>
		/// Image indices 0, 1 and 2 are used by the Add, Edit and Delete buttons.
		/// </summary>
		private System.Windows.Forms.ImageList il_ButtonPics;
		private System.Windows.Forms.ColumnHeader ch_Device;

		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetDeviceObjectPropRefList));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_Object = new System.Windows.Forms.ColumnHeader();
			this.ch_Property = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.il_ButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.ch_Device = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																															this.ch_Object,
																															this.ch_Property,
																															this.ch_Device});
			this.lv_List.FullRowSelect = true;
			this.lv_List.GridLines = true;
			this.lv_List.LabelWrap = false;
			this.lv_List.Location = new System.Drawing.Point(8, 8);
			this.lv_List.Name = "lv_List";
			this.lv_List.Size = new System.Drawing.Size(376, 176);
			this.lv_List.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lv_List.TabIndex = 0;
			this.lv_List.View = System.Windows.Forms.View.Details;
			this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
			// 
			// ch_Object
			// 
			this.ch_Object.Text = "ObjectIdentifier";
			this.ch_Object.Width = 139;
			// 
			// ch_Property
			// 
			this.ch_Property.Text = "Property";
			this.ch_Property.Width = 125;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(312, 248);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 35;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(232, 248);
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
			// ch_Device
			// 
			this.ch_Device.Text = "Device";
			this.ch_Device.Width = 102;
			// 
			// frmBACnetDeviceObjectPropRefList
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
			this.Name = "frmBACnetDeviceObjectPropRefList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "List of BACnetDeviceObjectPropertyReference";
			this.Load += new System.EventHandler(this.frmBACnetDeviceObjectPropRefList_Load);
			this.ResumeLayout(false);

		}

		/* Parse the property string and build a list */
		protected override bool ScanPropertyString()
		{
			// Null, empty and "---" all mean an empty list, so sProperty is set to "" and no rows
			// are added.
			if(sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			/* Remove unused parentheses */
			sProperty = DeleteUnusedBrackets(sProperty);

			// If removing brackets leaves nothing, the list is treated as empty.
			if(sProperty == null || sProperty == "")
			{
				sProperty = "";
				return true;
			}

			/* Split the first encounter of a sequence */
			string[] seq = ScanSequence(sProperty);
			// A result with fewer than two pieces adds no row.
			if(seq != null && seq.Length > 1 && seq[1] != null)
			{
				// A "(" in the second piece means the string holds several entries, so each piece
				// becomes its own row; otherwise the whole string is one entry and sProperty is
				// its Tag.
				if(seq[1].IndexOf("(") > -1)
				{
					/* Add each sequence as a list element */
					foreach(string sValue in seq)
					{
						string sVal = DeleteUnusedBrackets(sValue);
						SplitToListItem(sVal);
					}
				}
				else
				{
					AddListItem(seq,sProperty);
				}
			}
			return true;
		}

		/* Build the property string from the List element */
		protected override bool BuildPropertyString()
		{
			if(sProperty == null)
			{
				return false;
			}
			// Rows tagged "a" and "b" give "((a),(b))", and an empty list gives "()".
			sProperty = "(";
			foreach(System.Windows.Forms.ListViewItem EditItem in this.lv_List.Items)
			{
				sProperty = sProperty+"("+EditItem.Tag+"),";
			}
			// Only the comma after the last entry is stripped; with no rows the string is still
			// "(", so nothing is removed.
			if(sProperty != "" && sProperty[sProperty.Length-1] == ',')
			{
				sProperty = sProperty.Remove(sProperty.Length-1,1);
			}
			sProperty += ")";
			return true;
		}


		/* Constructor of the child class */
		public frmBACnetDeviceObjectPropRefList(DTTextCtrl textctrl) : base (textctrl)
		{
			//
			// Windows Form-Designer Unterstützung. Der Aufruf ist für den Windows Form-Designer sehr wichtig.
			//
			InitializeComponent();

			ToFlatStyle(this.Controls);
		}

		/* Cleanup */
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
		private void frmBACnetDeviceObjectPropRefList_Load(object sender, System.EventArgs e)
		{
			// A parse exception is swallowed, so the dialog still opens with whatever rows were
			// added before it.
			try
			{
				ScanPropertyString();
			}
			catch{}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// The return value is ignored and the dialog closes with OK either way.
			BuildPropertyString();
			DialogResult = DialogResult.OK;
		}

		/* Add a list element */
		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			// A new entry starts from an empty string and uses this form's TypeAny.
			frmBACnetDevObjPropReference DlgEntry = new frmBACnetDevObjPropReference(this.Texts);
			DlgEntry.TypeAny = TypeAny;
			DlgEntry.SetPropertyString("");
			if(DlgEntry.ShowDialog(this)==DialogResult.OK)
			{
				// The result goes through the same path as a multi-entry string on Load.
				string sEntry = DeleteUnusedBrackets(DlgEntry.GetPropertyString());
				SplitToListItem(sEntry);
			}
		}

		/* Edit the selected list element */
		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			// Only the first selected row is edited.
			if(lv_List.SelectedItems.Count == 0)
			{
				return;
			}
			
			frmBACnetDevObjPropReference DlgEntry = new frmBACnetDevObjPropReference(this.Texts);
			DlgEntry.TypeAny = TypeAny;
			DlgEntry.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
			if(DlgEntry.ShowDialog(this)==DialogResult.OK)
			{
				string sEntry = DeleteUnusedBrackets(DlgEntry.GetPropertyString());

				// The row is updated in place with the same column rules as AddListItem, so keep
				// the two in step; a null sequence leaves the row unchanged.
				string[] seq = ScanSequence(sEntry);
				if(seq != null)
				{
					lv_List.SelectedItems[0].Text = seq[0];
					lv_List.SelectedItems[0].Tag = sEntry;
					
					if(seq.Length > 2)
					{
						if(seq[2].IndexOf("(") > -1)
						{
							lv_List.SelectedItems[0].SubItems[1].Text = seq[1];
							lv_List.SelectedItems[0].SubItems[2].Text = seq[2];
						}
						else
						{
							string tmpProp = seq[1];
							tmpProp = tmpProp+","+seq[2];
							lv_List.SelectedItems[0].SubItems[1].Text = tmpProp;
							if(seq.Length > 3)
							{
								lv_List.SelectedItems[0].SubItems[2].Text = seq[3];
							}
							else
							{
								lv_List.SelectedItems[0].SubItems[2].Text = "";
							}
						}
					}
					else
					{
						lv_List.SelectedItems[0].SubItems[1].Text = seq.Length > 1 ? seq[1] : "";
						lv_List.SelectedItems[0].SubItems[2].Text = "";
					}
				}
			}
		}

		/* Split a string in logical pieces and call the next function to add it as a list element */
		private void SplitToListItem(string toSplit)
		{
			// A null string adds no row.
			if(toSplit == null)
			{
				return;
			}
			string[] nameToken = ScanSequence(toSplit);
			AddListItem(nameToken,toSplit);
		}

		/* Add a list element */
		private void AddListItem(string[] sSplit,string tag)
		{
			// A null or empty piece array adds no row.
			if(sSplit != null && sSplit.Length > 0)
			{
				// Because the list sorts ascending, a new row is placed by its column 0 text, so
				// BuildPropertyString writes entries in that sorted order, not in the order they
				// were added.
				System.Windows.Forms.ListViewItem NameItem = this.lv_List.Items.Add(sSplit[0]);
				if(NameItem != null)
				{
					NameItem.Tag = tag;

					// Add Device ID
					if(sSplit.Length > 2)
					{
						// With pieces "A","B","(C)", Property is "B" and Device is "(C)". With
						// "A","B","C","D", Property is "B,C" and Device is "D". With "A","B","C",
						// Property is "B,C" and Device is empty.
						if(sSplit[2].IndexOf("(") > -1)
						{
							NameItem.SubItems.Add(sSplit[1]);
							NameItem.SubItems.Add(sSplit[2]);
						}
						else
						{
							string tmpProp = sSplit[1];
							tmpProp = tmpProp+","+sSplit[2];
							NameItem.SubItems.Add(tmpProp);
							if(sSplit.Length > 3)
							{
								NameItem.SubItems.Add(sSplit[3]);
							}
							else
							{
								NameItem.SubItems.Add("");
							}
						}
					}
					else
					{
						// With two pieces, Property is the second piece; with one piece it is
						// empty. Device is always empty here.
						NameItem.SubItems.Add(sSplit.Length > 1 ? sSplit[1] : "");
						NameItem.SubItems.Add("");
					}
				}
			}
		}

		/* Delete the selected list item(s) */
		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if(lv_List.SelectedItems.Count == 0)
			{
				return;
			}

			// The prompt lists the text of each selected row, one per line.
			string Message = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach(System.Windows.Forms.ListViewItem SelItem in lv_List.SelectedItems)
			{
				Message = Message+SelItem.Text+"\n";
			}
			{
				DialogResult dlgRes = DialogResult.Yes;
				// The question is asked only when bSimple is true; otherwise dlgRes stays Yes and
				// the rows are deleted without asking.
				if(bSimple)
				{
					dlgRes = MessageBox.Show(this,Message, Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				}
				if(dlgRes == DialogResult.Yes)
				{
					foreach(System.Windows.Forms.ListViewItem RemItem in lv_List.SelectedItems)
					{
						RemItem.Remove();
					}
				}
			}
		}

		/* Perform a double click like the edit button */
		private void lv_List_DoubleClick(object sender, System.EventArgs e)
		{
			bu_Edit_Click(sender, e);
		}
	}
}
