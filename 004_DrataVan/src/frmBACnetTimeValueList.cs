/*
 * Edits a list of time-value entries shown as rows of time, type and value in a list view that
 * sorts ascending by time text. ScanPropertyString splits the incoming string into bracketed
 * elements and decodes each with ScanTimeString. The raw element text is stored in the row's Tag
 * so that Edit can reopen it in a frmBACnetTimeValue sub-dialog. Add and Edit both run that
 * sub-dialog and decode its result back into a row. BuildPropertyString rebuilds the string from
 * the rows in their current list order, joined by commas.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace DrataVan
{
	/// <summary>
	/// The TimeValueList-Editor form
	/// </summary>
	public class frmBACnetTimeValueList : DrataVan.DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.ImageList il_ButtonPics;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ListView lv_Day;
		private System.Windows.Forms.ColumnHeader ch_Time;
		private System.Windows.Forms.ColumnHeader ch_Type;
		private System.Windows.Forms.ColumnHeader ch_Value;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetTimeValueList));
			this.lv_Day = new System.Windows.Forms.ListView();
			this.ch_Time = new System.Windows.Forms.ColumnHeader();
			this.ch_Type = new System.Windows.Forms.ColumnHeader();
			this.ch_Value = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.il_ButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lv_Day
			// 
			this.lv_Day.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_Time,
            this.ch_Type,
            this.ch_Value});
			this.lv_Day.FullRowSelect = true;
			this.lv_Day.GridLines = true;
			this.lv_Day.LabelWrap = false;
			this.lv_Day.Location = new System.Drawing.Point(8, 8);
			this.lv_Day.Name = "lv_Day";
			this.lv_Day.Size = new System.Drawing.Size(320, 176);
			this.lv_Day.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lv_Day.TabIndex = 0;
			this.lv_Day.View = System.Windows.Forms.View.Details;
			this.lv_Day.DoubleClick += new System.EventHandler(this.lv_Day_DoubleClick);
			// 
			// ch_Time
			// 
			this.ch_Time.Text = "Time";
			this.ch_Time.Width = 143;
			// 
			// ch_Type
			// 
			this.ch_Type.Text = "Type";
			this.ch_Type.Width = 79;
			// 
			// ch_Value
			// 
			this.ch_Value.Text = "Value";
			this.ch_Value.Width = 87;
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
			// frmBACnetTimeValueList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(338, 278);
			this.Controls.Add(this.bu_Add);
			this.Controls.Add(this.bu_Del);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.lv_Day);
			this.Controls.Add(this.bu_Edit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetTimeValueList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetTimeValueList";
			this.Load += new System.EventHandler(this.frmBACnetDailySchedule_Load);
			this.ResumeLayout(false);

		}
		#region Parse TimeValue string

		/// <summary>
		/// Scans the current property-string and sets the Controls of the dialog.
		/// </summary>
		/// <returns>True if successful, false otherwise</returns>
		protected override bool ScanPropertyString()
		{
			// Holds time, type and value text, taken from ScanTimeString.
			string[] Result;
			ListViewItem lvItm;

			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";		// in case of "---" or everything else
				return true;
			}
			sProperty = DeleteUnusedBrackets(sProperty);

			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";		// in case of "---" or everything else
				return true;
			}

			// Parse[1] carries the text still to be split; ParseBrackets fills Parse[0] with the
			// next element.
			string[] Parse = new string[2] { "", sProperty };
			lvItm = null;

			do
			{
				Parse = ParseBrackets(Parse[1]);

				// A remainder with no further "(" is taken as the tail of the current element, and
				// clearing Parse[1] ends the loop.
				if (Parse[1] != null && Parse[1].IndexOf("(", 0) == -1)
				{
					Result = ScanTimeString(Parse[0] + Parse[1]);
					Parse[0] = Parse[0] + Parse[1];
					Parse[1] = null;
				}
				else
				{
					Result = ScanTimeString(Parse[0]);
				}

				// In a do-while, continue jumps to the loop condition, so an element that cannot
				// be decoded is skipped and the remaining text is still processed.
				if (Result == null)
					continue;

				lvItm = lv_Day.Items.Add(Result[0]);
				if (lvItm != null)
				{
					// The raw element is kept so that editing starts from the exact text that was
					// read, not from the displayed columns.
					lvItm.Tag = Parse[0];
					lvItm.SubItems.Add(Result[1]);
					lvItm.SubItems.Add(Result[2]);
				}
			} while (Parse[1] != null);
			return true;
		}

		/// <summary>
		/// Builds the new property-string with the Controls of the dialog
		/// </summary>
		/// <returns>True if successful, false otherwise</returns>
		protected override bool BuildPropertyString()
		{
			if (this.sProperty == null)
			{
				return false;
			}

			sProperty = "";
			// Rows come out in the list view's sorted order, not in the order they were read or
			// added.
			foreach (ListViewItem Item in lv_Day.Items)
			{
				sProperty += this.BuildTimeString(Item.Text, Item.SubItems[1].Text, Item.SubItems[2].Text) + ",";
			}

			// Removes the separator after the last row; an empty list gives an empty string.
			if (sProperty != "" && sProperty[sProperty.Length - 1] == ',')
				sProperty = sProperty.Remove(sProperty.Length - 1, 1);

			return true;
		}

		#endregion

		public frmBACnetTimeValueList(DTTextCtrl textctrl) : base(textctrl)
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
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Methods (Event-Handler)

		private void frmBACnetDailySchedule_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.ScanPropertyString();
			}
			catch {}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			this.BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			frmBACnetTimeValue tmpfrm = new frmBACnetTimeValue(Texts);
			tmpfrm.TypeAny = TypeAny;
			// Seeds the sub-dialog with a placeholder entry, so a new row starts without a known
			// time or value.
			tmpfrm.SetPropertyString("((?:?:?.?),[0] NULL)");
			if (tmpfrm.ShowDialog(this) == DialogResult.OK)
			{
				string[] Result;
				ListViewItem lvItm = null;

				// The sub-dialog's string has its outer brackets stripped before decoding and
				// before it is stored as the Tag.
				Result = ScanTimeString(DeleteUnusedBrackets(tmpfrm.GetPropertyString()));
				if (Result != null)
				{
					lvItm = lv_Day.Items.Add(Result[0]);
					if (lvItm != null)
					{
						lvItm.Tag = DeleteUnusedBrackets(tmpfrm.GetPropertyString());
						lvItm.SubItems.Add(Result[1]);
						lvItm.SubItems.Add(Result[2]);
					}
				}
			}
		}

		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			if (lv_Day.SelectedItems.Count == 0)
				return;

			string[] Result;
			frmBACnetTimeValue tmpfrm = new frmBACnetTimeValue(Texts);
			tmpfrm.TypeAny = TypeAny;
			// Only the first selected row is edited, even when several rows are selected.
			tmpfrm.SetPropertyString((string)lv_Day.SelectedItems[0].Tag);

			if (tmpfrm.ShowDialog(this) == DialogResult.OK)
			{
				// Unlike Add, the returned string is decoded and stored without
				// DeleteUnusedBrackets.
				Result = ScanTimeString(tmpfrm.GetPropertyString());
				if (Result != null)
				{
					lv_Day.SelectedItems[0].Text = Result[0];
					lv_Day.SelectedItems[0].Tag = tmpfrm.GetPropertyString();
					lv_Day.SelectedItems[0].SubItems[1].Text = Result[1];
					lv_Day.SelectedItems[0].SubItems[2].Text = Result[2];
				}
			}
		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if (lv_Day.SelectedItems.Count == 0)
				return;

			string sMessage = this.Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach (ListViewItem SelectedItem in lv_Day.SelectedItems)
			{
				// The message is the DEL_ELEMENT text followed by each selected row's time text,
				// one per line.
				sMessage += SelectedItem.Text + "\n";
			}
			DialogResult dr = DialogResult.Yes;
			// The confirmation only appears when bSimple is true; otherwise the rows are deleted
			// without asking.
			if (this.bSimple == true)
			{
				dr = System.Windows.Forms.MessageBox.Show(this, sMessage, this.Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			}
			if (dr == DialogResult.Yes)
			{
				foreach (ListViewItem SelectedItem in lv_Day.SelectedItems)
				{
					SelectedItem.Remove();
				}
			}
		}

		private void lv_Day_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a row behaves exactly like pressing Edit, including doing nothing
			// when no row is selected.
			this.bu_Edit_Click(sender, e);
		}

		#endregion
	}
}
