/*
 * Holds one configurable property and opens a dialog that edits an object's ID, name, groups and
 * preset. PCD3Property keeps flags in two index-aligned lists, wraps values in %(...) or $(...)
 * and strips those markers again, treating "---" as an unused value. frmEditObject gets its device
 * and object through the constructor, but the caller must set pcd3Config before the form loads, or
 * Load returns and leaves the controls unfilled. On load, one checkbox is added per group of the
 * object and the form is resized to fit them. Newly ticking a group fills the preset list from the
 * server and project preset folders, and OK closes only when the new ID and name pass the config's
 * uniqueness check.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace GalraRo
{
	//*************************************************************************
	/// <summary>
	/// Stores all possible values for an XXXProperty object.
	/// </summary>
	public class PCD3Property
	{
		public bool bGlbFlag;
		public string sInfo = "";
		public string sName = "";
		/// <summary>
		/// Kind of dialog used to edit this property.
		/// </summary>
		public DrataVan.DataType DialogType;
		/// <summary>
		/// FlagList holds flag names and FlagValueList holds their values at the same index;
		/// AddFlag and DelFlag change both together to keep them aligned.
		/// </summary>
		public System.Collections.ArrayList FlagList = new System.Collections.ArrayList();
		public System.Collections.ArrayList FlagValueList = new System.Collections.ArrayList();
		public System.Collections.ArrayList DefinitionList = new System.Collections.ArrayList();
		public System.Collections.ArrayList GroupList = new System.Collections.ArrayList();
		public string sXmlList = "";
		/// <summary>
		/// "---" marks a property with no value; FilterString returns "" for it and IsGroupPresent
		/// treats it as empty.
		/// </summary>
		public object oValue = "---";
		public string sFormat = "";
		public string edeField = "";
		/// <summary>
		/// Names separated by '|' and matched without regard to case by HideFlag;
		/// sNoClientFormatFlags is used the same way by HideClientFlag.
		/// </summary>
		public string sNoFormatFlags = "";
		public string sNoClientFormatFlags = "";
		public string sPostEdit = "";
		public string sDialogParam = "";
		public int nSymbolFilter = 1;
		public string sMessage = "";
		public string sClientMode = "";
		/// <summary>
		/// Both limits start as NaN.
		/// </summary>
		public double maxval = Double.NaN;
		public double minval = Double.NaN;


		//***************************************************************************
		/// <summary>
		/// Constructor
		/// </summary>
		public PCD3Property()
		{
		}

		//***********************************************************************
		/// <summary>
		/// Creates a clone
		/// </summary>
		/// <returns></returns>
		public PCD3Property CloneProp()
		{
			PCD3Property obj = null;
			// MemberwiseClone copies every field, including the list references, so the four lists
			// are cloned again below. Adding to or removing from the copy's lists then leaves this
			// object's lists unchanged, although the list elements stay shared.
			obj = (PCD3Property)this.MemberwiseClone();

			obj.FlagList = (ArrayList)this.FlagList.Clone();
			obj.FlagValueList = (ArrayList)this.FlagValueList.Clone();
			obj.DefinitionList = (ArrayList)this.DefinitionList.Clone();
			obj.GroupList = (ArrayList)this.GroupList.Clone();
			return obj;
		}

		//***********************************************************************
		/// <summary>
		/// Reset Property
		/// </summary>
		public void Reset()
		{
			bGlbFlag = false;
			FlagList.Clear();
			FlagValueList.Clear();
			sInfo = "";
			sName = "";
			// GroupList is not cleared here, while FlagList and FlagValueList are.
			DefinitionList.Clear();
		}

		//***************************************************************************
		/// <summary>
		/// Expands the String %(...) or @(...)
		/// </summary>
		/// <param name="sValue">Parameter String</param>
		/// <param name="fe">Enum Format</param>
		/// <returns>converted String</returns>
		public string ExpandString(string sValue, EnumFormat fe)
		{
			string sRet = "";
			if (fe == EnumFormat.SYMBOL)
			{
				// Splits on commas and wraps each part, so "A,B" becomes "%(A),%(B)" once the
				// trailing comma is trimmed. A single part, including an empty value, is wrapped
				// whole: "A" gives "%(A)" and "" gives "%()".
				char[] splitter = { ',' };
				string[] sList = sValue.Split(splitter);
				if (sList != null && sList.Length > 1)
				{
					foreach (string s in sList)
					{
						sRet = sRet + "%(" + s + "),";
					}
					sRet = sRet.TrimEnd(splitter);
				}
				else
				{
					sRet = "%(" + sValue + ")";
				}
			}
			else if (fe == EnumFormat.ADDRESS)
			{
				// Same scheme as SYMBOL but with a '$' marker, so "A,B" becomes "$(A),$(B)".
				char[] splitter = { ',' };
				string[] sList = sValue.Split(splitter);
				if (sList != null && sList.Length > 1)
				{
					foreach (string s in sList)
					{
						sRet = sRet + "$(" + s + "),";
					}
					sRet = sRet.TrimEnd(splitter);
				}
				else
				{
					sRet = "$(" + sValue + ")";
				}
			}
			else
			{
				// Any other format returns the value unchanged.
				return sValue;
			}
			return sRet;
		}

		//***************************************************************************
		/// <summary>
		/// Expands the String %(...)
		/// </summary>
		/// <returns>ConvertedString</returns>
		public string ExpandString(EnumFormat fe)
		{
			return ExpandString(oValue.ToString(), fe);
		}

		//***************************************************************************
		/// <summary>
		/// Filter a String
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		public string FilterString(string sValue)
		{
			// The type is decided only by the first character. "%(A),%(B)" loses every '%', '$'
			// and parenthesis and becomes "A,B", while "x%(A)" counts as UNKNOWN and is returned
			// untouched.
			string _s = (string)sValue.Clone();
			if (ValueStringType(sValue) == EnumFormat.SYMBOL || ValueStringType(sValue) == EnumFormat.ADDRESS)
			{
				_s = _s.Replace("%", "");
				_s = _s.Replace("$", "");
				_s = _s.Replace("(", "");
				_s = _s.Replace(")", "");
			}
			else
			{
				// Filter Not used Indicator
				if (sValue == "---") return "";
				return sValue;
			}
			return _s;
		}
		//***************************************************************************
		/// <summary>
		/// Filter the String
		/// </summary>
		/// <returns></returns>
		public string FilterString()
		{
			return FilterString(oValue.ToString());
		}


		//*****************************************************
		/// <summary>
		/// defines the EnumFormat Type
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		public EnumFormat ValueStringType(string sValue)
		{
			// An empty string is caught first because indexing sValue[0] would throw on it.
			if (sValue == "") return EnumFormat.UNKNOWN;
			switch (sValue[0])
			{
				case '%':
					return EnumFormat.SYMBOL;
				case '$':
					return EnumFormat.ADDRESS;
				default:
					return EnumFormat.UNKNOWN;
			}
		}




		//***************************************************************************
		/// <summary>
		/// Returns the Format Type
		/// </summary>
		/// <returns></returns>
		public EnumFormat ValueType(bool bAddrSymb)
		{
			// If bAddrSymb is set, a string value starting with '%' or '$' takes precedence, so
			// "$(X)" gives ADDRESS whatever sFormat holds. Otherwise the result comes from
			// sFormat.
			if (oValue.GetType() == typeof(string))
			{
				if (bAddrSymb == true)
				{
					string _s = oValue.ToString();
					if (_s != null)
					{
						if (_s != "")
						{
							if (ValueStringType(_s) != EnumFormat.UNKNOWN)
								return ValueStringType(_s);
						}
					}
				}
			}
			// Enum.IsDefined with a string matches names case-sensitively, so sFormat must spell a
			// defined EnumFormat name exactly to get past this check.
			if (Enum.IsDefined(typeof(EnumFormat), sFormat))
			{
				return (EnumFormat)Enum.Parse(typeof(EnumFormat), sFormat, true);
			}

			return EnumFormat.UNKNOWN;
		}

		//***************************************************************************
		/// <summary>
		/// Checks if the property has a value and belongs to a certain group
		/// </summary>
		/// <param name="grp"></param>
		/// <returns></returns>
		public bool IsGroupPresent(string grp)
		{
			// True only when a real value is set (not null, "" or "---") and grp appears in
			// GroupList.
			return ((this.oValue != null) && (this.oValue.ToString() != "") && (this.oValue.ToString() != "---") && this.GroupList.Contains(grp));
		}

		//***************************************************************************
		/// <summary>
		/// Checks if a FlagValue is associated with a certain Flag
		/// </summary>
		/// <param name="Flag"></param>
		/// <returns></returns>
		public bool CheckFlag(string Flag)
		{
			for (int i = 0; i < FlagList.Count; i++)
			{
				// Matches on the ToString of each entry, so names added as enums or strings
				// compare the same way.
				if (FlagList[i].ToString() == Flag)
				{
					return true;
				}
			}
			return false;
		}

		//***************************************************************************
		/// <summary>
		/// Checks if a FlagValue is associated with a certain Flag
		/// </summary>
		/// <param name="Flag"></param>
		/// <returns></returns>
		public bool CheckFlag(EnumFlag Flag)
		{
			return CheckFlag(Flag.ToString());
		}

		//***************************************************************************
		/// <summary>
		/// Returns the FlagValue for an specific Flag
		/// </summary>
		/// <param name="Flag"></param>
		/// <returns></returns>
		public object GetFlagValue(EnumFlag Flag)
		{
			for (int i = 0; i < FlagList.Count; i++)
			{
				if (FlagList[i].ToString() == Flag.ToString())
				{
					return FlagValueList[i];
				}
			}
			// A missing flag yields the boxed value false, not null, so a caller cannot tell this
			// apart from a flag whose stored value is false.
			return false;
		}


		//***************************************************************************
		/// <summary>
		/// Adds a Flag with a certain value
		/// </summary>
		/// <param name="Flag"></param>
		/// <param name="Value"></param>
		public void AddFlag(object Flag, object Value)
		{
			// Accepts any object, such as an EnumFlag, and stores its ToString as the flag name.
			this.AddFlag(Flag.ToString(), Value);
		}

		/// <summary>
		/// Adds a Flag without a value
		/// </summary>
		public void AddFlag(EnumFlag Flag)
		{
			this.AddFlag(Flag.ToString(), null);
		}

		//***************************************************************************
		/// <summary>
		/// Adds a Flag with a certain value
		/// </summary>
		/// <param name="Flag"></param>
		/// <param name="Value"></param>
		public void AddFlag(string Flag, object Value)
		{
			// An existing entry with the same name is removed first. The flag is then appended at
			// the end with its new value.
			if (CheckFlag(Flag))
			{
				DelFlag(Flag);
			}
			FlagList.Add(Flag);
			FlagValueList.Add(Value);
		}

		//***************************************************************************
		/// <summary>
		/// Deletes a Flag
		/// </summary>
		/// <param name="Flag"></param>
		public void DelFlag(string Flag)
		{
			// Removes the name and its value at the same index so both lists stay aligned.
			for (int i = 0; i < FlagList.Count; i++)
			{
				if (FlagList[i].ToString() == Flag)
				{
					FlagList.RemoveAt(i);
					FlagValueList.RemoveAt(i);
				}
			}
		}

		//***************************************************************************
		/// <summary>
		/// Deletes a Flag
		/// </summary>
		/// <param name="Flag"></param>
		public void DelFlag(EnumFlag Flag)
		{
			DelFlag(Flag.ToString());
		}



		//***************************************************************************
		/// <summary>
		/// Checks if a Hide Flag is set
		/// </summary>
		/// <returns>true or false</returns>
		public bool HideFlag(HideFlags flag)
		{
			// An empty flag string means nothing is hidden. Otherwise "A|B" hides flags named A or
			// B, in any letter case.
			if (sNoFormatFlags == "") return false;

			char[] splitter = { '|' };
			string[] sh = sNoFormatFlags.Split(splitter);
			if (sh != null && sh.Length > 0)
			{
				foreach (string s in sh)
				{
					if (String.Compare(s, flag.ToString(), true) == 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		//***************************************************************************
		/// <summary>
		/// Checks if a Hide Client Falg is set
		/// </summary>
		/// <returns>true or false</returns>
		public bool HideClientFlag(HideClientFlags flag)
		{
			// Same matching as HideFlag, applied to sNoClientFormatFlags.
			if (sNoClientFormatFlags == "") return false;

			char[] splitter = { '|' };
			string[] sh = sNoClientFormatFlags.Split(splitter);
			if (sh != null && sh.Length > 0)
			{
				foreach (string s in sh)
				{
					if (String.Compare(s, flag.ToString(), true) == 0)
					{
						return true;
					}
				}
			}
			return false;
		}
	}






	//*************************************************************************
	// PCD3 Config Objects
	//*************************************************************************
	/// <summary>
	/// Summary description for EditObject.
	/// </summary>
	public class frmEditObject : CallHelpForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Label la_Static_005;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Label la_Static_001;
		public System.Windows.Forms.ComboBox cb_ObjType;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Receives the group checkboxes created in ResizeDialogByGroups; cbDefault_CheckedChanged
		/// scans it.
		/// </summary>
		public System.Collections.ArrayList groupBoxes = new System.Collections.ArrayList();
		/// <summary>
		/// Public and not set by the constructor, so the caller must assign it before the dialog
		/// loads.
		/// </summary>
		public PCD3Config pcd3Config;
		private PCD3Device pcdDev;
		public System.Windows.Forms.TextBox tb_ObjName;
		private System.Windows.Forms.Label label1;
		public DrataVan.ExtendedComponents.ExtNumericUpDown ud_ObjID;
		private System.Windows.Forms.CheckBox cbDefault;
		private PCD3Object pcd3Obj;
		private System.Windows.Forms.Label la_Static_004;
		public System.Windows.Forms.ComboBox cb_Mask;

		//***********************************************************************
		/// <summary>
		/// Constructor
		/// </summary>
		public frmEditObject(PCD3Device dev, PCD3Object obj)
		{
			this.pcdDev = dev;
			this.pcd3Obj = obj;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent because it works on the controls that method creates.
			SystemTools.ToFlatStyle(this.Controls);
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.la_Static_005 = new System.Windows.Forms.Label();
			this.tb_ObjName = new System.Windows.Forms.TextBox();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.cb_ObjType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ud_ObjID = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.cbDefault = new System.Windows.Forms.CheckBox();
			this.la_Static_004 = new System.Windows.Forms.Label();
			this.cb_Mask = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.ud_ObjID)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(237, 219);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 0;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bu_OK.Location = new System.Drawing.Point(157, 219);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 4;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// la_Static_005
			// 
			this.la_Static_005.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_005.Location = new System.Drawing.Point(8, 72);
			this.la_Static_005.Name = "la_Static_005";
			this.la_Static_005.Size = new System.Drawing.Size(80, 21);
			this.la_Static_005.TabIndex = 7;
			this.la_Static_005.Text = "Name:";
			this.la_Static_005.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tb_ObjName
			// 
			this.tb_ObjName.Location = new System.Drawing.Point(96, 72);
			this.tb_ObjName.Name = "tb_ObjName";
			this.tb_ObjName.Size = new System.Drawing.Size(160, 20);
			this.tb_ObjName.TabIndex = 3;
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 203);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(301, 4);
			this.pa_Seperator_001.TabIndex = 8;
			// 
			// la_Static_001
			// 
			this.la_Static_001.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_001.Location = new System.Drawing.Point(8, 8);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(80, 21);
			this.la_Static_001.TabIndex = 5;
			this.la_Static_001.Text = "Type:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cb_ObjType
			// 
			this.cb_ObjType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_ObjType.Location = new System.Drawing.Point(96, 8);
			this.cb_ObjType.Name = "cb_ObjType";
			this.cb_ObjType.Size = new System.Drawing.Size(160, 21);
			this.cb_ObjType.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 21);
			this.label1.TabIndex = 6;
			this.label1.Text = "ID:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ud_ObjID
			// 
			this.ud_ObjID.Location = new System.Drawing.Point(96, 40);
			this.ud_ObjID.Maximum = new System.Decimal(new int[] {
																	 4194302,
																	 0,
																	 0,
																	 0});
			this.ud_ObjID.Name = "ud_ObjID";
			this.ud_ObjID.Size = new System.Drawing.Size(160, 20);
			this.ud_ObjID.TabIndex = 2;
			this.ud_ObjID.Value = new System.Decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			// 
			// cbDefault
			// 
			this.cbDefault.Enabled = false;
			this.cbDefault.Location = new System.Drawing.Point(93, 139);
			this.cbDefault.Name = "cbDefault";
			this.cbDefault.Size = new System.Drawing.Size(160, 24);
			this.cbDefault.TabIndex = 9;
			this.cbDefault.Text = "Default";
			this.cbDefault.Visible = false;
			// 
			// la_Static_004
			// 
			this.la_Static_004.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_004.Location = new System.Drawing.Point(8, 104);
			this.la_Static_004.Name = "la_Static_004";
			this.la_Static_004.Size = new System.Drawing.Size(71, 23);
			this.la_Static_004.TabIndex = 17;
			this.la_Static_004.Text = "Preset:";
			this.la_Static_004.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cb_Mask
			// 
			this.cb_Mask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Mask.Location = new System.Drawing.Point(96, 104);
			this.cb_Mask.Name = "cb_Mask";
			this.cb_Mask.Size = new System.Drawing.Size(160, 21);
			this.cb_Mask.TabIndex = 16;
			// 
			// frmEditObject
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(319, 250);
			this.Controls.Add(this.la_Static_004);
			this.Controls.Add(this.cb_Mask);
			this.Controls.Add(this.cbDefault);
			this.Controls.Add(this.ud_ObjID);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tb_ObjName);
			this.Controls.Add(this.la_Static_005);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.la_Static_001);
			this.Controls.Add(this.cb_ObjType);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditObject";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";
			this.Load += new System.EventHandler(this.EditObject_Load);
			((System.ComponentModel.ISupportInitialize)(this.ud_ObjID)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		//***********************************************************************
		/// <summary>
		/// Occurs when the Dialog is loaded
		/// </summary>
		private void EditObject_Load(object sender, System.EventArgs e)
		{
			// Without a config and default server device, the dialog stays with its designer
			// defaults and no group checkboxes.
			if (pcd3Config == null || pcd3Config.DefaultServerDevice == null)
			{
				return;
			}

			ud_ObjID.Enabled = !pcd3Config.SimpleMode;
			ud_ObjID.Text = pcd3Obj.nID.ToString();
			tb_ObjName.Text = pcd3Obj.sName;
			// The type list holds only the object's own type, so index 0 is selected and
			// cb_Mask_Update's SelectedIndex >= 0 check passes.
			cb_ObjType.Items.Add(pcd3Obj.sType);
			cb_ObjType.SelectedIndex = 0;
			cb_ObjType.Enabled = false;

			// The preset list stays disabled until a group checkbox is newly ticked.
			ResizeDialogByGroups();

			cb_Mask.Enabled = false;

		}


		//***********************************************
		/// <summary>
		/// Occurs when the OK button is pressed
		/// </summary>
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// if changed
			if ((int.Parse(ud_ObjID.Text) != pcd3Obj.nID) || (tb_ObjName.Text != pcd3Obj.sName))
			{
				// build obj addr
				string addr = pcd3Config.BuildObjAddr(int.Parse(ud_ObjID.Text), pcd3Obj.sShortcut);
				// check if id & name are allready used
				// include PCD-Objects
				if (pcd3Config.CheckIfObjExist(this.pcdDev, pcd3Obj, addr, this.tb_ObjName.Text) == true)
				{
					// Reached only when the ID or name differs from the object's current values.
					// The address built from the new ID and the object's shortcut, together with
					// the new name, is checked against existing objects.
					string head = this.pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_ADDRESS_HEAD);
					string text = String.Format(
						this.pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_ADDRESS_FORMAT),
						addr,
						this.tb_ObjName.Text
						);
					MessageBox.Show(
						this,
						text,
						head,
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop
						);
					// Returning without setting DialogResult keeps the modal dialog open so the
					// user can correct the input.
					return;
				}
			}
			// Setting DialogResult on a modal form closes it with OK.
			DialogResult = DialogResult.OK;
		}


		//***********************************************
		/// <summary>
		/// Resizes the Dialog
		/// </summary>
		private void ResizeDialogByGroups()
		{
			// iMod is the height of one checkbox row plus the gap above it. With the designer
			// layout, cbDefault is 24 high at Y 139 and cb_Mask ends at 104+21 = 125, so iMod = 24
			// + 14 = 38.
			ArrayList groups = pcd3Obj.GetGroups();
			//rest height of the checkbox
			int iMod = cbDefault.Bounds.Height;
			//Seperation SpaceHeight
			iMod += this.cbDefault.Bounds.Top - this.cb_Mask.Bounds.Bottom;

			System.Drawing.Size sz = this.Size;
			// The form first shrinks by one row to drop the hidden cbDefault slot. It then grows
			// one row per group, so with two groups the boxes sit at Y 139 and 177 and the net
			// change is +38.
			sz.Height -= iMod;

			if (groups.Count > 0)
			{
				int cnt = 0;
				foreach (string s in groups)
				{
					CheckBox cb = new CheckBox();
					cb.Text = s;
					cb.Tag = "Group";
					cb.Size = this.cbDefault.Size;
					// A box starts ticked when the object belongs to the group or shows it.
					cb.Checked = pcd3Obj.IsOfGroup(s) || pcd3Obj.IsShowGroup(s);
               cb.CheckedChanged += new EventHandler(cbDefault_CheckedChanged);
					Rectangle rt = this.cbDefault.Bounds;
					rt.Y += cnt * iMod;
					sz.Height += iMod;
					cnt++;
					cb.Bounds = rt;
					this.Controls.Add(cb);
					this.groupBoxes.Add(cb);
				}
			}
			// The form keeps its reduced height when there are no groups.
			this.Size = sz;
		}

		//***********************************************
		/// <summary>
		/// Occurs if one of the CheckBox fires
		/// </summary>
		private void cbDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if (sender is CheckBox)
			{
				CheckBox cb = sender as CheckBox;
				// Each change flips the tag between "Group" and "Group_Changed". A box ticked an
				// odd number of times therefore carries "Group_Changed", meaning it differs from
				// its starting state.
				if (cb.Tag.ToString() == "Group")
				{
					cb.Tag = "Group_Changed";
				}
				else
				{
					cb.Tag = "Group";
				}

				bool bcnt = false;
				foreach (CheckBox c in this.groupBoxes)
				{
					// Presets are offered only if at least one group box differs from its starting
					// state and is now ticked, that is, a newly added group.
					if (c.Tag.ToString() == "Group_Changed" && c.Checked == true)
					{
						bcnt = true;
						break;
					}
				}

				if (bcnt == true)
				{
					cb_Mask_Update();
					this.cb_Mask.Enabled = true;
				}
				else
				{
					// Otherwise the preset list is emptied and disabled.
					cb_Mask.Items.Clear();
					this.cb_Mask.Enabled = false;
				}

			}
		}


		//***********************************************
		/// <summary>
		/// Updates the Mask ComboBox depending on the Groups
		/// </summary>
		private void cb_Mask_Update()
		{
			if (cb_ObjType.SelectedIndex >= 0)
			{
				cb_Mask.Items.Clear();
				// Index 0 is the server folder and index 1 is the project folder; the loop relies
				// on exactly these two entries.
				string []fpath = {pcd3Config.sServerPresetPath, pcd3Config.sProjectPresetPath};
				for (int j = 0; j < 2; j++)
				{
					// A folder path of "" is skipped.
					if (fpath[j] != "")
					{
						try
						{
							// Lists *.bnv files and keeps those the config reports as matching the
							// object's type and shortcut. Names are prefixed "[S] " for the server
							// folder and "[P] " for the project folder.
							System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(fpath[j]);
							System.IO.FileInfo []fil =  dir.GetFiles( "*.bnv");
							foreach (System.IO.FileInfo f in fil)
							{
								// compares sign and type
								string ftype = pcd3Obj.sShortcut;
								if (pcd3Config.CheckIfPresetIsType(fpath[j], f.Name, pcd3Obj.sType, ftype) == true)
								{
									if (j == 0)
										cb_Mask.Items.Add("[S] " + f.Name);
									else
										cb_Mask.Items.Add("[P] " + f.Name);
								}
							}
						}
						catch (Exception e)
						{
							// A failure on one folder is traced and skipped, so the other folder's
							// presets can still be listed.
							Trace.WriteLine("cb_Mask_Update(...)", e.Message);
						}
					}
				}
				// Preselects the first preset found; with no matches nothing is selected.
				if (cb_Mask.Items.Count >= 1) cb_Mask.SelectedIndex = 0;
			}
		}
	}
}
