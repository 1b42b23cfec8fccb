/*
 * Edits a sequence of special-event entries that sProperty holds as a bracketed string, with each
 * entry shown as a row of period, time definition and priority. ScanPropertyString splits the
 * string into elements and keeps those with exactly three fields. Each row's Tag holds its element
 * with DeleteUnusedBrackets applied, and BuildPropertyString wraps every Tag in brackets again
 * when writing back. Add and Edit go through a frmBACnetSpecialEvent dialog that receives this
 * form's TypeAny. Delete removes the selected rows, and OK rebuilds sProperty before closing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
    public class frmBACnetExceptionSchedule : DatatypeBaseForm
    {
        private ImageList il_ButtonPics;
        private Button bu_Add;
        private Button bu_Del;
        private Button bu_Cancel;
        private Button bu_OK;
        private Panel pa_Seperator_001;
        private ListView lv_Day;
        private Button bu_Edit;
        private ColumnHeader ch_Period;
        private ColumnHeader ch_TimeValue;
        private ColumnHeader ch_Priority;
        private System.ComponentModel.IContainer components;

        public frmBACnetExceptionSchedule(DTTextCtrl textctrl)
            : base(textctrl)
        {
            InitializeComponent();
            ToFlatStyle(Controls);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// The list sorts rows ascending by their Period text rather than keeping input order.
        /// Double-clicking the list calls the Edit handler directly. Unlike OK, the Cancel button
        /// is not set as the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetExceptionSchedule));
            this.il_ButtonPics = new System.Windows.Forms.ImageList(this.components);
            this.bu_Add = new System.Windows.Forms.Button();
            this.bu_Del = new System.Windows.Forms.Button();
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.lv_Day = new System.Windows.Forms.ListView();
            this.ch_Period = new System.Windows.Forms.ColumnHeader();
            this.ch_TimeValue = new System.Windows.Forms.ColumnHeader();
            this.ch_Priority = new System.Windows.Forms.ColumnHeader();
            this.bu_Edit = new System.Windows.Forms.Button();
            this.SuspendLayout();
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
            this.bu_Add.Location = new System.Drawing.Point(8, 280);
            this.bu_Add.Name = "bu_Add";
            this.bu_Add.Size = new System.Drawing.Size(89, 25);
            this.bu_Add.TabIndex = 43;
            this.bu_Add.Text = "Add";
            this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
            // 
            // bu_Del
            // 
            this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bu_Del.ImageIndex = 2;
            this.bu_Del.ImageList = this.il_ButtonPics;
            this.bu_Del.Location = new System.Drawing.Point(200, 280);
            this.bu_Del.Name = "bu_Del";
            this.bu_Del.Size = new System.Drawing.Size(88, 25);
            this.bu_Del.TabIndex = 45;
            this.bu_Del.Text = "Delete";
            this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(328, 328);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.TabIndex = 42;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.Location = new System.Drawing.Point(248, 328);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.TabIndex = 41;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(8, 312);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(392, 4);
            this.pa_Seperator_001.TabIndex = 40;
            // 
            // lv_Day
            // 
            this.lv_Day.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_Period,
            this.ch_TimeValue,
            this.ch_Priority});
            this.lv_Day.FullRowSelect = true;
            this.lv_Day.GridLines = true;
            this.lv_Day.LabelWrap = false;
            this.lv_Day.Location = new System.Drawing.Point(8, 8);
            this.lv_Day.Name = "lv_Day";
            this.lv_Day.Size = new System.Drawing.Size(392, 264);
            this.lv_Day.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lv_Day.TabIndex = 39;
            this.lv_Day.View = System.Windows.Forms.View.Details;
            this.lv_Day.DoubleClick += new System.EventHandler(this.bu_Edit_Click);
            // 
            // ch_Period
            // 
            this.ch_Period.Text = "Period";
            this.ch_Period.Width = 143;
            // 
            // ch_TimeValue
            // 
            this.ch_TimeValue.Text = "Time Definition";
            this.ch_TimeValue.Width = 156;
            // 
            // ch_Priority
            // 
            this.ch_Priority.Text = "Priority";
            this.ch_Priority.Width = 87;
            // 
            // bu_Edit
            // 
            this.bu_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bu_Edit.ImageIndex = 1;
            this.bu_Edit.ImageList = this.il_ButtonPics;
            this.bu_Edit.Location = new System.Drawing.Point(104, 280);
            this.bu_Edit.Name = "bu_Edit";
            this.bu_Edit.Size = new System.Drawing.Size(88, 25);
            this.bu_Edit.TabIndex = 44;
            this.bu_Edit.Text = "Edit";
            this.bu_Edit.Click += new System.EventHandler(this.bu_Edit_Click);
            // 
            // frmBACnetExceptionSchedule
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(410, 358);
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
            this.Name = "frmBACnetExceptionSchedule";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BACnetExceptionSchedule";
            this.Load += new System.EventHandler(this.frmBACnetExceptionSchedule_Load);
            this.ResumeLayout(false);

        }

        #endregion


        private void bu_Add_Click(object sender, System.EventArgs e)
        {
            frmBACnetSpecialEvent frm = new frmBACnetSpecialEvent(Texts);

            frm.TypeAny = this.TypeAny;

            // A fixed default element seeds the new entry. It splits into three fields, like the
            // rows this list accepts.
            frm.SetPropertyString("([0] ([0] (?,?-?-?)),(),1)");
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                string[] sSplit;
                ListViewItem item = null;

                sSplit = ScanSequence(frm.GetPropertyString());
                // A result that does not split into exactly three fields is dropped and adds no
                // row.
                if (sSplit != null && sSplit.Length == 3)
                {
                    item = lv_Day.Items.Add(sSplit[0]);	// Period
                    if (item != null)
                    {
                        // BuildPropertyString adds one bracket pair around this Tag when writing
                        // back.
                        item.Tag = DeleteUnusedBrackets(frm.GetPropertyString());
                        item.SubItems.Add(sSplit[1]);	// Cal. Entry
                        item.SubItems.Add(sSplit[2]);	// Event Priority
                    }
                }
            }
        }


        /// <summary>
        /// Only the first selected row is edited.
        /// </summary>
        private void bu_Edit_Click(object sender, System.EventArgs e)
        {
            if (lv_Day.SelectedItems.Count == 0)
            {
                return;
            }
            frmBACnetSpecialEvent frm = new frmBACnetSpecialEvent(Texts);
            frm.TypeAny = this.TypeAny;

            frm.SetPropertyString((string)lv_Day.SelectedItems[0].Tag);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                string[] sSplit = ScanSequence(frm.GetPropertyString());
                // A result with any field count other than three leaves the row's old values in
                // place.
                if (sSplit != null && sSplit.Length == 3)
                {
                    lv_Day.SelectedItems[0].Text				= sSplit[0];	// period
                    lv_Day.SelectedItems[0].Tag					= DeleteUnusedBrackets(frm.GetPropertyString());
                    lv_Day.SelectedItems[0].SubItems[1].Text	= sSplit[1];	// CalendarEntry
                    lv_Day.SelectedItems[0].SubItems[2].Text	= sSplit[2];	// EventPriority
                }
            }
        }


        protected override bool ScanPropertyString()
        {
            // Null, empty input and the "---" placeholder leave the list empty and count as a
            // successful scan.
            if (sProperty == null || sProperty == "" || sProperty == "---")
            {
                sProperty = "";
                return true;
            }
            // zwischen den äußersten Klammern (falls vorhanden) alles lesen
            sProperty = DeleteOuterBrackets(sProperty);
            if (sProperty == null || sProperty == "")
            {
                sProperty = "";
                return true;
            }
            // Trennen nach "("
            int iFirstBracket = -1;
            // The string is split into several elements only when a "(" occurs before its first
            // "[". Otherwise the whole string is one element, including when there is no "[" at
            // all. For example, "([0] a,b,1),([0] c,d,2)" has "(" at 0 and "[" at 1, so it is
            // split. "[0] a,b,1" has "[" at 0 and stays one element.
            int iFirstSquare = -1;
            iFirstBracket = sProperty.IndexOf("(");
            iFirstSquare = sProperty.IndexOf("[");
            string[] sSplit = { sProperty };	// falls nichts gefunden wird
            if (iFirstBracket > -1 && iFirstBracket < iFirstSquare)
            {
                sSplit = ScanSequence(sProperty);
            }

            foreach (string s in sSplit)
            {
                string sLoc = DeleteUnusedBrackets(s);
                // Split nach ","
                string[] sSplit2 = ScanSequence(sLoc);
                // Elements that do not split into three fields are skipped without an error.
                if (sSplit2 != null && sSplit2.Length == 3)
                {
                    ListViewItem item = null;
                    item = null;
                    item = lv_Day.Items.Add(sSplit2[0]);	// Period
                    if (item != null)
                    {
                        item.Tag = DeleteUnusedBrackets(s);
                        item.SubItems.Add(sSplit2[1]);	// CalEntry
                        item.SubItems.Add(sSplit2[2]);	// EventPrio
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gives each Tag its own bracket pair. Tags A and B give "((A),(B)," and then "((A),(B))"
        /// once the trailing comma is removed and the closing bracket is added. An empty list gives
        /// "()".
        /// </summary>
        protected override bool BuildPropertyString()
        {
            sProperty = "(";
            foreach (ListViewItem item in lv_Day.Items)
            {
                sProperty += "(" + item.Tag + "),";
            }
            if (sProperty != "" && sProperty[sProperty.Length - 1] == ',')
            {
                sProperty = sProperty.Remove(sProperty.Length - 1, 1);
            }
            sProperty += ")";
            return true;
        }

        private void bu_Del_Click(object sender, System.EventArgs e)
        {
            if (lv_Day.SelectedItems.Count == 0)
            {
                return;
            }

            // The prompt text is followed by each selected row's Period text, one per line.
            string sMessage = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
            foreach (ListViewItem id in lv_Day.SelectedItems)
            {
                sMessage += id.Text + "\n";
            }

            DialogResult result = DialogResult.Yes;
            // The confirmation box is shown only when bSimple is set. Otherwise the rows are
            // removed without asking.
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
                foreach (ListViewItem idel in lv_Day.SelectedItems)
                {
                    idel.Remove();
                }
            }
        }


        private void bu_OK_Click(object sender, System.EventArgs e)
        {
            // The rows are written back to sProperty before the dialog closes with OK.
            BuildPropertyString();
            DialogResult = DialogResult.OK;
        }


        private void frmBACnetExceptionSchedule_Load(object sender, System.EventArgs e)
        {
            // A parse failure is reported. Rows added before it stay, and the dialog still opens.
            try
            {
                ScanPropertyString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                    ex.Message,
                    Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }
    }
}
