/*
 * Lets the user edit a read-access specification held in the inherited sProperty: one object type
 * with an instance number, plus a list of property references that each may carry an array index.
 * On Load, BuildGrid creates the bound table first, and then ScanPropertyString parses sProperty
 * into the object combo box, the instance spinner and one table row per recognized property. OK
 * calls BuildPropertyString, which writes the edited values back into sProperty. The grid itself
 * is read-only: clicking a cell hosts cbbType or nudUnsValue inside that column's text box, and
 * their change handlers write the chosen value into the current row. Changing the object type
 * refills the property choices and may offer to clear the list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace DrataVan
{
    /// <summary>
    /// Summary Description of frmReadAccessSpecification.cs file
    /// </summary>
    public class frmReadAccessSpecification : DatatypeBaseForm
    {

        #region variables

        /// <summary>
        /// The table name "myDT" is what the table style, the grid's DataMember and every
        /// Tables["myDT"] lookup depend on, so all of them must change together.
        /// </summary>
        DataSet dsData = new DataSet("myDs");
        DataTable dtData = new DataTable("myDT");

        /// <summary>
        /// Result of the latest MouseUp hit test; it is only read inside dataGrid_MouseUp.
        /// </summary>
        DataGrid.HitTestInfo hitTestGrid;

        #region Components

        DataGrid dataGrid;
        DataGridTableStyle dataGridStyle;
        DataGridTextBoxColumn dataType;
        DataGridTextBoxColumn dataValue;
        /// <summary>
        /// Set true at the end of BuildGrid; the combo handlers check it so they neither prompt nor
        /// write cells before the table exists.
        /// </summary>
        bool isGridDone;

        /// <summary>
        /// Property picker hosted inside the first grid column; its items are the properties of the
        /// currently selected object type, refilled by cbbObject_SelectedIndexChanged.
        /// </summary>
        ComboBox cbbType;

        /// <summary>
        /// Array index editor hosted inside the second grid column; its value -1 stands for no
        /// index, and BuildPropertyString leaves that out.
        /// </summary>
        ExtendedComponents.ExtNumericUpDown nudUnsValue;

        // Empty property
        ObjectPropertyType objEmpty;    

        // Old selected object
        ObjectPropertyType objOld;

        #endregion

        #endregion


        #region public/private Method

        #region public Method

        public frmReadAccessSpecification(DTTextCtrl textctrl)
            : base(textctrl)
        {
            // Must run before the lines below, which use cbbObject, nudObjInst and bu_Add created
            // here.
            InitializeComponent();

            ToFlatStyle(this.Controls);

            isGridDone = false;

            // Grid inits
            dataGridStyle = new DataGridTableStyle();
            dataType = new DataGridTextBoxColumn();
            dataValue = new DataGridTextBoxColumn();

            cbbType = new ComboBox();
            cbbType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbbType.SelectedIndexChanged += new EventHandler(cbbSelectedIndexChanged);

            nudUnsValue = new ExtendedComponents.ExtNumericUpDown();
            nudUnsValue.Maximum = int.MaxValue;
            // The minimum of -1 lets the spinner express "no array index" next to real indexes 0
            // and up.
            nudUnsValue.Minimum = -1;
            nudUnsValue.Value = -1;
            nudUnsValue.TextChanged += new EventHandler(nudValueChanged);

            // Falls noch kein Object eingetragen wurde, wird eine leere Instanz erstellt
            objEmpty = new ObjectPropertyType("---", -1);

            // Objekttypen werden in die Combobox je nach verwendeter Verison eingetragen
            cbbObject.Items.Add(objEmpty);
            // The placeholder stays at index 0, so SelectedIndex 0 means no object is chosen
            // throughout the form.
            foreach(ObjectPropertyType tmp in BACnetObjects.objects)
            {
                cbbObject.Items.Add(tmp);
            }
            // Raises cbbObject_SelectedIndexChanged with the placeholder selected; since it has
            // type -1, cbbType stays empty and the Add button is disabled.
            cbbObject.SelectedIndex = 0;
            nudObjInst.Enabled = false;

            // Initial 'no' object
            objOld = objEmpty;   
        
        }

        #endregion

        #region private Method

        #region designer generated

        private System.Windows.Forms.Panel pa_Seperator_001;
        private System.Windows.Forms.Button bu_Cancel;
        private System.Windows.Forms.Button bu_OK;
        private ExtendedComponents.ExtNumericUpDown nudObjInst;
        private System.Windows.Forms.Label txtObject;
        private System.Windows.Forms.Label txtInstance;
        private System.Windows.Forms.ComboBox cbbObject;
        private System.Windows.Forms.Button bu_Add;
        private System.Windows.Forms.ImageList ilButtonPics;
        private System.Windows.Forms.Button bu_Del;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer-created components, such as the image list, only on an explicit
            // Dispose; the base class handles the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Methode zum Initialisieren der Komponenten
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmReadAccessSpecification));
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.cbbObject = new System.Windows.Forms.ComboBox();
            this.nudObjInst = new ExtendedComponents.ExtNumericUpDown();
            this.txtObject = new System.Windows.Forms.Label();
            this.txtInstance = new System.Windows.Forms.Label();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.bu_Add = new System.Windows.Forms.Button();
            this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
            this.bu_Del = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.nudObjInst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(8, 328);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(368, 4);
            this.pa_Seperator_001.TabIndex = 19;
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(296, 344);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.TabIndex = 23;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.Location = new System.Drawing.Point(216, 344);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.TabIndex = 22;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // cbbObject
            // 
            this.cbbObject.Location = new System.Drawing.Point(16, 32);
            this.cbbObject.Name = "cbbObject";
            this.cbbObject.Size = new System.Drawing.Size(152, 21);
            this.cbbObject.TabIndex = 24;
            this.cbbObject.Text = "---";
            this.cbbObject.SelectedIndexChanged += new System.EventHandler(this.cbbObject_SelectedIndexChanged);
            // 
            // nudObjInst
            // 
            this.nudObjInst.Location = new System.Drawing.Point(200, 32);
            this.nudObjInst.Maximum = new decimal(new int[] {
                                                                4194302,
                                                                0,
                                                                0,
                                                                0});
            this.nudObjInst.Name = "nudObjInst";
            this.nudObjInst.TabIndex = 25;
            // 
            // txtObject
            // 
            this.txtObject.Location = new System.Drawing.Point(16, 8);
            this.txtObject.Name = "txtObject";
            this.txtObject.Size = new System.Drawing.Size(100, 16);
            this.txtObject.TabIndex = 26;
            this.txtObject.Text = "Object:";
            // 
            // txtInstance
            // 
            this.txtInstance.Location = new System.Drawing.Point(200, 8);
            this.txtInstance.Name = "txtInstance";
            this.txtInstance.Size = new System.Drawing.Size(100, 16);
            this.txtInstance.TabIndex = 27;
            this.txtInstance.Text = "Instance No.:";
            // 
            // dataGrid
            // 
            this.dataGrid.AllowSorting = false;
            this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGrid.CaptionText = "List of Property References";
            this.dataGrid.DataMember = "";
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.ReadOnly = true;
            this.dataGrid.Size = new System.Drawing.Size(360, 216);
            this.dataGrid.TabIndex = 2;
            this.dataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid_MouseUp);
            // 
            // bu_Add
            // 
            this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bu_Add.ImageIndex = 0;
            this.bu_Add.ImageList = this.ilButtonPics;
            this.bu_Add.Location = new System.Drawing.Point(8, 296);
            this.bu_Add.Name = "bu_Add";
            this.bu_Add.Size = new System.Drawing.Size(89, 25);
            this.bu_Add.TabIndex = 43;
            this.bu_Add.Text = "Add";
            this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
            // 
            // ilButtonPics
            // 
            this.ilButtonPics.ImageSize = new System.Drawing.Size(15, 15);
            this.ilButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPics.ImageStream")));
            this.ilButtonPics.TransparentColor = System.Drawing.Color.Aqua;
            // 
            // bu_Del
            // 
            this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bu_Del.ImageIndex = 2;
            this.bu_Del.ImageList = this.ilButtonPics;
            this.bu_Del.Location = new System.Drawing.Point(112, 296);
            this.bu_Del.Name = "bu_Del";
            this.bu_Del.Size = new System.Drawing.Size(88, 25);
            this.bu_Del.TabIndex = 44;
            this.bu_Del.Text = "Delete";
            this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dataGrid);
            this.panel1.Location = new System.Drawing.Point(16, 72);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 216);
            this.panel1.TabIndex = 45;
            // 
            // frmReadAccessSpecification
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(386, 375);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bu_Del);
            this.Controls.Add(this.txtInstance);
            this.Controls.Add(this.txtObject);
            this.Controls.Add(this.nudObjInst);
            this.Controls.Add(this.cbbObject);
            this.Controls.Add(this.bu_Cancel);
            this.Controls.Add(this.bu_OK);
            this.Controls.Add(this.pa_Seperator_001);
            this.Controls.Add(this.bu_Add);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReadAccessSpecification";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ReadAccessSpecification";
            this.Load += new System.EventHandler(this.frmReadAccessSpecification_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudObjInst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// Returns true when sProperty was empty, "---" or parsed, and false after showing an error
        /// for a wrong top-level shape or an unknown object type. The shape it reads is the one
        /// BuildPropertyString writes, ((Object,Instance),((Prop,Index),(Prop))), where the object
        /// and the properties may be given as names or as numbers. It must run after BuildGrid,
        /// because AddRow adds nothing while dsData has no table.
        /// </summary>
        protected override bool ScanPropertyString()
        {
            if (sProperty == null || sProperty == "" || sProperty == "---")
            {
                sProperty = "";
                return true;
            }

            // Checked again because removing brackets can leave nothing behind.
            sProperty = DeleteUnusedBrackets(sProperty);
            if (sProperty == null || sProperty == "" || sProperty == "---")
            {
                sProperty = "";
                return true;
            }

            string[] sSequence = ScanSequence(sProperty);
            // Es dürfen immer nur 2 Klammerobjekte übrigbleiben (Objekt und PropertyRefs)
            if (sSequence.Length != 2)
            {
                MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_READ_ACC_SPEC), 
                    Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Objekttyp-String bearbeiten
            string objectString = DeleteUnusedBrackets(sSequence[0]);
            string[] objSeq = ScanSequence(objectString);
            // Es dürfen immer nur 2 Klammerobjekte übrigbleiben (Objekt)
            if(objSeq != null && objSeq.Length == 2)
            {
                // An object part that does not split into exactly two items is passed over: the
                // combo keeps its selection, and the properties below are still read.
                ObjectPropertyType objectOrig;

                // Numeric tokens are looked up by number, all others by name.
                if(IsNumeric(objSeq[0]))
                {
                    objectOrig = BACnetObjects.GetObject(int.Parse(objSeq[0]));
                }
                else
                {
                    objectOrig = BACnetObjects.GetObject(objSeq[0]);
                }
  
                if(objectOrig == null)
                {
                    MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_OBJTYPE_NOT_SUPPORTED), 
                        Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Raises cbbObject_SelectedIndexChanged, which enables the instance spinner and
                // fills cbbType for this type; objOld is still the placeholder on this first scan,
                // so no clear-list prompt appears, and the rows are added only afterwards.
                cbbObject.SelectedItem = objectOrig;
                if(IsNumeric(objSeq[1]))
                {
                    // A value outside 0..4194302, or one int.Parse cannot hold, throws here.
                    // frmReadAccessSpecification_Load reports that exception as a parse error.
                    nudObjInst.Value = int.Parse(objSeq[1]);
                }
                else
                {
                    // A non-numeric instance falls back to 0.
                    nudObjInst.Value = 0;
                }
            }

            // Eigenschaften-String bearbeiten
            string propString = DeleteOuterBrackets(sSequence[1]);
            // Each item of this sequence is one property reference such as (Prop,Index) or (Prop).
            string[] propSeq = ScanSequence(propString);

            // Alle Elementen durchlaufen
            if(propSeq != null)
            {
                foreach (string tempString in propSeq)
                {
                    string tmpString = DeleteUnusedBrackets(tempString);
                    if (tmpString != null)
                    {
                        string[] tmpSeq = ScanSequence(tmpString);
                        if (tmpSeq != null && tmpSeq.Length > 0)
                        {
                            ObjectPropertyType tmpProperty;

                            // The property token is resolved by number or by name, the same way as
                            // the object.
                            if (IsNumeric(tmpSeq[0]))
                            {
                                tmpProperty = BACnetProperties.GetProperty(int.Parse(tmpSeq[0]));
                            }
                            else
                            {
                                tmpProperty = BACnetProperties.GetProperty(tmpSeq[0]);
                            }

                            // Unrecognized properties are dropped without a message.
                            if (tmpProperty != null)
                            {
                                // The optional second token becomes the array index text; without
                                // it the value is "", which BuildPropertyString leaves out.
                                if (tmpSeq.Length > 1)
                                {
                                    AddRow(tmpProperty, tmpSeq[1]);
                                }
                                else
                                {
                                    AddRow(tmpProperty, "");
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false and leaves sProperty alone when it is null; with the placeholder object
        /// selected the result is "". Example: object X with instance 3 and rows (P1, an array,
        /// index 5) and (P2) gives ((X,3),((P1,5),(P2))); with no rows it gives ((X,3),()).
        /// </summary>
        protected override bool BuildPropertyString()
        {
            if (sProperty == null)
                return false;

            sProperty = "";

            if (cbbObject.SelectedIndex > 0)
            {

                // Offizelle Objekttyp-Ausgabe, alle Eigenschaften sollten in Klammern sein, Objekttyp String anhängen
                sProperty = "(";
                // The object is written through ToString and the instance through the spinner's
                // Text, while the properties below are written through their name field.
                sProperty += "(" + ((ObjectPropertyType)cbbObject.SelectedItem).ToString() + "," + nudObjInst.Text + ")," ;

                // Eigenschaften-String erstellen
                sProperty += "(";

                foreach (DataRow dr in dtData.Rows)
                {
                    ObjectPropertyType tempType = (ObjectPropertyType)dr[0];

                    // Rows that still show the placeholder, such as those added with Add and never
                    // given a property, are left out.
                    if (tempType != null && tempType != objEmpty)
                    {
                        sProperty += "(";
                        sProperty += tempType.name;

                        // An index is written only for array properties, and only when it is
                        // neither "" nor "-1"; a non-array row keeps just its name.
                        if (tempType.isArray)
                        {
                            string array = ((string)dr["value"]);

                            if (array != "" && array != "-1")
                            {
                                sProperty += "," + array;
                            }
                        }

                        sProperty += "),";
                    }
                }

                // Drops the comma after the last reference; with no references the last character
                // is "(", so nothing is removed.
                if (sProperty != "" && sProperty[sProperty.Length - 1] == ',')
                {
                    sProperty = sProperty.Remove(sProperty.Length - 1, 1);
                }
                sProperty += ")";

                sProperty += ")";
            }

            return true;
        }

        private void bu_OK_Click(object sender, System.EventArgs e)
        {
            // The return value is not checked; setting DialogResult to OK closes the dialog when
            // it is shown modally.
            BuildPropertyString();

            DialogResult = DialogResult.OK;
        }

        private void frmReadAccessSpecification_Load(object sender, System.EventArgs e)
        {
            // Must come first: it puts dtData into dsData, which AddRow needs, and sets
            // isGridDone.
            BuildGrid();

            try
            {
                // Parse exceptions are reported as a parse error, and the form may show a partly
                // read specification.
                ScanPropertyString();
            }
            catch
            {
                // Falsche Daten in SPV
                MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_READ_ACC_SPEC), 
                    Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Methode für RowErweiterung
        private DataRow AddRow()
        {
            // Adds a blank row with the placeholder property and an empty index, which
            // BuildPropertyString skips until a property is chosen. Returns null and adds nothing
            // until BuildGrid has put dtData into dsData.
            if (dsData == null || dsData.Tables.Count < 1)
            {
                return null;
            }

            // Mausanzeige ändern -> ZEit für einfügen
            Cursor before = Cursor;
            Cursor = Cursors.WaitCursor;

            DataRow newRow;

            // BeginLoadData suspends notifications, index upkeep and constraints while the row is
            // added; EndLoadData turns them back on.
            dtData.BeginLoadData();

            newRow = dtData.NewRow();
            newRow["type"] = (object)objEmpty;
			newRow["value"] = "";

            dtData.Rows.Add(newRow);
            dtData.EndLoadData();

            Cursor = before;

            return newRow;
        }

        // Methode zum Erweitern der Tabelle
        private DataRow AddRow(ObjectPropertyType type, string val)
        {
            // Used by ScanPropertyString to add one parsed reference; the guard matches that of
            // the blank-row overload.
            if (dsData == null || dsData.Tables.Count < 1)
            {
                return null;
            }

            // Mausanzeige ändern -> Zeit für einfügen
            Cursor before = Cursor;
            Cursor = Cursors.WaitCursor;

            DataRow newRow;

            dtData.BeginLoadData();

            newRow = dtData.NewRow();
            // The column holds the ObjectPropertyType object itself; the grid shows its ToString,
            // and dataGrid_MouseUp matches cbbType items by that text.
            newRow["type"] = (object)type;
            newRow["value"] = val;

            dtData.Rows.Add(newRow);
            dtData.EndLoadData();

            Cursor = before;

            return newRow;
        }

        // Methode zum Aufbau der Tabelle
        protected void BuildGrid()
        {
            // TableStyle
            dataGridStyle.PreferredRowHeight = 24;
            // The style applies only because MappingName equals dtData's table name, and the
            // column MappingNames match the DataColumn names added below. This runs once per form;
            // a second call would try to add dtData to dsData again.
            dataGridStyle.MappingName = "myDT";
            dataGrid.TableStyles.Add(dataGridStyle);

            // Spalte 1
            dataType.HeaderText = "Property";
            dataType.MappingName = "type";
            dataType.Width = 140;
            dataGridStyle.GridColumnStyles.Add(dataType);

            // Spalte 2
            dataValue.HeaderText = "Array Index";
            dataValue.MappingName = "value";
            dataValue.Width = 140;
            dataGridStyle.GridColumnStyles.Add(dataValue);

            // Tabellen hinzufügen
            dsData.Tables.Add(dtData);

            // dataTable
            DataColumn dc = new DataColumn("type", Type.GetType("System.Object"));
            // The type column is declared as object so it can hold ObjectPropertyType instances.
            dtData.Columns.Add(dc);

            dc = new DataColumn("value", Type.GetType("System.String"));
            dtData.Columns.Add(dc);

            // Allgemeine Eigenschaften
            dataGrid.DataMember = "myDT";
            // Binding happens last, once the table and its columns exist.
            dataGrid.DataSource = dsData;

            // From here on the combo handlers may prompt and write to the table.
            isGridDone = true;
        }

        /// <summary>
        /// Since the grid is read-only, editing works by hosting a control inside the clicked
        /// column's text box: cbbType for the property column, and nudUnsValue for the index column
        /// of an array property. Clicks on headers and borders report -1 and are ignored.
        /// </summary>
        private void dataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            hitTestGrid = dataGrid.HitTest(e.X, e.Y);

            if(hitTestGrid != null)
            {
                // Clicks auf Randelement
                if(hitTestGrid.Column == -1 || hitTestGrid.Row == -1)
                {
                    return;
                }

                switch(hitTestGrid.Column)
                {
                    // Spalte Properties
                    case 0:
                        dataType.TextBox.Controls.Clear();
                        dataType.TextBox.Controls.Add(cbbType);

                        for(int i = 0; i < cbbType.Items.Count; i++)
                        {
                            // Preselects the entry whose text matches the cell; if none matches,
                            // the previous selection stays.
                            if(cbbType.Items[i].ToString() == dataGrid[hitTestGrid.Row, hitTestGrid.Column].ToString())
                            {
                                cbbType.SelectedIndex = i;
                                break;
                            }
                        }
                        break;

                    // Spalte ArrayIndex
                    case 1:
                        // Cleared first so that rows holding a non-array property show no editor.
                        dataValue.TextBox.Controls.Clear();

                        // The grid row number is used directly as the table row index, which holds
                        // because sorting is turned off; the property is read from column 0 of the
                        // same row.
                        ObjectPropertyType prop = (ObjectPropertyType)dsData.Tables["myDT"].Rows[hitTestGrid.Row][hitTestGrid.Column - 1];
                        string oldData = dataGrid[hitTestGrid.Row, hitTestGrid.Column].ToString();

                        // Nur editierbar wenn es ein Array ist
                        if(prop != null && prop.isArray)
                        {
                            // An empty or non-numeric index opens the spinner at -1. The spinner
                            // is not focused while Value is set here, so nudValueChanged does not
                            // write it back.
                            if(IsNumeric(oldData))
                            {
                                nudUnsValue.Value = int.Parse(oldData);
                            }
                            else
                            {
                                nudUnsValue.Value = -1;
                            }

                            dataValue.TextBox.Controls.Add(nudUnsValue);
                        }
                        break;
                }
            }
        }

        // Clicks für Objektcombobox
        private void cbbObject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // An instance number only makes sense once a real object is chosen.
            if(cbbObject.SelectedIndex == 0)
            {
                nudObjInst.Enabled = false;
            }
            else
            {
                nudObjInst.Enabled = true;
            }

            ObjectPropertyType objSel = (ObjectPropertyType)cbbObject.SelectedItem;

            // Properties for selected object
            cbbType.Items.Clear();

            // If there is a valid object selected, fill comboBox with associated properties
            if(objSel != null && objSel.type > -1)
            {
                // The offered properties come from ObjectProps.prop, indexed by the object's type.
                foreach(int tmpProp in ObjectProps.prop[objSel.type])
                {
                    cbbType.Items.Add(BACnetProperties.GetProperty(tmpProp));
                }

                // This programmatic selection is ignored by cbbSelectedIndexChanged, because
                // cbbType is not focused.
                cbbType.SelectedIndex = 0;
            }

            // Don't ask if it is in startup-phase (Load())
            // Don't ask if old object is 'no' object
            // Don't ask if selected object is unchanged
            if(isGridDone)
            {
                // The prompt appears only after the grid is built, when the previous choice was a
                // real object, the selection actually changed and rows exist; in every other case
                // after startup the new choice is just recorded in objOld.
                if(objOld != objEmpty && objOld != objSel)
                {
                    // Only ask if there any rows at all
                    if(dsData.Tables["myDT"].Rows.Count > 0)
                    {
                        // Message box wegen objektänderung
                        DialogResult result;

                        result = MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ASK_OBJ_CHANGE_DEL_LIST),
                            Texts.GetText(DTTextCtrl.TextId.OBJ_CHANGED_HEAD), MessageBoxButtons.YesNoCancel, 
                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
                        switch(result)
                        {
                            // Yes clears the list; No keeps the rows, even though they may name
                            // properties of the previous type.
                            case DialogResult.Yes:
                                // Zeilen löschen
                                dsData.Tables["myDT"].Rows.Clear();

                                // neue OBJ in alten eintragen
                                objOld = objSel;

                                break;

                            case DialogResult.No:
                                objOld = objSel;

                                break;

                            case DialogResult.Cancel:
                                // Cancel restores the previous object. This re-enters the handler,
                                // where objSel equals objOld, so no second prompt appears and
                                // cbbType is refilled for the restored object.
                                cbbObject.SelectedItem = objOld;

                                break;
                        }
                    }
                    else
                    {
                        // neue OBJ in alten eintragen
                        objOld = objSel;
                    }                    
                }
                else
                {
                    objOld = objSel;
                }
            }

            // Add stays disabled while the placeholder is selected, so rows can only be added once
            // an object is chosen.
            if(cbbObject.SelectedItem == objEmpty)
            {
                bu_Add.Enabled = false;
            }
            else
            {
                bu_Add.Enabled = true;
            }
        }

        // Click's für Combobox
        private void cbbSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // These guards let only user picks reach the table: the grid must be built, a row must
            // exist and cbbType must be focused, so programmatic fills and the preselection in
            // dataGrid_MouseUp are ignored.
            if(!isGridDone)
                return;

            if(dsData.Tables["myDT"].Rows.Count == 0)
                return;

            if(!cbbType.Focused)
                return;

            ComboBox objTmp = null;

            if(sender.GetType() == typeof(System.Windows.Forms.ComboBox))
            {
                objTmp = (System.Windows.Forms.ComboBox)sender;
            }

            // update
            if(objTmp != null)
            {
                // Stores the chosen ObjectPropertyType in the current cell, which is the one
                // clicked in column 0; the row's array index is left unchanged.
                dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber] = objTmp.SelectedItem;
            }
        }
        
        // Click's in Numeric
        private void nudValueChanged(object sender, System.EventArgs e)
        {
            // Wired to the spinner's TextChanged; it stores Value as text, so 5 becomes "5" and -1
            // becomes "-1", which BuildPropertyString leaves out.
            if(sender is System.Windows.Forms.NumericUpDown)
            {
                System.Windows.Forms.NumericUpDown tmp = (System.Windows.Forms.NumericUpDown)sender;

                // Changes made while the spinner is unfocused come from the preset in
                // dataGrid_MouseUp and are not written.
                if(!tmp.Focused)
                    return;

                dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber] = tmp.Value.ToString();
            }
        }
        

        // Click's für Buttons
        private void bu_Add_Click(object sender, System.EventArgs e)
        {
            // Adds a placeholder row, which the user then fills through the hosted editors.
            AddRow();
        }

        private void bu_Del_Click(object sender, System.EventArgs e)
        {
            // CurrentRowIndex is -1 when the grid has no current row. Delete removes an added row
            // that has not been accepted from the table outright.
            if(dsData != null && dsData.Tables.Count > 0 && dataGrid.CurrentRowIndex >= 0)
            {
                dsData.Tables["myDT"].Rows[dataGrid.CurrentRowIndex].Delete();
            }
        }

        #endregion
        #endregion

    }
}
