/*
 * A dialog that edits a list of tagged property states. Each list row holds a kind, whose
 * ObjectPropertyType is kept in the row's Tag, and a value text. Load parses the text held in
 * sProperty into rows, the two combo boxes and Add and Del change the rows, and OK joins the rows
 * back into one bracketed text. Picking a kind fills the value box with that kind's choices from
 * GetValues, or leaves the box empty for typing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Edits the list of BACnetPropertyStates of a change-of-state event parameter, written as
	/// "([1] active,[7] no-sensor)": each element is the choice tag of BACnetPropertyStates and
	/// its value.
	/// </summary>
	public class frmEVPPropertyStateList : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ColumnHeader ch_Type;
		private System.Windows.Forms.ColumnHeader ch_Value;
		private System.Windows.Forms.ComboBox cbbType;
		private System.Windows.Forms.ComboBox cbbValue;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Elements without a "[n]" tag are left out; one whose tag the kinds don't list is kept and
		/// shown by its number.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			string s = DeleteUnusedBrackets(sProperty.Trim());
			// Text that is empty after DeleteUnusedBrackets leaves an empty list and an empty
			// text.
			if (s == null || s == "")
			{
				sProperty = "";
				return true;
			}
			foreach (string sElem in ScanSequence(s))
			{
				string e = DeleteUnusedBrackets(sElem.Trim());
				int nClose = e == null ? -1 : e.IndexOf("]");
				// A tag needs a number between the brackets. In "[7] no-sensor", nClose is 2, the
				// tag text is "7" and the value is "no-sensor"; "[] x" fails because nClose must
				// be over 1.
				if (e != null && e.StartsWith("[") && nClose > 1 && IsNumeric(e.Substring(1, nClose - 1)))
				{
					int nTag = int.Parse(e.Substring(1, nClose - 1));
					ObjectPropertyType state = BACnetPropertyStates.GetState(nTag);
					// GetState gives null for a number it does not know; the row then shows that
					// number as its name and keeps it as its type.
					AddToList(state ?? new ObjectPropertyType(nTag.ToString(), nTag), e.Substring(nClose + 1).Trim());
				}
			}
			return true;
		}

		protected override bool BuildPropertyString()
		{
			if (sProperty == null)
				return false;
			// Elements are joined with commas and the last comma is removed. Two rows give "([1]
			// active,[7] no-sensor)", and no rows give "()" because the text never gets a comma.
			sProperty = "(";
			foreach (ListViewItem item in lv_List.Items)
				sProperty += "[" + ((ObjectPropertyType)item.Tag).type + "] " + item.SubItems[1].Text + ",";
			if (sProperty[sProperty.Length - 1] == ',')
				sProperty = sProperty.Remove(sProperty.Length - 1, 1);
			sProperty += ")";
			return true;
		}

		private void AddToList(ObjectPropertyType state, string sValue)
		{
			// The row's text is the kind's name; the Tag keeps the kind so BuildPropertyString can
			// write its type number.
			ListViewItem item = lv_List.Items.Add(state.name);
			item.Tag = state;
			item.SubItems.Add(sValue);
		}

		/// <summary>
		/// The value choices of a property-state kind, or null where the value is typed in.
		/// </summary>
		private ObjectPropertyType[] GetValues(ObjectPropertyType state)
		{
			// The kind's type number is read as a BACnetLogicalValue; any kind not listed returns
			// null.
			switch ((BACnetLogicalValue)state.type)
			{
				case BACnetLogicalValue.BOOLEAN_VALUE:	return BACnetBoolean.Boolean;
				case BACnetLogicalValue.BINARY_VALUE:	return BACnetBinaryPV.Binary;
				case BACnetLogicalValue.EVENT_TYPE:		return BACnetEventTypes.EventTypes;
				case BACnetLogicalValue.POLARTIY:		return BACnetPolarity.Polarity;
				case BACnetLogicalValue.PROGRAM_CHANGE:	return BACnetProgramRequest.Request;
				case BACnetLogicalValue.PROGRAM_STATE:	return BACnetProgramState.State;
				case BACnetLogicalValue.REASON_FOR_HALT:return BACnetProgramError.Error;
				case BACnetLogicalValue.RELIABILITY:	return BACnetReliability.Reliability;
				case BACnetLogicalValue.STATE:			return BACnetEventState.State;
				case BACnetLogicalValue.SYSTEM_STATUS:	return BACnetDeviceStatus.Status;
				case BACnetLogicalValue.UNITS:			return BACnetEngineeringUnits.Units;
			}
			return null;
		}

		public frmEVPPropertyStateList(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
			ToFlatStyle(this.Controls);
			// Setting SelectedIndex raises SelectedIndexChanged, so the value box is filled for
			// the first kind before the dialog shows.
			cbbType.Items.AddRange(BACnetPropertyStates.states);
			cbbType.SelectedIndex = 0;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_Type = new System.Windows.Forms.ColumnHeader();
			this.ch_Value = new System.Windows.Forms.ColumnHeader();
			this.cbbType = new System.Windows.Forms.ComboBox();
			this.cbbValue = new System.Windows.Forms.ComboBox();
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(304, 272);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 7;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(224, 272);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 6;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 256);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(368, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.ch_Type,
																					  this.ch_Value});
			this.lv_List.FullRowSelect = true;
			this.lv_List.GridLines = true;
			this.lv_List.HideSelection = false;
			this.lv_List.Location = new System.Drawing.Point(8, 8);
			this.lv_List.Name = "lv_List";
			this.lv_List.Size = new System.Drawing.Size(368, 200);
			this.lv_List.TabIndex = 0;
			this.lv_List.View = System.Windows.Forms.View.Details;
			// 
			// ch_Type
			// 
			this.ch_Type.Text = "Type";
			this.ch_Type.Width = 150;
			// 
			// ch_Value
			// 
			this.ch_Value.Text = "Value";
			this.ch_Value.Width = 200;
			// 
			// cbbType
			// 
			this.cbbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbbType.Location = new System.Drawing.Point(8, 224);
			this.cbbType.Name = "cbbType";
			this.cbbType.Size = new System.Drawing.Size(128, 21);
			this.cbbType.TabIndex = 1;
			this.cbbType.SelectedIndexChanged += new System.EventHandler(this.cbbType_SelectedIndexChanged);
			// 
			// cbbValue
			// 
			this.cbbValue.Location = new System.Drawing.Point(144, 224);
			this.cbbValue.Name = "cbbValue";
			this.cbbValue.Size = new System.Drawing.Size(128, 21);
			this.cbbValue.TabIndex = 2;
			// 
			// bu_Add
			// 
			this.bu_Add.Location = new System.Drawing.Point(280, 224);
			this.bu_Add.Name = "bu_Add";
			this.bu_Add.Size = new System.Drawing.Size(44, 23);
			this.bu_Add.TabIndex = 3;
			this.bu_Add.Text = "Add";
			this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
			// 
			// bu_Del
			// 
			this.bu_Del.Location = new System.Drawing.Point(332, 224);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(44, 23);
			this.bu_Del.TabIndex = 4;
			this.bu_Del.Text = "Del";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// frmEVPPropertyStateList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(386, 304);
			this.Controls.Add(this.lv_List);
			this.Controls.Add(this.cbbType);
			this.Controls.Add(this.cbbValue);
			this.Controls.Add(this.bu_Add);
			this.Controls.Add(this.bu_Del);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEVPPropertyStateList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "List of BACnetPropertyStates";
			this.Load += new System.EventHandler(this.frmEVPPropertyStateList_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Offers the values of the selected kind; an unsigned value is typed in.
		/// </summary>
		private void cbbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The old choices and text are cleared first, so a kind without choices leaves an
			// empty box to type into.
			cbbValue.Items.Clear();
			cbbValue.Text = "";
			ObjectPropertyType[] values = GetValues((ObjectPropertyType)cbbType.SelectedItem);
			if (values != null)
			{
				cbbValue.Items.AddRange(values);
				cbbValue.SelectedIndex = 0;
			}
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			// An empty value adds nothing; a typed value is not checked against the kind.
			if (cbbValue.Text.Trim() == "")
				return;
			AddToList((ObjectPropertyType)cbbType.SelectedItem, cbbValue.Text.Trim());
		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in lv_List.SelectedItems)
				lv_List.Items.Remove(item);
		}

		private void frmEVPPropertyStateList_Load(object sender, System.EventArgs e)
		{
			try
			{
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}
	}
}
