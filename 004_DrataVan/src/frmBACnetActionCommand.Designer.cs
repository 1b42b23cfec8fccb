using DrataVan.ExtendedComponents;
namespace DrataVan
{
	partial class frmBACnetActionCommand
	{
		
		private System.Windows.Forms.Control activeControl;
		private System.Windows.Forms.Button bu_Cancel;
        private System.Windows.Forms.Button bu_OK;
        private System.Windows.Forms.Panel pa_Seperator_001;
        private System.Windows.Forms.ComboBox cbbType;
		private System.Windows.Forms.Label txtDevice;
		private System.Windows.Forms.GroupBox grpPropId;
		private System.Windows.Forms.GroupBox grpPropVal;
		private System.Windows.Forms.Label txtValType;
		private System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.Label txtValue;
		private System.Windows.Forms.Label txtPrio;
		private ExtendedComponents.ExtNumericUpDown nudPrio;
		private System.Windows.Forms.Label txtPost;
		private System.Windows.Forms.CheckBox cbQuit;
		private System.Windows.Forms.CheckBox cbWrite;
		private ExtendedComponents.ExtNumericUpDown nudDevice;
		private DrataVan.ctrlBACnetObjPropReference ctrlProp;
		private ExtendedComponents.ExtNumericUpDown nudPost;
		private ExtendedComponents.ExtNumericUpDown nudValInt;
		private System.Windows.Forms.ComboBox cbbValue;
		private System.Windows.Forms.CheckBox cbToNull;
		/// <summary>
		/// Safely free all resources used by
		/// component.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up used resources 
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.cbbType = new System.Windows.Forms.ComboBox();
			this.txtDevice = new System.Windows.Forms.Label();
			this.nudDevice = new ExtendedComponents.ExtNumericUpDown();
			this.grpPropId = new System.Windows.Forms.GroupBox();
			this.ctrlProp = new DrataVan.ctrlBACnetObjPropReference();
			this.grpPropVal = new System.Windows.Forms.GroupBox();
			this.cbToNull = new System.Windows.Forms.CheckBox();
			this.cbbValue = new System.Windows.Forms.ComboBox();
			this.txtValue = new System.Windows.Forms.Label();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.txtValType = new System.Windows.Forms.Label();
			this.nudValInt = new ExtendedComponents.ExtNumericUpDown();
			this.txtPrio = new System.Windows.Forms.Label();
			this.nudPrio = new ExtendedComponents.ExtNumericUpDown();
			this.nudPost = new ExtendedComponents.ExtNumericUpDown();
			this.txtPost = new System.Windows.Forms.Label();
			this.cbQuit = new System.Windows.Forms.CheckBox();
			this.cbWrite = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.nudDevice)).BeginInit();
			this.grpPropId.SuspendLayout();
			this.grpPropVal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudValInt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPrio)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPost)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(512, 360);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(432, 360);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 344);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(592, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// cbbType
			// 
			this.cbbType.Location = new System.Drawing.Point(176, 33);
			this.cbbType.Name = "cbbType";
			this.cbbType.Size = new System.Drawing.Size(121, 21);
			this.cbbType.TabIndex = 25;
			this.cbbType.SelectedIndexChanged += new System.EventHandler(this.cbbType_SelectedIndexChanged);
			// 
			// txtDevice
			// 
			this.txtDevice.Location = new System.Drawing.Point(16, 8);
			this.txtDevice.Name = "txtDevice";
			this.txtDevice.Size = new System.Drawing.Size(184, 23);
			this.txtDevice.TabIndex = 26;
			this.txtDevice.Text = "Device Inst. No. (-1 = local):";
			this.txtDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudDevice
			// 
			this.nudDevice.Location = new System.Drawing.Point(200, 8);
			this.nudDevice.Maximum = new decimal(new int[] {
									4194302,
									0,
									0,
									0});
			this.nudDevice.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									-2147483648});
			this.nudDevice.Name = "nudDevice";
			this.nudDevice.Size = new System.Drawing.Size(120, 20);
			this.nudDevice.TabIndex = 27;
			this.nudDevice.Value = new decimal(new int[] {
									1,
									0,
									0,
									-2147483648});
			// 
			// grpPropId
			// 
			this.grpPropId.Controls.Add(this.ctrlProp);
			this.grpPropId.Location = new System.Drawing.Point(16, 40);
			this.grpPropId.Name = "grpPropId";
			this.grpPropId.Size = new System.Drawing.Size(304, 176);
			this.grpPropId.TabIndex = 28;
			this.grpPropId.TabStop = false;
			this.grpPropId.Text = "Property Identifier";
			// 
			// ctrlProp
			// 
			this.ctrlProp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlProp.Location = new System.Drawing.Point(3, 16);
			this.ctrlProp.Name = "ctrlProp";
			this.ctrlProp.PropertyString = "";
			this.ctrlProp.Size = new System.Drawing.Size(298, 157);
			this.ctrlProp.TabIndex = 0;
			// 
			// grpPropVal
			// 
			this.grpPropVal.Controls.Add(this.cbToNull);
			this.grpPropVal.Controls.Add(this.cbbValue);
			this.grpPropVal.Controls.Add(this.txtValue);
			this.grpPropVal.Controls.Add(this.tbValue);
			this.grpPropVal.Controls.Add(this.cbbType);
			this.grpPropVal.Controls.Add(this.txtValType);
			this.grpPropVal.Controls.Add(this.nudValInt);
			this.grpPropVal.Location = new System.Drawing.Point(16, 224);
			this.grpPropVal.Name = "grpPropVal";
			this.grpPropVal.Size = new System.Drawing.Size(576, 112);
			this.grpPropVal.TabIndex = 29;
			this.grpPropVal.TabStop = false;
			this.grpPropVal.Text = "Property Value";
			// 
			// cbToNull
			// 
			this.cbToNull.AutoSize = true;
			this.cbToNull.Location = new System.Drawing.Point(323, 72);
			this.cbToNull.Name = "cbToNull";
			this.cbToNull.Size = new System.Drawing.Size(44, 17);
			this.cbToNull.TabIndex = 38;
			this.cbToNull.Text = "Null";
			this.cbToNull.UseVisualStyleBackColor = true;
			this.cbToNull.Visible = false;
			this.cbToNull.CheckedChanged += new System.EventHandler(this.cbToNull_CheckedChanged);
			// 
			// cbbValue
			// 
			this.cbbValue.Location = new System.Drawing.Point(176, 72);
			this.cbbValue.Name = "cbbValue";
			this.cbbValue.Size = new System.Drawing.Size(121, 21);
			this.cbbValue.TabIndex = 37;
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(24, 72);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(100, 23);
			this.txtValue.TabIndex = 32;
			this.txtValue.Text = "Value:";
			this.txtValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbValue
			// 
			this.tbValue.Location = new System.Drawing.Point(176, 72);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(121, 20);
			this.tbValue.TabIndex = 31;
			// 
			// txtValType
			// 
			this.txtValType.Location = new System.Drawing.Point(24, 32);
			this.txtValType.Name = "txtValType";
			this.txtValType.Size = new System.Drawing.Size(100, 23);
			this.txtValType.TabIndex = 30;
			this.txtValType.Text = "Value Type:";
			this.txtValType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudValInt
			// 
			this.nudValInt.Location = new System.Drawing.Point(176, 72);
			this.nudValInt.Maximum = new decimal(new int[] {
									-1,
									0,
									0,
									0});
			this.nudValInt.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									-2147483648});
			this.nudValInt.Name = "nudValInt";
			this.nudValInt.Size = new System.Drawing.Size(120, 20);
			this.nudValInt.TabIndex = 36;
			this.nudValInt.Value = new decimal(new int[] {
									1,
									0,
									0,
									-2147483648});
			// 
			// txtPrio
			// 
			this.txtPrio.Location = new System.Drawing.Point(336, 48);
			this.txtPrio.Name = "txtPrio";
			this.txtPrio.Size = new System.Drawing.Size(120, 23);
			this.txtPrio.TabIndex = 30;
			this.txtPrio.Text = "Priority (0 = none):";
			this.txtPrio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudPrio
			// 
			this.nudPrio.Location = new System.Drawing.Point(472, 49);
			this.nudPrio.Maximum = new decimal(new int[] {
									16,
									0,
									0,
									0});
			this.nudPrio.Name = "nudPrio";
			this.nudPrio.Size = new System.Drawing.Size(120, 20);
			this.nudPrio.TabIndex = 31;
			// 
			// nudPost
			// 
			this.nudPost.Location = new System.Drawing.Point(472, 86);
			this.nudPost.Maximum = new decimal(new int[] {
									-1,
									0,
									0,
									0});
			this.nudPost.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									-2147483648});
			this.nudPost.Name = "nudPost";
			this.nudPost.Size = new System.Drawing.Size(120, 20);
			this.nudPost.TabIndex = 33;
			this.nudPost.Value = new decimal(new int[] {
									1,
									0,
									0,
									-2147483648});
			// 
			// txtPost
			// 
			this.txtPost.Location = new System.Drawing.Point(336, 85);
			this.txtPost.Name = "txtPost";
			this.txtPost.Size = new System.Drawing.Size(120, 23);
			this.txtPost.TabIndex = 32;
			this.txtPost.Text = "Post Delay (-1 = none):";
			this.txtPost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbQuit
			// 
			this.cbQuit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbQuit.Location = new System.Drawing.Point(336, 122);
			this.cbQuit.Name = "cbQuit";
			this.cbQuit.Size = new System.Drawing.Size(152, 24);
			this.cbQuit.TabIndex = 34;
			this.cbQuit.Text = "Quit on Failure";
			// 
			// cbWrite
			// 
			this.cbWrite.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbWrite.Location = new System.Drawing.Point(336, 160);
			this.cbWrite.Name = "cbWrite";
			this.cbWrite.Size = new System.Drawing.Size(152, 24);
			this.cbWrite.TabIndex = 35;
			this.cbWrite.Text = "Write Successful";
			// 
			// frmBACnetActionCommand
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(602, 391);
			this.Controls.Add(this.cbWrite);
			this.Controls.Add(this.cbQuit);
			this.Controls.Add(this.nudPost);
			this.Controls.Add(this.txtPost);
			this.Controls.Add(this.nudPrio);
			this.Controls.Add(this.txtPrio);
			this.Controls.Add(this.grpPropVal);
			this.Controls.Add(this.grpPropId);
			this.Controls.Add(this.nudDevice);
			this.Controls.Add(this.txtDevice);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetActionCommand";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetActionCommand";
			this.Load += new System.EventHandler(this.frmBACnetActionCommand_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudDevice)).EndInit();
			this.grpPropId.ResumeLayout(false);
			this.grpPropVal.ResumeLayout(false);
			this.grpPropVal.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudValInt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPrio)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPost)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}

}
