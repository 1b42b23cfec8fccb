/*
 * Edits a list of COV subscriptions held as one bracketed, comma-separated property string. On
 * Load, ScanPropertyString splits that string into one list row per subscription, and each row's
 * Tag keeps the row's original text. Add and Edit open a frmBACnetCOVSubscription dialog for a
 * single entry and parse its result back into a row. OK joins the Tag strings into sProperty
 * again, so callers call SetPropertyString before showing the form and read GetPropertyString
 * after it closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetCOVSubscriptionList.
	/// </summary>
	public class frmBACnetCOVSubscriptionList : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ColumnHeader ch_PropRef;
		private System.Windows.Forms.ImageList ilButtonPic;
		private System.Windows.Forms.ColumnHeader ch_Recipient;
		private System.Windows.Forms.ColumnHeader ch_iConfNotif;
		private System.Windows.Forms.ColumnHeader ch_Time;
		private System.Windows.Forms.ColumnHeader ch_ConIncr;
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetCOVSubscriptionList));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_Recipient = new System.Windows.Forms.ColumnHeader();
			this.ch_PropRef = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.ilButtonPic = new System.Windows.Forms.ImageList(this.components);
			this.ch_iConfNotif = new System.Windows.Forms.ColumnHeader();
			this.ch_Time = new System.Windows.Forms.ColumnHeader();
			this.ch_ConIncr = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.ch_Recipient,
																					  this.ch_PropRef,
																					  this.ch_iConfNotif,
																					  this.ch_Time,
																					  this.ch_ConIncr});
			this.lv_List.FullRowSelect = true;
			this.lv_List.GridLines = true;
			this.lv_List.LabelWrap = false;
			this.lv_List.Location = new System.Drawing.Point(8, 8);
			this.lv_List.Name = "lv_List";
			this.lv_List.Size = new System.Drawing.Size(608, 216);
			this.lv_List.TabIndex = 0;
			this.lv_List.View = System.Windows.Forms.View.Details;
			this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
			// 
			// ch_Recipient
			// 
			this.ch_Recipient.Text = "Recipient";
			this.ch_Recipient.Width = 102;
			// 
			// ch_PropRef
			// 
			this.ch_PropRef.Text = "Monitoredf Property References";
			this.ch_PropRef.Width = 182;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(544, 280);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 35;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(464, 280);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 34;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 264);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(608, 4);
			this.pa_Seperator_001.TabIndex = 33;
			// 
			// bu_Edit
			// 
			this.bu_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Edit.ImageIndex = 1;
			this.bu_Edit.ImageList = this.ilButtonPic;
			this.bu_Edit.Location = new System.Drawing.Point(104, 232);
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
			this.bu_Add.Location = new System.Drawing.Point(8, 232);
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
			this.bu_Del.Location = new System.Drawing.Point(200, 232);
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
			// ch_iConfNotif
			// 
			this.ch_iConfNotif.Text = "Conf. Notifications";
			this.ch_iConfNotif.Width = 104;
			// 
			// ch_Time
			// 
			this.ch_Time.Text = "Time remaining";
			this.ch_Time.Width = 93;
			// 
			// ch_ConIncr
			// 
			this.ch_ConIncr.Text = "COV-Increment";
			this.ch_ConIncr.Width = 102;
			// 
			// frmBACnetCOVSubscriptionList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(626, 312);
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
			this.Name = "frmBACnetCOVSubscriptionList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "List of BACnetCOVSubscription";
			this.Load += new System.EventHandler(this.frmBACnetCOVSubscriptionList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Empty input and the "---" placeholder both become "" with no rows. For example,
		/// "((a,b,c,d),(e,f,g,h,i))" loses its outer brackets and then splits at top-level commas
		/// into "(a,b,c,d)" and "(e,f,g,h,i)".
		/// </summary>
		protected override bool ScanPropertyString()
		{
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
			string []strElements = ScanSequence(sProperty);
			if (strElements != null)
			{
				foreach(string strEle in strElements)
				{
					AddToList(strEle);
				}
			}
			return true;
		}

		/// <summary>
		/// An element becomes a row only if it has at least four top-level fields after its
		/// brackets are stripped. The fifth column is filled with "" when a fifth field is absent,
		/// which keeps five sub-items for bu_Edit_Click to index. Shorter elements are dropped
		/// silently.
		/// </summary>
		private void AddToList(string str)
		{
			string string_data = DeleteUnusedBrackets(str);
			if (string_data == null || string.Compare(string_data, "") == 0)
				return;
			
			string []strData = ScanSequence(string_data);
			if (strData != null && strData.Length >= 4)
			{
				ListViewItem itm = this.lv_List.Items.Add(strData[0]);
				if (itm != null)
				{
					itm.SubItems.Add(strData[1]);
					itm.SubItems.Add(strData[2]);
					itm.SubItems.Add(strData[3]);
					if (strData.Length > 4)
					{
						itm.SubItems.Add(strData[4]);
					}
					else
					{
						itm.SubItems.Add("");
					}

					// The unstripped text is kept so that BuildPropertyString and Edit reuse it
					// exactly as it was entered.
					itm.Tag = str;
				}
			}
		}

		/// <summary>
		/// This Function builds the property string from the data fields
		/// </summary>
		/// <returns></returns>
		protected override bool BuildPropertyString()
		{
			// sProperty is only null here if the scan on Load never ran to completion. Otherwise
			// it becomes "(" plus the Tags joined by commas plus ")", and an empty list gives
			// "()".
			if (sProperty == null)
				return false;
			
			this.sProperty = "(";
			foreach(ListViewItem itm in this.lv_List.Items)
			{
				this.sProperty += (string)itm.Tag + ",";
			}
			if (sProperty != "" && sProperty[sProperty.Length-1] == ',')
			{
				sProperty = sProperty.Remove(sProperty.Length-1,1);
			}
			this.sProperty += ")";
			return true;
		}
		
		/// <summary>
		/// Controls that have no image list get the system flat style after the designer layout is
		/// built.
		/// </summary>
		public frmBACnetCOVSubscriptionList(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
			ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void frmBACnetCOVSubscriptionList_Load(object sender, System.EventArgs e)
		{
			try
			{
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			frmBACnetCOVSubscription dt = new frmBACnetCOVSubscription(this.Texts);
			dt.SetPropertyString("");
			// The row is added only when the child dialog closes with OK.
			if (dt.ShowDialog(this) == DialogResult.OK)
			{
				AddToList(dt.GetPropertyString());
			}
		}

		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			if (this.lv_List.SelectedItems.Count == 0)
				return;

			frmBACnetCOVSubscription dt = new frmBACnetCOVSubscription(this.Texts);
			dt.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
			if (dt.ShowDialog(this) == DialogResult.OK)
			{
				string string_data = dt.GetPropertyString();
				// If the child returns an empty string or only brackets, the selected row is
				// removed instead of updated. The row's Tag keeps the child's full string,
				// including its brackets.
				string str = DeleteUnusedBrackets(string_data);
				if (str != null && string.Compare(str, "") != 0)
				{
					string []strData = ScanSequence(str);
					if (strData != null && strData.Length >= 4)
					{
						ListViewItem itm = this.lv_List.SelectedItems[0];
						if (itm != null)
						{
							itm.Text = strData[0];
							itm.Tag = string_data;
							itm.SubItems[1].Text = strData[1];
							itm.SubItems[2].Text = strData[2];
							itm.SubItems[3].Text = strData[3];
							if (strData.Length > 4)
							{
								itm.SubItems[4].Text = strData[4];
							}
							else
							{
								itm.SubItems[4].Text = "";
							}
						}
					}
				}
				else
				{
					//delete current item from list
					ListViewItem itm = this.lv_List.SelectedItems[0];
					if (itm != null)
					{
						itm.Remove();
					}
				}
			}
		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if (this.lv_List.SelectedItems.Count == 0)
				return;

			string str = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach(ListViewItem itm in this.lv_List.SelectedItems)
			{
				str += itm.Text + "\n";
			}
			DialogResult ret = DialogResult.Yes;
			// A confirmation box listing the selected rows is shown only when bSimple is set, and
			// otherwise the rows are removed at once. bSimple is copied from an owning
			// DatatypeBaseForm on Load.
			if (bSimple)
				ret = MessageBox.Show( this, str, Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			//Remove no longer needed entry
			if (ret == DialogResult.Yes)
			{
				foreach(ListViewItem itm in this.lv_List.SelectedItems)
				{
					itm.Remove();
				}
			}
		}

		private void lv_List_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a row behaves the same as pressing Edit.
			this.bu_Edit_Click(sender, e);
		}
	}
}
