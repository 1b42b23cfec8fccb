using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using ElveRo.PG5.LanguageManagement;
using ElveRo.PG5.UpDownloadManagement;
using ElveRo.PG5.ConfigurationConversion;
using ElveRo.PG5.HelpManagement;
using System.Diagnostics;

namespace ElveRo.PG5.DeviceConfigurator
{
	/// <summary>
	/// Summary description for DownloadForm.
	/// </summary>
    public class DownloadForm : System.Windows.Forms.Form, ILanguage
	{
		/// <summary>
		/// Static, so one switch is shared by all dialogs. Its level comes from the application
		/// configuration under the name "DownloadFormTraceSwitch".
		/// </summary>
		public static TraceSwitch DownloadFormTraceSwitch=new TraceSwitch("DownloadFormTraceSwitch","Trace switch for the download form");

	    private const string sHELPTOPIC="TPC_DownloadForm";

		#region Controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonDownload;
		private System.Windows.Forms.Label labelDeviceFileName;
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.GroupBox groupBoxSettings;
		private System.Windows.Forms.CheckBox checkBoxPassword;
		private System.Windows.Forms.CheckBox checkBoxCommunication;
		private System.Windows.Forms.CheckBox checkBoxMemoryAllocation;
		private System.Windows.Forms.Label labelDownloadOn;
		private System.Windows.Forms.Label labelDownloadChannel;
		private System.Windows.Forms.Timer timerClose;
		#endregion
        private string sXmlDeviceFilePath;
        private string sIniDeviceFilePath;
        private LanguageManager languageManager;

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelDownloadChannel = new System.Windows.Forms.Label();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.labelDeviceFileName = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.checkBoxPassword = new System.Windows.Forms.CheckBox();
            this.checkBoxCommunication = new System.Windows.Forms.CheckBox();
            this.checkBoxMemoryAllocation = new System.Windows.Forms.CheckBox();
            this.labelDownloadOn = new System.Windows.Forms.Label();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.groupBoxSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDownloadChannel
            // 
            this.labelDownloadChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDownloadChannel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelDownloadChannel.Location = new System.Drawing.Point(28, 71);
            this.labelDownloadChannel.Name = "labelDownloadChannel";
            this.labelDownloadChannel.Size = new System.Drawing.Size(432, 17);
            this.labelDownloadChannel.TabIndex = 11;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonHelp.Location = new System.Drawing.Point(12, 208);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 6;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(385, 208);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonDownload
            // 
            this.buttonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownload.Location = new System.Drawing.Point(305, 208);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(75, 23);
            this.buttonDownload.TabIndex = 4;
            this.buttonDownload.Text = "Download";
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // labelDeviceFileName
            // 
            this.labelDeviceFileName.AutoSize = true;
            this.labelDeviceFileName.Location = new System.Drawing.Point(12, 9);
            this.labelDeviceFileName.Name = "labelDeviceFileName";
            this.labelDeviceFileName.Size = new System.Drawing.Size(156, 13);
            this.labelDeviceFileName.TabIndex = 7;
            this.labelDeviceFileName.Text = "Device configuration file name :";
            // 
            // labelFileName
            // 
            this.labelFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFileName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFileName.Location = new System.Drawing.Point(28, 29);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(432, 17);
            this.labelFileName.TabIndex = 8;
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSettings.Controls.Add(this.checkBoxPassword);
            this.groupBoxSettings.Controls.Add(this.checkBoxCommunication);
            this.groupBoxSettings.Controls.Add(this.checkBoxMemoryAllocation);
            this.groupBoxSettings.Location = new System.Drawing.Point(12, 103);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(448, 89);
            this.groupBoxSettings.TabIndex = 9;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Which settings";
            // 
            // checkBoxPassword
            // 
            this.checkBoxPassword.AutoSize = true;
            this.checkBoxPassword.Location = new System.Drawing.Point(18, 66);
            this.checkBoxPassword.Name = "checkBoxPassword";
            this.checkBoxPassword.Size = new System.Drawing.Size(72, 17);
            this.checkBoxPassword.TabIndex = 2;
            this.checkBoxPassword.Text = "Password";
            this.checkBoxPassword.UseVisualStyleBackColor = true;
            // 
            // checkBoxCommunication
            // 
            this.checkBoxCommunication.AutoSize = true;
            this.checkBoxCommunication.Checked = true;
            this.checkBoxCommunication.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCommunication.Location = new System.Drawing.Point(18, 43);
            this.checkBoxCommunication.Name = "checkBoxCommunication";
            this.checkBoxCommunication.Size = new System.Drawing.Size(317, 17);
            this.checkBoxCommunication.TabIndex = 1;
            this.checkBoxCommunication.Text = "S-Bus, Serial, Modem, Profi-S-Bus, TCP/IP, Gateway, Options";
            this.checkBoxCommunication.UseVisualStyleBackColor = true;
            // 
            // checkBoxMemoryAllocation
            // 
            this.checkBoxMemoryAllocation.AutoSize = true;
            this.checkBoxMemoryAllocation.Location = new System.Drawing.Point(18, 22);
            this.checkBoxMemoryAllocation.Name = "checkBoxMemoryAllocation";
            this.checkBoxMemoryAllocation.Size = new System.Drawing.Size(251, 17);
            this.checkBoxMemoryAllocation.TabIndex = 0;
            this.checkBoxMemoryAllocation.Text = "Memory Allocation - the user program is deleted.";
            this.checkBoxMemoryAllocation.UseVisualStyleBackColor = true;
            // 
            // labelDownloadOn
            // 
            this.labelDownloadOn.AutoSize = true;
            this.labelDownloadOn.Location = new System.Drawing.Point(12, 53);
            this.labelDownloadOn.Name = "labelDownloadOn";
            this.labelDownloadOn.Size = new System.Drawing.Size(76, 13);
            this.labelDownloadOn.TabIndex = 10;
            this.labelDownloadOn.Text = "Download on :";
            // 
            // timerClose
            // 
            this.timerClose.Interval = 500;
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // DownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 243);
            this.Controls.Add(this.labelDownloadChannel);
            this.Controls.Add(this.labelDownloadOn);
            this.Controls.Add(this.groupBoxSettings);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.labelDeviceFileName);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonDownload);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download Device Settings";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DownloadForm_HelpRequested);
            this.Load += new System.EventHandler(this.DownloadForm_Load);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		
		public DownloadForm(string sXmlDeviceFilePath, string sIniDeviceFilePath)
		{
			{
				// InitializeComponent must run before SetLanguage so the controls exist to
				// translate. SetLanguage also creates the language manager that the click handler
				// relies on.
				InitializeComponent();
			}
            this.sXmlDeviceFilePath = sXmlDeviceFilePath;
            this.sIniDeviceFilePath = sIniDeviceFilePath;
			SetLanguage();
		}

		#region Event handlers
		private void DownloadForm_Load(object sender, System.EventArgs e)
		{
			// Only the XML path is shown; both the channel and the download use the ini path.
			this.labelFileName.Text = this.sXmlDeviceFilePath;
			this.labelDownloadChannel.Text = SPM5hwInfo.GetOnlineChannel(sIniDeviceFilePath);
		}

		private void buttonDownload_Click(object sender, System.EventArgs e)
		{
			// All buttons, Cancel included, stay disabled while DownloadDeviceSettings runs on the
			// UI thread. Every failure path re-enables them; on success they stay off until the
			// form closes.
			SetButtonsStatus(false);

			UpDownloader.DownloadOptions downloadOptions=UpDownloader.DownloadOptions.None;
			if(this.checkBoxMemoryAllocation.Checked)
			{
				downloadOptions|=UpDownloader.DownloadOptions.MemoryAllocation;
			}
			if(this.checkBoxCommunication.Checked)
			{
				downloadOptions|=UpDownloader.DownloadOptions.CommunicationSettings;
			}
			if(this.checkBoxPassword.Checked)
			{
				downloadOptions|=UpDownloader.DownloadOptions.PasswordSettings;
			}
            // With no box checked, warn and return without contacting the controller.
            if (downloadOptions == UpDownloader.DownloadOptions.None)
            {
                this.languageManager.Show(this,"@Download_NoOptionsSelected","@Download", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                SetButtonsStatus(true);
                return;
            }

            UpDownloadManager upDownloadManager=new UpDownloadManager();
			int iResult=upDownloadManager.DownloadDeviceSettings(this.sIniDeviceFilePath,downloadOptions);
			if(iResult==(int)Errors.NoError)
			{
				this.Invalidate();
				// The form closes on the first timer tick, 500 ms later, not inside this handler.
				this.timerClose.Enabled=true;
			}
            else if (iResult == (int)Errors.UserAbort)
            {
                // A user abort is only traced, with no message box.
                Trace.WriteLineIf(DownloadFormTraceSwitch.TraceInfo, 
                    string.Format("Info : download cancelled by user ({0}).", (int)Errors.UserAbort));

                SetButtonsStatus(true);
            }
            else
			{
				Trace.WriteLineIf(DownloadFormTraceSwitch.TraceWarning,
					String.Format("Warning : error on download (Error number : {0})",iResult.ToString()));

				// The message key is built from the number: result 7 looks up
				// "@UpDownload_Error_7".
				string sLocalizedError=this.languageManager.GetMessage(string.Format("@UpDownload_Error_{0}",iResult.ToString()));
				this.languageManager.Show(this,sLocalizedError,iResult.ToString(),"@Download", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				SetButtonsStatus(true);
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			HelpManager.ShowTopic(this,sHELPTOPIC);
		}

		private void DownloadForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			HelpManager.ShowTopic(this,sHELPTOPIC);
			// Marks F1 as handled so it does not reach the parent form.
			hlpevent.Handled=true;
		}

		private void timerClose_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so the tick cannot fire again while closing.
			this.timerClose.Enabled=false;
			// A modal form closed through Close() returns Cancel; the result closes it as OK.
			this.DialogResult=DialogResult.OK;
		}
        #endregion

        #region Private methods
		private void SetButtonsStatus(bool bEnabled)
		{
			this.buttonCancel.Enabled=bEnabled;
			this.buttonHelp.Enabled=bEnabled;
			this.buttonDownload.Enabled=bEnabled;
		}
        #endregion

        #region ILanguage Members
		public void SetLanguage()
		{
			// Repeated calls reuse the same manager.
			if(this.languageManager==null)
			{
				this.languageManager=new LanguageManager(this);
			}

			this.languageManager.SetControlLanguage(this);
		}
        #endregion
	}
}
