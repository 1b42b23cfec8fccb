/*
 * Edits one BACnet special event held as a property string: a period (either a calendar entry or a
 * calendar reference instance), a list of time/value rows and a priority from 1 to 16. On load,
 * ScanPropertyString splits the inherited sProperty into these parts and fills the controls. The
 * radio buttons switch which period controls are visible. Add and Edit open a time/value dialog
 * per row, and each row's Tag keeps that row's raw string for the next edit. OK serializes the
 * controls back into sProperty through BuildPropertyString.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DrataVan.ExtendedComponents;


namespace DrataVan
{
	public class frmBACnetSpecialEvent : DatatypeBaseForm
  {
    /// <summary>
    /// Values match the single digit in the leading "[n]" tag of the property string;
    /// ScanPropertyString checks Enum.IsDefined before casting, so other digits never reach the
    /// switch.
    /// </summary>
    private enum CalEntryType
    {
      ENTRY = 0,
      REFERENCE
    }

    #region Controls

    private System.Windows.Forms.Button bu_Cancel;
    private System.Windows.Forms.Button bu_OK;
    private System.Windows.Forms.Panel pa_Seperator_001;
    private System.Windows.Forms.ImageList il_ButtonPics;
    private System.Windows.Forms.Button bu_Add;
    private System.Windows.Forms.Button bu_Del;
    private System.Windows.Forms.ListView lv_Day;
    private System.Windows.Forms.ColumnHeader ch_Time;
    private System.Windows.Forms.ColumnHeader ch_Type;
    private System.Windows.Forms.ColumnHeader ch_Value;
    private System.Windows.Forms.Button bu_Edit;
    private System.Windows.Forms.GroupBox gpPeriod;
    private System.Windows.Forms.RadioButton rbCalEntry;
    private System.Windows.Forms.RadioButton rbCalReference;
    private ctrlBACnetCalendarEntry ctrlCalendarEntry;
    private ExtendedComponents.ExtNumericUpDown nupCalInst;
    private System.Windows.Forms.Label txtInst;
    private System.Windows.Forms.ComboBox cbPriority;
    private System.Windows.Forms.Label txtPriority;
    #endregion

    [System.ComponentModel.Browsable(false)]
    private frmBACnetTimeValueList dlgTimeValue;

    private System.ComponentModel.IContainer components;

    public frmBACnetSpecialEvent(DTTextCtrl textctrl) : base(textctrl)
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
      ToFlatStyle(this.Controls);

      dlgTimeValue = new frmBACnetTimeValueList(Texts);

      // The radio button starts unchecked, so this raises CheckedChanged and ChangeControls shows
      // the calendar-entry control and hides the instance number.
      rbCalEntry.Checked = true;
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
      base.Dispose( disposing );
    }

    #region Windows Forms Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetSpecialEvent));
      this.bu_Cancel = new System.Windows.Forms.Button();
      this.bu_OK = new System.Windows.Forms.Button();
      this.pa_Seperator_001 = new System.Windows.Forms.Panel();
      this.il_ButtonPics = new System.Windows.Forms.ImageList(this.components);
      this.bu_Add = new System.Windows.Forms.Button();
      this.bu_Del = new System.Windows.Forms.Button();
      this.lv_Day = new System.Windows.Forms.ListView();
      this.ch_Time = new System.Windows.Forms.ColumnHeader();
      this.ch_Type = new System.Windows.Forms.ColumnHeader();
      this.ch_Value = new System.Windows.Forms.ColumnHeader();
      this.bu_Edit = new System.Windows.Forms.Button();
      this.ctrlCalendarEntry = new DrataVan.ctrlBACnetCalendarEntry();
      this.gpPeriod = new System.Windows.Forms.GroupBox();
      this.rbCalReference = new System.Windows.Forms.RadioButton();
      this.rbCalEntry = new System.Windows.Forms.RadioButton();
      this.nupCalInst = new ExtendedComponents.ExtNumericUpDown();
      this.txtInst = new System.Windows.Forms.Label();
      this.cbPriority = new System.Windows.Forms.ComboBox();
      this.txtPriority = new System.Windows.Forms.Label();
      this.gpPeriod.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nupCalInst)).BeginInit();
      this.SuspendLayout();
      // 
      // bu_Cancel
      // 
      this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bu_Cancel.Location = new System.Drawing.Point(600, 400);
      this.bu_Cancel.Name = "bu_Cancel";
      this.bu_Cancel.TabIndex = 35;
      this.bu_Cancel.Text = "Cancel";
      // 
      // bu_OK
      // 
      this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bu_OK.Location = new System.Drawing.Point(520, 400);
      this.bu_OK.Name = "bu_OK";
      this.bu_OK.TabIndex = 34;
      this.bu_OK.Text = "OK";
      this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
      // 
      // pa_Seperator_001
      // 
      this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pa_Seperator_001.Location = new System.Drawing.Point(8, 384);
      this.pa_Seperator_001.Name = "pa_Seperator_001";
      this.pa_Seperator_001.Size = new System.Drawing.Size(664, 4);
      this.pa_Seperator_001.TabIndex = 33;
      // 
      // il_ButtonPics
      // 
      this.il_ButtonPics.ImageSize = new System.Drawing.Size(15, 15);
      this.il_ButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_ButtonPics.ImageStream")));
      this.il_ButtonPics.TransparentColor = System.Drawing.Color.Aqua;
      // 
      // bu_Add
      // 
      this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.bu_Add.ImageIndex = 0;
      this.bu_Add.ImageList = this.il_ButtonPics;
      this.bu_Add.Location = new System.Drawing.Point(360, 352);
      this.bu_Add.Name = "bu_Add";
      this.bu_Add.Size = new System.Drawing.Size(88, 25);
      this.bu_Add.TabIndex = 40;
      this.bu_Add.Text = "Add";
      this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
      // 
      // bu_Del
      // 
      this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.bu_Del.ImageIndex = 2;
      this.bu_Del.ImageList = this.il_ButtonPics;
      this.bu_Del.Location = new System.Drawing.Point(584, 352);
      this.bu_Del.Name = "bu_Del";
      this.bu_Del.Size = new System.Drawing.Size(88, 25);
      this.bu_Del.TabIndex = 42;
      this.bu_Del.Text = "Delete";
      this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
      // 
      // lv_Day
      // 
      this.lv_Day.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_Time,
            this.ch_Type,
            this.ch_Value});
      this.lv_Day.FullRowSelect = true;
      this.lv_Day.GridLines = true;
      this.lv_Day.LabelWrap = false;
      this.lv_Day.Location = new System.Drawing.Point(360, 8);
      this.lv_Day.Name = "lv_Day";
      this.lv_Day.Size = new System.Drawing.Size(312, 336);
      this.lv_Day.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lv_Day.TabIndex = 39;
      this.lv_Day.View = System.Windows.Forms.View.Details;
      this.lv_Day.DoubleClick += new System.EventHandler(this.bu_Edit_Click);
      // 
      // ch_Time
      // 
      this.ch_Time.Text = "Time";
      this.ch_Time.Width = 130;
      // 
      // ch_Type
      // 
      this.ch_Type.Text = "Type";
      this.ch_Type.Width = 79;
      // 
      // ch_Value
      // 
      this.ch_Value.Text = "Value";
      this.ch_Value.Width = 87;
      // 
      // bu_Edit
      // 
      this.bu_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.bu_Edit.ImageIndex = 1;
      this.bu_Edit.ImageList = this.il_ButtonPics;
      this.bu_Edit.Location = new System.Drawing.Point(472, 352);
      this.bu_Edit.Name = "bu_Edit";
      this.bu_Edit.Size = new System.Drawing.Size(88, 25);
      this.bu_Edit.TabIndex = 41;
      this.bu_Edit.Text = "Edit";
      this.bu_Edit.Click += new System.EventHandler(this.bu_Edit_Click);
      // 
      // ctrlCalendarEntry
      // 
      this.ctrlCalendarEntry.Location = new System.Drawing.Point(8, 64);
      this.ctrlCalendarEntry.Name = "ctrlCalendarEntry";
      this.ctrlCalendarEntry.PropertyString = "[0] ((?,?-?-?))";
      this.ctrlCalendarEntry.Size = new System.Drawing.Size(336, 280);
      this.ctrlCalendarEntry.TabIndex = 43;
      // 
      // gpPeriod
      // 
      this.gpPeriod.Controls.Add(this.rbCalReference);
      this.gpPeriod.Controls.Add(this.rbCalEntry);
      this.gpPeriod.Location = new System.Drawing.Point(8, 8);
      this.gpPeriod.Name = "gpPeriod";
      this.gpPeriod.Size = new System.Drawing.Size(336, 48);
      this.gpPeriod.TabIndex = 44;
      this.gpPeriod.TabStop = false;
      this.gpPeriod.Text = "Period";
      // 
      // rbCalReference
      // 
      this.rbCalReference.Location = new System.Drawing.Point(160, 16);
      this.rbCalReference.Name = "rbCalReference";
      this.rbCalReference.Size = new System.Drawing.Size(128, 24);
      this.rbCalReference.TabIndex = 1;
      this.rbCalReference.Text = "Calendar Reference";
      // 
      // rbCalEntry
      // 
      this.rbCalEntry.Location = new System.Drawing.Point(24, 16);
      this.rbCalEntry.Name = "rbCalEntry";
      this.rbCalEntry.Size = new System.Drawing.Size(120, 24);
      this.rbCalEntry.TabIndex = 0;
      this.rbCalEntry.Text = "Calendar Enrry";
      this.rbCalEntry.CheckedChanged += new System.EventHandler(this.rbCalEntry_CheckedChanged);
      // 
      // nupCalInst
      // 
      this.nupCalInst.Location = new System.Drawing.Point(16, 104);
      this.nupCalInst.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
      this.nupCalInst.Name = "nupCalInst";
      this.nupCalInst.TabIndex = 45;
      // 
      // txtInst
      // 
      this.txtInst.Location = new System.Drawing.Point(16, 80);
      this.txtInst.Name = "txtInst";
      this.txtInst.Size = new System.Drawing.Size(208, 23);
      this.txtInst.TabIndex = 46;
      this.txtInst.Text = "Instance Number:";
      // 
      // cbPriority
      // 
      this.cbPriority.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16"});
      this.cbPriority.Location = new System.Drawing.Point(144, 352);
      this.cbPriority.Name = "cbPriority";
      this.cbPriority.Size = new System.Drawing.Size(48, 21);
      this.cbPriority.TabIndex = 47;
      this.cbPriority.Text = "1";
      // 
      // txtPriority
      // 
      this.txtPriority.Location = new System.Drawing.Point(8, 352);
      this.txtPriority.Name = "txtPriority";
      this.txtPriority.Size = new System.Drawing.Size(128, 23);
      this.txtPriority.TabIndex = 48;
      this.txtPriority.Text = "Event Priority:";
      // 
      // frmBACnetSpecialEvent
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(682, 431);
      this.Controls.Add(this.txtPriority);
      this.Controls.Add(this.cbPriority);
      this.Controls.Add(this.txtInst);
      this.Controls.Add(this.nupCalInst);
      this.Controls.Add(this.gpPeriod);
      this.Controls.Add(this.ctrlCalendarEntry);
      this.Controls.Add(this.bu_Add);
      this.Controls.Add(this.bu_Del);
      this.Controls.Add(this.lv_Day);
      this.Controls.Add(this.bu_Edit);
      this.Controls.Add(this.bu_Cancel);
      this.Controls.Add(this.bu_OK);
      this.Controls.Add(this.pa_Seperator_001);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmBACnetSpecialEvent";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "BACnetSpecialEvent";
      this.Load += new System.EventHandler(this.frmBACnetSpecialEvent_Load);
      this.gpPeriod.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.nupCalInst)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private void frmBACnetSpecialEvent_Load(object sender, System.EventArgs e)
    {
      // Any exception from parsing is swallowed, so a malformed string opens the dialog with
      // whatever controls were filled before the failure.
      try
      {
        ScanPropertyString();
      }
      catch {}
    }

    /// <summary>
    /// Only this radio button is wired; because both share one group box, checking either one
    /// changes this button's state and still reaches ChangeControls.
    /// </summary>
    private void rbCalEntry_CheckedChanged(object sender, System.EventArgs e)
    {
      ChangeControls();
    }

    private void ChangeControls()
    {
      if (rbCalEntry.Checked)
      {
        ctrlCalendarEntry.Show();
        txtInst.Hide();
        nupCalInst.Hide();
      }
      else
        if (rbCalReference.Checked)
      {
        ctrlCalendarEntry.Hide();
        txtInst.Show();
        nupCalInst.Show();
      }
    }

    /// <summary>
    /// Expects "[n] (period),(time-values),priority", the same shape BuildPropertyString writes,
    /// e.g. "[1] (calendar,5),(...),3". The type digit picks the period control, the middle group
    /// becomes list rows and the last part the priority. Format errors show a message yet still
    /// return true.
    /// </summary>
    protected override bool ScanPropertyString()
    {
      string sType;
      string[] s;
      string[] asBrackets;
      string[] asTabs;
      int nType;
      System.Windows.Forms.ListViewItem item = null;
      int iPriority;

      // Null, empty and "---" all count as an empty event: sProperty becomes "" and the controls
      // keep their defaults.
      if ((sProperty == null) || (sProperty == "") || (sProperty == "---"))
      {
        sProperty = "";
        return true;
      }
      sProperty = DeleteUnusedBrackets(sProperty);
      if ((sProperty == null) || (sProperty == "") || (sProperty == "---"))
      {
        sProperty = "";
        return true;
      }

      // IndexOf searches only the first character; if it is not "[", -1 + 1 gives 0, so the first
      // character itself is taken as the type digit.
      sType = sProperty.Substring(sProperty.IndexOf("[", 0, 1) + 1, 1);
      s = ScanSequence(sProperty.Substring(sProperty.IndexOf("]", 0) + 1));

      // The text after the first "]" must split into exactly three parts: period, time-value list
      // and priority.
      if ((s == null) || (s.GetLength(0) != 3))
      {
        MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_SPEC_EVENT), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
        return true;
      }

      nType = -1;
      //calendarTable
      try
      {
        nType = Convert.ToInt32(sType);
      }
      catch (FormatException)
      {
        MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_SPEC_EVENT), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
        return true;
      }
      if(Enum.IsDefined(typeof(CalEntryType), nType))
      {
        switch((CalEntryType)nType)
        {
          case CalEntryType.ENTRY:
            rbCalEntry.Checked = true;
            ctrlCalendarEntry.PropertyString = s[0];
            break;
          case CalEntryType.REFERENCE:
            rbCalReference.Checked = true;
            nupCalInst.Text = "0";
            // A reference period such as "(calendar,5)" must split into two parts; the second is
            // the instance number, and non-numeric text leaves the "0" set above.
            asBrackets = ScanSequence(DeleteUnusedBrackets(s[0]));
            if (((asBrackets != null) && (asBrackets.GetLength(0) == 2)))
            {
              try
              {
                if (IsNumeric(asBrackets[1]))
                {
                  nupCalInst.Value = Convert.ToInt32(asBrackets[1]);
                }
              }
              catch (FormatException)
              {
                MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_CALENDAR_REF), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
            }
            break;
        }
      } else
      {
        // An undefined type digit falls back to calendar entry without loading s[0] into the
        // control.
        rbCalEntry.Checked = true;
      }
      s[1] = DeleteUnusedBrackets(s[1]);

      asTabs = new string[2] {"", s[1]};
      item = null;
      // ParseBrackets takes the first bracketed group off the remainder. When the remainder has no
      // "(" left, it is joined to the current group and set to null, which makes this the last
      // pass. Each parsed row shows its time in column 0 and the second and third scanned parts in
      // the type and value columns.
      do
      {
        asTabs = ParseBrackets(asTabs[1]);
        if ((asTabs[1] != null) && (asTabs[1].IndexOf("(", 0) == -1))
        {
          asBrackets = ScanTimeString(asTabs[0] + asTabs[1]);
          asTabs[0] = asTabs[0] + asTabs[1];
          asTabs[1] = null;
        } else
        {
          asBrackets = ScanTimeString(asTabs[0]);
        }
        if ((asBrackets != null) && (asBrackets.GetLength(0) > 0) && (asBrackets[0] != null))
        {
          item = lv_Day.Items.Add(asBrackets[0]);   
          if (item != null)
          {
            // The raw row string is kept so Edit can seed the time/value dialog with it.
            item.Tag = asTabs[0];
            item.SubItems.Add(asBrackets[1]);
            item.SubItems.Add(asBrackets[2]);
          }     
        }
      }
      while (asTabs[1] != null);

      try
      {
        iPriority = Convert.ToInt32(s[2]);
        // Priorities 1..16 map to combo indexes 0..15, e.g. "3" selects index 2; any other number
        // selects priority 1.
        if((iPriority > 0) && (iPriority < 17))
        {
          cbPriority.SelectedIndex = iPriority - 1;
        } else
        {
          cbPriority.SelectedIndex = 0;
        }
      }
      catch (InvalidCastException e)
      {
        cbPriority.SelectedIndex = 0;
        e.ToString();
      }

      return true;
    }

    /// <summary>
    /// A null sProperty returns false and stays unchanged. Otherwise the string is rebuilt from the
    /// controls, e.g. "[0] (period),(row,row),1". Rows come from their displayed columns through
    /// BuildTimeString, not from Tag, and the last trailing comma is removed so an empty list gives
    /// "()".
    /// </summary>
    protected override bool BuildPropertyString()
    {
      string sTime = "";

      if (sProperty == null)
      {
        return false;
      }

      sProperty = "[";
      if(rbCalReference.Checked)
      {
        sProperty = sProperty + "1] (calendar," + nupCalInst.Text + "),";
      }
      else
      {
        sProperty = sProperty + "0] (" + ctrlCalendarEntry.PropertyString + "),";
      }
      foreach (System.Windows.Forms.ListViewItem it in lv_Day.Items)
      {
        sTime = sTime + BuildTimeString(it.Text, it.SubItems[1].Text, it.SubItems[2].Text) + ",";
      }
      if (sTime.Length != 0)
      {
        sTime = sTime.Remove(sTime.Length - 1, 1);
      }
      sProperty = sProperty + "(" + sTime + ")," + cbPriority.Text;   

      return true;
    }

    private void bu_Add_Click(object sender, System.EventArgs e)
    {
      System.Windows.Forms.ListViewItem item = null;
      string[] s;
      frmBACnetTimeValue dlg = new frmBACnetTimeValue(Texts);

      dlg.TypeAny = TypeAny;
      // Seeds the dialog with an unset time and a NULL value.
      dlg.SetPropertyString("((?:?:?.?),[0] NULL)");
      if (dlg.ShowDialog(this) == DialogResult.OK)
      {
        s = ScanTimeString(DeleteUnusedBrackets(dlg.GetPropertyString()));
        if (s != null)
        {
          item = lv_Day.Items.Add(s[0]);   
          if (item != null)
          {
            // Tag stores the same bracket-stripped string that was scanned for the columns.
            item.Tag = DeleteUnusedBrackets(dlg.GetPropertyString());
            item.SubItems.Add(s[1]);
            item.SubItems.Add(s[2]);
          }
        }
      }
    }

    /// <summary>
    /// Also handles double-click on the list. Only the first selected row is edited, seeded from
    /// its Tag.
    /// </summary>
    private void bu_Edit_Click(object sender, System.EventArgs e)
    {
      if (lv_Day.SelectedItems.Count == 0)
      {
        return;
      }

      frmBACnetTimeValue dlg = new frmBACnetTimeValue(Texts);

      dlg.TypeAny = TypeAny;
      dlg.SetPropertyString((string)lv_Day.SelectedItems[0].Tag);
      if (dlg.ShowDialog(this) == DialogResult.OK)
      {
        string[] s = ScanTimeString(dlg.GetPropertyString());
        if (s != null)
        {
          lv_Day.SelectedItems[0].Text = s[0];
          lv_Day.SelectedItems[0].Tag = dlg.GetPropertyString();
          lv_Day.SelectedItems[0].SubItems[1].Text = s[1];
          lv_Day.SelectedItems[0].SubItems[2].Text = s[2];
        }
      }
    }

    private void bu_Del_Click(object sender, System.EventArgs e)
    {
      DialogResult dr = DialogResult.Yes;

      if (lv_Day.SelectedItems.Count == 0)
      {
        return;
      }

      string sDelete = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
      foreach (System.Windows.Forms.ListViewItem actItem in lv_Day.SelectedItems)
      {
        sDelete = sDelete + actItem.Text + "\n";
      }

      // A confirmation listing the selected rows' times is asked only when bSimple is set;
      // otherwise the rows are removed at once.
      if (bSimple)
      {
        dr = MessageBox.Show(this, sDelete, Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
      }

      if (dr == DialogResult.Yes)
      {
        foreach (System.Windows.Forms.ListViewItem actItem in lv_Day.SelectedItems)
        {
          actItem.Remove();
        }
      }
    }

    private void bu_OK_Click(object sender, System.EventArgs e)
    {
      // Serializes before setting DialogResult so the caller reads the updated string once the
      // dialog closes.
      BuildPropertyString();
      DialogResult = DialogResult.OK;
    }
  }
}
