/*
 * Edits a list of typed parameters in a modal dialog. ScanPropertyString splits the incoming
 * sProperty text into rows of a DataTable shown in a read-only DataGrid, and BuildPropertyString
 * writes the rows back into sProperty when OK is pressed. Each row pairs an ObjectPropertyType
 * from extTypes with its value as text. Clicking a cell lays an editor control over it, chosen by
 * column and by the row's type. The editor's change handlers write straight into the row under the
 * grid's current cell. Load must fill the type combo box and build the table before scanning,
 * because both the scan and AddRow depend on them.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
    /// <summary>
    /// Summary description for frmEVPExtendedParamList.
    /// </summary>
    public class frmEVPExtendedParamList : DatatypeBaseForm
    {
        /// <summary>
        /// Result of the last hit test. It is kept as a field but read only inside
        /// dataGrid_MouseUp.
        /// </summary>
        private System.Windows.Forms.DataGrid.HitTestInfo hitTestGrid;
        private System.Windows.Forms.DataGrid dataGrid;
        private System.Windows.Forms.DataGridTableStyle dataGridStyle;
        private System.Windows.Forms.DataGridTextBoxColumn dataType;
        private System.Windows.Forms.DataGridTextBoxColumn dataValue;
        private System.Windows.Forms.ComboBox cbbType;
        private System.Windows.Forms.ComboBox cbbValue;
        private ExtendedComponents.ExtNumericUpDown nudUnsValue;
        private ExtendedComponents.ExtNumericUpDown nudFloatValue;
        private System.Windows.Forms.TextBox tbTextValue;
        private System.Windows.Forms.Button buValue;
        /// <summary>
        /// Type choices with the numeric codes that appear inside square brackets in the property
        /// text. The entry with code -1 marks a reference, which is written without a bracketed
        /// code. Index 0, the null entry, is the default for new rows and for any code or name that
        /// matches nothing.
        /// </summary>
        private static ObjectPropertyType[] extTypes = new ObjectPropertyType[]{new ObjectPropertyType("null", 0), new ObjectPropertyType("real", 4), new ObjectPropertyType("integer", 2), new ObjectPropertyType("boolean", 1), new ObjectPropertyType("double", 5), new ObjectPropertyType("octet", 6), new ObjectPropertyType("bitstring", 8), new ObjectPropertyType("enum", 9), new ObjectPropertyType("reference", -1)};
        private System.Windows.Forms.Button bu_Cancel;
        private System.Windows.Forms.Button bu_OK;
        private System.Windows.Forms.Panel pa_Seperator_001;
        private System.Windows.Forms.Button bu_Del;
        private System.Windows.Forms.Button bu_Add;
        private System.Windows.Forms.ImageList ilButtonPics;
        private System.ComponentModel.IContainer components;

        protected override bool ScanPropertyString()
        {
            // Null, empty and the placeholder "---" all become an empty property with no rows, and
            // the call succeeds.
            if(sProperty == null || sProperty == "" || sProperty == "---") //Empty String
            {
                sProperty = "";
                return true;
            }

            sProperty = DeleteOuterBrackets(sProperty);

            // Checked again because the text left inside the outer brackets may itself be empty.
            if(sProperty == null || sProperty == "" || sProperty == "---") //Empty String
            {
                sProperty = "";
                return true;
            }

            // Each element of the sequence becomes one row, in order. A null result adds no rows
            // and still counts as success.
            string[] list = ScanSequence(sProperty);
            if(list != null)
            {
                int i;
                string str, value_str, str_type, str_value;
                char[] c;
                int type;
                ObjectPropertyType ot;

                foreach(string s in list)
                {
                    // An element without a bracketed type code is taken as a reference and stored
                    // whole, with its text unchanged, under the reference type.
                    if(s.IndexOf("[") == -1) //is ReferenceString
                    {
                        // Adds one row for each extTypes entry with code -1. The table has exactly
                        // one such entry.
                        for(i=0; i<extTypes.Length; i++)
                        {
                            if(extTypes[i].type == -1)
                            {
                                AddRow(extTypes[i], s);
                            }
                        }
                    }
                    else
                    {
                        str = DeleteUnusedBrackets(s);
                        if(str!=null)
                        {
                            // The code is read from at most two characters after an opening
                            // bracket at position 0, and a trailing ']' is trimmed, so codes are
                            // limited to two digits. Example: "[4] 12.5" gives "4]", trimmed to
                            // "4", and str_value "12.5". "[10] x" gives "10".
                            value_str = str.Substring(str.IndexOf("[", 0, 1) + 1, 2);
                            str_value = str.Substring(str.IndexOf("]", 0) + 1);
                            c = new char[1]; c[0] = ']';
                            value_str = value_str.TrimEnd(c);
                            str_value = str_value.Trim();

                            // Codes and names that match no entry leave the row typed as null.
                            type = 0;
                            ot = extTypes[0];

                            if(IsNumeric(value_str))
                            {
                                //reading number
                                type = int.Parse(value_str);
                                for(i=0; i<extTypes.Length; i++)
                                {
                                    if(extTypes[i].type == type)
                                    {
                                        ot = extTypes[i];
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // The bound comes from cbbType, so this relies on Load having
                                // filled it with the extTypes entries first. The two lists then
                                // have the same length.
                                for(i=0; i<cbbType.Items.Count; i++)
                                {
                                    //reading textstring
                                    if(extTypes[i].name == value_str)
                                    {
                                        ot = extTypes[i];
                                        break;
                                    }
                                }
                            }

                            // Float and double values are stored with the local separator because
                            // the grid editors parse with the current culture. For example, "1.5"
                            // becomes "1,5" when decimalSep is ",". BuildPropertyString turns it
                            // back.
                            if(ot.type == 4 || ot.type == 5)
                            { //ensure for floats and doubles that decimalSeperator is displayed correctly
                                str_value = str_value.Replace(".", decimalSep);
                            }

                            AddRow(ot, str_value);
                        }
                    }
                }
            }

            // Always reports success. Malformed elements are skipped or typed as null rather than
            // rejected, and exceptions from the helpers reach the caller.
            return true;
        }

        protected override bool BuildPropertyString()
        {
            // A null sProperty is left alone and the call fails. Otherwise the whole text is
            // rebuilt from the rows, replacing what was scanned.
            if(sProperty==null) return false;

            sProperty = "(";

            int type;
            ObjectPropertyType ot;
            object obj;
            string str;

            // Each row becomes one element followed by a comma. Example with decimalSep ",": rows
            // (real, "1,5") and (reference, "(x)") give "(" + "([4] 1.5)," + "(x),". After the
            // last comma is dropped and ")" is added, the result is "(([4] 1.5),(x))".
            foreach(DataRow dr in dtData.Rows)
            {
                type = 0;
                ot = (ObjectPropertyType)dr[0];
                if(ot != null)
                {
                    type = ot.type;
                }

                // References are written bare, without a bracketed code, which is how
                // ScanPropertyString recognizes them. A missing value is written as "()".
                if(type == -1) //reference
                {
                    obj = dr[1];
                    if(obj != null && obj is string)
                    {
                        sProperty += (string)obj;
                    }
                    else
                    {
                        sProperty += "()";
                    }
                    sProperty += ",";
                }
                else
                {
                    // Other types are written as "([code] value)", with "0" for a missing value.
                    sProperty += "([";
                    sProperty += Convert.ToString(type);
                    sProperty += "] ";

                    obj = dr[1];
                    if(obj != null && obj is string)
                    {
                        str = (string)obj;
                        if(type == 4 || type == 5)
                        { //ensure for floats that decimalSeperator is used correctly
                            str = str.Replace(decimalSep, ".");
                        }
                        sProperty += str;
                    }
                    else
                    {
                        sProperty += "0";
                    }
                    sProperty += "),";

                }
            }

            // Drops the comma after the last element. An empty table leaves only "(", so the
            // result is "()".
            if(sProperty != "" && sProperty[sProperty.Length -1] == ',')
            {
                sProperty = sProperty.Remove(sProperty.Length - 1, 1);
            }

            sProperty += ")";

            return true;
        }

        /// <summary>
        /// The table name "myDT" is used by string in the grid style, in the DataMember and in
        /// every handler that looks the table up in dsData, so all of these must stay in step.
        /// </summary>
        private System.Data.DataSet dsData = new System.Data.DataSet("myDs");
        private System.Data.DataTable dtData = new System.Data.DataTable("myDT");

        /// <summary>
        /// Only creates and wires the editor controls here; dataGrid_MouseUp later places them
        /// inside grid cells. Both combo boxes share one handler, which tells them apart by sender.
        /// </summary>
        public frmEVPExtendedParamList(DTTextCtrl textctrl) : base(textctrl)
        {
            InitializeComponent();
            
            this.ToFlatStyle(this.Controls);

            // The grid style and columns are created here but configured and attached in
            // BuildGrid, which runs from Load.
            dataGridStyle = new System.Windows.Forms.DataGridTableStyle();
            dataType = new System.Windows.Forms.DataGridTextBoxColumn();
            dataValue = new System.Windows.Forms.DataGridTextBoxColumn();

            cbbType = new ComboBox();
            // DropDownList limits the choice to listed items, so the type column only ever
            // receives extTypes entries from this box.
            cbbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbbType.SelectedIndexChanged += new System.EventHandler(this.cbbSelectedIndexChanged);

            cbbValue = new ComboBox();
            cbbValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbbValue.SelectedIndexChanged += new System.EventHandler(this.cbbSelectedIndexChanged);

            nudUnsValue = new ExtendedComponents.ExtNumericUpDown();
            // The unsigned editor tops out at int.MaxValue, the largest value that int.Parse in
            // dataGrid_MouseUp can produce.
            nudUnsValue.Maximum = new decimal(new int[] {int.MaxValue, 0, 0, 0});
            nudUnsValue.TextChanged += new System.EventHandler(this.nudValueChanged);

            nudFloatValue = new ExtendedComponents.ExtNumericUpDown();
            nudFloatValue.DecimalPlaces = 4;
            nudFloatValue.Maximum = new decimal(new int[] {4194302, 0, 0, 0});
            // The last element of the decimal bits array carries the sign bit, so the float editor
            // covers the symmetric range from minus to plus 4194302, with four decimal places.
            nudFloatValue.Minimum = new decimal(new int[] {4194302, 0, 0, -2147483648});
            nudFloatValue.TextChanged += new System.EventHandler(this.nudValueChanged);

            tbTextValue = new System.Windows.Forms.TextBox();
            tbTextValue.TextChanged +=new System.EventHandler(this.tbTextChanged);

            buValue = new System.Windows.Forms.Button();
            // The small "..." button placed in a reference row's value cell. Its click opens the
            // reference dialog.
            buValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            buValue.Name = "buValue";
            buValue.Size = new System.Drawing.Size(24, 20);
            buValue.Text = "...";
            buValue.BackColor = System.Drawing.SystemColors.Control;
            this.buValue.Click +=new EventHandler(this.bu_Value_Click);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmEVPExtendedParamList));
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.bu_Del = new System.Windows.Forms.Button();
            this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
            this.bu_Add = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(376, 264);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.TabIndex = 1;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.Location = new System.Drawing.Point(296, 264);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.TabIndex = 0;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(8, 248);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(448, 4);
            this.pa_Seperator_001.TabIndex = 24;
            // 
            // dataGrid
            // 
            this.dataGrid.AllowSorting = false;
            this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGrid.CaptionText = "Parameters";
            this.dataGrid.DataMember = "";
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.ReadOnly = true;
            this.dataGrid.Size = new System.Drawing.Size(466, 192);
            this.dataGrid.TabIndex = 2;
            this.dataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid_MouseUp);
            // 
            // bu_Del
            // 
            this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bu_Del.ImageIndex = 2;
            this.bu_Del.ImageList = this.ilButtonPics;
            this.bu_Del.Location = new System.Drawing.Point(112, 208);
            this.bu_Del.Name = "bu_Del";
            this.bu_Del.Size = new System.Drawing.Size(88, 25);
            this.bu_Del.TabIndex = 42;
            this.bu_Del.Text = "Delete";
            this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
            // 
            // ilButtonPics
            // 
            this.ilButtonPics.ImageSize = new System.Drawing.Size(15, 15);
            this.ilButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPics.ImageStream")));
            this.ilButtonPics.TransparentColor = System.Drawing.Color.Aqua;
            // 
            // bu_Add
            // 
            this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bu_Add.ImageIndex = 0;
            this.bu_Add.ImageList = this.ilButtonPics;
            this.bu_Add.Location = new System.Drawing.Point(8, 208);
            this.bu_Add.Name = "bu_Add";
            this.bu_Add.Size = new System.Drawing.Size(89, 25);
            this.bu_Add.TabIndex = 41;
            this.bu_Add.Text = "Add";
            this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
            // 
            // frmEVPExtendedParamList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(466, 303);
            this.Controls.Add(this.bu_Add);
            this.Controls.Add(this.bu_Cancel);
            this.Controls.Add(this.bu_OK);
            this.Controls.Add(this.pa_Seperator_001);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.bu_Del);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEVPExtendedParamList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "List of Extended Parameters";
            this.Load += new System.EventHandler(this.frmEVPExtendedParamList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void frmEVPExtendedParamList_Load(object sender, System.EventArgs e)
        {
            // cbbType holds the extTypes objects themselves, so its SelectedItem can be stored
            // directly in the type column.
            foreach(ObjectPropertyType i in extTypes)
            {
                cbbType.Items.Add(i);
            }

            // Order matters: index 0 is "F" and index 1 is "T", which are the indices
            // dataGrid_MouseUp selects for boolean values.
            cbbValue.Items.Add("F");
            cbbValue.Items.Add("T");

            // The table must exist before scanning, since AddRow returns null and drops the row
            // when dsData has no tables.
            BuildGrid();

            // A parse error is reported. Rows added before the failure stay, and the dialog still
            // opens.
            try
            {
                ScanPropertyString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                    ex.Message,
                    Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        protected void BuildGrid()
        {
            dataGridStyle.PreferredRowHeight = 24; //because of ButtonControls for Reference
            // The style and column mapping names must equal the table name and the DataColumn
            // names for the grid to apply these headers and widths.
            dataGridStyle.MappingName = "myDT";
            this.dataGrid.TableStyles.Add(this.dataGridStyle);

            dataType.HeaderText = "Type";
            dataType.MappingName = "type";
            dataType.Width = 140;
            this.dataGridStyle.GridColumnStyles.Add(dataType);

            dataValue.HeaderText = "Value";
            dataValue.MappingName = "value";
            dataValue.Width = 280;
            this.dataGridStyle.GridColumnStyles.Add(dataValue);

            dsData.Tables.Add(dtData);

            // The type column holds ObjectPropertyType objects, not text. The grid shows their
            // string form, which dataGrid_MouseUp compares with the combo items.
            DataColumn dc = new DataColumn("type", System.Type.GetType("System.Object"));
            dtData.Columns.Add(dc);

            dc = new DataColumn("value", System.Type.GetType("System.String"));
            dtData.Columns.Add(dc);

            dataGrid.DataMember = "myDT";
            dataGrid.DataSource = this.dsData;
        }

        private void dataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int i;
            // The grid is read-only, so editing works by placing a control inside the clicked
            // column's TextBox. Clicks on headers or outside any cell report row or column -1 and
            // are ignored.
            hitTestGrid = this.dataGrid.HitTest(e.X, e.Y);
            if(hitTestGrid != null)
            {
                if(hitTestGrid.Column == -1 || hitTestGrid.Row == -1)
                {
                    return;
                }

                switch(hitTestGrid.Column)
                {
                    case 0: //Type
                        // Clearing first keeps only one editor in the cell. Selecting the matching
                        // item raises SelectedIndexChanged, which writes the type back and adjusts
                        // the value. If that index is already selected, no event fires.
                        dataType.TextBox.Controls.Clear();
                        dataType.TextBox.Controls.Add(this.cbbType);

                        string dataStr = dataGrid[hitTestGrid.Row, hitTestGrid.Column].ToString();
                        for(i=0; i<cbbType.Items.Count; i++)
                        {
                            if(cbbType.Items[i].ToString() == dataStr)
                            {
                                cbbType.SelectedIndex = i;
                                break;
                            }
                        }
                        break;

                    case 1: //Value
                        dataValue.TextBox.Controls.Clear();

                        // The row's type in column 0 decides which editor appears. Grid row
                        // indices are used directly as table row indices, which relies on sorting
                        // being turned off. A null-typed row matches no case and gets no editor.
                        ObjectPropertyType ot = (ObjectPropertyType)dsData.Tables["myDT"].Rows[hitTestGrid.Row][hitTestGrid.Column-1];
                        string strValue = dataGrid[hitTestGrid.Row, hitTestGrid.Column].ToString();
                        switch(ot.type)
                        {
                            case 4: //float
                            case 5: //double
                                try
                                {
                                    // The text is parsed with the current culture, which is why
                                    // the grid keeps the local separator. Text that is no number,
                                    // or one beyond the editor's range, falls back to 0.
                                    decimal floatValue = Convert.ToDecimal(strValue);
                                    nudFloatValue.Value = floatValue;
                                }
                                catch(System.Exception ex)
                                {
                                    nudFloatValue.Value = new decimal(0);
                                    ex.ToString(); //dummy operation
                                }
                                dataValue.TextBox.Controls.Add(nudFloatValue);
                                break;

                            case 2: //unsigned
                            case 9: //enumerated
                                // Non-numeric text shows as 0 in the editor. The row itself
                                // changes only when the editor's text changes.
                                if(IsNumeric(strValue))
                                {
                                    nudUnsValue.Value = (decimal)int.Parse(strValue);
                                }
                                else
                                {
                                    nudUnsValue.Value = new decimal(0);
                                }

                                dataValue.TextBox.Controls.Add(nudUnsValue);
                                break;

                            case 1: //boolean
                                // Anything other than "T" shows as false.
                                if(strValue == "T")
                                {
                                    cbbValue.SelectedIndex = 1;
                                }
                                else
                                {
                                    cbbValue.SelectedIndex = 0;
                                }

                                dataValue.TextBox.Controls.Add(cbbValue);
                                break;

                            case 6: //octet
                            case 8: //bitstring
                                tbTextValue.Text = strValue;
                                dataValue.TextBox.Controls.Add(tbTextValue);
                                break;

                            // A reference is not edited in place; the button opens a separate
                            // dialog.
                            case -1: //reference
                                dataValue.TextBox.Controls.Add(buValue);
                                break;
                        }
                        break;
                }
            }
        }

        private DataRow AddRow()
        {
            // Returns null without adding anything if BuildGrid has not yet put the table into
            // dsData.
            if(dsData == null || dsData.Tables.Count < 1) return null;

            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            // BeginLoadData suspends notifications, index maintenance and constraints while the
            // row is added, and EndLoadData turns them back on.
            dtData.BeginLoadData();
            DataRow dr = dtData.NewRow();
            // A new row starts as the null type with value "0", the same value
            // cbbSelectedIndexChanged assigns when the null type is chosen.
            dr["type"] = extTypes[0]; //null
            dr["value"] = "0";

            //Add row to table:
            dtData.Rows.Add(dr);
            dtData.EndLoadData();

            this.Cursor = oldCursor;
            return dr;
        }

        /// <summary>
        /// Adds a row with the given type and value text as they are. ScanPropertyString uses it
        /// after it has already converted float separators.
        /// </summary>
        private DataRow AddRow(ObjectPropertyType type, string val)
        {
            if(dsData == null || dsData.Tables.Count < 1) return null;

            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            dtData.BeginLoadData();
            DataRow dr = dtData.NewRow();
            dr["type"] = type;
            dr["value"] = val;

            //Add row to table:
            dtData.Rows.Add(dr);
            dtData.EndLoadData();

            this.Cursor = oldCursor;
            return dr;
        }

        private void cbbSelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox cb = null;

            // An exact type test, so only plain ComboBox senders are handled. The selected item
            // goes into the current cell: an ObjectPropertyType for the type column, or "F"/"T"
            // for the value column.
            if(sender.GetType() == typeof(ComboBox))
            {
                cb = (ComboBox)sender;
            }

            if(cb != null)
            {
                dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber] = cb.SelectedItem;
            }

            ObjectPropertyType ot;
            string strValue;

            // After a type change, the value in the next column is adjusted to fit the new type.
            // Octet and bitstring values are kept as they are.
            if(cb == cbbType)
            {
                ot = (ObjectPropertyType)cbbType.SelectedItem;
                strValue = (string)dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber + 1];

                switch(ot.type)
                {
                    case 0: //null
                        strValue = "0";
                        break;

                    case 4: //float
                    case 5: //double
                        try
                        {
                            // Only a FormatException triggers the default "0" + decimalSep +
                            // "0000", for example "0,0000" when the separator is a comma.
                            Convert.ToDecimal(strValue);
                        }
                        catch(System.FormatException ex)
                        {
                            strValue = "0" + decimalSep + "0000";
                            ex.ToString(); //dummy operation
                        }
                        break;

                    case 2: //unsigned
                    case 9: //enumerated
                        if(!IsNumeric(strValue))
                        {
                            strValue = "0";
                        }
                        break;

                    case 1: //boolean
                        // Both "1" and "T" count as true. Everything else, "0" included, becomes
                        // "F".
                        if(strValue == "1" || strValue == "T")
                        {
                            strValue = "T";
                        }
                        else
                        {
                            strValue = "F";
                        }
                        break;

                    case -1: //reference
                        // Reference text without an opening bracket is replaced by the empty
                        // reference "()".
                        if(strValue.IndexOf("(") == -1)
                        {
                            strValue = "()";
                        }
                        break;
                }
                dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber + 1] = strValue;
            }
        }

        /// <summary>
        /// Writes the editor value as culture-formatted text into the current cell, which is the
        /// value cell holding the editor. For floats this keeps the local separator that
        /// BuildPropertyString later converts.
        /// </summary>
        private void nudValueChanged(object sender, System.EventArgs e)
        {
            if(sender is NumericUpDown)
            {
                NumericUpDown nud = (NumericUpDown)sender;

                dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber] = nud.Value.ToString();
            }
        }

        /// <summary>
        /// Stores octet and bitstring text exactly as typed, with no checking.
        /// </summary>
        private void tbTextChanged(object sender, System.EventArgs e)
        {
            if(sender is TextBox)
            {
                TextBox tb = (TextBox)sender;

                dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber] = tb.Text;
            }
        }

        private void bu_Add_Click(object sender, System.EventArgs e)
        {
            AddRow();
        }

        private void bu_Del_Click(object sender, System.EventArgs e)
        {
            // Deletes the table row at the grid's current row index. With no table or no current
            // row, nothing happens.
            if(dsData != null  && dsData.Tables.Count > 0 && dataGrid.CurrentRowIndex >= 0)
            {
                dsData.Tables["myDT"].Rows[dataGrid.CurrentRowIndex].Delete();
            }
        }

        /// <summary>
        /// The built text stays in sProperty, and setting DialogResult closes the modal dialog. The
        /// result of BuildPropertyString is not checked.
        /// </summary>
        private void bu_OK_Click(object sender, System.EventArgs e)
        {
            BuildPropertyString();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #region Reference Form

        private void bu_Value_Click(object sender, System.EventArgs e)
        {
            // The reference is edited in its own dialog, seeded with the current cell's text or
            // with an empty string. The value changes only if that dialog returns OK.
            frmBACnetDevObjPropReference impl =  new frmBACnetDevObjPropReference(Texts);

            object obj = dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber];
            if(obj is string)
            {
                impl.SetPropertyString((string)obj);
            }
            else
            {
                impl.SetPropertyString("");
            }

            if(impl.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber] = impl.GetPropertyString();
            }
        }
        #endregion
    }
}
