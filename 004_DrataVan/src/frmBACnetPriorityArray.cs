/*
 * Dialog that edits a sixteen-slot priority array, one list row per priority 1 to 16, with the
 * slot's value in a second column. On Load every row first gets a "NULL" value, then
 * ScanPropertyString fills the rows in order from the sequence in sProperty. Double-clicking a row
 * edits its value in a frmBACnetPriorityValue dialog that receives this form's Type. OK runs
 * BuildPropertyString, which writes all sixteen slots back into sProperty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan{
	public class frmBACnetPriorityArray : DatatypeBaseForm {
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.ColumnHeader ch_Priority;
		private System.Windows.Forms.ColumnHeader ch_Value;
		private System.Windows.Forms.ListView lv_Prio;
		/// <summary>
		/// Passed on as the Type of each priority-value dialog; it stays 0 until the caller sets
		/// Type.
		/// </summary>
		private uint nType;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public uint Type{
			get{
				return nType;
			}
			set{
				nType = value;
			}
		}
		public frmBACnetPriorityArray(DTTextCtrl textctrl) : base(textctrl){
			InitializeComponent();
			ToFlatStyle(this.Controls);
			nType = 0;
		}

		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.lv_Prio = new System.Windows.Forms.ListView();
			this.ch_Priority = new System.Windows.Forms.ColumnHeader();
			this.ch_Value = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(416, 288);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 32;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(336, 288);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 31;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 272);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(480, 4);
			this.pa_Seperator_001.TabIndex = 30;
			// 
			// lv_Prio
			// 
			this.lv_Prio.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                 this.ch_Priority,
                                                                                 this.ch_Value});
			this.lv_Prio.FullRowSelect = true;
			this.lv_Prio.GridLines = true;
			this.lv_Prio.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lv_Prio.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                                                                               new System.Windows.Forms.ListViewItem("1"),
                                                                               new System.Windows.Forms.ListViewItem("2"),
                                                                               new System.Windows.Forms.ListViewItem("3"),
                                                                               new System.Windows.Forms.ListViewItem("4"),
                                                                               new System.Windows.Forms.ListViewItem("5"),
                                                                               new System.Windows.Forms.ListViewItem("6"),
                                                                               new System.Windows.Forms.ListViewItem("7"),
                                                                               new System.Windows.Forms.ListViewItem("8"),
                                                                               new System.Windows.Forms.ListViewItem("9"),
                                                                               new System.Windows.Forms.ListViewItem("10"),
                                                                               new System.Windows.Forms.ListViewItem("11"),
                                                                               new System.Windows.Forms.ListViewItem("12"),
                                                                               new System.Windows.Forms.ListViewItem("13"),
                                                                               new System.Windows.Forms.ListViewItem("14"),
                                                                               new System.Windows.Forms.ListViewItem("15"),
                                                                               new System.Windows.Forms.ListViewItem("16")});
			this.lv_Prio.Location = new System.Drawing.Point(8, 8);
			this.lv_Prio.MultiSelect = false;
			this.lv_Prio.Name = "lv_Prio";
			this.lv_Prio.Size = new System.Drawing.Size(480, 248);
			this.lv_Prio.TabIndex = 33;
			this.lv_Prio.View = System.Windows.Forms.View.Details;
			this.lv_Prio.DoubleClick += new System.EventHandler(this.lv_Prio_DoubleClick);
			// 
			// ch_Priority
			// 
			this.ch_Priority.Text = "Priority";
			this.ch_Priority.Width = 78;
			// 
			// ch_Value
			// 
			this.ch_Value.Text = "Value";
			this.ch_Value.Width = 394;
			// 
			// frmBACnetPriorityArray
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(498, 319);
			this.Controls.Add(this.lv_Prio);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.CancelButton = this.bu_Cancel;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetPriorityArray";
			this.Text = "BACnetPriorityArray";
			this.Load += new System.EventHandler(this.frmBACnetPriorityArray_Load);
			this.ResumeLayout(false);

		}
		#endregion

		//-------------------------------------------------------------------------

		protected override bool ScanPropertyString(){
			//empty ?
			if(sProperty == null || sProperty == "" || sProperty == "---"){
				sProperty = "";
				return true;
			}
			sProperty = DeleteUnusedBrackets(sProperty);
			//empty ?
			if(sProperty == null || sProperty == "" || sProperty == "---"){
				sProperty = "";
				return true;
			}
			//Is the listview filled ?
			if(lv_Prio.Items.Count < 16){
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_PRIORITY_ARRAY), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			//scan the sequence, expect 16 elements
			string[] str = this.ScanSequence(sProperty);
			// A sequence of any length other than sixteen is rejected with a message, and no row
			// is changed.
			if(str.Length != 16){
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_PRIORITY_ARRAY), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			//set the listview values
			int n = 0;
			foreach(string s in str){
				// Element n goes to row n, which is priority n+1. SubItems[1] exists here only
				// because Load added a "NULL" sub-item to every row before scanning.
				lv_Prio.Items[n].SubItems[1].Text = DeleteUnusedBrackets(s);
				n++;
			}
			return true;
		}

		protected override bool BuildPropertyString(){
			if(sProperty == null){
				return false;
			}
			//Is the listview filled ?
			if(lv_Prio.Items.Count < 16){
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_PRIORITY_ARRAY), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			sProperty = "(";
			for(int n=0;n<16;n++){
				// A slot holding anything other than empty or "NULL" is written in brackets, and
				// every other slot as NULL. For example, "5" in priority 1 and nothing else gives
				// "((5),NULL,...,NULL)" with sixteen entries.
				if(lv_Prio.Items[n].SubItems.Count == 2 && lv_Prio.Items[n].SubItems[1].Text != "" && lv_Prio.Items[n].SubItems[1].Text != "NULL"){
					sProperty += string.Format("({0}),",lv_Prio.Items[n].SubItems[1].Text);
				}else{
					sProperty += "NULL,";
				}				
			}
			//delete the last ','
			if(sProperty != "" && sProperty[sProperty.Length-1] == ','){
				sProperty = sProperty.Remove(sProperty.Length-1, 1);
			}
			sProperty += ")";
			return true;
		}

		private void lv_Prio_DoubleClick(object sender, System.EventArgs e){
			if(lv_Prio.SelectedItems.Count == 0){
				return;
			}
			frmBACnetPriorityValue frmPV = new frmBACnetPriorityValue(Texts);
			frmPV.Type = nType;
			//Do we have to set the current value ?
			if(lv_Prio.SelectedItems[0].SubItems.Count == 2){
				frmPV.SetPropertyString(lv_Prio.SelectedItems[0].SubItems[1].Text);
			}else{
				frmPV.SetPropertyString("");
			}
			if(frmPV.ShowDialog(this) == DialogResult.OK){
				string str = frmPV.GetPropertyString();
				// An empty result is stored as "NULL" so the row shows the same text as untouched
				// slots.
				if(str == "") {
					str = "NULL";
				}
				//do we have to create a new subitem or can we use an existing one?
				if( lv_Prio.SelectedItems[0].SubItems.Count == 2 ) {
					lv_Prio.SelectedItems[0].SubItems[1].Text = str;
				}else{
					lv_Prio.SelectedItems[0].SubItems.Add(str);
				}
			}
		}

		private void frmBACnetPriorityArray_Load(object sender, System.EventArgs e){
			foreach(ListViewItem i in lv_Prio.Items){
				i.SubItems.Add("NULL");
			}
			try{
				// A parsing exception is shown with its message appended to the parse-error text.
				ScanPropertyString();
			}catch(Exception ex){
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_PRIORITY_ARRAY) + ex.Message, Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e){
			BuildPropertyString();
			// The form closes with OK whatever BuildPropertyString returns.
			this.DialogResult = DialogResult.OK;
		}
	}//end class
}//end namespace
