/*
 * Edits a list of destination entries that sProperty holds as one bracketed, comma-separated
 * sequence string. On load, ScanPropertyString strips the outer brackets and splits the sequence
 * with ScanSequence. AddToList turns each element with exactly seven fields into a ListView row
 * and keeps the element's text in the row's Tag. Add and Edit open a frmBACnetDestination dialog
 * for a single element, and Delete removes the selected rows. OK rebuilds sProperty from the row
 * Tags alone, so the visible columns are for display only.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
    public class frmBACnetDestinationList : DatatypeBaseForm
    {
        private Button bu_Cancel;
        private Button bu_OK;
        private Panel pa_Seperator_001;
        private Button bu_Edit;
        private Button bu_Add;
        private Button bu_Del;
        private ListView lv_List;
        private ImageList ilButtonPic;
        private ColumnHeader ch_daysofweek;
        private ColumnHeader ch_fromTime;
        private ColumnHeader ch_toTime;
        private ColumnHeader ch_recipient;
        private ColumnHeader ch_procID;
        private ColumnHeader ch_iConfNotif;
        private ColumnHeader ch_trans;
        private System.ComponentModel.IContainer components;

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Builds a seven-column details list whose column order matches the seven fields that
        /// AddToList and bu_Edit_Click copy from each element. bu_Cancel closes the dialog through
        /// its DialogResult and CancelButton, while bu_OK relies on its Click handler to set the
        /// result.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBACnetDestinationList));
            this.lv_List = new System.Windows.Forms.ListView();
            this.ch_daysofweek = new System.Windows.Forms.ColumnHeader();
            this.ch_fromTime = new System.Windows.Forms.ColumnHeader();
            this.ch_toTime = new System.Windows.Forms.ColumnHeader();
            this.ch_recipient = new System.Windows.Forms.ColumnHeader();
            this.ch_procID = new System.Windows.Forms.ColumnHeader();
            this.ch_iConfNotif = new System.Windows.Forms.ColumnHeader();
            this.ch_trans = new System.Windows.Forms.ColumnHeader();
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.bu_Edit = new System.Windows.Forms.Button();
            this.ilButtonPic = new System.Windows.Forms.ImageList(this.components);
            this.bu_Add = new System.Windows.Forms.Button();
            this.bu_Del = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lv_List
            // 
            this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_daysofweek,
            this.ch_fromTime,
            this.ch_toTime,
            this.ch_recipient,
            this.ch_procID,
            this.ch_iConfNotif,
            this.ch_trans});
            this.lv_List.FullRowSelect = true;
            this.lv_List.GridLines = true;
            this.lv_List.LabelWrap = false;
            this.lv_List.Location = new System.Drawing.Point(8, 8);
            this.lv_List.Name = "lv_List";
            this.lv_List.Size = new System.Drawing.Size(656, 176);
            this.lv_List.TabIndex = 0;
            this.lv_List.UseCompatibleStateImageBehavior = false;
            this.lv_List.View = System.Windows.Forms.View.Details;
            this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
            // 
            // ch_daysofweek
            // 
            this.ch_daysofweek.Text = "Days of Week";
            this.ch_daysofweek.Width = 102;
            // 
            // ch_fromTime
            // 
            this.ch_fromTime.Text = "from-Time";
            this.ch_fromTime.Width = 97;
            // 
            // ch_toTime
            // 
            this.ch_toTime.Text = "to-Time";
            this.ch_toTime.Width = 87;
            // 
            // ch_recipient
            // 
            this.ch_recipient.Text = "Recipient";
            this.ch_recipient.Width = 111;
            // 
            // ch_procID
            // 
            this.ch_procID.Text = "Process ID";
            this.ch_procID.Width = 68;
            // 
            // ch_iConfNotif
            // 
            this.ch_iConfNotif.Text = "Conf. Notifications";
            this.ch_iConfNotif.Width = 106;
            // 
            // ch_trans
            // 
            this.ch_trans.Text = "Transitions";
            this.ch_trans.Width = 69;
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(589, 248);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bu_Cancel.TabIndex = 35;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bu_OK.Location = new System.Drawing.Point(509, 248);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.Size = new System.Drawing.Size(75, 23);
            this.bu_OK.TabIndex = 34;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(8, 232);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(660, 4);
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
            // ilButtonPic
            // 
            this.ilButtonPic.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPic.ImageStream")));
            this.ilButtonPic.TransparentColor = System.Drawing.Color.Aqua;
            this.ilButtonPic.Images.SetKeyName(0, "");
            this.ilButtonPic.Images.SetKeyName(1, "");
            this.ilButtonPic.Images.SetKeyName(2, "");
            this.ilButtonPic.Images.SetKeyName(3, "");
            this.ilButtonPic.Images.SetKeyName(4, "");
            this.ilButtonPic.Images.SetKeyName(5, "");
            this.ilButtonPic.Images.SetKeyName(6, "");
            this.ilButtonPic.Images.SetKeyName(7, "");
            this.ilButtonPic.Images.SetKeyName(8, "");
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
            // frmBACnetDestinationList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(674, 278);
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
            this.Name = "frmBACnetDestinationList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "List of BACnetDestination";
            this.Load += new System.EventHandler(this.frmBACnetDestinationList_Load);
            this.ResumeLayout(false);

        }

        #endregion


        protected override bool ScanPropertyString()
        {
            // Null, empty input and the "---" placeholder all leave the list empty. sProperty is
            // set to an empty string and the scan still counts as successful.
            if (sProperty == null || sProperty == "" || sProperty == "---")
            {
                sProperty = "";
                return true;
            }
            // If nothing remains after the enclosing brackets are removed, the list stays empty in
            // the same way.
            sProperty = DeleteOuterBrackets(sProperty);
            if (sProperty == null || sProperty == "")
            {
                sProperty = "";
                return true;
            }

            // Each element of the outer sequence goes to AddToList, which drops any element it
            // cannot split into seven fields without raising an error.
            string[] sSplit = ScanSequence(sProperty);

            if (sSplit != null)
            {
                foreach (string s in sSplit)
                {
                    AddToList(s);
                }
            }
            return true;
        }


        /// <summary>
        /// Turns one element into a row. The first of its seven fields becomes the row text and the
        /// other six become subitems in column order. An element that is empty after bracket
        /// cleanup, or that splits into any other number of fields, is ignored, so malformed input
        /// gives no row.
        /// </summary>
        private void AddToList(string str)
        {
            string sLoc = DeleteUnusedBrackets(str);
            if (sLoc == null || String.Compare(sLoc, "")==0)
            {
                return;
            }

            string[] sSplit = ScanSequence(sLoc);
            if (sSplit == null || sSplit.Length != 7 )
            {
                return;
            }

            ListViewItem item = lv_List.Items.Add(sSplit[0]);
            if (item != null)
            {
                item.SubItems.Add(sSplit[1]);
                item.SubItems.Add(sSplit[2]);
                item.SubItems.Add(sSplit[3]);
                item.SubItems.Add(sSplit[4]);
                item.SubItems.Add(sSplit[5]);
                item.SubItems.Add(sSplit[6]);
                // The Tag keeps the unmodified input rather than sLoc, and BuildPropertyString
                // writes it back word for word.
                item.Tag = str;
            }
        }


        /// <summary>
        /// Joins every row's Tag inside one pair of brackets. Rows tagged A and B give "(A,B" plus
        /// ")" after the trailing comma is removed, which is "(A,B)". An empty list gives "()".
        /// </summary>
        protected override bool BuildPropertyString()
        {
            // A null sProperty makes the build fail and leaves it untouched. bu_OK_Click ignores
            // the return value.
            if (sProperty == null)
            {
                return false;
            }

            // Beginn SEQUENCE
            sProperty = "(";

            foreach (ListViewItem item in lv_List.Items)
            {
                sProperty += (string)item.Tag + ",";
            }
            // das Komma user-freundlich löschen falls letztes Zeichen ist
            if (sProperty != "" && sProperty[sProperty.Length - 1] == ',')
            {
                sProperty = sProperty.Remove(sProperty.Length - 1, 1);
            }
            sProperty += ")";
            return true;
        }


        public frmBACnetDestinationList(DTTextCtrl textctrl) : base(textctrl)
        {
            // ToFlatStyle has to run after InitializeComponent, because it works on the Controls
            // collection that InitializeComponent fills.
            InitializeComponent();
            ToFlatStyle(Controls);			// Buttons ohne 3D	
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmBACnetDestinationList_Load(object sender, System.EventArgs e)
        {
            // Any exception from parsing is swallowed, so the dialog still opens with the rows
            // added before the failure.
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
            // Only OK rebuilds sProperty. Cancel closes with sProperty as the scan left it, which
            // is already stripped of its outer brackets.
            BuildPropertyString();
            DialogResult = DialogResult.OK;
        }


        private void bu_Add_Click(object sender, System.EventArgs e)
        {
            frmBACnetDestination frm = new frmBACnetDestination(Texts);
            frm.SetPropertyString("");
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // The result goes through AddToList, so a result that does not split into seven
                // fields adds no row.
                AddToList(frm.GetPropertyString());
            }
        }

        private void bu_Edit_Click(object sender, System.EventArgs e)
        {
            // Only the first selected row is edited, whether Edit is clicked or the list is
            // double-clicked.
            if (lv_List.SelectedItems.Count == 0)
            {
                return;
            }
            frmBACnetDestination frm = new frmBACnetDestination(Texts);
            
            frm.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
            
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                String sLoc = frm.GetPropertyString();
                string sProp = DeleteUnusedBrackets(sLoc);

                // When the child dialog returns an empty element, the row is removed, so clearing
                // an entry there acts as a delete.
                if (sProp == null || String.Compare(sProp, "") == 0)
                {
                    ListViewItem item2 = lv_List.SelectedItems[0];
                    if (item2 != null)
                    {
                        item2.Remove();
                    }
                    return;
                }

                string[] sSplit = ScanSequence(sProp);
                // A result with any field count other than seven leaves the row unchanged.
                if (sSplit == null || sSplit.Length != 7)
                {
                    return;
                }
                ListViewItem item = lv_List.SelectedItems[0];
                if (item != null)
                {
                    item.Text = sSplit[0];
                    // The Tag takes the dialog's raw result, not sProp, which matches what
                    // AddToList stores.
                    item.Tag = sLoc;
                    item.SubItems[1].Text = sSplit[1];
                    item.SubItems[2].Text = sSplit[2];
                    item.SubItems[3].Text = sSplit[3];
                    item.SubItems[4].Text = sSplit[4];
                    item.SubItems[5].Text = sSplit[5];
                    item.SubItems[6].Text = sSplit[6];
                }
            }
        }


        private void bu_Del_Click(object sender, System.EventArgs e)
        {
            if (lv_List.SelectedItems.Count == 0)
            {
                return;
            }

            // The prompt text is followed by the first-column text of each selected row, one per
            // line.
            string sMessage = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
            foreach (ListViewItem id in lv_List.SelectedItems)
            {
                sMessage += id.Text + "\n";
            }

            DialogResult result = DialogResult.Yes;
            // The confirmation box is shown only when bSimple is set. Otherwise result stays Yes
            // and the rows are removed without asking.
            if (bSimple)
            {
                result = MessageBox.Show(this,
                    sMessage,
                    Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);                    
            }
            if (result == DialogResult.Yes)
            {
                foreach (ListViewItem idel in lv_List.SelectedItems)
                {
                    idel.Remove();
                }
            }
        }

        private void lv_List_DoubleClick(object sender, System.EventArgs e)
        {
            bu_Edit_Click(sender, e);
        }
    }
}
