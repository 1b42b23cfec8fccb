using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ElveRo.PG5;
using ElveRo.PG5.ConfigurationConversion;
using ElveRo.PG5.HelpManagement;
using ElveRo.PG5.LanguageManagement;
using ElveRo.PG5.UpDownloadManagement;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.XmlTemplateManager;

namespace ElveRo.PG5.DeviceConfigurator
{
	/// <summary>
	/// Form for uploading the device configuration.
	/// </summary>
	public class UploadForm : System.Windows.Forms.Form, ILanguage
	{
		#region Variables for trace switch
		/// <summary>
		/// The trace switch for the upload form.
		/// </summary>
		public static TraceSwitch UploadFormTraceSwitch = new TraceSwitch("UploadFormTraceSwitch", "Trace switch for the upload form");
		#endregion

		#region Local Variables
		/// <summary>
		/// Help topic for the upload form.
		/// </summary>
		private const string sHELPTOPIC = "TPC_UploadForm";
		/// <summary>
		/// Standard variable used inside the constructor and destructor.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Label for the upload channel.
		/// </summary>
		private Label labelUploadChannel;
		private Label labelUploadOn;
		private Label labelFileName;
		private Label labelDeviceFileName;
		/// <summary>
		/// Help button.
		/// </summary>
		private Button buttonHelp;
		/// <summary>
		/// Closs button.
		/// </summary>
		private Button buttonCancel;
		/// <summary>
		/// Upload button.
		/// </summary>
		private Button buttonUpload;

		/// <summary>
		/// string to hold initial path of ini file/ generic device configuration file.
		/// </summary>
		private string sIniDeviceFilePath;
		/// <summary>
		/// string to store the xml file.
		/// </summary>
		private string sXlmDeviceFilePath;

		/// <summary>
		/// The UpDownloadManager component to use the communication while the form is used.
		/// </summary>
		private UpDownloadManager uploadManager;
		/// <summary>
		/// The object manager.
		/// </summary>
		private LanverexObjectManager objectManager;
		/// <summary>
		/// The LanguageManager component for multi-language support.
		/// </summary>
		private LanguageManager languageManager;

		/// <summary>
		/// The device document to hold the uploaded device data.
		/// </summary>
		private DevDocument deviceDocument;
		#endregion


		#region Constructor for the form
		/// <summary>
		/// Constructor of the upload form.
		/// </summary>
		public UploadForm(string sIniDeviceFilePath, string sXmlDeviceFilePath, LanverexObjectManager objectManager)
		{
			
			// Required for Windows Form Designer support
			InitializeComponent();

			// Add here the constructor-code
			this.sIniDeviceFilePath = sIniDeviceFilePath;
            sXlmDeviceFilePath = sXmlDeviceFilePath;
			this.objectManager = objectManager;

			uploadManager= new UpDownloadManager();

			// Now use the language manager to update the interface to the choosen language
			this.SetLanguage();

		}
		#endregion

		#region Interface ILanguage
		/// <summary>
		/// Set the language of all visible controls.
		/// </summary>
		public void SetLanguage()
		{
			// The manager is created once and reused on later calls to SetLanguage.
			if(languageManager == null)
			{
				languageManager = new LanguageManager(this);
			}

			// Now localize all controls
			languageManager.SetControlLanguage(this);
	
		}
		#endregion

