/*
 * Edits a BACnet recipient as either a device instance or a network number plus MAC address, with
 * the type combo box choosing which inputs are visible. ScanPropertyString parses the inherited
 * sPropertyString text into the controls. BuildPropertyString writes the controls back into the
 * same bracketed form. The MAC part is passed through ctrlMAC's own PropertyString in both
 * directions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan
{
  /// <summary>
  /// Editor control for a BACnet recipient value.
  /// </summary>
  public class ctrlBACnetRecipient : DrataVan.DataTypeBaseCtrl
  {
    private System.Windows.Forms.Label txtType;
    private ExtendedComponents.ExtNumericUpDown nudRecAddress;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label txtNetNo;
    private System.Windows.Forms.Label txtMac;
    private ExtendedComponents.ExtNumericUpDown nudDevInst;
    private System.Windows.Forms.ComboBox cbbType;
    private System.Windows.Forms.Label txtInst;
    private ctrlMACAddress ctrlMAC;

    public ctrlBACnetRecipient()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // The final selection of index 0 raises SelectedIndexChanged and leaves the control showing
      // the "device" inputs.
      cbbType.SelectedIndex = 1;
      cbbType.SelectedIndex = 0;
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.txtType = new System.Windows.Forms.Label();
      this.cbbType = new System.Windows.Forms.ComboBox();
      this.txtInst = new System.Windows.Forms.Label();
      this.nudRecAddress = new ExtendedComponents.ExtNumericUpDown();
      this.txtNetNo = new System.Windows.Forms.Label();
      this.txtMac = new System.Windows.Forms.Label();
      this.nudDevInst = new ExtendedComponents.ExtNumericUpDown();
      this.ctrlMAC = new DrataVan.ctrlMACAddress();
      ((System.ComponentModel.ISupportInitialize)(this.nudRecAddress)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudDevInst)).BeginInit();
      this.SuspendLayout();
      // 
      // txtType
      // 
      this.txtType.Location = new System.Drawing.Point(8, 16);
      this.txtType.Name = "txtType";
      this.txtType.Size = new System.Drawing.Size(100, 23);
      this.txtType.TabIndex = 0;
      this.txtType.Text = "Recipient Type:";
      this.txtType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbbType
      // 
      this.cbbType.Items.AddRange(new object[] {
                                                 "device",
                                                 "address"});
      this.cbbType.Location = new System.Drawing.Point(93, 18);
      this.cbbType.Name = "cbbType";
      this.cbbType.Size = new System.Drawing.Size(241, 21);
      this.cbbType.TabIndex = 1;
      this.cbbType.Text = "device";
      this.cbbType.SelectedIndexChanged += new System.EventHandler(this.cbbType_SelectedIndexChanged);
      // 
      // txtInst
      // 
      this.txtInst.Location = new System.Drawing.Point(8, 48);
      this.txtInst.Name = "txtInst";
      this.txtInst.Size = new System.Drawing.Size(100, 23);
      this.txtInst.TabIndex = 2;
      this.txtInst.Text = "Instance No.:";
      this.txtInst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // nudRecAddress
      // 
      this.nudRecAddress.Location = new System.Drawing.Point(94, 48);
      this.nudRecAddress.Maximum = new System.Decimal(new int[] {
                                                                  2147483647,
                                                                  0,
                                                                  0,
                                                                  0});
      this.nudRecAddress.Name = "nudRecAddress";
      this.nudRecAddress.Size = new System.Drawing.Size(241, 20);
      this.nudRecAddress.TabIndex = 38;
      // 
      // txtNetNo
      // 
      this.txtNetNo.Location = new System.Drawing.Point(8, 48);
      this.txtNetNo.Name = "txtNetNo";
      this.txtNetNo.Size = new System.Drawing.Size(80, 23);
      this.txtNetNo.TabIndex = 2;
      this.txtNetNo.Text = "Network No.:";
      this.txtNetNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // txtMac
      // 
      this.txtMac.Location = new System.Drawing.Point(8, 72);
      this.txtMac.Name = "txtMac";
      this.txtMac.Size = new System.Drawing.Size(100, 23);
      this.txtMac.TabIndex = 4;
      this.txtMac.Text = "MAC-Address:";
      this.txtMac.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // nudDevInst
      // 
      this.nudDevInst.Location = new System.Drawing.Point(94, 48);
      this.nudDevInst.Maximum = new System.Decimal(new int[] {
                                                               4194302,
                                                               0,
                                                               0,
                                                               0});
      this.nudDevInst.Name = "nudDevInst";
      this.nudDevInst.Size = new System.Drawing.Size(241, 20);
      this.nudDevInst.TabIndex = 3;
      // 
      // ctrlMAC
      // 
      this.ctrlMAC.Location = new System.Drawing.Point(94, 72);
      this.ctrlMAC.Name = "ctrlMAC";
      this.ctrlMAC.PropertyString = "";
      this.ctrlMAC.Size = new System.Drawing.Size(241, 53);
      this.ctrlMAC.TabIndex = 39;
      // 
      // ctrlBACnetRecipient
      // 
      this.Controls.Add(this.ctrlMAC);
      this.Controls.Add(this.nudDevInst);
      this.Controls.Add(this.txtMac);
      this.Controls.Add(this.txtNetNo);
      this.Controls.Add(this.nudRecAddress);
      this.Controls.Add(this.txtInst);
      this.Controls.Add(this.cbbType);
      this.Controls.Add(this.txtType);
      this.Name = "ctrlBACnetRecipient";
      this.Size = new System.Drawing.Size(343, 137);
      this.Load += new System.EventHandler(this.ctrlBACnetRecipient_Load);
      ((System.ComponentModel.ISupportInitialize)(this.nudRecAddress)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudDevInst)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    protected override bool ScanPropertyString() 
    {
      // Empty, "---" or no parent form clears the string and reports success without touching any
      // input.
      if (this.sPropertyString == null || 
          this.sPropertyString == "" ||
          this.sPropertyString == "---" ||
          this.ParentForm == null)
      {
        this.sPropertyString = "";
        return true;
      }
      // A leading "(" is the outer wrapper written by BuildPropertyString; after
      // DeleteUnusedBrackets the result is checked for emptiness again.
      if (this.sPropertyString.IndexOf("(") == 0)
      {
        this.sPropertyString = this.DeleteUnusedBrackets(this.sPropertyString);
        if (this.sPropertyString == null || 
            this.sPropertyString == "" || 
            this.sPropertyString == "---")
        {
          this.sPropertyString = "";
          return true;
        }
      }

      // IndexOf searches only the first character, and only one character after "[" is read, so
      // only a single-digit type index is supported; for "[1] (3,ab)" sIndex is "1" and sTemp is
      // "(3,ab)".
      string sIndex = this.sPropertyString.Substring(this.sPropertyString.IndexOf("[", 0, 1) + 1, 1);
      string sTemp = this.sPropertyString.Substring(this.sPropertyString.IndexOf("]", 0) + 1);
      sTemp = sTemp.Trim();

      int nIndex = 0;

      // A non-numeric index falls back to 0, the "device" layout.
      if (this.IsNumeric(sIndex))
        nIndex = int.Parse(sIndex);
      this.cbbType.SelectedIndex = nIndex;

      sTemp = this.DeleteUnusedBrackets(sTemp);
      string[] split = sTemp.Split(new Char [] {','});
      if (split != null)
      {
        switch (nIndex)
        {
          case (1): //"address"
            // Only exactly two comma-separated parts are accepted, so a MAC text containing a
            // comma leaves both inputs unchanged.
            if (split.Length == 2)
            {
              if (this.IsNumeric(split[0]))
                this.nudRecAddress.Value = int.Parse(split[0]);
              this.ctrlMAC.PropertyString = split[1];
            }
            break;
          default: //"device"
            // The instance is the second part, matching the "device,N" pair written by
            // BuildPropertyString.
            if ((split.Length == 2) && this.IsNumeric(split[1]))
              this.nudDevInst.Value = int.Parse(split[1]);
            break;
        }
      }
      return true;
    }

    protected override bool BuildPropertyString()
    {
      this.sPropertyString = "(";

      // For "device" with instance 5 this produces "([0] (device,5))"; for "address" with network
      // 3 it produces "([1] (3,<MAC text>))".
      this.sPropertyString = this.sPropertyString + "[" + Convert.ToString(this.cbbType.SelectedIndex) + "] ";
      switch (this.cbbType.SelectedIndex)
      {
        case (1): //"address"
          this.sPropertyString = this.sPropertyString + "(" + Convert.ToString(this.nudRecAddress.Value) + ",";
          this.sPropertyString = this.sPropertyString + this.ctrlMAC.PropertyString + ")";
          break;
        default: //"device"
          this.sPropertyString = this.sPropertyString + "(device," + Convert.ToString(this.nudDevInst.Value) + ")";
          break;
      }
      this.sPropertyString = this.sPropertyString + ")";
      return true;
    }

    private void tbRecAddress_TextChanged(object sender, System.EventArgs e)
    {
    
    }

    /// <summary>
    /// Everything is hidden first because the instance and network fields share the same position
    /// (94, 48), as do their labels, so only one group may be shown at a time.
    /// </summary>
    private void cbbType_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      //all to not visible
      this.txtInst.Hide();
      this.nudDevInst.Hide();
      this.txtMac.Hide();
      this.txtNetNo.Hide();
      this.nudRecAddress.Hide();
      this.ctrlMAC.Hide();
      //check index and show the needed
      switch (this.cbbType.SelectedIndex)
      {
        case (1): //"address"
          this.txtMac.Show();
          this.txtNetNo.Show();
          this.nudRecAddress.Show();
          this.ctrlMAC.Show();
          break;
        default: //"device"
          this.txtInst.Show();
          this.nudDevInst.Show();
          break;
      }

    }

    private void ctrlBACnetRecipient_Load(object sender, System.EventArgs e)
    {
    
    }
  }
}
