/*
 * Extends the shared page setup dialog with a text box for the page position where printing of the
 * first label starts. On load, the text box shows the current StartPosition from SpecificSettings.
 * On OK, the entry is validated and written back before the base OK handling runs.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using ElveRo.PG5.Printing;
using ElveRo.PG5.HelpManagement;
using ElveRo.PG5.LanguageManagement;

namespace ElveRo.PG5.ModuleLabelEditor
{
	// Page setup specific to the Label Editor application

	internal class LabelEditorPageSetup : CustomPageSetupDialog
	{
		/// <summary>
		/// Must be assigned before the dialog loads, because the Load handler and OK both
		/// dereference it.
		/// </summary>
		LESpecificPrintSettings		specificPrintSettings;
	
		public LabelEditorPageSetup() : base()
		{
			InitializeComponent();
			SetLanguage();
		}

		public LESpecificPrintSettings SpecificSettings
		{
			get { return specificPrintSettings; }
			set {specificPrintSettings = value; }
		}
		private System.Windows.Forms.Label labelPositionOfFirstLabel;
		private System.Windows.Forms.TextBox textBoxLabelPosition;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private void EditorPageSetup_Load(object sender, System.EventArgs e)
		{
			DisplaySpecificSettings();
		}

		protected override void btn_Ok_Click(object sender, System.EventArgs e)
		{
			int		tempInt;

			// The value must be an integer from 1 to NumberOfLabelsPerPage. For example, "0",
			// "abc" or a number above that limit shows a warning and returns without running the
			// base OK handling.
			if(int.TryParse(textBoxLabelPosition.Text, out tempInt) == false || tempInt < 1 || tempInt > LE_Global.NumberOfLabelsPerPage)
			{
				languageManager.Show(this, "@Print_LabelPositionNotValid", 1, LE_Global.NumberOfLabelsPerPage, "@Print_Content", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			// Written only after validation passes, so an invalid entry leaves StartPosition
			// unchanged.
			specificPrintSettings.StartPosition = tempInt;

			base.btn_Ok_Click (sender, e);
		}
		
		private void DisplaySpecificSettings()
		{
			textBoxLabelPosition.Text = specificPrintSettings.StartPosition.ToString();
		}
		
		protected override void ShowHelpOnContents()
		{
			HelpManager.ShowTopic(this, "TPC_LabelEditor_PrintSettingsContents");
		}
		
		#region Windows Form Designer generated code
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelPositionOfFirstLabel = new System.Windows.Forms.Label();
			this.textBoxLabelPosition = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.panel1.Controls.Add(this.textBoxLabelPosition);
			this.panel1.Controls.Add(this.labelPositionOfFirstLabel);
			this.labelPositionOfFirstLabel.Location = new System.Drawing.Point(14, 32);
			this.labelPositionOfFirstLabel.Name = "labelPositionOfFirstLabel";
			this.labelPositionOfFirstLabel.Size = new System.Drawing.Size(285, 36);
			this.labelPositionOfFirstLabel.TabIndex = 0;
			this.labelPositionOfFirstLabel.Text = "Position of the first label in the print page (1 to 28) :";
			this.textBoxLabelPosition.Location = new System.Drawing.Point(158, 71);
			this.textBoxLabelPosition.Name = "textBoxLabelPosition";
			this.textBoxLabelPosition.Size = new System.Drawing.Size(28, 20);
			this.textBoxLabelPosition.TabIndex = 1;
			this.textBoxLabelPosition.Text = "1";
			this.textBoxLabelPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ClientSize = new System.Drawing.Size(377, 431);
			this.Name = "LabelEditorPageSetup";
			this.Text = "Print Setup";
			this.Load += new System.EventHandler(this.EditorPageSetup_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
