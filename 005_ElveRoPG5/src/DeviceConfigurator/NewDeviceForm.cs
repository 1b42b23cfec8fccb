/*
 * Shows the controller devices known to the object manager as a category tree and returns the name
 * of the device the user picks. The constructor fills the tree; if no controller data exists it
 * disables OK and DevicesListAvailable stays false. On load the dialog is sized from saved
 * settings, centered on its owner, and preselects the last chosen device or a default one. OK or a
 * double-click stores DeviceName and closes with DialogResult.OK, and closing writes the size
 * (and, on OK, the chosen device) back to the settings.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using ElveRo.PG5.LanguageManagement;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.XmlPropertyGrid;
using ElveRo.PG5.HelpManagement;
using ElveRo.PG5.SelectorWindow;

namespace ElveRo.PG5.DeviceConfigurator
{
	/// <summary>
	/// Summary description for NewDeviceForm.
	/// </summary>
	public class NewDeviceForm : System.Windows.Forms.Form, ILanguage
	{
		#region Fields

		/// <summary>
		/// Trace switch.
		/// </summary>
		public TraceSwitch		NewDeviceFormSwitch = new TraceSwitch("NewDeviceFormSwitch", "New device form trace switch");

		/// <summary>
		/// Current help topic.
		/// </summary>
		private const string	sHELPTOPIC = "TPC_NewDeviceForm";

		private System.ComponentModel.IContainer	components;

		private System.Windows.Forms.Button			buttonHelp;
		private System.Windows.Forms.Button			buttonCancel;
		private System.Windows.Forms.Button			buttonOK;

		private System.Windows.Forms.GroupBox		groupBox1;

		private SelectorWindow.SelectorWindow		selectorWindow2;

		/// <summary>
		/// Indicate if list of device is available.
		/// </summary>
		private bool			bDevicesListAvailable;

		/// <summary>
		/// Selected device name.
		/// </summary>
		private string			sDeviceName;

		/// <summary>
		/// Handles multilanguage.
		/// </summary>
		private LanguageManager	languageManager;
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDeviceForm));
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.selectorWindow2 = new ElveRo.PG5.SelectorWindow.SelectorWindow();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonHelp.Location = new System.Drawing.Point(12, 265);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(182, 265);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Location = new System.Drawing.Point(101, 265);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.selectorWindow2);
			this.groupBox1.Location = new System.Drawing.Point(12, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(244, 257);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			// 
			// selectorWindow2
			// 
			this.selectorWindow2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.selectorWindow2.AllowCopy = true;
			this.selectorWindow2.Location = new System.Drawing.Point(6, 10);
			this.selectorWindow2.Name = "selectorWindow2";
			this.selectorWindow2.Padding = new System.Windows.Forms.Padding(5);
			this.selectorWindow2.Size = new System.Drawing.Size(232, 241);
			this.selectorWindow2.TabIndex = 0;
			this.selectorWindow2.DoubleClickEvent += new ElveRo.PG5.SelectorWindow.SelectorWindow.SelectorDoubleClickEvent(this.selectorWindow1_DoubleClickEvent);
			// 
			// NewDeviceForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(269, 300);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(285, 336);
			this.Name = "NewDeviceForm";
			this.ShowInTaskbar = false;
			this.Text = "New Device";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewDeviceForm1_FormClosing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.NewDeviceForm_HelpRequested);
			this.Load += new System.EventHandler(this.NewDeviceForm1_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Constructor

		/// <summary>
		/// Class initializer.
		/// </summary>
		/// <param name="objectManager">Used to get device object data.</param>
		public NewDeviceForm( LanverexObjectManager objectManager )
		{
			InitializeComponent();
			SetLanguage();
			// Turns off the copy option that the designer code switches on.
			selectorWindow2.AllowCopy = false;

			ArrayList		alDevicesData;

			alDevicesData = objectManager.GetMultipleObjectsData(null, "controller");
			// A null or empty list leaves the dialog with nothing to choose, so the constructor
			// stops here and callers can test DevicesListAvailable.
			if( alDevicesData==null || alDevicesData.Count==0 )
			{
				System.Diagnostics.Trace.WriteLineIf(NewDeviceFormSwitch.TraceWarning, "Warning: No controller device found in object manager !");
				bDevicesListAvailable = false;
				buttonOK.Enabled = false;
				return;
			}
			else
				bDevicesListAvailable = true;

			selectorWindow2.BeginUpdate();
			for (int i=0; i<alDevicesData.Count; i++)
			{
				LanverexObjectData		deviceTypeData;
				string				sDevice;
				LanverexObjectData		deviceData = (LanverexObjectData)alDevicesData[i];

				// The category key is the part of the name before the first dot, e.g.
				// "pcd3.controller.pcd3m5540" gives "pcd3"; a name without a dot makes IndexOf
				// return -1, Substring throws, and that entry is skipped.
				try { sDevice = deviceData.Name.Substring(0, deviceData.Name.IndexOf(".")); }
				catch { continue; }

				deviceTypeData = objectManager.GetObjectData(sDevice);
				// Devices whose prefix has no object data of its own are left out of the tree.
				if( deviceTypeData!=null )
				{
					TreeNode		treeNodeCategory;

					// The existing category node is looked up first, so all devices with the same
					// prefix share one node.
					treeNodeCategory = selectorWindow2.GetCategory(deviceTypeData);
					if( treeNodeCategory==null )
						treeNodeCategory = selectorWindow2.AddCategory(deviceTypeData);
					selectorWindow2.AddObject(treeNodeCategory, deviceData);
				}
			}
			selectorWindow2.EndUpdate();
		}
		#endregion

		/// <summary>
		/// Evaluate if the list of device is really available.
		/// </summary>
		public bool DevicesListAvailable { get { return bDevicesListAvailable; } }

		/// <summary>
		/// Returns instantiated device file name (with path without extension).
		/// </summary>
		public string DeviceName	{ get { return sDeviceName; } }

		/// <summary>
		/// Is called when the dialog is loaded.
		/// </summary>
		private void NewDeviceForm1_Load(object sender, System.EventArgs e)
		{
			if( Owner!=null )
			{
				int		parentCenterX, parentCenterY;
				Point	posParentLT = Owner.Location;

				// The dialog's top-left is the owner's center minus half the saved size, e.g. an
				// owner at (100,50) sized 800x600 has center (500,350), and a saved size of
				// 285x336 puts the dialog at (358,182).
				parentCenterX = posParentLT.X + Owner.Size.Width/2;
				parentCenterY = Owner.Location.Y + Owner.Size.Height/2;

				Location = new Point(parentCenterX - Properties.Settings.Default.NewDeviceDlgSize.Width/2, 
										parentCenterY - Properties.Settings.Default.NewDeviceDlgSize.Height/2);
			}

			// The same saved size used for centering is applied here, so the computed position
			// matches the final size.
			Size = Properties.Settings.Default.NewDeviceDlgSize;

			selectorWindow2.menuItemCollapse_Click(null, null);

			const string	DEFAULT_DEVICE = "pcd3.controller.pcd3m5540";

			// SelectObject returns false when the saved name is not in the tree, for instance on
			// first use or after the device list changed, and the fixed default is tried instead.
			if( !selectorWindow2.SelectObject(Properties.Settings.Default.LastNewDevice) )
				selectorWindow2.SelectObject(DEFAULT_DEVICE);

			selectorWindow2.Focus();
		}

		/// <summary>
		/// Is called when the dialog is closed.
		/// </summary>
		private void NewDeviceForm1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The size is saved on every close, Cancel included.
			Properties.Settings.Default.NewDeviceDlgSize = Size;
			// The last device is only remembered when the dialog ended with OK and a name was
			// actually chosen.
			if( DialogResult==DialogResult.OK && bDevicesListAvailable && !string.IsNullOrEmpty(sDeviceName) )
				Properties.Settings.Default.LastNewDevice = sDeviceName;

			Properties.Settings.Default.Save();
		}

		private void selectorWindow1_DoubleClickEvent(object sender, ElveRo.PG5.SelectorWindow.SelectorEventArgs e)
		{
			// Double-clicks that carry no object data are ignored and the dialog stays open.
			if( e.ObjectData==null )
				return;

			sDeviceName = e.ObjectData.Name;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Is called when button OK is clicked.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			LanverexObjectData		deviceData;

			deviceData = selectorWindow2.GetSelectedObject();
			// With nothing selected a warning is shown and the dialog stays open, so DeviceName is
			// only set together with DialogResult.OK.
			if( deviceData==null )
				languageManager.Show(this, "@NewDevice_SelectDevice", "@NewDevice", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			else
			{
				sDeviceName = deviceData.Name;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Set language for all labels of dialog.
		/// </summary>
		public void SetLanguage()
		{
			// The manager is created once, so repeated calls reuse it.
			if( languageManager==null )
				languageManager = new LanguageManager(this);

			languageManager.SetControlLanguage(this);
		}

		/// <summary>
		/// Is called when help button is clicked.
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			HelpManager.ShowTopic(this, sHELPTOPIC);
		}

		/// <summary>
		/// Is called when help on a specific control of dialog is requested.
		/// </summary>
		private void NewDeviceForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			HelpManager.ShowTopic(this, sHELPTOPIC);
			// Marking the event handled keeps the request from being passed on after the topic is
			// shown.
			hlpevent.Handled = true;
		}
	}
}
