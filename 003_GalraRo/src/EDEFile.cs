/*
 * Exports a project's devices and objects as semicolon-separated EDE text files, and imports such
 * a table back into the configuration. Export writes four files under the project's doc folder: a
 * main table with one row per server device and each of its objects, an object-type code list, a
 * unit-text list, and a state-text table whose entries are referenced from the main table by
 * numbers starting at 3. Import reads the main table with a line-by-line state machine (layout
 * version, then mandatory row, then column-name row, then data rows). It then sorts the rows into
 * device rows and object rows by object type, creates or updates devices and objects from preset
 * templates, and shows every problem it collected in one message. Both directions depend on the
 * column layout in StdFields and StdAccess and on the shortcut/code lists loaded in the
 * constructor.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

namespace GalraRo
{
	/// <summary>
	/// Holds the fixed EDE column layout and the choice lists needed to translate between display
	/// shortcuts and the codes written to the files.
	/// </summary>
	public class EDEFile
	{
		#region Types
		/// <summary>
		/// Preface keys are written with ToString(), so the member names themselves appear in the
		/// file; VERSION_OF_LAYOUT is also the text Import searches for to read the layout version.
		/// </summary>
		protected enum HeaderKeys
		{
			//Preface
			PROJECT_NAME,
			VERSION_OF_REFERENCEFILE,
			TIMESTAMP_OF_LAST_CHANGE,
			AUTHOR_OF_LAST_CHANGE,
			VERSION_OF_LAYOUT,
			LIMITED_RESOURCES
		}

		/// <summary>
		/// Import's parser phases, normally passed in this order; obj goes back to mand when a
		/// further "#mandatory" line follows data rows.
		/// </summary>
		private enum ImpStep
		{
			version, mand, col, obj
		}

		/// <summary>
		/// The ToString() names of these members are written to the header row and compared
		/// case-insensitively on import, so renaming them changes the file format.
		/// </summary>
		protected enum FieldState
		{
			mandatory, optional
		}

		/// <summary>
		/// One entry per column of an imported table: its header name and whether an empty cell in
		/// that column is reported as missing.
		/// </summary>
		private struct EColumn
		{
			public string sName;
			public bool bMandatory;
		}

		#endregion
		
		#region Data values

		/// <summary>
		/// Object-type choices (display shortcut and written code) read for all devices ("*");
		/// searched in both directions by GetObjectId and GetObjectShortcut.
		/// </summary>
		protected ArrayList objectIds;
		/// <summary>
		/// Unit choices read the same way; searched by GetUnitCode and written out as the
		/// Unit-Texts file.
		/// </summary>
		protected ArrayList unitCodes;
		
		protected PCD3Config pcd3Config;

		/// <summary>
		/// Column names in file order; an index here is the cell position in exported rows and the
		/// value GetKeyPos returns.
		/// </summary>
		protected string[] StdFields;
		/// <summary>
		/// Parallel to StdFields and of the same length: the access level of each column.
		/// </summary>
		protected FieldState[] StdAccess;
		/// <summary>
		/// Only the first character is used when a line is split.
		/// </summary>
		protected string EDESep;

		#endregion

		#region Constructor

		/// <summary>
		/// Reads both choice lists from the XML config straight away, so config must be non-null
		/// when this runs.
		/// </summary>
		public EDEFile(PCD3Config config)
		{
			pcd3Config = config;

			// Set standard fields
			StdFields = new string[16];
			// Import and BuildLine address columns by these positions: 0 keyname, 1 device
			// instance, 2 name, 3 type, 4 instance, 9 commandable, 13 state-text reference.
			StdFields[0] = "keyname";
			StdFields[1] = "device-object-instance";
			StdFields[2] = "object-name";
			StdFields[3] = "object-type";
			StdFields[4] = "object-instance";
			StdFields[5] = "description";
			StdFields[6] = "present-value-default";
			StdFields[7] = "min-present-value";
			StdFields[8] = "max-present-value";
			StdFields[9] = "commandable";
			StdFields[10] = "supports COV";
			StdFields[11] = "hi-limit";
			StdFields[12] = "low-limit";
			StdFields[13] = "state-text-reference";			
			StdFields[14] = "unit-code";
			StdFields[15] = "vendor-specific-address";

			// Set StdAccess
			StdAccess = new FieldState[16];
			// Columns 0 to 4 are mandatory and columns 5 to 15 are optional.
			StdAccess[0] = FieldState.mandatory;
			StdAccess[1] = FieldState.mandatory;
			StdAccess[2] = FieldState.mandatory;
			StdAccess[3] = FieldState.mandatory;
			StdAccess[4] = FieldState.mandatory;
			StdAccess[5] = FieldState.optional;
			StdAccess[6] = FieldState.optional;
			StdAccess[7] = FieldState.optional;
			StdAccess[8] = FieldState.optional;
			StdAccess[9] = FieldState.optional;
			StdAccess[10] = FieldState.optional;
			StdAccess[11] = FieldState.optional;
			StdAccess[12] = FieldState.optional;
			StdAccess[13] = FieldState.optional;
			StdAccess[14] = FieldState.optional;
			StdAccess[15] = FieldState.optional;

			// Set EDESep
			EDESep = ";";

			// Set ObjectIds
			objectIds = pcd3Config.ReadValueListXML(pcd3Config.sXmlConfigFile, "*", "ObjectType");

			// Set UnitCodes
			unitCodes = pcd3Config.ReadValueListXML(pcd3Config.sXmlConfigFile, "*", "Units");
			
		}
		#endregion	
		#region Common utilities

		/// <summary>
		/// Appends separators until the line has t fields, so every line in one file has the same
		/// number of columns. Example: "a;b" with t = 4 splits into 2 values and gains 2
		/// separators, giving "a;b;;". A line that already has t or more fields comes back
		/// unchanged and is never cut short.
		/// </summary>
		private String FillWithSeps(String str, int t)
		{
			String s = str;
			char[] sep = { EDESep[0] };
			String[] vals;
			
			vals = str.Split(sep);
			if(vals != null)
			{
				for(int i=vals.Length; i < t; i++)
				{
					s += EDESep;
				}
			}
			return(s);
		}

		/// <summary>
		/// Returns the StdFields index whose name matches case-insensitively, trying the text both
		/// as given and with "obj." replaced by "object"; "obj.-instance" therefore gives 4. The
		/// two state-text fields have no column of their own and return -2 and -3; anything else
		/// returns -1. Because callers skip only -1, the state-text fields still get through.
		/// </summary>
		private int GetKeyPos(String txt)
		{
			if(txt == "state-text-inactive")
			{
				return(-2);
			}
			if(txt == "state-text-active")
			{
				return(-3);
			}
			for(int i=0; i < StdAccess.Length; i++)
			{
				if ((String.Compare(txt, StdFields[i], true) == 0) ||
					(String.Compare(txt.Replace("obj.", "object"), StdFields[i], true) == 0))
				{
					return(i);
				}
			}
			return(-1);
		}

		/// <summary>
		/// Linear, case-sensitive search from display shortcut to written code; returns "" when
		/// nothing matches.
		/// </summary>
		private String GetObjectId(String shortcut)
		{
			foreach(PCD3Config.ChoiceValueType cvt in objectIds)
			{
				if(String.Compare(cvt.sDispVal, shortcut) == 0)
				{
					return(cvt.sWriteVal);
				}
			}
			return("");
		}

		/// <summary>
		/// The reverse of GetObjectId: written code to display shortcut, or "" when nothing
		/// matches.
		/// </summary>
		private String GetObjectShortcut(String id)
		{
			foreach(PCD3Config.ChoiceValueType cvt in objectIds)
			{
				if(String.Compare(cvt.sWriteVal,id) == 0)
				{
					return(cvt.sDispVal);
				}
			}
			return("");
		}

		/// <summary>
		/// Same lookup against the unit list; returns "" when nothing matches.
		/// </summary>
		private String GetUnitCode(String shortcut)
		{
			foreach(PCD3Config.ChoiceValueType cvt in unitCodes)
			{
				if(String.Compare(cvt.sDispVal, shortcut) == 0)
				{
					return(cvt.sWriteVal);
				}
			}
			return("");
		}



		#endregion
		#region Export
		private String BuildLine(String keyname, String devID, String name, String shortcut, String Id, ArrayList propList, ArrayList stateTexts,bool bCommandable)
		{
			// Every cell starts empty, so an optional column that no property fills becomes an
			// empty field between separators.
			String[] strPosts = new String[StdAccess.Length];
			for(int i=0; i < strPosts.Length; i++)
			{
				strPosts[i] = "";
			}
			strPosts[0] = keyname;
			strPosts[1] = devID;
			strPosts[2] = name;
			strPosts[3] = GetObjectId(shortcut);
			strPosts[4] = Id;
			
			// The device row is built with bCommandable false, so it always gets "N"; an object
			// row gets "Y" only when its type is not the default server device type and the caller
			// marks it as commandable.
			if ((shortcut != pcd3Config.DefaultServerDevice.sShortcut) && (bCommandable != false))
			{
				strPosts[9] = "Y";
			}
			else
			{
				strPosts[9] = "N";
			}

			// stateTexts is shared by all rows of one export, so each state list it receives gets
			// a reference number that is unique across the whole table.
			FillLineFromProps(strPosts, propList, stateTexts, shortcut);

			String str = "";
			foreach(String s in strPosts)
			{
				str += s + EDESep;
			}

			// delete last delimiter sign
			str = str.Substring(0,str.Length -1);
			return(str);
		}

		/// <summary>
		/// Copies each property into the column named by its edeField. Properties with an unknown
		/// field, or with a value of "" or "---", are skipped. Known fields that have no case in
		/// the switch, such as keyname, are also ignored. The inactive and active state texts are
		/// collected first and stored as one list after the loop.
		/// </summary>
		private void FillLineFromProps(String[] strPosts, ArrayList propList, ArrayList stateTexts, String shortcut)
		{
			char[] sep = {EDESep[0]};
			String sInaStateText = "";
			String sActStateText = "";

			foreach(PCD3Property prop in propList)
			{
				int pos = GetKeyPos(prop.edeField);
				if ( (pos != -1) && 
					(prop.oValue.ToString() != "---") &&
					(prop.oValue.ToString() != ""))
				{
					switch(prop.edeField)
					{
						case "state-text-reference":
						{
							// Example: ("Off","On") loses its parentheses, its commas become
							// separators, it is split, and the quotes are stripped, giving the
							// list [Off, On]. The list is appended to stateTexts, and the cell
							// gets its position + 3, so the first list is referenced as 3.
							String str = prop.oValue.ToString();
							char[] rm = {'(', ')'};
							str = str.Trim(rm);
							str = str.Replace(",", EDESep);
							String[] vals = str.Split(sep);

							if(vals != null)
							{
								ArrayList values = new ArrayList();
								foreach(String s in vals)
								{
									values.Add(s.Replace("\"", ""));
								}
								stateTexts.Add(values);

								// ArrayList does not override Equals, so IndexOf finds this exact
								// list, which is the last entry just added.
								strPosts[pos] = System.Convert.ToString(stateTexts.IndexOf(values) + 3);
							}
							break;
						}
						case "state-text-inactive":
						{
							sInaStateText = prop.oValue.ToString();
							break;
						}
						case "state-text-active":
						{
							sActStateText = prop.oValue.ToString();
							break;
						}
						case "description":
						{
							// Semicolons inside the description become commas so they cannot split
							// the cell.
							strPosts[pos] = prop.oValue.ToString().Replace(EDESep, ",");
							break;
						}
						case "unit-code":
						case "supports COV":
						case "vendor-specific-address":
						case "present-value-default":
						case "min-present-value":
						case "max-present-value":
						case "hi-limit":
						case "low-limit":
						{
							// These values may need translating from display text to the code
							// written to the file, which GetValueFromProp does.
							strPosts[pos] = this.GetValueFromProp(prop, shortcut);
							break;
						}
					}
				}
			}
			{
				// Orders the collected texts as inactive then active. When only an active text
				// exists, "0" is put first so the active text stays in the second position:
				// "Alarm" alone becomes ["0", "Alarm"]. When either text is set, this reference
				// replaces any value a state-text-reference property wrote to column 13.
				ArrayList values = new ArrayList();
				if(sInaStateText != "")
				{
					values.Add(sInaStateText);
				}
				if(sActStateText != "")
				{
					if (values.Count == 0)
					{
						values.Add("0");
					}
					values.Add(sActStateText);
				}
				if(values.Count > 0)
				{
					stateTexts.Add(values);
					strPosts[GetKeyPos("state-text-reference")] = System.Convert.ToString(stateTexts.IndexOf(values) + 3);
				}
			}			
		}
		/// <summary>
		/// For a CHOICE_XML property, looks the display value up in the XML list for this shortcut
		/// and returns the matching written value. The list is named by sXmlList, or by the
		/// property name when sXmlList is empty. An unmatched value is returned as it is. Real
		/// values get the local decimal separator replaced by a dot, so "21,5" becomes "21.5"
		/// whatever the culture.
		/// </summary>
		private String GetValueFromProp(PCD3Property prop, String shortcut)
		{
			String val = prop.oValue.ToString();
			if(prop.ValueType(true) == EnumFormat.CHOICE_XML)
			{
				String dir = prop.sXmlList;
				if (dir.Equals(""))
				{
					dir = prop.sName;
				} 
				ArrayList arr = pcd3Config.ReadValueListXML(pcd3Config.sXmlConfigFile, shortcut, dir);
				foreach(PCD3Config.ChoiceValueType cvt in arr)
				{
					if(cvt.sDispVal == val)
					{
						val = cvt.sWriteVal;
						break;
					}
				}				
			}
			else if(prop.ValueType(true) == EnumFormat.REAL || prop.ValueType(true) == EnumFormat.UREAL)
			{
				val = val.Replace(SystemTools.decimalSep, ".");
			}
			return val;
		}

		/// <summary>
		/// Writes the four files in this order: EDE table, object types, unit texts, state texts.
		/// Each file is named &lt;doc folder&gt;\&lt;source
		/// name&gt;_V&lt;version&gt;&lt;suffix&gt;. Returns false when there is no config or when
		/// any file raises an IOException; a message is shown in that case and the remaining files
		/// are not written.
		/// </summary>
		public bool Export(IWin32Window owner, int nVersion)
		{
			bool bResult = true;

			if(pcd3Config == null)
			{
				return(false);
			}

			String srcFName = pcd3Config.FileName;
			srcFName = srcFName.Substring(0, srcFName.LastIndexOf("."));

			char[] sep1 = { '\\' };
			char[] sep2 = { EDESep[0] };

			// Builds the project path with its trailing backslashes removed, followed by the
			// project name and "\doc".
			String fName = pcd3Config.PrjPath.TrimEnd(sep1) + "\\" + pcd3Config.PrjName + "\\doc";

			// add a leading dot if the path begins with a backslash
			if (fName.StartsWith(@"\"))
			{
				fName = "." + fName;
			}
			
			try
			{
				// Errors from creating the folder are not reported here; they only show up when
				// the files are opened below.
				Directory.CreateDirectory(fName);
			}
			catch(Exception ex)
			{
				String str = ex.Message;
			}
			fName =  fName + "\\" + srcFName + "_V";
			String sEDE = "_EDE.csv";
			String sOTypes = "_Object-Types.csv";
			String sSTexts = "_State-Texts.csv";
			String sUTexts = "_Unit-Texts.csv";
			ArrayList arStates = new ArrayList();
			String sVers = System.Convert.ToString(nVersion);

			try
			{
				// Overwrites any existing file and uses Windows code page 1252, which Import also
				// uses to read.
				using(StreamWriter sw = new StreamWriter(fName + sVers + sEDE, false, System.Text.Encoding.GetEncoding(1252)))
				{
					String str = "";
			
					// Each preface line is padded to the full column count like the data rows.
					sw.WriteLine(FillWithSeps("#Engineering-Data-Exchange", StdFields.Length));
					sw.WriteLine(FillWithSeps(HeaderKeys.PROJECT_NAME.ToString() + EDESep + pcd3Config.PrjName + "\\" + pcd3Config.FileName, StdFields.Length));
					sw.WriteLine(FillWithSeps(HeaderKeys.TIMESTAMP_OF_LAST_CHANGE.ToString() + EDESep + DateTime.Now.ToString(), StdFields.Length));
					sw.WriteLine(FillWithSeps(HeaderKeys.AUTHOR_OF_LAST_CHANGE.ToString() + EDESep + "LANVEREX-BACnetConfigurator Rel." + sVerInfo.cVersion, StdFields.Length));
					sw.WriteLine(FillWithSeps(HeaderKeys.VERSION_OF_LAYOUT.ToString() + EDESep + sVers, StdFields.Length));

					// Import recognises these two header rows by "#mandatory" and "#keyname" once
					// spaces are removed.
					str = "#";
					foreach(FieldState fs in StdAccess)
					{
						str += fs.ToString() + EDESep;
					}
					str = str.TrimEnd(sep2);
					sw.WriteLine(FillWithSeps(str, StdFields.Length));

					str = "# ";
					foreach(String s in StdFields)
					{
						str += s.ToString() + EDESep;
					}
					str = str.TrimEnd(sep2);
					sw.WriteLine(FillWithSeps(str, StdFields.Length));

					// Rows are written only for server devices: one device row, then one row per
					// object, all sharing arStates.
					foreach(PCD3Device dev in pcd3Config.DeviceList)
					{
						if(dev.IsServer())
						{
							String devID = System.Convert.ToString(dev.nID);
							String keyname = dev.sName;
							if((!dev.IsServer()) && (keyname == ""))
							{
								keyname = "Client_" + devID;
							}

							// In the device row, the device ID fills both instance columns and the
							// device name fills both keyname and object-name.
							str = BuildLine(keyname, devID, keyname, dev.sShortcut, devID, dev.PropList, arStates, false);
							sw.WriteLine(FillWithSeps(str, StdFields.Length));

							foreach(PCD3Object obj in dev.ObjList)
							{  
								// An object counts as commandable when it is in the "Commandable"
								// group or its type ends in "Output", ignoring case. The second
								// row is built from the object's global properties.
								str = BuildLine(keyname + "." + obj.sName, devID, obj.sName, obj.sShortcut, System.Convert.ToString(obj.nID), obj.PropList, arStates,obj.IsOfGroup("Commandable") || obj.sType.EndsWith("Output", StringComparison.InvariantCultureIgnoreCase));
								String strGbl = BuildLine(keyname + "." + obj.sName, devID, obj.sName, obj.sShortcut, System.Convert.ToString(obj.nID), obj.GblPropList, arStates,obj.IsOfGroup("Commandable") || obj.sType.EndsWith("Output", StringComparison.InvariantCultureIgnoreCase));
								// Both rows come from BuildLine and so have the same number of
								// cells. Any cell left empty in the object's own row takes the
								// value from the global row, and the object's own values win.
								// Example: own "k;1;n;;" merged with global "k;1;n;5;" gives
								// "k;1;n;5;".
								if(strGbl.Trim(sep2) != "")
								{
									String[] valsStr = str.Split(sep2);
									String[] valsStrGbl = strGbl.Split(sep2);
									if((valsStr != null) && (valsStrGbl != null))
									{
										str = "";
										for(int i =0; i < valsStr.Length; i++)
										{
											if((valsStr[i] == "") && (valsStrGbl[i] != ""))
											{
												valsStr[i] = valsStrGbl[i];
											}
											str += valsStr[i] + EDESep;
										}
										str = str.TrimEnd(sep2);
									}
								}
								sw.WriteLine(FillWithSeps(str, StdFields.Length));
							}
						}
					}
				}
			}
			catch(System.IO.IOException ex)
			{
				String sMsg = String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE), fName + sVers + sEDE) + pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE_NO_EXPORT);
				MessageBox.Show(owner, sMsg, pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_IO_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}
			try
			{
				// Writes code;type-name pairs from the ObjectNames list, each padded to 4 columns.
				ArrayList arObjNames = pcd3Config.ReadValueListXML(pcd3Config.sXmlConfigFile, "*", "ObjectNames");
				using(StreamWriter sw = new StreamWriter(fName + sVers + sOTypes, false, System.Text.Encoding.GetEncoding(1252)))
				{
					sw.WriteLine(FillWithSeps("#Encoding of BACnet Object Types", 4));
					sw.WriteLine(FillWithSeps("#Code" + EDESep + "Object Type", 4));
					foreach(PCD3Config.ChoiceValueType cvt in arObjNames)
					{
						sw.WriteLine(FillWithSeps(cvt.sWriteVal + EDESep + cvt.sDispVal, 4));
					}
				}
			}
			catch(System.IO.IOException ex)
			{
				String sMsg = String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE), fName + sVers + sOTypes) + pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE_NO_EXPORT);
				MessageBox.Show(owner, sMsg, pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_IO_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}
			try
			{
				// Writes code;unit-text pairs, each padded to 2 columns.
				using(StreamWriter sw = new StreamWriter(fName + sVers + sUTexts, false, System.Text.Encoding.GetEncoding(1252)))
				{
					sw.WriteLine(FillWithSeps("# Unit Texts Reference", 2));
					foreach(PCD3Config.ChoiceValueType cvt in unitCodes)
					{
						sw.WriteLine(FillWithSeps(cvt.sWriteVal + EDESep + cvt.sDispVal, 2));
					}
				}
			}
			catch(System.IO.IOException ex)
			{
				String sMsg = String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE), fName + sVers + sUTexts) + pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE_NO_EXPORT);
				MessageBox.Show(owner, sMsg, pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_IO_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}
			try
			{
				using(StreamWriter sw = new StreamWriter(fName + sVers + sSTexts, false, System.Text.Encoding.GetEncoding(1252)))
				{
					// The width is the length of the longest state list; layouts above 1 add one
					// extra column for the reference number.
					int colMax = 0;		
					foreach(ArrayList ar in arStates)
					{
						if(ar.Count > colMax)
						{
							colMax = ar.Count;
						}
					}
					if(nVersion > 1)
					{
						colMax++;
					}

					sw.WriteLine(FillWithSeps("#State Text Reference", colMax));
					String str = "#";
					if(nVersion > 1)
					{
						str += "Reference Number" + EDESep;
					}
					for(int i = 0; i < colMax; i++)
					{
						str += "State " + System.Convert.ToString(i+1) + EDESep;
					}
					str = str.Substring(0,str.Length -1);
					sw.WriteLine(FillWithSeps(str, colMax));

					// For layouts above 1, each row starts with its position + 3, the same number
					// BuildLine wrote into the state-text-reference column. Layout 1 rows carry no
					// number, so their order alone links them to the table.
					foreach(ArrayList ar in arStates)
					{
						str = "";
						if(nVersion > 1)
						{
							str += System.Convert.ToString(arStates.IndexOf(ar) + 3) + EDESep;
						}
						foreach(String s in ar)
						{
							str += s + EDESep;
						}
						str = str.Substring(0,str.Length -1);
						sw.WriteLine(FillWithSeps(str, colMax));
					}
				}
			}
			catch(System.IO.IOException ex)
			{
				String sMsg = String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE), fName + sVers + sSTexts) + pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE_NO_EXPORT);
				MessageBox.Show(owner, sMsg, pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_IO_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}

			// Reached only after all four files were written.
			return(bResult);
		}
		#endregion
		#region Import
		/// <summary>
		/// Case-insensitive search of the column names; returns -1 when the name is missing, and
		/// skips any entry that is not an EColumn.
		/// </summary>
		private int FindColIdx(ArrayList arr, String name)
		{
			for(int i=0; i < arr.Count; i++)
			{
				if(arr[i] is EColumn)
				{
					if(String.Compare(((EColumn)arr[i]).sName, name, true) == 0)
					{
						return(i);
					}
				}
			}
			return(-1);
		}

		/// <summary>
		/// For each property, finds the column named by its edeField, mapping both state-text
		/// fields to the state-text-reference column, and reads that column's trimmed cell from row
		/// sSvr.
		/// </summary>
		private void ValueProps(ArrayList columns, ArrayList properties, ArrayList states, int nVersion, String[] sSvr, String shortcut)
		{
			foreach(PCD3Property prop in properties)
			{
				int i = FindColIdx(columns, prop.edeField);
				if((prop.edeField == "state-text-inactive") ||
					(prop.edeField == "state-text-active"))
				{
					i = FindColIdx(columns, "state-text-reference");
				}
				if(i > -1)
				{
					String strSvr = sSvr[i].Trim();
					if(strSvr != "")
					{
						switch(prop.edeField)
						{
							case "state-text-inactive":
							case "state-text-active":
							case "state-text-reference":
								// unused
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Works in two phases: parsing the file into column descriptors and two row lists, then
		/// creating or updating devices and objects from those rows. The return value is true only
		/// when the parser reached the data-row step. Problems are collected in arInconsist and
		/// shown together in one message box, even when the return value is true.
		/// </summary>
		public bool Import(IWin32Window owner, String sEdePathName, String sStatesPathName)
		{
			bool bRet = false;
			char[] sep = {EDESep[0]};
			// Trims '#' and spaces from both ends of a header line before it is split.
			char[] empt = {'#',' '};
			int nVersion = 0;
			int nPosIdxClId = 0;
			ArrayList arDataForClient = new ArrayList();
			ArrayList arDataForServer = new ArrayList();
			ArrayList arInconsist = new ArrayList();
			ArrayList arColumns = new ArrayList();
			ArrayList arStateTexts = new ArrayList();


			try
			{
				String str;
				ImpStep step = ImpStep.version;

				using(StreamReader sr = new StreamReader(sEdePathName, System.Text.Encoding.GetEncoding(1252)))
				{
					str = "";
					int i = 0;
					bool bInfFlag = false;
					bool bFirstData = true;
					// When bInfFlag is set, the loop handles the same line again without reading a
					// new one, so a line that belongs to the next step is not lost. The line
					// counter i only advances on a real read, so error messages cite the right
					// line.
					while(bInfFlag || ((str = sr.ReadLine()) != null))
					{
						if(!bInfFlag)
						{
							i++;
						}
						else
						{
							bInfFlag = false;
						}
						String strT = str.Trim(empt);
						strT = str.Trim(sep);
						// Lines that are empty or contain only separators are skipped.
						if(strT == "")
						{
							continue;
						}
						switch(step)
						{
							case ImpStep.version:
							{
								// Lines before the VERSION_OF_LAYOUT line are ignored. Only the
								// first character of the value is parsed, so "2.0" gives 2. Only
								// versions 1 and 2 move on; any other value reports an error and
								// the parser stays in this step.
								if(str.IndexOf(HeaderKeys.VERSION_OF_LAYOUT.ToString()) >= 0)
								{
									String[] vals;
									String strCmp = str.Trim(empt);
									vals  = strCmp.Split(sep);
									if((vals != null) && (vals[0].Trim() == HeaderKeys.VERSION_OF_LAYOUT.ToString()))
									{
										try
										{
											String lv = vals[1].Trim();
											if(lv.Length > 0)
											{
												// Cut of at first digit after decimal point!!!
												lv = lv[0].ToString(); 
											}
											nVersion = int.Parse(lv);
										}
										catch(Exception ex)
										{
											nVersion = 0;
											arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_VERSION), i));
											continue;
										}

										if((nVersion > 0) && (nVersion <= 2))
										{
											step = ImpStep.mand;
											continue;
										}
										arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_VERSION_NOT_SUPPORTED), i));
										continue;
									}
									arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_VERSION_INCONSIST), i));
								}
								continue;
							}
							case ImpStep.mand:
							{
								String strCmp = str.Replace(" ", "");
								// The first "#mandatory" row creates the columns with their flags
								// and moves on to the column-name row. A later one, seen after
								// data, must have the same column count, only updates the flags,
								// and returns to data rows.
								if(strCmp.IndexOf("#mandatory") == 0)
								{
									String[] vals;
									String vals2 = str.Trim(empt);
									vals  = vals2.Split(sep);
									if((vals != null) && (vals.Length > 0))
									{
										if(bFirstData || (arColumns.Count == vals.Length))
										{
											for(int j=0; j < vals.Length; j++)
											{
												String strAcc = vals[j];
												EColumn eCol;
												if(bFirstData)
												{
													eCol = new EColumn();
												}
												else
												{
													// EColumn is a struct, so this copy is changed and
													// must be stored back at index j.
													eCol = (EColumn)arColumns[j];
												}
												eCol.bMandatory =  (String.Compare(strAcc.Trim(), FieldState.mandatory.ToString(), true) == 0);
												if(bFirstData)
												{
													arColumns.Add(eCol);
												}
												else
												{
													arColumns[j] = eCol;
												}
											}
											if(!bFirstData)
											{
												step = ImpStep.obj;
												continue;
											}
											bFirstData = false;
											step = ImpStep.col;
											continue;
										}
									}
									arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_MANDATORY_INCONSIST), i));
								}
								else if(strCmp.IndexOf("#" + StdFields[0]) == 0)
								{
									// With no mandatory row, the "#keyname" row is passed to the
									// col step through bInfFlag, so the flags then come from
									// StdAccess.
									bInfFlag = true;
									step = ImpStep.col;
								}
								continue;
							}
							case ImpStep.col:
							{
								String strCmp = str.Replace(" ", "");
								if(strCmp.IndexOf("#" + StdFields[0]) == 0)
								{
									String[] vals;						
									String vals2 = str.Trim(empt);
									vals  = vals2.Split(sep);
									if((vals != null) && (vals.Length > 0))
									{
										if(bFirstData || (arColumns.Count == vals.Length))
										{
											for(int j=0; j < vals.Length; j++)
											{
												EColumn eCol;
												if(bFirstData)
												{
													eCol = new EColumn();
												}
												else
												{
													eCol = (EColumn)arColumns[j];
												}
												// Older header spellings of the device-instance
												// column are changed to the standard name so lookups
												// by StdFields[1] find it.
												if((String.Compare(vals[j].Trim(), "device object-instance", true) == 0) ||
													(String.Compare(vals[j].Trim(), "device obj.-instance", true) == 0))
												{
													vals[j] = StdFields[1];
												}
												eCol.sName = vals[j].Trim();
												if(String.Compare(eCol.sName, StdFields[3], true) == 0)
												{
													// Remembers the object-type column, which is later
													// used to sort each data row.
													nPosIdxClId = j;
												}
												if(bFirstData)
												{
													int p = GetKeyPos(eCol.sName);
													if(p >= 0)
													{
														eCol.bMandatory = (StdAccess[p] == FieldState.mandatory);
													}
													else
													{
														eCol.bMandatory = false;
													}
													arColumns.Add(eCol);
												}
												else
												{
													arColumns[j] = eCol;
												}
											}
											bFirstData = false;
											step = ImpStep.obj;
											continue;
										}
									}
									arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_COLUMN_INCONSIST), i));
								}
								continue;
							}
							case ImpStep.obj:
							{
								String strCmp = str.Replace(" ", "");
								if(strCmp.IndexOf("#mandatory") == 0)
								{
									// A new "#mandatory" line starts another header block; break
									// leaves the switch, and the loop runs the same line again in
									// the mand step.
									bInfFlag = true;
									step = ImpStep.mand;
									break;
								}

								// Do not trim the last element. It could be an empty datafield which could get lost
								String vals2 = str.Trim(empt);
								String[] vals  = vals2.Split(sep);
								if(vals != null)	// Cause of the little bug in trimming we parse again
								{
									// Short rows are padded with separators up to the column
									// count, because later code reads vals[j] for every column.
									// Example: 16 columns and 14 cells gives 2 added separators
									// and 16 cells.
									int l = arColumns.Count - vals.Length;
									if(l > 0)
									{
										for(int k=0; k < l; k++)
										{
											vals2 += sep[0];
										}
										vals  = vals2.Split(sep);
									}
								}

								if((vals != null) && (arColumns.Count <= vals.Length))
								{
									// The row's type code is turned into a shortcut. Rows whose
									// shortcut equals the default client device shortcut describe
									// devices; all other known types describe objects. An unknown
									// code is reported with its line number.
									String shortcut = GetObjectShortcut(vals[nPosIdxClId].Trim());
									if(shortcut != "")
									{
										if(shortcut.CompareTo(pcd3Config.DefaultClientDevice.sShortcut) == 0)
										{
											arDataForClient.Add(vals);
										}
										else
										{
											arDataForServer.Add(vals);
										}
									}
									else
									{
										arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_UNKNOWN_TYPE), i, vals[nPosIdxClId].Trim()));
									}
								}
								else
								{
									arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_OBJCET_INCONSIST), i));
								}
								continue;
							}
						}
					}

					// Reaching the data-row step means a column-name row was parsed; otherwise the
					// file is reported as having an unknown format.
					if(step == ImpStep.obj)
					{
						bRet = true;
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception while reading, such as a missing file, ends the import here with a
				// single message and no problem report.
				MessageBox.Show(owner, pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_EDE_IMPORT_EDE), pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_IO_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}

			if(bRet)
			{
				// Device rows: every mandatory cell must be filled. The object-instance cell is
				// the device ID, and a device is created only when none with that ID exists yet,
				// so existing devices are left untouched.
				if(arDataForClient.Count != 0)
				{
					int nDevIDErrLine = -1;
					for(int i = 0; i < arDataForClient.Count; i++)
					{
						if(nDevIDErrLine != i)
						{
							bool bFlag = true;
							String[] vals = (String[])arDataForClient[i];
							for(int j=0; j < arColumns.Count; j++)
							{
								if((vals[j].Trim() == "") && (((EColumn)arColumns[j]).bMandatory))
								{
									arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_MAND_MISS_CLIENT_DEV), ((EColumn)arColumns[j]).sName, vals[FindColIdx(arColumns, StdFields[0])]));
									bFlag = false;
								}
							}
							if(bFlag)
							{
								try
								{
									int nClientID = int.Parse(vals[FindColIdx(arColumns, StdFields[4])]);
									PCD3Device clDev = pcd3Config.GetClientDevice(nClientID);

									if(clDev == null)
									{
										clDev = GetClDeviceFromTemplate(nClientID);
										// Template problems are reported, but the device is still
										// named and added.
										if (clDev.bError == true)
										{
											arInconsist.Add(String.Format(pcd3Config.Texts[TextCtrl.TextId.OBJ_DESCR],clDev.sType + " " + nClientID) + " " + clDev.sMessage);
										}
										clDev.sName = vals[FindColIdx(arColumns, "object-name")].Trim();
										ValueProps(arColumns, clDev.PropList, arStateTexts, nVersion, vals, clDev.sShortcut);
										pcd3Config.AddDevice(clDev);
									}
								}
								catch(Exception ex)
								{
									arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_INVAL_ID_CLIENT_DEV), vals[FindColIdx(arColumns, StdFields[4])]));
								}
							}
						}
					}
				}
				// Object rows: the object ID comes from object-instance and the device ID from
				// device-object-instance, and a missing device is created and named "Client <id>".
				// The inner catch reports a bad device ID and the outer catch a bad object ID.
				foreach(String[] vals in arDataForServer)
				{
					bool bFlag = true;
					for(int j=0; j < arColumns.Count; j++)
					{
						if((vals[j].Trim() == "") && (((EColumn)arColumns[j]).bMandatory))
						{
							arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_MAND_MISS_OBJ), ((EColumn)arColumns[j]).sName, vals[FindColIdx(arColumns, StdFields[0])].Trim()));
							bFlag = false;
						}
					}
					if(bFlag)
					{
						try
						{
							int nObjId = int.Parse(vals[FindColIdx(arColumns, StdFields[4])].Trim());
							try
							{
								int nDevId = int.Parse(vals[FindColIdx(arColumns, StdFields[1])].Trim());
								PCD3Device clDev =  pcd3Config.GetClientDevice(nDevId);
								if(clDev == null)
								{
									clDev = GetClDeviceFromTemplate(nDevId);
									if (clDev.bError == true)
									{
										arInconsist.Add(String.Format(pcd3Config.Texts[TextCtrl.TextId.OBJ_DESCR],clDev.sType + " " + nDevId) + " " + clDev.sMessage);
									}
									clDev.sName = "Client " + nDevId.ToString();
									pcd3Config.AddDevice(clDev);
								}
								if((clDev != null) && (clDev.nID == nDevId))
								{
									if(clDev.IsServer())
									{
										// On a server device, a new object is built from the
										// default object for the type and the device's global
										// properties. An object with the same ID and type is
										// updated instead of added. Otherwise, each earlier object
										// with the same name adds "_<id>": a second "Temp" with ID
										// 7 becomes "Temp_7".
										PCD3Object srvObj = new PCD3Object();

										PCD3Object defObj = pcd3Config.GetDefObjFromShortcut(GetObjectShortcut(vals[FindColIdx(arColumns, StdFields[3])].Trim()));
										if(defObj == null)
										{
											arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_NO_DEFAULT_OBJ), nObjId, vals[FindColIdx(arColumns, StdFields[3])].Trim()));
										}
										else
										{
											srvObj.Init(defObj.PropList, clDev.GblObjPropList, defObj.sShortcut, defObj.sType, vals[FindColIdx(arColumns, StdFields[2])].Trim(), nObjId);

											bool bNew = true;
											PCD3Object exObj = null;
											foreach(PCD3Object o in clDev.ObjList)
											{
												if((o.nID == srvObj.nID) && (o.sType == srvObj.sType))
												{
													bNew = false;
													exObj = o;
													break;
												}
												else
												{
													if(o.sName == srvObj.sName)
													{
														srvObj.sName = srvObj.sName + "_" + System.Convert.ToString(srvObj.nID);
													}
												}
											}
											if(bNew)
											{
												ValueProps(arColumns, srvObj.PropList, arStateTexts, nVersion, vals, srvObj.sShortcut);
												clDev.AddObject(srvObj);
											}
											else
											{
												if(exObj !=  null)
												{
													ValueProps(arColumns, exObj.PropList, arStateTexts, nVersion, vals, exObj.sShortcut);
													exObj.sName = srvObj.sName;
												}
											}
										}
									}
									else
									{
										// On a client device, the object template is looked up
										// under the type shortcut + "_" + sClientObjShortcut.
										PCD3Object clObj = GetClObjectFromTemplate(GetObjectShortcut(vals[FindColIdx(arColumns, StdFields[3])].Trim()) + "_" + pcd3Config.sClientObjShortcut, vals[FindColIdx(arColumns, StdFields[2])].Trim(), nObjId);
										if (clObj == null)
										{
											arInconsist.Add(String.Format(pcd3Config.Texts[TextCtrl.TextId.EDE_ERR_NO_DEFAULT_OBJ], nObjId, vals[FindColIdx(arColumns, StdFields[3])].Trim()));
										}
										else
										{
											if (clObj.bError == true)
											{
												arInconsist.Add(String.Format(pcd3Config.Texts[TextCtrl.TextId.OBJ_DESCR],clObj.sType + " " + nObjId) + " " + clObj.sMessage);
											}

											bool bNew = true;
											PCD3Object exObj = null;
											foreach(PCD3Object o in clDev.ObjList)
											{
												if((o.nID == clObj.nID) && (o.sType == clObj.sType))
												{
													bNew = false;
													exObj = o;
													break;
												}
												else
												{
													if(o.sName == clObj.sName)
													{
														clObj.sName = clObj.sName + "_" + System.Convert.ToString(clObj.nID);
													}
												}
											}
											if(bNew)
											{
												ValueProps(arColumns, clObj.PropList, arStateTexts, nVersion, vals, clObj.sShortcut);
												clDev.AddObject(clObj);
											}
											else
											{
												if(exObj !=  null)
												{
													ValueProps(arColumns, exObj.PropList, arStateTexts, nVersion, vals, exObj.sShortcut);
													exObj.sName = clObj.sName;
												}
											}

											clObj.ShowPresentGroups();

											// A commandable cell starting with T or Y, in any
											// case, shows the "Commandable" group.
											int nIdx = FindColIdx(arColumns, StdFields[9]);
											if(nIdx > -1)
											{
												String cmd = vals[FindColIdx(arColumns, StdFields[9])].Trim();
												if(cmd != null && cmd != "")
												{
													if((cmd.ToUpper()[0] == 'T') || (cmd.ToUpper()[0] == 'Y'))
													{
														clObj.ShowGroup("Commandable");
													}
												}
											}
										}
									}
								}
							}
							catch(Exception ex)
							{
								arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_INVAL_DEVID_OBJ), vals[FindColIdx(arColumns, StdFields[1])].Trim()));
							}
						}
						catch(Exception ex)
						{
							arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_INVAL_ID_OBJ), vals[FindColIdx(arColumns, StdFields[4])].Trim()));
						}
					}
				}
			}
            else
            {
                arInconsist.Add(String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_EDE_UNKNOWN_FORMAT)));
            }

			if(arInconsist.Count > 0)
			{
               
				// All collected problems are joined, one per line, into a single message.
				String sMsg = "";
				foreach(String str in arInconsist)
				{
					sMsg += str + "\n";
				}
                MessageBox.Show(owner, sMsg, pcd3Config.Texts.GetText(TextCtrl.TextId.EDE_ERR_REPORT), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return(bRet);
		}

		/// <summary>
		/// Searches the project preset folder and then the server preset folder for "EDE*.bnv"
		/// files; the first file that gives a device for this ID wins. A folder error counts as no
		/// match for that folder. If nothing is found, a new device is initialised from the default
		/// client device, so the result is never null.
		/// </summary>
		private PCD3Device GetClDeviceFromTemplate(int id)
		{
			PCD3Device clDev = null;
			String[] sPresetDirs = new String[2];
			sPresetDirs[0] = pcd3Config.sProjectPresetPath;
			sPresetDirs[1] = pcd3Config.sServerPresetPath;
			for(int i=0; i < 2; i++)
			{
				if(sPresetDirs[i] != "")
				{
					try
					{
						DirectoryInfo di = new DirectoryInfo(sPresetDirs[i]);
						FileInfo[] fi = di.GetFiles("EDE*.bnv");
						{
							foreach (System.IO.FileInfo file in fi)
							{
								clDev = pcd3Config.GetPresetDevice(sPresetDirs[i],file.Name, id, false);
								if(clDev != null)
								{
									break;
								}
							}
						}
					}
					catch
					{
						clDev = null;
					}
				}
				if(clDev != null)
				{
					break;
				}
			}
			if(clDev == null)
			{
				clDev = new PCD3Device();
				clDev.Init(pcd3Config.DefaultClientDevice, id, false);
            }
			return(clDev);
        }
		
		/// <summary>
		/// Returns null only when no default client object exists for the shortcut. Otherwise it
		/// searches the same two folders, taking only preset files that CheckIfPresetIsType accepts
		/// for this type. If none gives an object, a new one is built from the default object's
		/// properties and the default client device's global properties.
		/// </summary>
		private PCD3Object GetClObjectFromTemplate(String sShortcut, String sName, int id)
		{
			PCD3Object clObj = null;
			PCD3Object defObj = pcd3Config.GetDefClObjFromShortcut(sShortcut);
			if(defObj != null)
			{
				String[] sPresetDirs = new String[2];
				sPresetDirs[0] = pcd3Config.sProjectPresetPath;
				sPresetDirs[1] = pcd3Config.sServerPresetPath;
				for(int i=0; i < 2; i++)
				{
					if(sPresetDirs[i] != "")
					{
						try
						{
							DirectoryInfo di = new DirectoryInfo(sPresetDirs[i]);
							FileInfo[] fi = di.GetFiles("EDE*.bnv");
							{
								foreach (System.IO.FileInfo file in fi)
								{
									String sType = defObj.ToString();
									if(pcd3Config.CheckIfPresetIsType(sPresetDirs[i], file.Name,  sType, sShortcut))
									{
										clObj = pcd3Config.GetPresetObject(sPresetDirs[i],file.Name, id);
										if(clObj != null)
										{
											break;
										}
									}
								}
							}
						}
						catch
						{
							clObj = null;
						}
					}
					if(clObj != null)
					{
						break;
					}
				}
				if(clObj == null)
				{
					clObj = new PCD3Object();
					clObj.Init(defObj.PropList, pcd3Config.DefaultClientDevice.GblObjPropList, defObj.sShortcut, defObj.sType, sName, id);
				}
			}
			return(clObj);
		}
		#endregion
	}
}
