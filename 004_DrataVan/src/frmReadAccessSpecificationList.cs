/*
 * Dialog that edits a list of read access specifications, one ListView row each, showing an object
 * identifier and its list of property references. Each row's Tag keeps the entry's full text, and
 * the property string is rebuilt from the Tags, so the columns are for display only. Load parses
 * sProperty into rows. Add and Edit (also reached by double click) get entry text from a
 * frmReadAccessSpecification dialog, and OK rebuilds sProperty before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmReadAccessSpecificationList.
	/// </summary>
	public class frmReadAccessSpecificationList : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ImageList ilButtonPic;
		private System.Windows.Forms.ColumnHeader ch_Object;
		private System.Windows.Forms.ColumnHeader ch_PropRef;
        private System.ComponentModel.IContainer components;

		private void InitializeComponent() 
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmReadAccessSpecificationList));
            this.lv_List = new System.Windows.Forms.ListView();
            this.ch_Object = new System.Windows.Forms.ColumnHeader();
            this.ch_PropRef = new System.Windows.Forms.ColumnHeader();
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
            this.ch_Object,
            this.ch_PropRef});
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
            // ch_Object
            // 
            this.ch_Object.Text = "Object ID";
            this.ch_Object.Width = 102;
            // 
            // ch_PropRef
            // 
            this.ch_PropRef.Text = "List of Property References";
            this.ch_PropRef.Width = 201;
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
            // ilButtonPic
            // 
            this.ilButtonPic.ImageSize = new System.Drawing.Size(15, 15);
            this.ilButtonPic.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPic.ImageStream")));
            this.ilButtonPic.TransparentColor = System.Drawing.Color.Aqua;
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
            // frmReadAccessSpecificationList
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
            this.Name = "frmReadAccessSpecificationList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "List of ReadAccessSpecification";
            this.Load += new System.EventHandler(this.frmReadAccessSpecificationList_Load);
            this.ResumeLayout(false);

		}


        /// <summary>
        /// Strips the brackets around the whole list, splits it into entries and adds each one; an
        /// entry that does not split into two parts is dropped by AddToList.
        /// </summary>
        protected override Boolean ScanPropertyString()
        {
            if (sProperty == null || sProperty == "" || sProperty == "---")
            {
                sProperty = "";
                return true;
            }
            /* Clear "()" */
            sProperty = DeleteOuterBrackets(sProperty);
            if (sProperty == null || sProperty == "")
            {
                sProperty = "";
                return true;
            }

            /* Split to single elements */
            String[] Splitted = ScanSequence(sProperty);
            if (Splitted != null)
            {
                foreach (String itr in Splitted)
                {
                    AddToList(itr);
                }

            }
            return true;
        }

        /// <summary>
        /// Only text whose inner part splits into exactly two parts becomes a row. The first part
        /// goes in the Object ID column and the second in the reference column. The untouched input
        /// is kept in Tag, so BuildPropertyString writes it back as received.
        /// </summary>
        private void AddToList(String str)
        {
           /* Clear "()" */
            String Inner = DeleteUnusedBrackets(str);
            if ((Inner == null) ||
                (String.Compare(Inner, "") == 0))
            {
                return;
            }

            /* Split in two lists */
            String[] Lists = ScanSequence(Inner);
            if ((Lists != null) && (Lists.Length == 2))
            {
                ListViewItem lvi = lv_List.Items.Add(Lists[0]);
                if (lvi != null)
                {
                    lvi.SubItems.Add(Lists[1]);
                    lvi.Tag = str;
                }
            }

        }
        /// <summary>
        /// Joins the row Tags with commas inside one pair of brackets, so Tags "(a,b)" and "(c,d)"
        /// give "((a,b),(c,d))". An empty list gives "()" because the cut only removes a trailing
        /// comma. A null sProperty returns false and stays null.
        /// </summary>
        protected override Boolean BuildPropertyString()
        {
            if (sProperty == null)
            {
                return false;
            }

            sProperty = "(";
            foreach (ListViewItem itr in lv_List.Items)
            {
                sProperty += (String)itr.Tag + ",";
            }
            /* Cut comma at the End */
            if ((sProperty != "") && (sProperty[sProperty.Length - 1] == ','))
            {
                sProperty = sProperty.Remove(sProperty.Length - 1, 1);
            }
            sProperty += ")";
            return true;
        }

        public frmReadAccessSpecificationList(DTTextCtrl textctrl) : base(textctrl)
		{
            //
			// Required for Windows Form Designer support
			//
            this.InitializeComponent();
            ToFlatStyle(Controls);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
		}

        /// <summary>
        /// A parse failure is swallowed, so the dialog opens with whatever rows were added before
        /// it.
        /// </summary>
        private void frmReadAccessSpecificationList_Load(object sender, System.EventArgs e)
        {
            try
            {
                ScanPropertyString();
            }
            catch
            {
                return;
            }

        }
        /// <summary>
        /// Setting DialogResult on a modal dialog closes it, so sProperty is rebuilt first for the
        /// caller to read.
        /// </summary>
        private void bu_OK_Click(object sender, System.EventArgs e)
        {
            this.BuildPropertyString();
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// A cancelled child dialog adds nothing. An accepted one goes through AddToList, so text
        /// that does not split into two parts is not added.
        /// </summary>
        private void bu_Add_Click(object sender, System.EventArgs e)
        {
            frmReadAccessSpecification frm = new frmReadAccessSpecification(Texts);
            frm.SetPropertyString("");

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                AddToList(frm.GetPropertyString());
            }
        }

        /// <summary>
        /// Edits the first selected row. Accepted text that reduces to empty removes the row, and
        /// text that does not split into two parts leaves the row unchanged. Otherwise the text,
        /// reference column and Tag are all replaced.
        /// </summary>
        private void bu_Edit_Click(object sender, System.EventArgs e)
        {
            if (lv_List.SelectedItems.Count == 0)
            {
                return;
            }
            frmReadAccessSpecification frm = new frmReadAccessSpecification(Texts);
            frm.SetPropertyString((String)lv_List.SelectedItems[0].Tag);

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                String str = frm.GetPropertyString();

                /* Clear "()" */
                String Inner = DeleteUnusedBrackets(str);
                if ((Inner != null)&&( (String.Compare(Inner, "") != 0)))
                {
                    
                    /* Split in two lists */
                    String[] Lists = ScanSequence(Inner);
                    if ((Lists != null) && (Lists.Length == 2))
                    {
                        ListViewItem lvi = lv_List.SelectedItems[0];
                        if (lvi != null)
                        {
                           
                            lvi.Text = Lists[0];
                            lvi.Tag = str;
                            // SubItems[1] exists because every row made by AddToList gets one
                            // subitem after its text.
                            lvi.SubItems[1].Text = Lists[1];
                        }
                    }

                  
                }
                else
                {
                    ListViewItem lvi = lv_List.SelectedItems[0];
                    if (lvi != null)
                    {
                        lvi.Remove();
                    }

                }
            }

        }
        private void bu_Del_Click(object sender, System.EventArgs e)
        {
            if (lv_List.SelectedItems.Count == 0)
            {
                return;
            }
            // The message lists each selected row's object identifier on its own line after the
            // fixed text.
            String Msg = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
            foreach (ListViewItem itr in lv_List.SelectedItems)
            {
                Msg += itr.Text + "\n";
            }

            DialogResult res = System.Windows.Forms.DialogResult.Yes;
            // The confirmation is only shown when bSimple is true; otherwise res stays Yes and the
            // rows are removed without asking.
            if (bSimple)
            {
                res = MessageBox.Show(this, Msg, Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                         MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            }
            if (res == DialogResult.Yes)
            {
                foreach (ListViewItem itr in lv_List.SelectedItems)
                {
                    itr.Remove();
                }
            }
        }

        /// <summary>
        /// Double click acts like the Edit button on the selected row.
        /// </summary>
        private void lv_List_DoubleClick(object sender, System.EventArgs e)
        {
            bu_Edit_Click(sender, e);
        }
	}
}
