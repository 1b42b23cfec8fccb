namespace GalraRo
{
    partial class UploadMergeInstName
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btOk = new System.Windows.Forms.Button();
            this.btSkip = new System.Windows.Forms.Button();
            this.txtServerInst = new System.Windows.Forms.Label();
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.txtInst = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.nudInst = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtObjRename = new System.Windows.Forms.Label();
            this.txtCancel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudInst)).BeginInit();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(150, 173);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btSkip
            // 
            this.btSkip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSkip.Location = new System.Drawing.Point(251, 173);
            this.btSkip.Name = "btSkip";
            this.btSkip.Size = new System.Drawing.Size(75, 23);
            this.btSkip.TabIndex = 0;
            this.btSkip.Text = "Skip";
            this.btSkip.UseVisualStyleBackColor = true;
            this.btSkip.Click += new System.EventHandler(this.btSkip_Click);
            // 
            // txtServerInst
            // 
            this.txtServerInst.Location = new System.Drawing.Point(43, 9);
            this.txtServerInst.Name = "txtServerInst";
            this.txtServerInst.Size = new System.Drawing.Size(252, 72);
            this.txtServerInst.TabIndex = 2;
            this.txtServerInst.Text = "No server-device found in Upload. Do you wish to keep the project's server or to cancel Upload/Merge?";
            this.txtServerInst.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(6, 163);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(320, 4);
            this.pa_Seperator_001.TabIndex = 34;
            // 
            // txtInst
            // 
            this.txtInst.AutoSize = true;
            this.txtInst.Location = new System.Drawing.Point(11, 103);
            this.txtInst.Name = "txtInst";
            this.txtInst.Size = new System.Drawing.Size(71, 13);
            this.txtInst.TabIndex = 35;
            this.txtInst.Text = "Instance No.:";
            this.txtInst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.AutoSize = true;
            this.txtName.Location = new System.Drawing.Point(11, 128);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(38, 13);
            this.txtName.TabIndex = 35;
            this.txtName.Text = "Name:";
            this.txtName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(100, 124);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(210, 20);
            this.tbName.TabIndex = 36;
            // 
            // nudInst
            // 
            this.nudInst.Location = new System.Drawing.Point(100, 99);
            this.nudInst.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nudInst.Name = "nudInst";
            this.nudInst.Size = new System.Drawing.Size(210, 20);
            this.nudInst.TabIndex = 37;
            this.nudInst.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtObjRename
            // 
            this.txtObjRename.Location = new System.Drawing.Point(43, 9);
            this.txtObjRename.Name = "txtObjRename";
            this.txtObjRename.Size = new System.Drawing.Size(252, 72);
            this.txtObjRename.TabIndex = 38;
            this.txtObjRename.Text = "The object {0} is missing in the upload, but conflicts with another object of the same name. Please choose a new name or skip object from project.";
            this.txtObjRename.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCancel
            // 
            this.txtCancel.AutoSize = true;
            this.txtCancel.Location = new System.Drawing.Point(11, 178);
            this.txtCancel.Name = "txtCancel";
            this.txtCancel.Size = new System.Drawing.Size(40, 13);
            this.txtCancel.TabIndex = 39;
            this.txtCancel.Text = "Cancel";
            this.txtCancel.Visible = false;
            // 
            // UploadMergeInstName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 208);
            this.ControlBox = false;
            this.Controls.Add(this.txtCancel);
            this.Controls.Add(this.txtServerInst);
            this.Controls.Add(this.txtObjRename);
            this.Controls.Add(this.nudInst);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtInst);
            this.Controls.Add(this.pa_Seperator_001);
            this.Controls.Add(this.btSkip);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadMergeInstName";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upload/Merge";
            ((System.ComponentModel.ISupportInitialize)(this.nudInst)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btSkip;
        private System.Windows.Forms.Label txtServerInst;
        private System.Windows.Forms.Panel pa_Seperator_001;
        private System.Windows.Forms.Label txtInst;
        private System.Windows.Forms.Label txtName;
        private System.Windows.Forms.TextBox tbName;
        public DrataVan.ExtendedComponents.ExtNumericUpDown nudInst;
        private System.Windows.Forms.Label txtObjRename;
        private System.Windows.Forms.Label txtCancel;
    }
}
