using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace DrataVan
{
	/// <summary>
	/// Zusammenfassung für frmBACnetLogRecordList.
	/// </summary>
	public class frmBACnetLogRecordList : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
        private System.Windows.Forms.Panel pa_Seperator_001;
        private System.Windows.Forms.Button bu_Edit;
        private System.Windows.Forms.Button bu_Add;
        private System.Windows.Forms.Button bu_Del;
        private System.Windows.Forms.ListView lv_List;
        private System.Windows.Forms.ImageList ilButtonPic;
        private System.Windows.Forms.ColumnHeader ch_timestamp;
        private System.Windows.Forms.ColumnHeader ch_LogDate;
        private System.Windows.Forms.ColumnHeader ch_StatusFlags;
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetLogRecordList));
            this.lv_List = new System.Windows.Forms.ListView();
            this.ch_timestamp = new System.Windows.Forms.ColumnHeader();
            this.ch_LogDate = new System.Windows.Forms.ColumnHeader();
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.bu_Edit = new System.Windows.Forms.Button();
            this.bu_Add = new System.Windows.Forms.Button();
            this.bu_Del = new System.Windows.Forms.Button();
            this.ilButtonPic = new System.Windows.Forms.ImageList(this.components);
            this.ch_StatusFlags = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lv_List
            // 
            this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_timestamp,
            this.ch_LogDate,
            this.ch_StatusFlags});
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
            // ch_timestamp
            // 
            this.ch_timestamp.Text = "Timestamp";
            this.ch_timestamp.Width = 102;
            // 
            // ch_LogDate
            // 
            this.ch_LogDate.Text = "Log-Datum";
            this.ch_LogDate.Width = 186;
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
            this.bu_Edit.ImageIndex = 1;
            this.bu_Edit.ImageList = this.ilButtonPic;
            this.bu_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bu_Edit.Location = new System.Drawing.Point(104, 193);
            this.bu_Edit.Name = "bu_Edit";
            this.bu_Edit.Size = new System.Drawing.Size(88, 25);
            this.bu_Edit.TabIndex = 37;
            this.bu_Edit.Text = "Edit";
            this.bu_Edit.Click += new System.EventHandler(this.bu_Edit_Click);
            // 
            // bu_Add
            // 
            this.bu_Add.ImageIndex = 0;
            this.bu_Add.ImageList = this.ilButtonPic;
            this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bu_Add.Location = new System.Drawing.Point(8, 193);
            this.bu_Add.Name = "bu_Add";
            this.bu_Add.Size = new System.Drawing.Size(89, 25);
            this.bu_Add.TabIndex = 36;
            this.bu_Add.Text = "Add";
            this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
            // 
            // bu_Del
            // 
            this.bu_Del.ImageIndex = 2;
            this.bu_Del.ImageList = this.ilButtonPic;
            this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // ch_StatusFlags
            // 
            this.ch_StatusFlags.Text = "Status Flags";
            this.ch_StatusFlags.Width = 77;
            // 
            // frmBACnetLogRecordList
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
            this.Name = "frmBACnetLogRecordList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "List of BACnetLogRecord";
            this.Load += new System.EventHandler(this.frmBACnetLogRecordList_Load);
            this.ResumeLayout(false);

        }
		#endregion

        protected override bool ScanPropertyString()
        {
            if ( (sProperty == null) || (sProperty == "") || (sProperty == "---") )
            {
                sProperty = "";
                return true;
            }

            sProperty = DeleteOuterBrackets(sProperty);  // delete outer brackets

            if( (sProperty == null) || (sProperty == "") )
            {
                sProperty = "";
                return true;
            }

            // Split string in Elements
            string[] SubElements = ScanSequence(sProperty);

            if( SubElements != null) 
                foreach(string Element in SubElements)
                    AddToList(Element);

            return true;
        }


        private void AddToList(string str)
        {
            string Element = DeleteUnusedBrackets(str);
            if ( (Element == null) || (string.Compare(Element, "") == 0) )
                return;

            // Split string in Elements
            string[] SubElements = ScanSequence(Element);
            if ( (SubElements == null) || (SubElements.Length < 2) )
                return;

            ListViewItem LVI = lv_List.Items.Add(SubElements[0]);
			if (LVI != null)
			{
				LVI.SubItems.Add(SubElements[1]);
				if (SubElements.Length>2) LVI.SubItems.Add(SubElements[2]);
				else LVI.SubItems.Add("");
				LVI.Tag = str;
			}
        }

        protected override bool BuildPropertyString()
        {
            if ( sProperty == null)
                return false;

            // Composite Sequence
            sProperty = "(";

            // Add List-Elemnts
            foreach(ListViewItem LVItem in lv_List.Items)
            {
				// Record
                sProperty += (string) LVItem.Tag + ",";
            }

            // cut last ','
            if( (sProperty != "") && (sProperty[sProperty.Length - 1] == ',') ) 
                sProperty = sProperty.Remove(sProperty.Length-1, 1);

            sProperty += ")";
            return true;
        }

		public frmBACnetLogRecordList(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
            ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#region Formular

		private void frmBACnetLogRecordList_Load(object sender, EventArgs e)
		{
            try
			{
				ScanPropertyString();
            }catch{}
		}

		#endregion

        #region Buttons
        private void bu_OK_Click(object sender, EventArgs e)
        {
            BuildPropertyString();
            DialogResult = DialogResult.OK;
        }

        private void bu_Add_Click(object sender, EventArgs e)
        {
			frmBACnetLogRecord FORM = new frmBACnetLogRecord(Texts);
			FORM.SetPropertyString("");
            if( FORM.ShowDialog(this) == DialogResult.OK ) 
				AddToList(FORM.GetPropertyString());
        }

        private void bu_Edit_Click(object sender, EventArgs e)
        {
            if( lv_List.SelectedItems.Count == 0) 
                return;

            frmBACnetLogRecord FORM = new frmBACnetLogRecord(Texts);
            FORM.SetPropertyString( (string) lv_List.SelectedItems[0].Tag );
            if( FORM.ShowDialog(this) == DialogResult.OK )
			{		
				string NewProp = FORM.GetPropertyString(); 

				// Split string in Elements
				string Element = DeleteUnusedBrackets(NewProp);
				if ( (Element != null) && (string.Compare(Element, "") != 0) )  
				{
					string[] SubElements = ScanSequence(Element);
					if ( (SubElements == null) || (SubElements.Length < 2) )
						return;

					ListViewItem LVI = lv_List.SelectedItems[0];
					if (LVI != null)
					{
						LVI.Text = SubElements[0];
						LVI.SubItems[1].Text = SubElements[1];
						if (SubElements.Length>2) LVI.SubItems[2].Text = SubElements[2];
						else LVI.SubItems[2].Text = "";
						LVI.Tag = NewProp;
					}
				}				
				else
				{
					ListViewItem LVI = lv_List.SelectedItems[0];
					if (LVI != null) 
						LVI.Remove();
				}
			}
        }

        private void bu_Del_Click(object sender, EventArgs e)
        {
            if (lv_List.SelectedItems.Count == 0) return;
            string AllDelNames = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
            foreach(ListViewItem LVI in lv_List.SelectedItems)
                AllDelNames += LVI.Text + "\n";
            DialogResult Result = DialogResult.Yes;
            if (bSimple) 
                Result = MessageBox.Show(this, AllDelNames, Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (Result != DialogResult.Yes) return;
            foreach(ListViewItem LVI in lv_List.SelectedItems) LVI.Remove();
        }
        #endregion

        #region Liste
        private void lv_List_DoubleClick(object sender, EventArgs e)
        {
            bu_Edit_Click(sender, e);
        }
        #endregion
    }
}
