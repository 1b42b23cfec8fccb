/*
 * Shows an editable list of calendar entries parsed from, and written back to, the inherited
 * sProperty text. On load, ScanPropertyString splits the text into elements, and AddToList turns
 * each element into a row whose Tag keeps its raw text. The Add and Edit buttons get element text
 * from a frmBACnetCalendarEntry dialog. OK calls BuildPropertyString, which joins the row Tags
 * back into one bracketed, comma-separated string, so row order becomes element order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Dialog for the datatype "Array of BACnetCalenderEntry".
	/// </summary>
	public class frmBACnetCalendarList : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ImageList ilButtonPic;
		private System.Windows.Forms.ColumnHeader ch_Type;
		private System.Windows.Forms.ColumnHeader ch_Entry;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetCalendarList));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_Type = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.ilButtonPic = new System.Windows.Forms.ImageList(this.components);
			this.ch_Entry = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.ch_Type,
																					  this.ch_Entry});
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
			// ch_Type
			// 
			this.ch_Type.Text = "Type";
			this.ch_Type.Width = 102;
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
			this.bu_Edit.ImageList = this.ilButtonPic;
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
			this.bu_Add.ImageList = this.ilButtonPic;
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
			this.bu_Del.ImageList = this.ilButtonPic;
			this.bu_Del.Location = new System.Drawing.Point(200, 193);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 38;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// ilButtonPic
			// 
			this.ilButtonPic.ImageSize = new System.Drawing.Size(15, 15);
			this.ilButtonPic.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPic.ImageStream")));
			this.ilButtonPic.TransparentColor = System.Drawing.Color.Aqua;
			// 
			// ch_Entry
			// 
			this.ch_Entry.Text = "Entry";
			this.ch_Entry.Width = 201;
			// 
			// frmBACnetCalendarList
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
			this.Name = "frmBACnetCalendarList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Array of BACnetCalendarEntry";
			this.Load += new System.EventHandler(this.frmBACnetCalendarList_Load);
			this.ResumeLayout(false);
		}

		protected override bool ScanPropertyString()
		{
			// Null, empty and "---" all mean no entries: sProperty is set to empty and the list
			// stays empty.
			if (sProperty==null || sProperty=="" || sProperty=="---")
			{
				sProperty="";
				return true;
			}
			sProperty=DeleteOuterBrackets(sProperty);
			if (sProperty==null || sProperty=="")
			{
				sProperty="";
				return true;
			}
			// Each element returned by ScanSequence becomes one row; a null result leaves the list
			// empty but still reports success.
			string[] strlist=ScanSequence(sProperty);
			if (strlist!=null)
				foreach(string str in strlist)
					AddToList(str);
			return true;
		}

		private void AddToList(string str)
		{
			string bot=DeleteUnusedBrackets(str);
			if (bot==null || string.Compare(bot,"")==0)
				return;

			// Everything before the first "(" is the type tag and the rest is the entry. Text with
			// no "(" makes IndexOf return -1, and Substring then throws. For example, "[1] (x)"
			// gives type "[1]" after Trim, shown as "Date Range", and the entry comes from "(x)".
			string sType=bot.Substring(0,bot.IndexOf("("));
			string sEntry=DeleteUnusedBrackets(bot.Substring(bot.IndexOf("(")));

			sType=sType.Trim();
			// Tags other than [0], [1] and [2] are shown unchanged.
			switch(sType)
			{
				case "[0]":		sType="Date";break;
				case "[1]":		sType="Date Range";break;
				case "[2]":		sType="Week and Day";break;
			}
			ListViewItem tempItem=lv_List.Items.Add(sType);
			if (tempItem!=null)
			{
				tempItem.SubItems.Add(sEntry);
				// The unmodified input text, not its trimmed form, is stored so that
				// BuildPropertyString writes it back as it came in.
				tempItem.Tag=str;
			}
		}

		protected override bool BuildPropertyString()
		{
			if (sProperty==null)
				return false;

			// Tags are joined with commas and the last comma is dropped: rows "a" and "b" give
			// "(a,b)". An empty list gives "()", since there is no comma to remove.
			sProperty="(";
			foreach(ListViewItem item in lv_List.Items)
				sProperty+=(string)item.Tag+",";

			if (sProperty!="" && sProperty[sProperty.Length-1]==',')
				sProperty=sProperty.Remove(sProperty.Length-1,1);

			sProperty+=")";
			return true;
		}

		public frmBACnetCalendarList(DTTextCtrl textctrl):base(textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent so that the controls it styles already exist.
			ToFlatStyle(Controls);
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

		private void frmBACnetCalendarList_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Parse exceptions are discarded, so rows added before a failure stay and later
				// elements are not shown.
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			this.BuildPropertyString();
			this.DialogResult=DialogResult.OK;
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			frmBACnetCalendarEntry calendarentry=new frmBACnetCalendarEntry(Texts);
			calendarentry.SetPropertyString("");
			if (calendarentry.ShowDialog(this)==DialogResult.OK)
			{
				AddToList(calendarentry.GetPropertyString());
			}
		}

		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count==0)
				return;

			frmBACnetCalendarEntry calendarDlg=new frmBACnetCalendarEntry(Texts);
			calendarDlg.SetPropertyString((string)lv_List.SelectedItems[0].Tag);

			if (calendarDlg.ShowDialog(this)==DialogResult.OK)
			{
				string entry=calendarDlg.GetPropertyString();
				string bot=DeleteUnusedBrackets(entry);
				// An edited entry that reduces to empty text removes the selected row instead of
				// updating it.
				if (bot!=null && string.Compare(bot,"")!=0)
				{
					string sType=bot.Substring(0,bot.IndexOf("("));
					string sEntry=DeleteUnusedBrackets(bot.Substring(bot.IndexOf("(")));

					sType=sType.Trim();
					switch(sType)
					{
						case "[0]":		sType="Date";break;
						case "[1]":		sType="Date Range";break;
						case "[2]":		sType="Week and Day";break;
					}
					ListViewItem editItem=lv_List.SelectedItems[0];
					if (editItem!=null)
					{
						editItem.Text=sType;
						// SubItems[1] is the Entry column cell that AddToList created.
						editItem.Tag=entry;
						editItem.SubItems[1].Text=sEntry;
					}
				}
				else
				{
					ListViewItem editItem=lv_List.SelectedItems[0];
					if (editItem!=null)
						editItem.Remove();
				}
			}
		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count==0)
				return;

			string str=Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach (ListViewItem tempItem in lv_List.SelectedItems)
				str+=tempItem.Text+"\n";
			DialogResult dlg=DialogResult.Yes;
			// The confirmation listing the selected rows is shown only when bSimple is true;
			// otherwise the rows are deleted without asking.
			if (bSimple)
				dlg=MessageBox.Show(this,str,Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
									MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if (dlg==DialogResult.Yes)
				foreach (ListViewItem tempItem in lv_List.SelectedItems)
					lv_List.Items.Remove(tempItem);
		}

		private void lv_List_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a row acts exactly like the Edit button.
			bu_Edit_Click(sender,e);
		}
	}
}
