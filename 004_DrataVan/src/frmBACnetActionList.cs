/*
 * Edits a list of action commands plus a free action text, both held in the base form's sProperty
 * string. On Load, ScanPropertyString splits sProperty at DatatypeInterface.sepString into a
 * bracketed command list and a suffix text, then turns each command into one listview row. Each
 * row's Tag keeps that command's string. Add, Edit (also on double-click) and Delete change the
 * rows, with Add and Edit using a frmBACnetActionCommand dialog for a single command. OK rebuilds
 * sProperty from the row Tags and the text box through BuildPropertyString, then closes with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace DrataVan
{
	public class frmBACnetActionList : DrataVan.DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		/// <summary>
		/// Each row shows one parsed command across the seven columns, but its Tag holds the
		/// command string itself; BuildPropertyString writes back only the Tags, so the visible
		/// cells are just a display copy.
		/// </summary>
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ColumnHeader ch_Device;
		private System.Windows.Forms.ColumnHeader ch_Property;
		private System.Windows.Forms.ColumnHeader ch_Value;
		private System.Windows.Forms.ColumnHeader ch_Prio;
		private System.Windows.Forms.ColumnHeader ch_PostDelay;
		private System.Windows.Forms.ColumnHeader ch_Quit;
		private System.Windows.Forms.ColumnHeader ch_Write;
		private System.Windows.Forms.ImageList ilButtonPics;
		private System.Windows.Forms.Label txtActionText;
		private System.Windows.Forms.TextBox tbActionText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetActionList));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_Device = new System.Windows.Forms.ColumnHeader();
			this.ch_Property = new System.Windows.Forms.ColumnHeader();
			this.ch_Value = new System.Windows.Forms.ColumnHeader();
			this.ch_Prio = new System.Windows.Forms.ColumnHeader();
			this.ch_PostDelay = new System.Windows.Forms.ColumnHeader();
			this.ch_Quit = new System.Windows.Forms.ColumnHeader();
			this.ch_Write = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.txtActionText = new System.Windows.Forms.Label();
			this.tbActionText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				   this.ch_Device,
																				   this.ch_Property,
																				   this.ch_Value,
																				   this.ch_Prio,
																				   this.ch_PostDelay,
																				   this.ch_Quit,
																				   this.ch_Write});
			this.lv_List.FullRowSelect = true;
			this.lv_List.GridLines = true;
			this.lv_List.LabelWrap = false;
			this.lv_List.Location = new System.Drawing.Point(8, 40);
			this.lv_List.Name = "lv_List";
			this.lv_List.Size = new System.Drawing.Size(728, 176);
			this.lv_List.TabIndex = 0;
			this.lv_List.View = System.Windows.Forms.View.Details;
			this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
			// 
			// ch_Device
			// 
			this.ch_Device.Text = "Device (optional)";
			this.ch_Device.Width = 107;
			// 
			// ch_Property
			// 
			this.ch_Property.Text = "Property Identifier";
			this.ch_Property.Width = 121;
			// 
			// ch_Value
			// 
			this.ch_Value.Text = "Value";
			this.ch_Value.Width = 98;
			// 
			// ch_Prio
			// 
			this.ch_Prio.Text = "Priority (optional)";
			this.ch_Prio.Width = 91;
			// 
			// ch_PostDelay
			// 
			this.ch_PostDelay.Text = "Post Delay (optional)";
			this.ch_PostDelay.Width = 113;
			// 
			// ch_Quit
			// 
			this.ch_Quit.Text = "Quit on Failure";
			this.ch_Quit.Width = 88;
			// 
			// ch_Write
			// 
			this.ch_Write.Text = "Write Successfull";
			this.ch_Write.Width = 97;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(656, 280);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 35;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_OK.Location = new System.Drawing.Point(576, 280);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 34;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 264);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(728, 4);
			this.pa_Seperator_001.TabIndex = 33;
			// 
			// bu_Edit
			// 
			this.bu_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Edit.ImageIndex = 1;
			this.bu_Edit.ImageList = this.ilButtonPics;
			this.bu_Edit.Location = new System.Drawing.Point(104, 225);
			this.bu_Edit.Name = "bu_Edit";
			this.bu_Edit.Size = new System.Drawing.Size(88, 25);
			this.bu_Edit.TabIndex = 37;
			this.bu_Edit.Text = "Edit";
			this.bu_Edit.Click += new System.EventHandler(this.bu_Edit_Click);
			// 
			// ilButtonPics
			// 
			this.ilButtonPics.ImageSize = new System.Drawing.Size(15, 15);
			this.ilButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPics.ImageStream")));
			this.ilButtonPics.TransparentColor = System.Drawing.Color.Aqua;
			// 
			// bu_Add
			// 
			this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Add.ImageIndex = 0;
			this.bu_Add.ImageList = this.ilButtonPics;
			this.bu_Add.Location = new System.Drawing.Point(8, 225);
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
			this.bu_Del.Location = new System.Drawing.Point(200, 225);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 38;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// txtActionText
			// 
			this.txtActionText.Location = new System.Drawing.Point(8, 8);
			this.txtActionText.Name = "txtActionText";
			this.txtActionText.Size = new System.Drawing.Size(120, 23);
			this.txtActionText.TabIndex = 39;
			this.txtActionText.Text = "Action Text:";
			this.txtActionText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbActionText
			// 
			this.tbActionText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbActionText.Location = new System.Drawing.Point(136, 9);
			this.tbActionText.Name = "tbActionText";
			this.tbActionText.Size = new System.Drawing.Size(600, 20);
			this.tbActionText.TabIndex = 40;
			this.tbActionText.Text = "";
			// 
			// frmBACnetActionList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(746, 320);
			this.Controls.Add(this.tbActionText);
			this.Controls.Add(this.txtActionText);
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
			this.Name = "frmBACnetActionList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetActionList";
			this.Load += new System.EventHandler(this.frmBACnetActionList_Load);
			this.ResumeLayout(false);
		}

		#endregion

		// Load General Dialog Data and puts it into the Dialog elements
		protected override bool ScanPropertyString()
		{
			// A missing, empty or "---" value means no actions: sProperty is normalised to an
			// empty string and the list stays empty, so sProperty is never null once Load has run.
			if ((sProperty==null) || (sProperty == "") || (sProperty == "---"))
			{
				sProperty = "";
				return true;
			}

			// strip outer brackets, if any and return list elements
			string [] strRet = null;

			// parse 
			string strList="";
			string strSuffix="";
			// Only the first separator splits the value: the text before it is the command list,
			// and the suffix is what remains after removing that list text plus the separator.
			int iIndex = sProperty.IndexOf(DatatypeInterface.sepString);
			if (iIndex>-1)
			{		
				strList = sProperty.Substring(0,iIndex);
				strSuffix = sProperty.Replace(strList+DatatypeInterface.sepString,"");
			}
			else {
				strList = sProperty;
			}

			strList = DeleteOuterBrackets(strList);
			strSuffix = DeleteOuterBrackets(strSuffix);

			// if text field is empty get text from prop string
			if (strList==null)
				strList="";

			if (strSuffix==null)
				strSuffix="";
			else {
				// Quotes around the action text are stripped, and a suffix of "---" counts as no
				// text.
				strSuffix = strSuffix.Trim(new char[] {'"'});
				if (strSuffix.Trim()=="---") 
					strSuffix="";
			}

			tbActionText.Text = strSuffix.Trim(new char[] {'"'});

			// A list ending in ")" is treated as a sequence of commands and split by ScanSequence;
			// anything else is treated as a single command.
			if (strList.EndsWith(")")) 
				// sequence (more than one element)
				strRet = ScanSequence(strList);
			else {
				// not a sequence -> one element only
				strRet = new string[1]{ strList};
			}

			// now add elements to listview
			if (strRet!=null)
			{
				// Each element becomes one row, and elements AddToList cannot parse are dropped
				// without notice.
				foreach (string str in strRet) 
					AddToList(str);
			}

			return true;
		}

		/// <summary>
		/// Parses one command into fields and needs at least eight. With exactly nine, field 0 is
		/// the device column and fields 1 to 3 form the property column; otherwise the device is
		/// blank and fields 0 to 2 form it. For example, nine fields f0..f8 give device f0,
		/// property "f1,f2,f3", then f4..f8 in the five remaining columns. Eight fields f0..f7 give
		/// property "f0,f1,f2" and f3..f7. Fewer than eight fields add no row.
		/// </summary>
		protected void AddToList(string str)
		{
			// str need no outer brackets
			string [] items = ScanSequence(DeleteUnusedBrackets(str));
			if ((items!=null)&&(items.Length>=8))
			{
				string strDevInstanceNo = "";
				string strProperty = "";
				int iStartCopy = 4;
				if (items.Length==9)
				{
					strDevInstanceNo = items[0];
					strProperty = items[1]+","+items[2]+","+items[3];
				}
				else {
					strDevInstanceNo = "";
					strProperty = items[0]+","+items[1]+","+items[2];
					iStartCopy = 3;
				}
				ListViewItem item = lv_List.Items.Add(strDevInstanceNo);
				item.Tag = str;	// fullname is the propertystring of a BACnetActionCommand
				item.SubItems.Add(strProperty);
				if (item!=null) 
				{
					for (int i=iStartCopy;i<items.Length;i++)
						item.SubItems.Add(items[i]);
				}
			}

		}

		// Takes the Data from the Dialog elements and builts the propertystring
		protected override bool BuildPropertyString()
		{
			if (sProperty==null) return false;

			// Rebuilds from the row Tags in display order: rows tagged A and B with text T give
			// "(A,B)" followed by the separator and T. An empty list gives "()" plus the separator
			// and the text.
			sProperty = "(";
			// Create sequence
			foreach (ListViewItem item in lv_List.Items) 
				sProperty += ((string)item.Tag)+",";

			// delete last komma, if any
			if ((sProperty!="")&&(sProperty[sProperty.Length-1] == ','))
				sProperty = sProperty.Remove(sProperty.Length-1,1);

			sProperty += ")";

			sProperty += DatatypeInterface.sepString+tbActionText.Text;
			return true;
		}


		/// <summary>
		/// ToFlatStyle has to run after InitializeComponent, because Controls is only filled by
		/// that method.
		/// </summary>
		public frmBACnetActionList(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
			//
			// this form uses flat button style (define in base class)
			ToFlatStyle(Controls);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void frmBACnetActionList_Load(object sender, System.EventArgs e)
		{
			// Parse errors are swallowed, so the dialog opens with whatever rows were added before
			// the failure.
			try {
				// Get Propertystring and build dialog content
				ScanPropertyString();
			}
			catch {}
		}

		// OK button: Save Changes back in propertystring
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// take actual dialog status
			BuildPropertyString();

			// The dialog closes with OK even if BuildPropertyString returned false.
			DialogResult=DialogResult.OK;
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			// In bSimple mode the command dialog is limited to AnyType.Std. It starts from an
			// empty command, and its result goes through AddToList, so a result with fewer than
			// eight fields adds no row.
			frmBACnetActionCommand dlg = new frmBACnetActionCommand(Texts);
			if (bSimple)
				dlg.TypeAny = AnyType.Std;
			dlg.SetPropertyString("");

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				string strCommand = dlg.GetPropertyString();
				if (strCommand != "")
					AddToList(strCommand);
			}
		}

		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count==0) return;

			frmBACnetActionCommand dlg = new frmBACnetActionCommand(Texts);
			if (bSimple)
				dlg.TypeAny = AnyType.Std;
			// The selected row's stored command, not its cells, seeds the dialog, and only the
			// first selected row is edited.
			dlg.SetPropertyString((string)lv_List.SelectedItems[0].Tag);

			if (dlg.ShowDialog(this) != DialogResult.OK) return;

			string strCommand = dlg.GetPropertyString();
			// The result is parsed as in AddToList and written over the row in place, with cells
			// from index 2 on taking the remaining fields. A result with fewer than eight fields
			// leaves the row, including its Tag, unchanged.
			string [] items = ScanSequence(DeleteUnusedBrackets(strCommand));
			if ((items!=null)&&(items.Length>=8))
			{
				string strDevInstanceNo = "";
				string strProperty = "";
				int iStartCopy = 4;
				if (items.Length==9)
				{
					strDevInstanceNo = items[0];
					strProperty = items[1]+","+items[2]+","+items[3];
				}
				else {
					strProperty = items[0]+","+items[1]+","+items[2];
					iStartCopy = 3;
				}

				ListViewItem item = lv_List.SelectedItems[0];
				item.Text = strDevInstanceNo;
				item.Tag = strCommand;	// fullname is the propertystring of a BACnetActionCommand
				item.SubItems[1].Text = strProperty;
				int iSubItem = 2;
				for (int i=iStartCopy;i<items.Length;i++)
				{
					item.SubItems[iSubItem].Text = items[i];
					iSubItem++;
				}
			}
		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count==0) return;

			// The prompt lists the device column of each selected row. Confirmation is asked only
			// in bSimple mode; otherwise the rows are removed at once.
			string message = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach (ListViewItem item in lv_List.SelectedItems) 
				message += item.Text+"\n";

			DialogResult result =  DialogResult.Yes;
			if (bSimple) 
				result = MessageBox.Show(this,message,Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			
			if (result == DialogResult.Yes)
			{
				foreach (ListViewItem item in lv_List.SelectedItems) 
					item.Remove();
			}
		}



		private void lv_List_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-click behaves exactly like the Edit button.
			bu_Edit_Click (sender, e);
		}
	}
}
