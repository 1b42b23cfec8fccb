/*
 * A page-setup dialog that adds two check boxes for the device documentation to the base dialog's
 * panel1 and carries their state in the object held by SpecificSettings. Load copies its flags
 * into the boxes, and OK copies them back before the base OK handler runs.
 */
using System;
using System.Windows.Forms;

using ElveRo.PG5.Printing;
using ElveRo.PG5.HelpManagement;

namespace ElveRo.PG5.DeviceConfigurator
{
	// Page setup specific to the Device Configurator documentation

	internal class EditorPageSetup : CustomPageSetupDialog
	{
		/// <summary>
		/// Must be assigned before the dialog loads; Load and OK both read it.
		/// </summary>
		TESpecificPrintSettings		specificPrintSettings;

		public EditorPageSetup() : base()
		{
			InitializeComponent();
			// SetLanguage runs after InitializeComponent so the added check boxes exist when it
			// runs.
			SetLanguage();
		}

		public TESpecificPrintSettings SpecificSettings
		{
			get { return specificPrintSettings; }
			set { specificPrintSettings = value; }
		}
		private System.Windows.Forms.CheckBox checkBoxHideDisabled;
		private System.Windows.Forms.CheckBox checkBoxHideProperties;

		private void EditorPageSetup_Load(object sender, System.EventArgs e)
		{
			checkBoxHideDisabled.Checked = specificPrintSettings.bHideDisabled;
			checkBoxHideProperties.Checked = specificPrintSettings.bHideProperties;
		}

		/// <summary>
		/// Stores the choices before the base handler sets the dialog result.
		/// </summary>
		protected override void btn_Ok_Click(object sender, System.EventArgs e)
		{
			specificPrintSettings.bHideDisabled = checkBoxHideDisabled.Checked;
			specificPrintSettings.bHideProperties = checkBoxHideProperties.Checked;

			base.btn_Ok_Click (sender, e);
		}

		protected override void ShowHelpOnContents()
		{
			// Help for this dialog opens its print settings topic.
			HelpManager.ShowTopic(this, "TPC_DeviceConfigurator_PrintSettingsContents");
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.checkBoxHideDisabled = new System.Windows.Forms.CheckBox();
			this.checkBoxHideProperties = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.panel1.Controls.Add(this.checkBoxHideProperties);
			this.panel1.Controls.Add(this.checkBoxHideDisabled);
			this.checkBoxHideDisabled.Location = new System.Drawing.Point(14, 32);
			this.checkBoxHideDisabled.Name = "checkBoxHideDisabled";
			this.checkBoxHideDisabled.Size = new System.Drawing.Size(285, 24);
			this.checkBoxHideDisabled.TabIndex = 0;
			this.checkBoxHideDisabled.Text = "Do not print disabled properties";
			this.checkBoxHideProperties.Location = new System.Drawing.Point(14, 62);
			this.checkBoxHideProperties.Name = "checkBoxHideProperties";
			this.checkBoxHideProperties.Size = new System.Drawing.Size(285, 24);
			this.checkBoxHideProperties.TabIndex = 1;
			this.checkBoxHideProperties.Text = "Do not print the properties";
			this.ClientSize = new System.Drawing.Size(377, 431);
			this.Name = "EditorPageSetup";
			this.Text = "Print Setup";
			this.Load += new System.EventHandler(this.EditorPageSetup_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
