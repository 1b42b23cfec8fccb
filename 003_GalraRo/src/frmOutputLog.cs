/*
 * Read-only, resizable log window that owners feed through Add and AddLines. Each call rebuilds
 * the whole Lines array of tb_Output, so the cost grows with the log length. Add puts one message
 * at the top, and AddLines appends at the bottom. Each scrolls to the place where the new text
 * went.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalraRo
{
	/// <summary>
	/// Summary description for frmOutputLog.
	/// </summary>
	public class frmOutputLog : CallHelpForm
	{
		public System.Windows.Forms.TextBox tb_Output;

        private System.ComponentModel.Container components = null;

		public frmOutputLog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            SystemTools.ToFlatStyle(Controls);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmOutputLog));
            this.tb_Output = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tb_Output
            // 
            this.tb_Output.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.tb_Output.Location = new System.Drawing.Point(8, 8);
            this.tb_Output.Multiline = true;
            this.tb_Output.Name = "tb_Output";
            this.tb_Output.ReadOnly = true;
            this.tb_Output.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Output.Size = new System.Drawing.Size(520, 272);
            this.tb_Output.TabIndex = 0;
            this.tb_Output.Text = "";
            // 
            // frmOutputLog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 286);
            this.ControlBox = false;
            this.Controls.Add(this.tb_Output);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(544, 133);
            this.Name = "frmOutputLog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Output Window";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmOutputLog_Closing);
            this.Load += new System.EventHandler(this.frmOutputLog_Load);
            this.Closed += new System.EventHandler(this.frmOutputLog_Closed);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Newest entry goes first: lines {"b","c"} after Add("a") become {"a","b","c"}. The caret
        /// is set to 0 so the view scrolls to the top, where that entry now sits.
        /// </summary>
        public void Add(string sError) {
            ArrayList tout = new ArrayList();
            tout.Add(sError);
            tout.AddRange(tb_Output.Lines);
            tb_Output.Lines = (string[])tout.ToArray(typeof(string));
            tb_Output.Select(0,0);
            tb_Output.ScrollToCaret();
        }

        /// <summary>
        /// Every element of sList must be a string, or ToArray(typeof(string)) throws an
        /// InvalidCastException.
        /// </summary>
        public void AddLines(ArrayList sList) {
            ArrayList tout = new ArrayList();
            tout.AddRange(tb_Output.Lines);
            tout.AddRange(sList);
            tb_Output.Lines = (string[])tout.ToArray(typeof(string));
            tb_Output.Select(0,0);
            // Select(0,0) clears any selection, then the caret moves to the last character so
            // ScrollToCaret shows the end. For example, with TextLength 10 the caret goes to 9.
            // Math.Max keeps it at 0 when the box is empty.
            tb_Output.SelectionStart = Math.Max(0, tb_Output.TextLength - 1);
            tb_Output.ScrollToCaret();
        }

        /// <summary>
        /// Hides the window instead of closing it, so the form and its text stay available for
        /// later calls.
        /// </summary>
        private void bu_OK_Click(object sender, EventArgs e) {
            Hide();    
        }

        private void frmOutputLog_Load(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Does not set e.Cancel, so a close request goes ahead and the form is not just hidden.
        /// </summary>
        private void frmOutputLog_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
           
        }

        private void frmOutputLog_Closed(object sender, System.EventArgs e) {
        
        }

	}
}
