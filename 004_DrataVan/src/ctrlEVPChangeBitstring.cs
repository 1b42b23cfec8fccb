/*
 * Edits a bitstring value made of one mask row and any number of value rows, each holding BitCount
 * bits shown as 0/1 cells in two DataGrids. Setting BitCount to a new count rebuilds both tables
 * and grid styles. ScanPropertyString then fills the mask table and the data table from
 * sPropertyString, and BuildPropertyString writes them back in the same shape. Clicking a cell
 * moves a shared CheckBox into that column's editor. Toggling it writes 1 or 0 into the current
 * cell, first appending a row when the cell lies in the grid's empty new-row line.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace DrataVan
{
	/// <summary>
	/// Summary description for ctrlEVPChangeBitstring.
	/// </summary>
	public class ctrlEVPChangeBitstring : DataTypeBaseCtrl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// A different count flags the tables to be cleared and rebuilt. Setting the same count
		/// still calls BuildGrid, which then leaves the existing rows and columns untouched.
		/// </summary>
		public uint BitCount
		{
			set
			{
				clearData = (nBitCount != value);
				nBitCount = value;
				BuildGrid();
			}
			get {return nBitCount;}
		}
		private uint nBitCount = 0;
		/// <summary>
		/// The table names "myDT" and "maskDT" must match the MappingName of the table styles and
		/// the DataMember set in BuildGrid, or the styles and bindings would not apply to these
		/// tables.
		/// </summary>
		private DataSet dsData = new DataSet("myDs");
		private DataTable dtData = new DataTable ("myDT");
		private DataSet dsMask = new DataSet("maskDs");
		private DataTable dtMask = new DataTable ("maskDT");
		/// <summary>
		/// Set by the BitCount setter and read only by BuildGrid.
		/// </summary>
		private bool clearData = false;
		/// <summary>
		/// Shared by both grids' MouseUp handlers, so it only holds the most recent hit from either
		/// grid.
		/// </summary>
		private System.Windows.Forms.DataGrid.HitTestInfo hitTestGrid = null;
		private System.Windows.Forms.DataGrid dataGrid;
		private System.Windows.Forms.DataGridTextBoxColumn[] dataGridBits = null;
		private System.Windows.Forms.DataGridTextBoxColumn[] maskGridBits = null;
		private System.Windows.Forms.DataGridTableStyle dataGridStyle = new DataGridTableStyle();
		private System.Windows.Forms.DataGridTableStyle maskGridStyle = new DataGridTableStyle();
		/// <summary>
		/// One checkbox per grid, reused as the editor for every cell; each click moves it into the
		/// TextBox of the clicked column.
		/// </summary>
		private System.Windows.Forms.CheckBox cbControl = new System.Windows.Forms.CheckBox();
		private System.Windows.Forms.CheckBox cbControlMask = new System.Windows.Forms.CheckBox();
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.ImageList ilButtonPics;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.DataGrid gridMask;

		public ctrlEVPChangeBitstring()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Attached once here, since the same two checkboxes serve every cell for the life of
			// the control.
			cbControl.CheckedChanged += new EventHandler(cbControlChanged);
			cbControlMask.CheckedChanged += new EventHandler(cbControlMaskChanged);

			dataGridStyle.PreferredRowHeight = 24;
			dataGridStyle.MappingName = "myDT";
			dataGrid.TableStyles.Add(dataGridStyle);

			maskGridStyle.PreferredRowHeight = 24;
			maskGridStyle.MappingName = "maskDT";
			gridMask.TableStyles.Add(maskGridStyle);
			}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlEVPChangeBitstring));
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.bu_Add = new System.Windows.Forms.Button();
			this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.bu_Del = new System.Windows.Forms.Button();
			this.gridMask = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridMask)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid
			// 
			this.dataGrid.AllowSorting = false;
			this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGrid.CaptionText = "Bitstring Values";
			this.dataGrid.ColumnHeadersVisible = false;
			this.dataGrid.DataMember = "";
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid.Location = new System.Drawing.Point(7, 78);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ReadOnly = true;
			this.dataGrid.Size = new System.Drawing.Size(240, 192);
			this.dataGrid.TabIndex = 0;
			this.dataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid_MouseUp);
			// 
			// bu_Add
			// 
			this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Add.ImageIndex = 0;
			this.bu_Add.ImageList = this.ilButtonPics;
			this.bu_Add.Location = new System.Drawing.Point(6, 276);
			this.bu_Add.Name = "bu_Add";
			this.bu_Add.Size = new System.Drawing.Size(89, 25);
			this.bu_Add.TabIndex = 39;
			this.bu_Add.Text = "Add";
			this.bu_Add.Click += new System.EventHandler(this.buAdd_Click);
			// 
			// ilButtonPics
			// 
			this.ilButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPics.ImageStream")));
			this.ilButtonPics.TransparentColor = System.Drawing.Color.Aqua;
			this.ilButtonPics.Images.SetKeyName(0, "");
			this.ilButtonPics.Images.SetKeyName(1, "");
			this.ilButtonPics.Images.SetKeyName(2, "");
			this.ilButtonPics.Images.SetKeyName(3, "");
			this.ilButtonPics.Images.SetKeyName(4, "");
			this.ilButtonPics.Images.SetKeyName(5, "");
			this.ilButtonPics.Images.SetKeyName(6, "");
			this.ilButtonPics.Images.SetKeyName(7, "");
			this.ilButtonPics.Images.SetKeyName(8, "");
			// 
			// bu_Del
			// 
			this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Del.ImageIndex = 2;
			this.bu_Del.ImageList = this.ilButtonPics;
			this.bu_Del.Location = new System.Drawing.Point(101, 276);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 40;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// gridMask
			// 
			this.gridMask.AllowSorting = false;
			this.gridMask.BackgroundColor = System.Drawing.SystemColors.Window;
			this.gridMask.CaptionText = "Bitmask";
			this.gridMask.ColumnHeadersVisible = false;
			this.gridMask.DataMember = "";
			this.gridMask.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.gridMask.Location = new System.Drawing.Point(7, 3);
			this.gridMask.Name = "gridMask";
			this.gridMask.ReadOnly = true;
			this.gridMask.Size = new System.Drawing.Size(240, 69);
			this.gridMask.TabIndex = 41;
			this.gridMask.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridMask_MouseUp);
			// 
			// ctrlEVPChangeBitstring
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                      this.gridMask,
                                                                      this.bu_Del,
                                                                      this.dataGrid,
                                                                      this.bu_Add});
			this.Name = "ctrlEVPChangeBitstring";
			this.Size = new System.Drawing.Size(480, 311);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridMask)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		protected void BuildGrid()
		{
			if (clearData)
			{
				Size size = dataGrid.Size;
				// Each bit column is 40 wide, plus 40 for the row header. For example, 8 bits give
				// 360; 2 bits give 120, raised to 160; 12 bits give 520, which exceeds the
				// 480-wide control and is cut to 475.
				size.Width = ((int)nBitCount + 1) * (int)40;
				if (size.Width > this.Size.Width)
				{
					size.Width = this.Size.Width -5;
				}
				else if (size.Width<160)size.Width=160;
				dataGrid.Size = size;
				// Both arrays are indexed by bit position, which the MouseUp handlers rely on when
				// they use the hit column as the index.
				dataGridBits = new DataGridTextBoxColumn[nBitCount];
				maskGridBits = new DataGridTextBoxColumn[nBitCount];
				dataGridStyle.GridColumnStyles.Clear();
				maskGridStyle.GridColumnStyles.Clear();
				for (uint i=0; i<nBitCount; i++)
				{
					dataGridBits[i] = new DataGridTextBoxColumn();
					dataGridBits[i].HeaderText = "Bit " + System.Convert.ToString(i);
					dataGridBits[i].MappingName = "Bit_" + System.Convert.ToString(i);
					dataGridBits[i].Width = 40;
					dataGridStyle.GridColumnStyles.Add(dataGridBits[i]);

					maskGridBits[i] = new DataGridTextBoxColumn();
					maskGridBits[i].HeaderText = "Bit " + System.Convert.ToString(i);
					maskGridBits[i].MappingName = "Bit_" + System.Convert.ToString(i);
					maskGridBits[i].Width = 40;
					maskGridStyle.GridColumnStyles.Add(maskGridBits[i]);
				}

				// Rows and columns are both dropped and the table is re-added, so all previous
				// values are discarded. The new columns are Byte to hold the 0/1 values written by
				// the other methods.
				dsData.Tables.Clear();
				dtData.Rows.Clear();
				dtData.Columns.Clear();
				dsData.Tables.Add(dtData);

				for (uint i=0; i<nBitCount; i++)
				{
					DataColumn col = new DataColumn("Bit_" + System.Convert.ToString(i), System.Type.GetType("System.Byte"));
					dtData.Columns.Add(col);
				}

				dataGrid.DataMember = "myDT";
				dataGrid.DataSource = dsData;

				dsMask.Tables.Clear();
				dtMask.Rows.Clear();
				dtMask.Columns.Clear();
				dsMask.Tables.Add(dtMask);

				for (uint i=0; i<nBitCount; i++)
				{
					DataColumn col = new DataColumn("Bit_" + System.Convert.ToString(i), System.Type.GetType("System.Byte"));
					dtMask.Columns.Add(col);
				}

				gridMask.DataMember = "maskDT";
				gridMask.DataSource = dsMask;
			}
		}

		private void dataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			hitTestGrid = dataGrid.HitTest(e.X,e.Y);
			if ( hitTestGrid != null)
			{
				// Returns when the hit is not inside a data cell.
				if (hitTestGrid.Column == -1 || // Headerzelle wurde angeklickt
					hitTestGrid.Row == -1)
				{
					return;
				}

				dataGridBits[hitTestGrid.Column].TextBox.Controls.Clear();
				dataGridBits[hitTestGrid.Column].TextBox.Controls.Add( cbControl);
				// The checkbox starts checked only when the cell text is exactly "1"; an empty
				// cell in the new-row line starts unchecked.
				cbControl.Checked = (String.Compare(dataGrid[dataGrid.CurrentCell.RowNumber, dataGrid.CurrentCell.ColumnNumber].ToString(), "1") == 0);
			}
		}
		
		private void gridMask_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			hitTestGrid = gridMask.HitTest(e.X,e.Y);
			if ( hitTestGrid != null)
			{
				if (hitTestGrid.Column == -1 || // Headerzelle wurde angeklickt
					hitTestGrid.Row == -1)
				{
					return;
				}

				maskGridBits[hitTestGrid.Column].TextBox.Controls.Clear();
				maskGridBits[hitTestGrid.Column].TextBox.Controls.Add( cbControlMask);
				cbControlMask.Checked = (String.Compare(gridMask[gridMask.CurrentCell.RowNumber, gridMask.CurrentCell.ColumnNumber].ToString(), "1") == 0);
			}
		}

		private void cbControlChanged(object sender, System.EventArgs e)
		{
			// A row index equal to Rows.Count means the current cell is in the trailing new-row
			// line. A zero-filled row is added first so the write below has a row to target.
			if (dsData.Tables["myDT"].Rows.Count == dataGrid.CurrentCell.RowNumber)
			{
				AddRow();
			}
			dsData.Tables["myDT"].Rows[dataGrid.CurrentCell.RowNumber]
				[dataGrid.CurrentCell.ColumnNumber] = (cbControl.Checked)?1:0;
		}

		private void cbControlMaskChanged(object sender, System.EventArgs e)
		{
			if (dsMask.Tables["maskDT"].Rows.Count == gridMask.CurrentCell.RowNumber)
			{
				AddRow(true);
			}
			dsMask.Tables["maskDT"].Rows[gridMask.CurrentCell.RowNumber]
				[gridMask.CurrentCell.ColumnNumber] = (cbControlMask.Checked)?1:0;
		}

		protected override bool ScanPropertyString ()
		{
			// Empty input, "---" or no ParentForm all yield a single all-ones mask row and no
			// value rows, with sPropertyString reset to "".
			if (sPropertyString == null || sPropertyString == "" || sPropertyString == "---" || ParentForm == null)
			{
				sPropertyString = "";
				ScanRow(BuildEmptyMask(), true);
				return true;
			}

			sPropertyString = DeleteOuterBrackets(sPropertyString);
			if (sPropertyString == null || sPropertyString == "" || sPropertyString == "---" || ParentForm == null)
			{
				sPropertyString = "";
				ScanRow(BuildEmptyMask(), true);
				return true;
			}

			// Two groups are expected: the mask, then a bracketed list of value rows, as in
			// "(1,0),((0,1),(1,1))". Any other group count adds no rows at all.
			string[] grpContent1 = ScanSequence(sPropertyString);
			if (null!=grpContent1 && grpContent1.Length==2)
			{
				ScanRow(grpContent1[0], true);
			
				string[] grpContent = ScanSequence(DeleteOuterBrackets(grpContent1[1]));
				if (grpContent != null)
				{
					foreach (string s in grpContent)
						ScanRow(s, false);
				}
			}
			return true;
		}

		private string BuildEmptyMask()
		{
			// For BitCount 3 this builds "(1,1,1),", and for 0 it builds "(),". The trailing comma
			// is part of the string handed to ScanRow.
			string bitdata = "";
			bitdata += "(";
			for (int j=0; j<(long)BitCount; j++)
			{
				bitdata += "1";
				if (j != (long)(BitCount-1))
				{
					bitdata += ",";
				}
			}
			bitdata += "),";
			return bitdata;
		}

		private void ScanRow(string sRow, bool bMask)
		{
			// Every t or T becomes 1, so those letters count as set bits. Any cell text other than
			// exactly "1" is stored as 0.
			string row = sRow.Replace("t","1").Replace("T","1");
			string[] col = ScanSequence(DeleteUnusedBrackets(row));
			// Values beyond BitCount are dropped, and missing ones are padded with 1 for the mask
			// and 0 for data. With BitCount 4 and "(1,0)", a data row becomes 1,0,0,0 and a mask
			// row becomes 1,0,1,1.
			int len = (col == null) ? 0 : (int)nBitCount;
			if (col != null && col.Length<= nBitCount)
			{
				len = col.Length;
			}
			DataRow dRow = AddRow(bMask);
			for (int i=0; i<len; i++)
			{
				dRow[i] = (String.Compare(col[i], "1")==0)?1:0;
			}
			for (int i=len;i<nBitCount; i++)
			{
				if (bMask)
					dRow[i] = 1;
				else dRow[i] = 0;
			}
		}

		protected override bool BuildPropertyString ()
		{
			// Only the first mask row is written. For BitCount 2, mask 1,0 and rows (0,1),(1,1),
			// the result is "(1,0),((0,1),(1,1))"; with no value rows it is "(1,0),()".
			sPropertyString = "(";
			if (dtMask.Rows.Count>0)
			{
				DataRow row = dtMask.Rows[0];;
				for (int j=0; j<nBitCount; j++)
				{
					string sBit = System.Convert.ToString(row[j]);
					string format = "{0},";
					if (j==(nBitCount-1)) format = "{0}";
					sPropertyString += String.Format (format, sBit);
				}
			}

			sPropertyString += "),";
			sPropertyString += "(";

			foreach (DataRow row in dtData.Rows)
			{
				sPropertyString += "(";
				for (int j=0; j<nBitCount; j++)
				{
					string sBit = System.Convert.ToString(row[j]);
					sPropertyString += sBit + ",";
				}
				// Drops the comma after the row's last bit. With BitCount 0 the last character is
				// "(" and nothing is removed.
				if (sPropertyString != "" && sPropertyString[sPropertyString.Length-1] == ',')
				{
					sPropertyString = sPropertyString.Remove(sPropertyString.Length-1, 1);
				}
				sPropertyString += "),";
			}

			// Drops the comma after the last row. With no rows the last character is "(", so the
			// list closes as "()".
			if (sPropertyString != "" && sPropertyString[sPropertyString.Length-1] == ',')
			{
				sPropertyString = sPropertyString.Remove(sPropertyString.Length-1, 1);
			}
			sPropertyString += ")";
			return true;
		}

		private DataRow AddRow()
		{
			return AddRow(false);
		}

		/// <summary>
		/// The new row has every bit set to 0. It returns null without adding anything when the
		/// chosen DataSet has no table yet, which is the case until BuildGrid has run with a
		/// changed count.
		/// </summary>
		private DataRow AddRow(bool bMask)
		{
			DataSet tempDs = dsData;
			DataTable tempDt = dtData;
			if (bMask)
			{
				tempDs = dsMask;
				tempDt = dtMask;
			}
			if (null == tempDs || 1 > tempDs.Tables.Count)return null;
			Cursor oldCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			
			// update binding manager
			tempDt.BeginLoadData();
			
			// create a row with all bits cleared and
			// add the row to the rows collection
			
			DataRow newrow = tempDt.NewRow();
			for (long i=0; i<nBitCount; i++)
			{
				newrow[(int)i] = 0;
			}
			tempDt.Rows.Add(newrow);
			
			// end updating binding manager
			tempDt.EndLoadData();
			this.Cursor = oldCursor;
			return newrow;
		}

		private void buAdd_Click(object sender, EventArgs e)
		{
			AddRow();

		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			// Deletes the value row at the grid's current row index; the mask grid has no delete
			// path.
			if (dsData != null && 
				dsData.Tables.Count>0 &&
				dataGrid.CurrentRowIndex >= 0)
				dsData.Tables["myDT"].Rows[dataGrid.CurrentRowIndex].Delete();
		}
	}
}