		#region Component Designer generated code
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not from the finalizer path.
			if( disposing )
			{
				if(components != null)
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
			this.labelUploadChannel = new System.Windows.Forms.Label();
			this.labelUploadOn = new System.Windows.Forms.Label();
			this.labelFileName = new System.Windows.Forms.Label();
			this.labelDeviceFileName = new System.Windows.Forms.Label();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonUpload = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelUploadChannel
			// 
			this.labelUploadChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.labelUploadChannel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelUploadChannel.Location = new System.Drawing.Point(28, 73);
			this.labelUploadChannel.Name = "labelUploadChannel";
			this.labelUploadChannel.Size = new System.Drawing.Size(432, 17);
			this.labelUploadChannel.TabIndex = 19;
			// 
			// labelUploadOn
			// 
			this.labelUploadOn.AutoSize = true;
			this.labelUploadOn.Location = new System.Drawing.Point(12, 55);
			this.labelUploadOn.Name = "labelUploadOn";
			this.labelUploadOn.Size = new System.Drawing.Size(62, 13);
			this.labelUploadOn.TabIndex = 18;
			this.labelUploadOn.Text = "Upload on :";
			// 
			// labelFileName
			// 
			this.labelFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.labelFileName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelFileName.Location = new System.Drawing.Point(28, 31);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(432, 17);
			this.labelFileName.TabIndex = 16;
			// 
			// labelDeviceFileName
			// 
			this.labelDeviceFileName.AutoSize = true;
			this.labelDeviceFileName.Location = new System.Drawing.Point(12, 11);
			this.labelDeviceFileName.Name = "labelDeviceFileName";
			this.labelDeviceFileName.Size = new System.Drawing.Size(156, 13);
			this.labelDeviceFileName.TabIndex = 15;
			this.labelDeviceFileName.Text = "Device configuration file name :";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonHelp.Location = new System.Drawing.Point(13, 120);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 14;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(385, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonUpload
			// 
			this.buttonUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonUpload.Location = new System.Drawing.Point(305, 120);
			this.buttonUpload.Name = "buttonUpload";
			this.buttonUpload.Size = new System.Drawing.Size(75, 23);
			this.buttonUpload.TabIndex = 12;
			this.buttonUpload.Text = "Upload";
			this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
			// 
			// UploadForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(472, 151);
			this.Controls.Add(this.labelUploadChannel);
			this.Controls.Add(this.labelUploadOn);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.labelDeviceFileName);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonUpload);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UploadForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UploadForm";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UploadForm_HelpRequested);
			this.Load += new System.EventHandler(this.UploadForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Local Methods and Event Handling
		
		/// <summary>
		/// Upload button clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonUpload_Click(object sender, EventArgs e)            
		{
			// The buttons are disabled before the upload call, so Cancel, Help and Upload cannot
			// be clicked again while it runs. Every branch that keeps the form open turns them
			// back on.
			SetButtonsStatus(false);

           
            DevDocument uploadedDeviceDocument;
            // The return code decides the outcome. 0 and -9 keep the result and close with OK. 28
            // silently returns to the form. Other positive codes show a warning and keep the form
            // open. Any other code shows an error and closes with Cancel.
            int iRetUploadRes = uploadManager.UploadDeviceSettingsAndIOHandlingDBx(sIniDeviceFilePath, objectManager, out uploadedDeviceDocument);

            // -9 is handled exactly like 0, so the uploaded document is kept in both cases.
            if (iRetUploadRes == 0 || iRetUploadRes == -9)
            {
                // The execution has worked.
                deviceDocument = uploadedDeviceDocument;
                // Setting DialogResult on a modal form closes it. The caller then reads
                // DeviceDocument.
                this.DialogResult = DialogResult.OK;
            }
            else if (iRetUploadRes == 28)
            {
                // Code 28 shows no message. It only re-enables the buttons so the user can retry
                // or cancel.
                SetButtonsStatus(true);
            }
            else if (iRetUploadRes > 0)
            {
                // Open the message box with the right code
                string sWarningMessage = languageManager.GetMessage(string.Format("@UpDownload_Error_{0}", iRetUploadRes.ToString()));
                // Positive codes are only warnings. The form stays open with the buttons enabled
                // again.
                languageManager.Show(this, sWarningMessage, iRetUploadRes.ToString(), "@Upload", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                SetButtonsStatus(true);

            }
            else
            {
                // There was an error
                string sErrorMessage = languageManager.GetMessage(string.Format("@UpDownload_Error_{0}", iRetUploadRes.ToString()));
                languageManager.Show(this, sErrorMessage, iRetUploadRes.ToString(), "@Upload", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // The dialog closes as Cancel and deviceDocument is left as it was, so
                // DeviceDocument gives no upload result.
                this.DialogResult = DialogResult.Cancel;
            }

           
		}    
				
		/// <summary>
		/// Form is being loaded.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UploadForm_Load(object sender, System.EventArgs e)
		{
			// Fill in the device configuration file name label
			this.labelFileName.Text = sXlmDeviceFilePath;

            // The channel is looked up from the ini path, while the label above shows the xml
            // path.
            labelUploadChannel.Text = SPM5hwInfo.GetOnlineChannel(sIniDeviceFilePath);
		}
        
		#endregion

		#region Help handling
		/// <summary>
		/// Show help.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			ElveRo.PG5.HelpManagement.HelpManager.ShowTopic(this, sHELPTOPIC);
		}

		/// <summary>
		/// Called when user investigates help.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="hlpevent"></param>
		private void UploadForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Marking the request handled keeps it from being passed on to parent controls.
			ElveRo.PG5.HelpManagement.HelpManager.ShowTopic(this,sHELPTOPIC);
					
			// set the flag to indicated handled
			hlpevent.Handled = true;
		}
		#endregion

		#region Properties
        /// <summary>
        /// Get the device document.
        /// </summary>
        public DevDocument DeviceDocument
        {
            get
            {
                // This stays null until an upload returned 0 or -9.
                return deviceDocument;
            }
        }
		#endregion

        #region Methods

        /// <summary>
        /// Enable or disable buttons.
        /// </summary>
        /// <param name="bEnabled"></param>
        private void SetButtonsStatus(bool bEnabled)
        {
            buttonCancel.Enabled = bEnabled;
            buttonHelp.Enabled = bEnabled;
            buttonUpload.Enabled = bEnabled;
        }
        #endregion

	}
}
