/*
 * A dialog that edits a weekly schedule. lv_Week has seven fixed rows, Monday to Sunday, and the
 * second column holds each day's schedule text. On load, sProperty is split into the rows. A
 * double-click opens frmBACnetTimeValueList for the chosen day. OK joins the seven rows back into
 * one bracketed sequence with one entry per day.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	public class frmBACnetWeeklySchedule : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.ListView lv_Week;
		private System.Windows.Forms.ColumnHeader ch_Day;
		private System.Windows.Forms.ColumnHeader ch_Schedule;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmBACnetWeeklySchedule(DTTextCtrl textctrl) : base(textctrl)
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ListViewItem Mon = new System.Windows.Forms.ListViewItem("Monday");
			System.Windows.Forms.ListViewItem Tue = new System.Windows.Forms.ListViewItem("Tuesday");
			System.Windows.Forms.ListViewItem Wed = new System.Windows.Forms.ListViewItem("Wednesday");
			System.Windows.Forms.ListViewItem Thu = new System.Windows.Forms.ListViewItem("Thursday");
			System.Windows.Forms.ListViewItem Fri = new System.Windows.Forms.ListViewItem("Friday");
			System.Windows.Forms.ListViewItem Sat = new System.Windows.Forms.ListViewItem("Saturday");
			System.Windows.Forms.ListViewItem Sun = new System.Windows.Forms.ListViewItem("Sunday");

			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.lv_Week = new System.Windows.Forms.ListView();
			this.ch_Day = new System.Windows.Forms.ColumnHeader();
			this.ch_Schedule = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();

			//
			// bu_Cancel
			//
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(416, 176);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 32;
			this.bu_Cancel.Text = "Cancel";
			//
			// bu_OK
			//
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(336, 176);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 31;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			//
			// pa_Seperator_001
			//
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 160);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(480, 4);
			this.pa_Seperator_001.TabIndex = 30;
			//
			// lv_Week
			//
			this.lv_Week.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ch_Day, this.ch_Schedule});
			this.lv_Week.FullRowSelect = true;
			this.lv_Week.GridLines = true;
			this.lv_Week.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lv_Week.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
				Mon, Tue, Wed, Thu, Fri, Sat, Sun});
			this.lv_Week.Location = new System.Drawing.Point(8, 8);
			this.lv_Week.MultiSelect = false;
			this.lv_Week.Name = "lv_Week";
			this.lv_Week.Size = new System.Drawing.Size(480, 144);
			this.lv_Week.TabIndex = 33;
			this.lv_Week.View = System.Windows.Forms.View.Details;
			this.lv_Week.DoubleClick += new System.EventHandler(this.lv_Week_DoubleClick);
			this.lv_Week.SelectedIndexChanged += new System.EventHandler(this.lv_Week_SelectedIndexChanged);
			//
			// ch_Day
			//
			this.ch_Day.Text = "Day";
			this.ch_Day.Width = 78;
			//
			// ch_Schedule
			//
			this.ch_Schedule.Text = "Schedules";
			this.ch_Schedule.Width = 394;
			//
			// frmBACnetWeeklySchedule
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(498, 206);
			this.Controls.Add(this.lv_Week);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetWeeklySchedule";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetWeeklySchedule";
			this.Load += new System.EventHandler(this.frmBACnetWeeklySchedule_Load);
			this.ResumeLayout(false);
		}
		#endregion

		protected override bool ScanPropertyString()
		{
			// Clear input
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			// Delete all unused brackets
			sProperty = DeleteUnusedBrackets(sProperty);
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			// Check Array length
			if (lv_Week.Items.Count < 7)
			{
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_WEEKLY_SCHEDULE), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			// Scan Sequence
			string[] sa = ScanSequence(sProperty);
			if (sa != null)
			{
				int iUpper = sa.Length;
				// Elements after the seventh are ignored; with nine elements only the first seven
				// are used.
				iUpper = (iUpper > 7) ? 7 : iUpper;
				for (int i=0; i<iUpper; i++)
				{
					// The outer brackets are removed from each day's element, and
					// BuildPropertyString adds them back.
					lv_Week.Items[i].SubItems.Add(DeleteOuterBrackets(sa[i]));
				}
				// Missing days get an empty subitem. With five elements, rows 5 and 6 (Saturday
				// and Sunday) get "".
				if(sa.Length < 7)
				{
					int iDummys = (7 - sa.Length);
					for(int i=0; i<iDummys; i++)
					{
						lv_Week.Items[sa.Length + i].SubItems.Add("");
					}
				}
			}
			return true;
		}


		protected override bool BuildPropertyString()
		{
			// Clear input
			if (sProperty == null)
			{
				return false;
			}
			// Check Array length
			if (lv_Week.Items.Count < 7)
			{
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_BUILD_WEEKLY_SCHEDULE), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			// Create Sequence
			sProperty = "(";
			// Exactly seven entries are written, and any further rows are ignored.
			for (int i=0; i<7; i++)
			{
				// A day with no second subitem or with empty text is written as "()". If only
				// Monday holds x, the result is "((x),(),(),(),(),(),())".
				if(lv_Week.Items[i].SubItems.Count >= 2 && lv_Week.Items[i].SubItems[1].Text != "")
				{
					sProperty = sProperty + "(" + lv_Week.Items[i].SubItems[1].Text + "),";
				}
				else
				{
					sProperty = sProperty + "()" + ",";
				}
			}
			// This drops the final comma before the closing bracket.
			if (sProperty != "" && sProperty[sProperty.Length-1] == ',')
			{
				sProperty = sProperty.Remove((sProperty.Length-1), 1);
			}
			sProperty = sProperty + ")";
			return true;
		}

		/**************************************************
		  *  Evnet Handler
		  **************************************************/

		// ListView

		private void lv_Week_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void lv_Week_DoubleClick(object sender, System.EventArgs e)
		{
			// Nothing happens without a selection, and MultiSelect is off, so at most one row is
			// selected.
			if(lv_Week.SelectedItems.Count == 0)
			{
				return;
			}
			frmBACnetTimeValueList frmList = new frmBACnetTimeValueList(Texts);
			// TypeAny is passed on so the time-value editor uses the same value type.
			frmList.TypeAny = TypeAny;
			// A row without a schedule column opens the editor empty and gets a new subitem
			// appended on OK.
			if(lv_Week.SelectedItems[0].SubItems.Count >= 2)
			{
				frmList.SetPropertyString(lv_Week.SelectedItems[0].SubItems[1].Text);
			}
			else
			{
				frmList.SetPropertyString("");
			}
			if ( frmList.ShowDialog(this) == DialogResult.OK )
			{
				if(lv_Week.SelectedItems[0].SubItems.Count >= 2)
				{
					lv_Week.SelectedItems[0].SubItems[1].Text = frmList.GetPropertyString();
				}
				else
				{
					lv_Week.SelectedItems[0].SubItems.Add(frmList.GetPropertyString());
				}
			}
		}

		// Form

		// Load the form
		private void frmBACnetWeeklySchedule_Load(object sender, System.EventArgs e)
		{
			// Parse `sOldProperty' and fill the fields
			try
			{
				// Parse exceptions are ignored, which can leave some rows without a schedule
				// column.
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
			// The return value of BuildPropertyString is ignored.
			DialogResult = DialogResult.OK;
		}
	}
}
