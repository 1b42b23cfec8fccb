/*
 * Lets the user choose which object types are included in the filter held by the PCD3Config. On
 * load, it builds one checkbox for each defined object type except the client object type. A box
 * is pre-checked when the config's filter already contains that type's shortcut. The boxes are
 * placed in up to three columns where the three designer placeholder boxes sit, and the form grows
 * in height to fit them. All and None set every generated box, and OK rewrites the config filter
 * from the checked boxes and closes the dialog with OK.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


#endregion Using directives

namespace GalraRo
{
    public class frmFilter : CallHelpForm
    {
        #region Private Fields

        private Panel pa_Seperator_001;
        private Button bu_Cancel;
        private Button bu_OK;

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Supplies the texts, the object definitions and the filter. The constructor reads the
        /// help key from it, and frmFilter_Load returns without building anything when it is null.
        /// </summary>
        public PCD3Config pcd3Config;

        private Panel pnlButtons;
        private Button btAll;
        private Button btNone;

        private CheckBox cbOne;
        private CheckBox cbTwo;
        private CheckBox cbThree;
        /// <summary>
        /// Starts false and is set to true only in bu_OK_Click. Nothing shown here resets it.
        /// </summary>
        private bool isFilter;

        /// <summary>
        /// Holds the checkboxes generated in frmFilter_Load, each with its type's shortcut in Tag.
        /// All, None and OK act only on these, never on the placeholders cbOne, cbTwo and cbThree.
        /// </summary>
        private ArrayList cbList = new ArrayList();

        #endregion Private Fields

        #region Constructors

        public frmFilter(PCD3Config cfg)
        {
            this.InitializeComponent();
            this.pcd3Config = cfg;
            this.sHelpKey = this.pcd3Config.Texts[TextCtrl.TextId.HELPKEY_FILTER];
        }

        #endregion Constructors

        #region Public Properties

        public bool Filter
        {
            get
            {
                return this.isFilter;
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #endregion Protected Methods

        #region Private Methods

        #region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.cbOne = new System.Windows.Forms.CheckBox();
            this.cbTwo = new System.Windows.Forms.CheckBox();
            this.cbThree = new System.Windows.Forms.CheckBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btNone = new System.Windows.Forms.Button();
            this.btAll = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(16, 48);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(528, 4);
            this.pa_Seperator_001.TabIndex = 5;
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(464, 72);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.TabIndex = 1;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.Location = new System.Drawing.Point(384, 72);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.TabIndex = 0;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // cbOne
            // 
            this.cbOne.Location = new System.Drawing.Point(16, 16);
            this.cbOne.Name = "cbOne";
            this.cbOne.Size = new System.Drawing.Size(184, 24);
            this.cbOne.TabIndex = 2;
            this.cbOne.Text = "cbOne";
            // 
            // cbTwo
            // 
            this.cbTwo.Location = new System.Drawing.Point(200, 16);
            this.cbTwo.Name = "cbTwo";
            this.cbTwo.Size = new System.Drawing.Size(184, 24);
            this.cbTwo.TabIndex = 6;
            this.cbTwo.Text = "cbTwo";
            // 
            // cbThree
            // 
            this.cbThree.Location = new System.Drawing.Point(384, 16);
            this.cbThree.Name = "cbThree";
            this.cbThree.Size = new System.Drawing.Size(184, 24);
            this.cbThree.TabIndex = 7;
            this.cbThree.Text = "cbThree";
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
            this.pnlButtons.Controls.Add(this.btNone);
            this.pnlButtons.Controls.Add(this.btAll);
            this.pnlButtons.Controls.Add(this.bu_Cancel);
            this.pnlButtons.Controls.Add(this.bu_OK);
            this.pnlButtons.Controls.Add(this.pa_Seperator_001);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 55);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(554, 104);
            this.pnlButtons.TabIndex = 9;
            // 
            // btNone
            // 
            this.btNone.Location = new System.Drawing.Point(96, 8);
            this.btNone.Name = "btNone";
            this.btNone.TabIndex = 7;
            this.btNone.Text = "None";
            this.btNone.Click += new System.EventHandler(this.btNone_Click);
            // 
            // btAll
            // 
            this.btAll.Location = new System.Drawing.Point(16, 8);
            this.btAll.Name = "btAll";
            this.btAll.TabIndex = 6;
            this.btAll.Text = "All";
            this.btAll.Click += new System.EventHandler(this.btAll_Click);
            // 
            // frmFilter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(554, 159);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.cbThree);
            this.Controls.Add(this.cbTwo);
            this.Controls.Add(this.cbOne);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFilter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Settings";
            this.Load += new System.EventHandler(this.frmFilter_Load);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void frmFilter_Load(object sender, System.EventArgs e)
        {
            if (null == pcd3Config)
            {
                return;
            }

            // create all the checkboxes
            foreach (PCD3Object var in pcd3Config.DefObjList)
            {
                // The client object type never gets a checkbox, so it is never added to the filter
                // by this dialog.
                if (var.sType != this.pcd3Config.sClientObjType)
                {
                    CheckBox cb = new CheckBox();
                    cb.Text = var.sType;
                    cb.Tag = var.sShortcut;
                    cb.Size = cbOne.Size;
                    cb.Checked = pcd3Config.FilterContains(var.sShortcut);
                    this.cbList.Add(cb);
                }
            }

            // add checkboxes to the form, in three columns
            int numall = cbList.Count;
            // Rows per column is the box count divided by three, rounded up. For example, 7 boxes
            // give 3 rows, and the height grows by 2 × 24 = 48 pixels. With no boxes, num is 0 and
            // the form shrinks by one row height.
            int num = (int)Math.Ceiling((double)numall / 3.0);
            int h = this.Size.Height + ((num - 1) * cbOne.Size.Height);
            this.Size = new Size(this.Size.Width, h);

            int [] col = {cbOne.Bounds.X, cbTwo.Bounds.X, cbThree.Bounds.X};

            int start = cbOne.Bounds.Y;
            int rowCountdown = 0;
            int colCountdown = 0;
            cbOne.Hide();
            cbTwo.Hide();
            cbThree.Hide();
            foreach (CheckBox cb in cbList)
            {
                // After num boxes in a column, the row counter resets and placement moves to the
                // next column. Because num is rounded up, the column index stays within 0 to 2.
                if (rowCountdown == num)
                {
                    rowCountdown = 0;
                    colCountdown++;
                }
                if (colCountdown > 2)
                {
                    return;
                }
                
                Rectangle r = cb.Bounds;
                r.X = col[colCountdown];
                // With start = 16 and a box height of 24, the rows land at Y = 0, 28, 56 and so
                // on.
                r.Y = rowCountdown * (start + (cb.Height / 2));
                cb.Bounds = r;
                this.Controls.Add(cb);
                rowCountdown++;
            }
            // Runs after the generated boxes are added, so they get the flat style as well.
            SystemTools.ToFlatStyle(this.Controls);
        }

        private void btAll_Click(object sender, System.EventArgs e)
        {
            foreach (CheckBox cb in cbList)
            {
                cb.Checked = true;
            }
        }

        private void btNone_Click(object sender, System.EventArgs e)
        {
            foreach (CheckBox cb in cbList)
            {
                cb.Checked = false;
            }
        }

        private void bu_OK_Click(object sender, System.EventArgs e)
        {
            // The filter is emptied first, so the filter ends up holding exactly the Tag shortcuts
            // of the boxes checked at the time of the click.
            this.pcd3Config.FilterNone();
            foreach (CheckBox cb in cbList)
            {

                if (cb.Checked)
                {
                    this.pcd3Config.FilterAdd(cb.Tag);
                }
            }
            // Filter becomes true when the generated box count exceeds pcd3Config.FilterCount()
            // after the additions. For example, 5 boxes with 3 checked compare 5 against that
            // count.
            if (cbList.Count > pcd3Config.FilterCount())
            {
                this.isFilter = true;
            }
            this.DialogResult = DialogResult.OK;
        }
        #endregion Private Methods
    }
}
