/*
 * Edits a list of VT classes in a one-column grid dialog and converts it to and from the
 * parenthesized, comma-separated string held in sProperty. On Load the combo box is filled from
 * BACnetVTClass.vtclass, then the grid and its table are built, then the string is parsed into
 * rows. Clicking a cell puts the combo box into the cell editor, and picking an item writes that
 * class object into the current row. Add and Delete change rows, and OK rebuilds sProperty from
 * the rows' names and closes the dialog with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;


namespace DrataVan
{
	public class frmBACnetVtClassList : DatatypeBaseForm
	{
		#region windosform tools
		
		/// <summary>
		/// Result of the most recent grid hit test, overwritten on every mouse-up.
		/// </summary>
		private System.Windows.Forms.DataGrid.HitTestInfo hitTestGrid;
		private System.Windows.Forms.DataGrid dataGrid;
		private System.Windows.Forms.DataGridTableStyle dataGridStyle;
		private System.Windows.Forms.DataGridTextBoxColumn dataType;
		private System.Windows.Forms.ComboBox cbbType;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.ImageList ilButtonPics;
		private System.ComponentModel.IContainer components;

		#endregion

		private DataSet dsData = new DataSet("myDs");
		/// <summary>
		/// BuildGrid adds dtData to dsData. The name "myDT" must match the grid style's
		/// MappingName, the grid's DataMember and the Tables["myDT"] lookups, or the grid shows
		/// nothing and those lookups fail.
		/// </summary>
		private DataTable dtData = new DataTable("myDT");


		// scan property string from data base and set flags, text,...
		protected override bool ScanPropertyString()
		{
			// Empty input or the "---" placeholder is turned into "" and counts as success,
			// leaving the grid empty.
			if(sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}

			// delete spezial brackets        
			sProperty = DeleteOuterBrackets(sProperty);
			// Checked again because removing the brackets can leave an empty body; for example
			// "()" becomes "".
			if( sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}

			// split sequence in single values
			string[] sSequence = ScanSequence(sProperty);
			if(sSequence == null)
				return true;
	
			// An element may be a number or a name: numbers go to GetClass(int) and text goes to
			// GetClass(string). Elements that neither lookup resolves are skipped without error,
			// so "(1,foo)" gives one row if only 1 resolves.
			foreach(string e in sSequence)
			{
				ObjectPropertyType value = null;
				
				if(IsNumeric(e))
					value = BACnetVTClass.GetClass(int.Parse(e));
				else
					value = BACnetVTClass.GetClass(e);

				if(value == null)
					continue;

				AddRow(value);
			}

			return true;
		}

		// set property string after changes (FORMAT SEQUENCE OF BACnetVTClass)
		protected override bool BuildPropertyString()
		{
			// Returns false and leaves sProperty null if it was null.
			if(sProperty == null)
				return false;

			// Each row's class name is followed by a comma, and the last comma is cut off. Rows
			// named a and b give "(a,b,", then "(a,b)". With no rows the result is "()", because
			// "(" does not end in a comma.
			sProperty = "(";
			foreach(DataRow dr in dtData.Rows)
			{
				ObjectPropertyType type = (ObjectPropertyType)dr[0];
				if(type == null)
					continue;

				sProperty += type.name + ",";
			}
			if(sProperty != "" && sProperty[sProperty.Length-1] == ',')
				sProperty = sProperty.Remove(sProperty.Length-1, 1);

			sProperty += ")";

			return true;
		}

		// constructor
		public frmBACnetVtClassList(DTTextCtrl textctrl) :base(textctrl)
		{
			InitializeComponent();

			ToFlatStyle(this.Controls);

			// The grid style, column and combo box are created here, not in InitializeComponent,
			// and must exist before Load calls BuildGrid. The combo box is never added to the
			// form's Controls; dataGrid_MouseUp places it inside the column's edit box.
			dataGridStyle = new DataGridTableStyle();
			dataType = new DataGridTextBoxColumn();

			cbbType = new ComboBox();
			cbbType.DropDownStyle = ComboBoxStyle.DropDownList;
            
			cbbType.SelectedIndexChanged += new EventHandler(cbbSelectedIndexChanged);
		}

		// clean up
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

		//**************************        
		// DATA GRID
		//**************************

		//------------------------------- 
		#region InitializeComponent
		//------------------------------- 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetVtClassList));
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.bu_Del = new System.Windows.Forms.Button();
			this.bu_Add = new System.Windows.Forms.Button();
			this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(168, 216);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 1;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(88, 216);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 0;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 200);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(240, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// dataGrid
			// 
			this.dataGrid.AllowSorting = false;
			this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGrid.CaptionText = "VT-Class";
			this.dataGrid.DataMember = "";
			this.dataGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid.Location = new System.Drawing.Point(0, 0);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ReadOnly = true;
			this.dataGrid.Size = new System.Drawing.Size(250, 152);
			this.dataGrid.TabIndex = 2;
			this.dataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid_MouseUp);
			// 
			// bu_Del
			// 
			this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Del.ImageIndex = 2;
			this.bu_Del.ImageList = this.ilButtonPics;
			this.bu_Del.Location = new System.Drawing.Point(112, 160);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 42;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// bu_Add
			// 
			this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Add.ImageIndex = 0;
			this.bu_Add.ImageList = this.ilButtonPics;
			this.bu_Add.Location = new System.Drawing.Point(8, 160);
			this.bu_Add.Name = "bu_Add";
			this.bu_Add.Size = new System.Drawing.Size(89, 25);
			this.bu_Add.TabIndex = 41;
			this.bu_Add.Text = "Add";
			this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
			// 
			// ilButtonPics
			// 
			this.ilButtonPics.ImageSize = new System.Drawing.Size(15, 15);
			this.ilButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPics.ImageStream")));
			this.ilButtonPics.TransparentColor = System.Drawing.Color.Aqua;
			// 
			// frmBACnetVtClassList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(250, 247);
			this.Controls.Add(this.bu_Add);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.dataGrid);
			this.Controls.Add(this.bu_Del);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetVtClassList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "List of BACnetVTClass";
			this.Load += new System.EventHandler(this.frmBACnetVtClassList_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//------------------------------- 
		// frmBACnetVtClassList_Load
		//------------------------------- 
		private void frmBACnetVtClassList_Load(object sender, System.EventArgs e)
		{
			// The combo items are the class objects themselves. The grid and the match in
			// dataGrid_MouseUp compare them by their ToString text.
			foreach(ObjectPropertyType value in BACnetVTClass.vtclass)
			{
				// fill combo box
				cbbType.Items.Add(value);
			}
			// BuildGrid must run before ScanPropertyString, because AddRow returns null and adds
			// nothing while dsData holds no table.
			BuildGrid();
			
			// Any exception from parsing is discarded, and rows added before it stay in the grid.
			try
			{
				ScanPropertyString();
			}
			catch{}	
		}


		//------------------------------- 
		// BuildGrid
		//------------------------------- 
		protected void BuildGrid()
		{
			// build grid
			this.dataGridStyle.PreferredRowHeight = 24;
			// Must equal dtData's table name so the style applies to that table.
			this.dataGridStyle.MappingName = "myDT";
			this.dataGrid.TableStyles.Add(this.dataGridStyle);

			// type
			this.dataType.HeaderText = "Type";
			// Must match the DataColumn named "type" that is created below.
			this.dataType.MappingName = "type";
			this.dataType.Width = 160;
			this.dataGridStyle.GridColumnStyles.Add(this.dataType);

			//-- build table ------------
			this.dsData.Tables.Add(this.dtData);
		
			//-- columns
			DataColumn dcItem1 = new DataColumn("type", System.Type.GetType("System.Object"));
			
			// The column is of type Object so it holds ObjectPropertyType instances directly;
			// BuildPropertyString casts them back and reads name.
			this.dtData.Columns.Add(dcItem1);
		
			//-- set dataset to the grid -------
			this.dataGrid.DataMember = "myDT";
			this.dataGrid.DataSource = this.dsData;
		}


		//------------------------------- 
		// dataGrid_MouseUp
		//------------------------------- 
		private void dataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.hitTestGrid = dataGrid.HitTest(e.X, e.Y);
			// Clicks on headers, the caption or empty space report -1 and are ignored.
			if(hitTestGrid != null)
			{
				// keine Title 
				if(hitTestGrid.Column == -1 || hitTestGrid.Row == -1)
					return;

				int i;

				switch(hitTestGrid.Column)
				{
					case 0:  //- TYPE -------------------
						// Replaces whatever the cell editor holds with the shared combo box, then
						// selects the item whose text equals the cell's text. If no item matches,
						// the previous selection stays.
						dataType.TextBox.Controls.Clear();
						dataType.TextBox.Controls.Add(this.cbbType);
						for(i=0; i<cbbType.Items.Count; i++)
						{
							if(cbbType.Items[i].ToString()== dataGrid[hitTestGrid.Row,hitTestGrid.Column].ToString())
							{
								cbbType.SelectedIndex = i;
								break;
							}
						}
						break;

				} // switch
			} // if
		}

		//------------------------------- 
		// AddRow
		//------------------------------- 
		private DataRow AddRow()
		{
			if(dsData == null || dsData.Tables.Count < 1)
				return null;

			Cursor save = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
        
			// BeginLoadData and EndLoadData suspend notifications, index upkeep and constraints
			// while the row is added.
			this.dtData.BeginLoadData();

			DataRow row = this.dtData.NewRow();
			// A new row starts with class 0, which the user then changes through the combo box.
			row["type"] = BACnetVTClass.GetClass(0);
			this.dtData.Rows.Add(row);

			this.dtData.EndLoadData();

			this.Cursor = save;

			return row;
		}
		//------------------------------- 
		// AddRow
		//------------------------------- 
		private DataRow AddRow(ObjectPropertyType type)
		{
			if(dsData == null || dsData.Tables.Count < 1)
				return null;

			Cursor save = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
        
			this.dtData.BeginLoadData();

			DataRow row = this.dtData.NewRow();
			row["type"] = type;
			this.dtData.Rows.Add(row);

			this.dtData.EndLoadData();

			this.Cursor = save;

			return row;
		}


		//------------------------------- 
		// cbbSelectedIndexChanged
		//------------------------------- 
		private void cbbSelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cb = null;
			// Only a sender of exactly type ComboBox is accepted; a subclass fails this comparison
			// and leaves the cell unchanged.
			if((sender.GetType() == typeof(System.Windows.Forms.ComboBox)))
				cb = (ComboBox)sender;

			// Writes to the row and column of the grid's current cell, so it depends on the
			// clicked cell having become current.
			if(cb != null)
				this.dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber][dataGrid.CurrentCell.ColumnNumber] = cb.SelectedItem;
		}

		//------------------------------- 
		// bu_Add_Click
		//------------------------------- 
		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			AddRow();
		}

		//------------------------------- 
		// bu_Del_Click
		//------------------------------- 
		private void bu_Del_Click(object sender, System.EventArgs e)
		{                                         
			if(dsData != null && dsData.Tables.Count > 0)
			{
				// CurrentRowIndex is -1 when the grid has no current row.
				if(this.dataGrid.CurrentRowIndex < 0)
					return;
				// Rows are added without AcceptChanges, so Delete takes the row out of dtData at
				// once and BuildPropertyString no longer sees it.
				dsData.Tables["myDT"].Rows[this.dataGrid.CurrentRowIndex].Delete();
			}
		}

		//------------------------------- 
		// bu_OK_Click
		//------------------------------- 
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// Only OK rebuilds sProperty; Cancel closes the dialog without rebuilding it.
			BuildPropertyString();					
			this.DialogResult = DialogResult.OK;
		}
	}
}
