/*
 * A modal form for entering a modem name with its initialisation and reset strings, for either a
 * new modem or an existing one. The caller sets ModemName, InitString, ResetString and
 * ModemListView before showing it. Load copies the strings into the text boxes. OK sets
 * DialogResult, which makes the form close and runs the Closing check. That check rejects a blank
 * name or one already in the list, and on success writes the trimmed values back to the public
 * fields. Cancel carries DialogResult.Cancel, so it skips the check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ElveRo.PG5.HelpManagement;

namespace ElveRo.PG5.ModemDialogs
{
	/// <summary>
	/// Dialog box to add, or edit, and existing modem.
	/// </summary>
	public class EditModemDialog : System.Windows.Forms.Form, ElveRo.PG5.LanguageManagement.ILanguage
	{
		//-----------------------------------
		const string sHELPTOPIC = "TPC_EditModemDialog";


		//-----------------------------------
		// Parameters that must be set before calling DoModal():

		protected bool newModem;						// true if we're adding a new modem
		/// <summary>
		/// Must be set before OK is pressed whenever the name needs the duplicate check.
		/// </summary>
		public System.Windows.Forms.ListView ModemListView;	// List of existing modems

		//-----------------------------------
		// Values filled on exit from DoModal():

		public string ModemName = string.Empty;
		public string InitString = string.Empty;
		public string ResetString = string.Empty;

		//-----------------------------------
		private ElveRo.PG5.LanguageManagement.LanguageManager languageManager;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;

		//-----------------------------------
		public EditModemDialog(bool newModem)
		{
			// InitializeComponent must run first, because SetLanguage works on the controls it
			// creates.
			InitializeComponent();
			SetLanguage();

			this.newModem = newModem;
			// This runs after SetLanguage, so the title set here replaces whatever text the form
			// has at that point.
			if	(newModem)
				this.Text = "New Modem";
		}
		
		//-----------------------------------
		private void EditModemDialog_Load(object sender, System.EventArgs e)
		{
			textBox1.Text = ModemName;
			textBox2.Text = InitString;
			textBox3.Text = ResetString;

			if	( !newModem )
			{
				// Moves OK ahead of the text boxes, which have TabIndex 2 and above, in the tab
				// order.
				buttonOK.TabIndex = 0;
			}
		}

		//-----------------------------------
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The OK button has no DialogResult in the designer, so setting it here is what closes
			// the form.
			this.DialogResult = DialogResult.OK;
		}

		//-----------------------------------
		private void EditModemDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(DialogResult == DialogResult.OK)	// not cancel
			{	// Validate the controls

				string sModem = textBox1.Text;
				sModem = sModem.Trim();
				if	(sModem.Length == 0)
				{
					languageManager.Show(this,"@Modem_MissingName",
										 this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					e.Cancel = true;
					return;
				}	//-------------------------

				string sModemUC = sModem.ToUpper();

				// Allow this one to exist if updating this one
		
				bool bTestForExisting = (newModem || (String.Compare(sModemUC,ModemName,true)!=0));
				
				// For example, editing "Modem1" and keeping "modem1" matches ModemName ignoring
				// case, so no search runs. Renaming it to "Modem2" searches the list.
				if	(bTestForExisting)
				{
					foreach (ListViewItem item in ModemListView.Items)
					{
						if	(String.Compare(item.Text,sModemUC,true)==0)
						{
							languageManager.Show(this, "@Modem_AlreadyDefined", sModem,
												 this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							e.Cancel = true;
							return;
						}

					}
				}	//-------------------------

				// The name is kept trimmed but not uppercased.
				ModemName		= sModem;

				InitString		= textBox2.Text;
				InitString		= InitString.Trim();

				ResetString		= textBox3.Text;
				ResetString		= ResetString.Trim();
			}

		}

		//-----------------------------------
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			HelpManager.ShowTopic(this, sHELPTOPIC);
		}

		private void EditModemDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			HelpManager.ShowTopic(this, sHELPTOPIC);
			hlpevent.Handled = true;
		}

		//-----------------------------------
		public void SetLanguage()
		{
			// The manager is created only once; later calls just reapply the control language.
			if (languageManager == null)
			{
				languageManager = new ElveRo.PG5.LanguageManagement.LanguageManager(this);
			}
			languageManager.SetControlLanguage(this);
		}

		//-----------------------------------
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

		//-----------------------------------
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(348, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "&Modem Name:";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(16, 36);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(352, 20);
			this.textBox1.TabIndex = 2;

			// 
			// label2
			// 
			this.label2.AllowDrop = true;
			this.label2.Location = new System.Drawing.Point(16, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(348, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "&Initialisation String:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 124);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(348, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "&Reset String:";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(16, 92);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(352, 20);
			this.textBox2.TabIndex = 4;

			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(16, 144);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(352, 20);
			this.textBox3.TabIndex = 6;

			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(208, 188);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(292, 188);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(16, 188);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 7;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// EditModemDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 223);
			this.ControlBox = false;
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditModemDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Modem";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.EditModemDialog_Closing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditModemDialog_HelpRequested);
			this.Load += new System.EventHandler(this.EditModemDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
