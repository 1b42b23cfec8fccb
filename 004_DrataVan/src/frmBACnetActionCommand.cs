/*
 * Edits one action command held as text in sProperty: an optional device reference, an
 * object/property reference, a typed value, a priority, a post delay and two T/F flags. On Load
 * the type combo is filled from ValueType and ScanPropertyString spreads sProperty over the
 * controls; OK runs BuildPropertyString to write them back in the same element order. Choosing a
 * property or a value type switches which single value editor (numeric box, item combo or text
 * box) is shown. activeControl remembers that editor so the Null checkbox can disable it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetActionCommand.
	/// </summary>
	public partial class frmBACnetActionCommand : DatatypeBaseForm
	{
		public frmBACnetActionCommand(DrataVan.DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ToFlatStyle(Controls);

			// Subscribed after InitializeComponent, because ctrlProp only exists from then on;
			// each property change resets the value editors.
			ctrlProp.PropertyChanged += new PropertyEvent(ctrlProp_PropertyChanged);
		}

		/// <summary>
		/// Aufgbauen eines Property-Contros aus einem vorhandenen Property-String.
		/// </summary>
		/// <returns>
		///	True, wenn der Property-String verarbeitet wurde.
		/// </returns>
		protected override bool ScanPropertyString()
		{
			// Bei Leerstrings sofort zurück.
			if (sProperty == null || 
				sProperty == "" || sProperty == "---")
			{
				// Empty or "---" input leaves the controls at their designer defaults and
				// normalises sProperty to empty.
				sProperty="";
				return true;
			}

			sProperty = DeleteUnusedBrackets(sProperty);
			if (sProperty == null || sProperty == "")
			{
				sProperty="";
				return true;
			}

			// Eingabe splitten in Properties-Arrays
			string[] strVal = ScanSequence(sProperty);

			// Gültige Eingaben haben mindestens 8 Elemente.
			// Size = 8:	Ohne Device-Angabe.
			// Size = 9:	Mit Device-Angabe.
			if (strVal.Length >= 8)
			{
				// With 9 elements the layout is device, three property parts, value, priority,
				// post delay, quit, write; ind starts at the value. Any other length of 8 or more
				// is read as having no device, which shifts the value to index 3.
				string sIn = "";
				int ind = 4;
				// Device-Nr.
				if (strVal.Length == 9)
				{
					// The device element is split again, and its second part, when numeric,
					// becomes the device number.
					string[] strTmp = ScanSequence(DeleteUnusedBrackets(strVal[0]));
					if (strTmp.Length == 2 && IsNumeric(strTmp[1]))
						nudDevice.Value = Int32.Parse(strTmp[1]);

					sIn = strVal[1] + "," + strVal[2] + "," + strVal[3];
				}
				// Ohne Device-Nr.
				else
				{
					sIn = strVal[0] + "," + strVal[1] + "," + strVal[2];
					ind  = 3;
				}

				// Property-Control
				ctrlProp.PropertyString = sIn;
				string sVal;		// Wert als String "123.456" z.B.
				string sVar;
				string sTmp;
				int i_Val=0;
				float d_Val=0;
				uint u_Val=0;
				ValueType selType;

				ObjectsProperty op = ctrlProp.GetSelectedProp();

				// When the value starts with a bracket, it is wrapped in outer
				// brackets that must be stripped before the type tag is read.
				if (strVal[ind].Trim().StartsWith("("))
				{
					sTmp = DeleteOuterBrackets(strVal[ind]);
				}
				else
				{
					sTmp = strVal[ind];
				}

				if (sTmp.Contains("["))
				{
					// Only the single character after '[' is read as the type tag, e.g. "[4] 21.5"
					// gives sVar "4" and, after the trim below, sVal "21.5".
					sVar = sTmp.Substring((sTmp.IndexOf("[", 0, 1)+1),1);		// Präambel
					sVal = sTmp.Substring(sTmp.IndexOf("]", 0)+1);

					if (IsNumeric(sVar))
					{
						selType = (ValueType)(Int32.Parse(sVar));
						if (System.Enum.IsDefined(typeof(ValueType), selType))
						{
							// SelectedIndex is set straight from the tag, relying on Load having
							// added the enum values in order from Null. A Null tag on a property
							// with a fixed type still selects that property's type.
							if ((int)selType == 0 && op != null && op.vType != ValueType.Null)cbbType.SelectedIndex = (int)op.vType;
							else cbbType.SelectedIndex = (int)selType;
						}
					}
				}
				else
				{
					sVar = "";
					sVal = sTmp;
					if (op != null) cbbType.SelectedIndex = (int)op.vType;
				}

				ind++;
				sVal = sVal.Trim();

				// Wert
				if (op != null)
				{
					// Parsing follows the property's type, not the tag. Each SetValue call runs
					// first because it sets activeControl, which checking cbToNull then disables
					// through cbToNull_CheckedChanged.
					switch (op.vType)
					{
						case ValueType.Double:
						case ValueType.Real:
							SetValueReal();
							d_Val=0;
							// Stored text always uses '.', swapped for decimalSep before parsing;
							// BuildPropertyString does the reverse.
							if (float.TryParse(sVal.Replace(".",decimalSep),out d_Val))
								nudValInt.Value = Convert.ToDecimal(d_Val);
							else
							{
								nudValInt.Value = 0;
								cbToNull.Checked = true;
							}
							break;
						case ValueType.Unsigned:
							SetValueUnsigned();
							u_Val=0;
							if (UInt32.TryParse(sVal,out u_Val))
								nudValInt.Value = Convert.ToDecimal(u_Val);
							else
							{
								nudValInt.Value = nudValInt.Minimum;
								cbToNull.Checked = true;
							}
							break;
						case ValueType.Signed:
							SetValueSigned();
							i_Val = 0;
							if (Int32.TryParse(sVal, out i_Val))
								nudValInt.Value = Convert.ToDecimal(i_Val);
							else
							{
								nudValInt.Value = 0;
								cbToNull.Checked = true;
							}
							break;
						case ValueType.Enumerated:
							SetValueEnumerated(op);
							if (IsNumeric(sVal))
							{
								i_Val = 0;
								if (Int32.TryParse(sVal, out i_Val))
								{
									// A numeric value selects by position; one out of range keeps
									// the first item that SetValueEnumerated selected.
									if (i_Val >= 0 && i_Val < cbbValue.Items.Count)
									{
										cbbValue.SelectedIndex = i_Val;
									}
								}
								else
								{
									cbbValue.SelectedIndex = 0;
									cbToNull.Checked = true;
								}
							}
							else
							{
								// A non-numeric value must match an item's text exactly, as
								// BuildPropertyString writes it.
								bool found = false;
								foreach (string s in cbbValue.Items)
								{
									if (s == sVal.Trim())
									{
										cbbValue.SelectedItem = s;
										found = true;
										break;
									}
								}

								if (!found)
								{
									cbbValue.SelectedIndex = 0;
									cbToNull.Checked = true;
								}
							}
							break;
						default:
							SetValueAny();
							// Values holding commas are wrapped in brackets again, so the rebuilt
							// string still keeps them as one element.
							if (sVal.Contains(","))
							{
								sVal = string.Format("({0})", sVal);
							}
							tbValue.Text = sVal;
							break;
					}
				}
				else
				{
					SetValueAny();
					tbValue.Text = sVal;
				}


				// "-" or other non-numeric text gives priority 0 and post delay -1, the "none"
				// values named on the labels. Each flag is set only when its text starts with "T".
				nudPrio.Value = (IsNumeric(strVal[ind])) ? Int32.Parse(strVal[ind]) : 0;
				ind++;
				nudPost.Value = (IsNumeric(strVal[ind])) ? Int32.Parse(strVal[ind]) : -1;
				ind++;
				cbQuit.Checked  = strVal[ind].IndexOf("T") == 0;
				ind++;
				cbWrite.Checked = strVal[ind].IndexOf("T") == 0;
			}

			return true;
		}

		/// <summary>
		/// Aufbauen eines Property-Strings aus dem Property-Control.
		/// </summary>
		/// <returns>
		/// Wahr, wenn der String gebildet werden konnte oder ansonsten
		/// Falsch.
		/// </returns>
		protected override bool BuildPropertyString()
		{
			// Property ist undefiniert
			if (sProperty == null) return false;

			// Eingabe initialisieren
			sProperty = "(";

			// Device-Nr
			if (nudDevice.Value>-1) sProperty += "(device," + nudDevice.Text +"),";

			// Property PopWnd. holen.
			string sTmp = ctrlProp.PropertyString;
			// The reference needs at least two parts; a missing third part is written as "-" so
			// the rebuilt string keeps a fixed element count for ScanPropertyString.
			string[] strTmp = ScanSequence(DeleteUnusedBrackets(sTmp));
			if (strTmp != null && strTmp.Length>1)
			{
				sProperty += strTmp[0] + "," + strTmp[1] + ",";
				sProperty += (strTmp.Length==3)?strTmp[2]:"-";
				sProperty += ",";
			}
			else
			{
				// An incomplete property reference empties sProperty yet still reports success.
				sProperty="";
				return true;
			}

			// Wert
			if (cbToNull.Checked)
			{
				// A checked Null box overrides whatever the visible editor holds.
				sProperty += "[0] NULL";
			}
			else if (cbbType.SelectedItem == null)
			{
				sProperty += tbValue.Text.Trim();
			}
			else if (cbbType.SelectedItem.ToString() == ValueType.Real.ToString() ||
						cbbType.SelectedItem.ToString() == ValueType.Double.ToString() ||
						cbbType.SelectedItem.ToString() == ValueType.Signed.ToString() ||
						cbbType.SelectedItem.ToString() == ValueType.Unsigned.ToString())
			{
				// Numeric types write the combo index as tag and the box text with decimalSep
				// turned back to '.'.
				sProperty +=  "[" + Convert.ToString(cbbType.SelectedIndex) + "] ";
				string val = nudValInt.Text.Replace(decimalSep, ".");
				sProperty += val;
			}
			else if (cbbType.SelectedItem.ToString() == ValueType.Enumerated.ToString())
			{
				sProperty +=  "[" + Convert.ToString(cbbType.SelectedIndex) + "] ";
				if (cbbValue.Visible)
				{
					sProperty += cbbValue.SelectedItem.ToString();
				}
				else
				{
					sProperty += tbValue.Text;
				}
			}
			else if (cbbType.SelectedItem.ToString() == ValueType.Null.ToString())
			{
				sProperty += "[0] NULL";
			}
			else
			{
				string val = tbValue.Text.Trim();
				if (val.StartsWith("(") && val.Length>1)
				{
					// Bracketed text gets its tag inside the bracket, e.g. "(1,2)" with index k
					// becomes "([k] 1,2)", which ScanPropertyString unwraps with
					// DeleteOuterBrackets.
					sProperty +=  "([" + Convert.ToString(cbbType.SelectedIndex) + "] " + val.Substring(1);
				}
				else
				{
					sProperty +=  "[" + Convert.ToString(cbbType.SelectedIndex) + "] ";
					sProperty += val;
				}
			}

			// Prio
			sProperty += ",";
			// Priority below 1 and post delay below 0 are written as "-", which ScanPropertyString
			// reads back as 0 and -1.
			sProperty += (nudPrio.Value<1)?"-":nudPrio.Text;

			// PostDelayTime
			sProperty += ",";
			sProperty += (nudPost.Value<0)?"-":nudPost.Text;

			// Quit on Failure
			sProperty += ",";
			sProperty += (cbQuit.Checked)?"T":"F";

			// Write Successful
			sProperty += ",";
			sProperty += (cbWrite.Checked)?"T":"F";

			sProperty += ")";

			return true;
		}

		//------------------------

		private void frmBACnetActionCommand_Load(object sender, System.EventArgs e)
		{
			// Each consecutive ValueType from Null up to the first undefined value is added, so a
			// combo index matches its enum value.
			cbbType.Items.Clear();

			ValueType t = ValueType.Null;
			int i = 0;
			while (System.Enum.IsDefined(typeof(ValueType), t))
			{
				cbbType.Items.Add(t);
				t = (ValueType)(++i);
			}

			try {
				// Parse errors are swallowed, leaving the controls filled up to the failing
				// element.
				ScanPropertyString();
			}
			catch { }
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// The designer gives OK a Cancel result; it becomes OK here only after the string is
			// rebuilt.
			BuildPropertyString();
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void ctrlProp_PropertyChanged(ObjectsProperty prop)
		{
			cbToNull_OnHide();
			cbbValue.Hide();
			tbValue.Hide();
			nudValInt.Hide();
			// Setting SelectedItem raises cbbType_SelectedIndexChanged, which shows the editor for
			// that type. A property with a fixed type locks the combo and offers Null; a
			// Null-typed property lets the user pick the type.
			cbbType.SelectedItem = null;

			if (prop != null)
			{
				cbbType.SelectedItem = prop.vType;
				if (prop.vType != ValueType.Null)
				{
					cbbType.Enabled = false;
					cbToNull.Show();
				}
				else
				{
					cbbType.Enabled = true;
					SetValueAny();
				}
			}
			else
			{
				cbbType.SelectedItem = null;
				SetValueAny();
				cbbType.Enabled = true;
			}

		}

		private void SetValueAny()
		{
			cbbValue.Hide();
			nudValInt.Hide();
			cbToNull_OnHide();
			tbValue.Show();
			activeControl = tbValue;
		}

		private void SetValueReal()
		{
			cbbValue.Hide();
			nudValInt.Show();
			tbValue.Hide();
			// All mantissa bits set gives ±decimal.MaxValue, allowing any value to four places.
			nudValInt.Minimum = new Decimal(-1,-1,-1,true,0);//-79228162514264337593543950335.0;
			nudValInt.Maximum = new Decimal(-1,-1,-1,false,0);//79228162514264337593543950335.0;
			nudValInt.DecimalPlaces = 4;
			activeControl = nudValInt;
		}

		private void SetValueEnumerated(ObjectsProperty prop)
		{
			nudValInt.Hide();
			tbValue.Hide();
			cbbValue.Hide();

			cbbValue.Items.Clear();

			// Without value names the enumeration falls back to free text in tbValue.
			if (prop != null && prop.Values != null && prop.Values.Length>0)
			{
				foreach (string s in prop.Values)
				{
					cbbValue.Items.Add(s);
				}

				cbbValue.SelectedIndex = 0;
				cbbValue.Show();
				activeControl = cbbValue;
			}
			else
			{
				tbValue.Show();
				activeControl = tbValue;
			}
		}

		private void SetValueUnsigned()
		{
			nudValInt.Show();
			tbValue.Hide();
			cbbValue.Hide();
			nudValInt.Minimum = 0;
			nudValInt.Maximum = Convert.ToDecimal(UInt32.MaxValue);
			nudValInt.DecimalPlaces = 0;
			activeControl = nudValInt;
		}

		private void SetValueSigned()
		{
			nudValInt.Show();
			tbValue.Hide();
			cbbValue.Hide();
			nudValInt.Minimum = Convert.ToDecimal(Int32.MinValue);
			nudValInt.Maximum = Convert.ToDecimal(Int32.MaxValue);
			nudValInt.DecimalPlaces = 0;
			activeControl = nudValInt;
		}

		private void cbbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 (Null) and -1 (nothing selected) leave the current editor unchanged.
			if (cbbType.SelectedIndex > 0)
			{
				ValueType type = (ValueType)cbbType.SelectedItem;

				switch (type)
				{
					case ValueType.Double:           
					case ValueType.Real:
						SetValueReal();
						break;

					case ValueType.Unsigned:
						SetValueUnsigned();
						break;

					case ValueType.Signed:
						SetValueSigned();
						break;

					case ValueType.Enumerated:
						SetValueEnumerated(ctrlProp.GetSelectedProp());
						break;
						
					default:
						SetValueAny();
						cbbType.Enabled = true;
						break;
				}
			}
		}

		/// <summary>
		/// Set while cbToNull_OnHide resets the checkbox, so the handler does not touch
		/// activeControl, which is still null before any editor has been chosen.
		/// </summary>
		private bool bInit;

		private void cbToNull_CheckedChanged(object sender, System.EventArgs e)
		{
			if (bInit) return;
			activeControl.Enabled = !cbToNull.Checked;
		}

		/// <summary>
		/// All three editors are re-enabled here because unchecking the box is kept from reaching
		/// the handler.
		/// </summary>
		private void cbToNull_OnHide()
		{
			bInit = true;
			cbToNull.Hide();
			cbToNull.Checked = false;
			nudValInt.Enabled = true;
			tbValue.Enabled = true;
			cbbValue.Enabled = true;
			bInit = false;
		}
	}
}
