/*
 * A dialog for editing three timestamps that are held together as one bracketed property string.
 * On load, ScanPropertyString splits sProperty into at most three items. Each item goes into one
 * list row's Tag and second column. Double-clicking a row opens frmBACnetTimeStamp to edit that
 * row's value. OK rebuilds sProperty from the row Tags in BuildPropertyString and closes the
 * dialog with OK. The constructor must give each row an empty Tag and a second subitem first,
 * because the later steps read and write both.
 */
namespace DrataVan
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;

  public class frmBACnetEventTimeStamps : DatatypeBaseForm
  {
    /// <summary>
    /// Has exactly three fixed rows, "1" to "3", created in InitializeComponent. Row order is the
    /// order of the items in the property string.
    /// </summary>
    private System.Windows.Forms.ListView lv_List;
    private System.Windows.Forms.ColumnHeader ch_Col;
    private System.Windows.Forms.ImageList il_ButtonPics;
    private System.Windows.Forms.Panel pa_Seperator_001;
    private System.Windows.Forms.Button bu_OK;
    private System.Windows.Forms.Button bu_Cancel;
    private System.Windows.Forms.ColumnHeader ch_Idx;
    private System.ComponentModel.IContainer components;

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("1");
      System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("2");
      System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("3");
      this.lv_List = new System.Windows.Forms.ListView();
      this.ch_Idx = new System.Windows.Forms.ColumnHeader();
      this.ch_Col = new System.Windows.Forms.ColumnHeader();
      this.bu_Cancel = new System.Windows.Forms.Button();
      this.bu_OK = new System.Windows.Forms.Button();
      this.pa_Seperator_001 = new System.Windows.Forms.Panel();
      this.il_ButtonPics = new System.Windows.Forms.ImageList(this.components);

      this.SuspendLayout();
      // 
      // lv_List
      // 
      this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                               this.ch_Idx,
                                                                               this.ch_Col});
      this.lv_List.FullRowSelect = true;
      this.lv_List.GridLines = true;
      this.lv_List.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                                                                             listViewItem1,
                                                                             listViewItem2,
                                                                             listViewItem3});
      this.lv_List.LabelWrap = false;
      this.lv_List.Location = new System.Drawing.Point(8, 8);
      this.lv_List.Name = "lv_List";
      this.lv_List.Size = new System.Drawing.Size(288, 72);
      this.lv_List.TabIndex = 0;
      this.lv_List.View = System.Windows.Forms.View.Details;
      this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
      // 
      // ch_Idx
      // 
      this.ch_Idx.Text = "Index";
      this.ch_Idx.Width = 42;
      // 
      // ch_Col
      // 
      this.ch_Col.Text = "Timestamp";
      this.ch_Col.Width = 238;
      // 
      // bu_Cancel
      // 
      this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bu_Cancel.Location = new System.Drawing.Point(216, 104);
      this.bu_Cancel.Name = "bu_Cancel";
      this.bu_Cancel.TabIndex = 35;
      this.bu_Cancel.Text = "Cancel";
      // 
      // bu_OK
      // 
      this.bu_OK.Location = new System.Drawing.Point(136, 104);
      this.bu_OK.Name = "bu_OK";
      this.bu_OK.TabIndex = 34;
      this.bu_OK.Text = "OK";
      this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
      // 
      // pa_Seperator_001
      // 
      this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pa_Seperator_001.Location = new System.Drawing.Point(8, 88);
      this.pa_Seperator_001.Name = "pa_Seperator_001";
      this.pa_Seperator_001.Size = new System.Drawing.Size(288, 4);
      this.pa_Seperator_001.TabIndex = 33;
      // 
      // il_ButtonPics
      // 
      this.il_ButtonPics.ImageSize = new System.Drawing.Size(15, 15);
      this.il_ButtonPics.TransparentColor = System.Drawing.Color.Aqua;
      // 
      // frmBACnetEventTimeStamps
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.bu_Cancel;
      this.ClientSize = new System.Drawing.Size(298, 135);
      this.Controls.Add(this.bu_Cancel);
      this.Controls.Add(this.bu_OK);
      this.Controls.Add(this.pa_Seperator_001);
      this.Controls.Add(this.lv_List);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmBACnetEventTimeStamps";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "BACnetEventTimestamps";
      this.Load += new System.EventHandler(this.frmBACnetEventTimeStamps_Load);
      this.ResumeLayout(false);
    }
    #endregion

    // ======================= Eigene Funktionen =====================
    #region Eigene Funktionen
    /*-----------------------------------------------------------------------------------------
    '   Scan-Funktion:
    '  Liest den Datentyp ein
    '
    '               INPUT: Internal: sProperty mit Trennzeichen
    '
    '              RETURN: true or false
    'ABGELEITET:  28.01
    '-------------------------------------------------------------------------------------------*/
    protected override bool ScanPropertyString()
    {
      //necessary since no empty strings are transmitted
      if (sProperty == null || sProperty == "" || sProperty == "---")
      { 
        // Null, empty or "---" input counts as success and leaves every row blank.
        sProperty = "";
        return true; }
      
      //if not, delete the outer brackets
      sProperty = DeleteOuterBrackets(sProperty);

      // and if the string is empty after deleting the outer bracket
      // cause this means that the global string is the only outer bracket
      // ... so if there was only a outer bracket, than nothing will be there, then end here
      if (sProperty == null || sProperty == "") 
      {    
        sProperty = "";
        return true;  //end with a empty string
      }

      string [] itemlist;
      // Splits the unbracketed string into its items. A null result is handled as a failure below.
      itemlist = ScanSequence(sProperty);

      //error if there are more than 3 options
      if (itemlist == null || itemlist.Length > 3 ) 
      {
        // More than three items would not fit the three fixed rows. With fewer than three items,
        // the remaining rows keep their empty values.
        return false;
      }
      
      //set the times
      int j = 0;
      foreach (string s in itemlist)
      {
        //get only the content of the brackets
        string t = DeleteUnusedBrackets(s);
        if (t == null)
        {
          t = "";
        }
        
        // Because of the length check above, j stays between 0 and 2, so the index is always in
        // range.
        ListViewItem subitem = lv_List.Items[j];
        if (subitem != null)
        {
          // The Tag is what BuildPropertyString reads back. The column text only displays the same
          // value.
          subitem.Tag = t;
          subitem.SubItems[1].Text = t;
        }
        j++;
      }
      return true;
    }

    /*-----------------------------------------------------------------------------------------
    '   BuildPropertyString-Funktion:
    '
    '               INPUT: Internal: Changes the string 
    '
    '              RETURN: true or false
    'ABGELEITET:  28.01
    '-------------------------------------------------------------------------------------------*/
    protected override bool BuildPropertyString()
    {
      if (sProperty == null) { return false; }

      //Datentyp nachstellen
      sProperty = "(";
      foreach(ListViewItem lvi in lv_List.Items)
      {
        // Example: Tags "a", "" and "c" give "((a),(),(c),". The trailing comma is removed below,
        // and the closing bracket is appended after that.
        sProperty = sProperty + "(" + lvi.Tag + "),";
      }
      // sProperty starts with "(" at this point, so it is never empty here. The comma exists
      // whenever the list has at least one row.
      if (sProperty != "" && sProperty[sProperty.Length-1] == ',')
      {
        sProperty = sProperty.Remove(sProperty.Length-1,1);
      }
      sProperty = sProperty + ")";
      return true;
    }
    #endregion
    // ======================= Eigene Funktionen =====================

    // Construct / destruct
    #region  Konstruktor, Destruktor
    /*-----------------------------------------------------------------------------------------
    'Constructor: frmBACnetEventTimeStamps
    '
    'ARGUMENTS: textctrl
    '
    'RETURNS: ---
    '
    '-------------------------------------------------------------------------------------------*/
    public frmBACnetEventTimeStamps(DTTextCtrl textctrl) : base(textctrl)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      ToFlatStyle(this.Controls);
      
      //Für jeden Listview_Eintrag: Tag auf / Subitem2 vorbereiten
      string emptystring;
      foreach (ListViewItem lvi in lv_List.Items)
      {
        emptystring = "";
        lvi.Tag = emptystring;
        // Adds the second-column subitem that SubItems[1] refers to in the scan and in the
        // double-click handler. Without it, those indexes would throw.
        lvi.SubItems.Add(emptystring);
      }
    }

    /*-----------------------------------------------------------------------------------------
    'Dispose: frmBACnetEventTimeStamps
    '
    'ARGUMENTS: disposing
    '
    'RETURNS: ---
    '
    '-------------------------------------------------------------------------------------------*/
    protected override void Dispose(bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        } 
      }
      base.Dispose( disposing );
    }
    #endregion

    // Events
    #region Events
    /*-----------------------------------------------------------------------------------------
    'Event: frmBACnetEventTimeStamps_Load
    '
    'ARGUMENTS: sender, e
    '
    'RETURNS: ---
    '
    '-------------------------------------------------------------------------------------------*/
    private void frmBACnetEventTimeStamps_Load(object sender, System.EventArgs e)
    {
      try
      {
        // The boolean result and any exception are both discarded. Malformed input leaves whatever
        // rows were filled before the point where scanning stopped.
        ScanPropertyString();
      }
      catch
      {
      }
    }

    /*-----------------------------------------------------------------------------------------
    'Event: bu_OK_Click
    '
    'ARGUMENTS: sender, e
    '
    'RETURNS: ---
    '
    '-------------------------------------------------------------------------------------------*/
    private void bu_OK_Click(object sender, System.EventArgs e)
    {
      // The result is not checked, so the dialog closes with OK even when the build returns false.
      BuildPropertyString();
      DialogResult = DialogResult.OK;
    }

    /*-----------------------------------------------------------------------------------------
    'Event: lv_List_DoubleClick
    '
    'ARGUMENTS: sender, e
    '
    'RETURNS: ---
    '
    '-------------------------------------------------------------------------------------------*/
    private void lv_List_DoubleClick(object sender, System.EventArgs e)
    {
      // With no row selected, a double-click does nothing.
      if (lv_List.SelectedItems.Count == 0) { return; }

      //Form aufrufen
      frmBACnetTimeStamp frm = new frmBACnetTimeStamp(Texts);

      //Den Selected Content übergeben
      frm.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
      
      //Ausführen
      if (frm.ShowDialog(this) == DialogResult.OK)
      {
        string s;
        // The returned string is unwrapped the same way as during the scan, so Tags stay without
        // outer brackets; BuildPropertyString adds the brackets back. A null result leaves the row
        // unchanged.
        s = DeleteUnusedBrackets(frm.GetPropertyString());
        if (s!=null)
        {
          //Neues einsetzen
          lv_List.SelectedItems[0].SubItems[1].Text = s;
          lv_List.SelectedItems[0].Tag = s;     
        }
      }
    }
    #endregion
  }
}
