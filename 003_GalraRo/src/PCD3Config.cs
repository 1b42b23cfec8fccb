/*
 * Holds the editor's configuration state: default server and client device templates and object
 * definitions parsed from a configuration XML file, a working list of devices, preset folders, and
 * the simple/expert mode kept in an ini file. ReadConfigXML walks the XML once. It tracks which
 * section the reader is in, so each Property, Type and Shortcut value reaches the right owner, and
 * on success it fills the combo filter with every default object shortcut. The preset methods find
 * a named *.bnv file in a folder and pass a reader or target path to BACNetFile. The lookup
 * helpers scan DeviceList or the default object lists in order and return the first match.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DrataVan;

namespace GalraRo
{
	/// <summary>
	/// Parsing and lookups share this instance's state. CheckIfPresetIsType dereferences
	/// DefaultServerDevice, so ReadConfigXML must have met a ServerDevice element first.
	/// </summary>
	public class PCD3Config
	{
		#region member
		private TextCtrl          ctrlTexts			= new TextCtrl();
		/// <summary>
		/// Set by ReadConfigXML. ReadValueListXML opens this same path later.
		/// </summary>
		public  string            sXmlConfigFile 	= null;
		/// <summary>
		/// Null until ReadConfigXML meets a ServerDevice element; each such element replaces the
		/// previous device.
		/// </summary>
		public  PCD3Device        DefaultServerDevice;
		public  PCD3Device        DefaultClientDevice;
		/// <summary>
		/// Replaced by the text of a HelpFile element in the configuration XML; HelpFile prefixes
		/// it with AppPath.
		/// </summary>
		private string			  sHelpfile = "GalraRo.chm";	// Helpfile-Name in Helpfile-Folder
		/// <summary>
		/// Keeps the mode flag that SimpleMode exposes and ReadIni/WriteIni load and store.
		/// </summary>
		private ConfigGeneral     cgConfig          = new ConfigGeneral();
		/// <summary>
		/// Used by GetPresetDevice and GetPresetObject when they get an empty path, and by
		/// SavePresetFile for server templates. A file name is appended directly, so the value must
		/// end with a separator.
		/// </summary>
		public  string 			  sServerPresetPath	= "";
		/// <summary>
		/// Target folder of SavePresetFile for non-server templates; a file name is appended
		/// directly, as with sServerPresetPath.
		/// </summary>
		public  string 			  sProjectPresetPath= "";
		/// <summary>
		/// Full path of the project file; FileName, PrjName and PrjPath are all derived from it.
		/// </summary>
		public  string			  sPrjFile			="";
		public  string 			  sCPUPath			="";
		public  string            sClientObjType	="Client";
		/// <summary>
		/// Appended after an underscore to each object shortcut to form the client object's
		/// shortcut, so "AI" becomes "AI_CL".
		/// </summary>
		public  string            sClientObjShortcut="CL";
		public  PCD3Datalink      pcd3Datalink = new PCD3Datalink();
		
		/// <summary>
		/// Each Object element adds one entry here and one to DefClObjList, so both lists stay
		/// index-aligned.
		/// </summary>
		public  ArrayList         DefObjList		= new ArrayList();		// Available  Object-Properties from Config-Xml
		/// <summary>
		/// Entries carry the suffixed client shortcut, so lookups by shortcut here need the "_CL"
		/// form.
		/// </summary>
		public  ArrayList         DefClObjList		= new ArrayList();		// Available Client-Object-Properties from Config-Xml
		/// <summary>
		/// Searched by the server, client and duplicate helpers; a device counts as the server when
		/// its IsServer returns true.
		/// </summary>
		public  ArrayList		  DeviceList		= new ArrayList();      // Working-List of Devices for all Properties

		/**
		* Filter-Definition for combo-boxes
		* 
		* index of Displayed combobox item (depends on selected object)
		* this is an  array of shortcuts
		*/
		protected  ArrayList         FilterList		= new ArrayList();		
		/// <summary>
		/// Filled from the text of an Upload element in the configuration XML.
		/// </summary>
		public  string            sUpload           = "";		//Auto upload after build and save
		/// <summary>
		/// Filled from the text of a Disassembler element in the configuration XML.
		/// </summary>
		public  string            sDisassembler     = "";		//Disassembler path and name

	#endregion

	#region ChoiceValueType
		// Definition of content for a ComboBox
		public class ChoiceValueType
		{
			/// <summary>
			/// Set by ReadValueListXML from a matching WriteValue flag; tells the user of the entry
			/// whether sWriteVal applies.
			/// </summary>
			public bool  useWriteVal = false;
			/// <summary>
			/// A ComboBox shows an item through ToString, so the list displays sDispVal while
			/// sWriteVal stays hidden.
			/// </summary>
			public override string ToString() 
			{return (sDispVal);}

			public string sDispVal = "";
			public string sWriteVal = "";
		}
		#endregion

		public PCD3Config()
		{
		}

	#region properties
		public string FileName
		{	
			get
			{
				// For "/P/Prj/a.prj" this gives FileName "a.prj", PrjName "Prj" and PrjPath "/P/".
				if (string.IsNullOrEmpty(sPrjFile)) return "";
				return Path.GetFileName(sPrjFile);
			}
		}

		public string PrjName
		{	
			get
			{
				// Returns the name of the folder holding the project file, or empty when the path
				// has no directory part.
				if (string.IsNullOrEmpty(sPrjFile)) return "";
				string sDir = Path.GetDirectoryName(sPrjFile);
				if (string.IsNullOrEmpty(sDir)) return "";
				return Path.GetFileName(sDir);
			}
		}

		public string PrjPath
		{	
			get
			{
				// Goes two levels up from the file: the folder above the project folder, with a
				// trailing separator. A bare "a.prj" gives an empty string.
				if (string.IsNullOrEmpty(sPrjFile)) return "";
				string sDir = Path.GetDirectoryName(sPrjFile);
				if (string.IsNullOrEmpty(sDir)) return "";
				sDir = Path.GetDirectoryName(sDir);
				if (string.IsNullOrEmpty(sDir)) return "";
				return sDir + Path.DirectorySeparatorChar;
			}
		}

		public string AppPath
		{	
			get
			{
				// The application folder with a trailing separator.
				if (Application.ExecutablePath == "") return "";
				return Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar;
			}
		}

		/// <summary>
		/// Backed by cgConfig, so a change made here is what WriteIni persists.
		/// </summary>
		public bool SimpleMode
		{
			get {return cgConfig.bSimpleMode;}
			set {cgConfig.bSimpleMode = value;}
		}

		internal TextCtrl Texts 
		{
			get {return ctrlTexts;}
		}

		public ConfigGeneral ConfigGeneral 
		{
			get {return cgConfig;}
		}

		public string HelpFile 
		{
			// AppPath already ends with a separator, so this yields folder plus file name.
			get {return AppPath + sHelpfile;}
		}
		#endregion
		#region Ini-File-handling
		//---------------------------------------------------------
		//  ReadIni
		//
		// Read all config infos in Ini-file
		//---------------------------------------------------------
		public void ReadIni()
		{
			string sPath  = AppPath + @"\GalraRo.ini";
			// Any failure, including a missing ini file, is swallowed and leaves the current mode
			// untouched.
			try
			{
				// Code page 1252 matches the encoding WriteIni uses.
				using(StreamReader sr = new StreamReader(sPath, Encoding.GetEncoding(1252)))
				{
					string sLine = "";
					string sSection = "";
					char[] charsToTrim = {'[',']'};
					char[] splitChar = {'='};

					int nIndex = 0;
					while ((sLine = sr.ReadLine()) != null) 
					{
						nIndex++;
						sLine = sLine.Trim();
						if (sLine.Length != 0)
						{
							// A line starting with '[' switches the section; "[MainConfig]"
							// becomes "MainConfig". Lines starting with ';' are skipped as
							// comments.
							if (sLine[0] == '[')
							{
								sSection = sLine.Trim(charsToTrim);
							}
							else if (sLine[0] != ';')
							{
								switch(sSection)
								{
									case "MainConfig":
										// Splits on every '=' and uses only the first two parts;
										// "Mode = expert" gives key "Mode" and value "expert"
										// after trimming.
										string[] sKeyValue = sLine.Split(splitChar);
										if (sKeyValue != null && sKeyValue.Length > 1) 
										{
											switch(sKeyValue[0].Trim())
											{
												case "Mode":
													// The comparison ignores case. Only "expert" changes
													// the flag, and only to false, so any other value
													// leaves the mode as it already was.
													if (string.Compare(sKeyValue[1].Trim(),"expert", true) == 0)
														cgConfig.bSimpleMode = false;
													break;
											}
										}
										break;
								}
							}
						}
					}
				} 
			}catch(Exception)
			{
			}
		}

		//---------------------------------------------------------
		//  WriteIni
		//
		// Write all config infos in Ini-file
		//---------------------------------------------------------
		public void WriteIni()
		{
			string sPath  = AppPath + @"\GalraRo.ini";
			try
			{
				// false overwrites any existing file instead of appending.
				using(StreamWriter sw = new StreamWriter(sPath, false, Encoding.GetEncoding(1252)))
				{
					// Produces "Mode =simple" or "Mode =expert"; ReadIni trims both sides, so the
					// missing space after '=' does not matter.
					string sLine="Mode =";
					sw.WriteLine("[MainConfig]");
					sLine +=  cgConfig.bSimpleMode ? "simple" : "expert";
					sw.WriteLine(sLine);
				}
			}catch(Exception)
			{
			}
		}
		#endregion

		#region preset / ServerTemplate
		/// <summary>
		/// Loads the named preset both as a device and as an object (id -1) and compares its type
		/// and shortcut with the given pair. A device takes priority; the object is used for a file
		/// holding only a global list. Returns false when neither loads.
		/// </summary>
		public bool CheckIfPresetIsType(string sPath, string sFilename, string sType,  string sShortcut)
		{

			// The file is read in server mode only when the requested type equals the default
			// server device's type.
			PCD3Device pcd3Device = GetPresetDevice(sPath, sFilename, -1, sType == DefaultServerDevice.sType);
			PCD3Object pcd3Object = GetPresetObject(sPath, sFilename, -1);

			if (pcd3Device == null && pcd3Object == null)
				return false;

			string sDevType = "";
			string sDevShortcut = "";
			if (pcd3Device != null)
			{
				sDevType = pcd3Device.sType;
				sDevShortcut = pcd3Device.sShortcut;
			}
			else	// empty Config with only Global-List
			{
				sDevType = pcd3Object.sType;
				sDevShortcut = pcd3Object.sShortcut;
			}
			if (sDevType == sType && sDevShortcut == sShortcut)
				return true;
			else
				return false;
		}

		/**
		* Read Preset-Files
		* 
		* if server is true, physicalMemoryType is skipped
		*/
		public PCD3Device GetPresetDevice(string sPath, string sFilename, int nId, bool bServer)
		{
			PCD3Device pcd3Device = null;

			// An empty path falls back to the server preset folder; if that is empty as well, null
			// is returned without touching the disk.
			if (sPath == "")
			{
				sPath = sServerPresetPath;
			}
			if (sPath != "")
			{
				DirectoryInfo di = new DirectoryInfo(sPath);
				// The requested name must match a listed *.bnv file exactly, with case-sensitive
				// comparison, before the file is opened.
				FileInfo[] fi = di.GetFiles("*.bnv");
				foreach (FileInfo f in fi)
				{

					if (sFilename == f.Name)
					{
						StreamReader sr = null;
						try
						{
							// Path and name are concatenated, so sPath needs a trailing separator.
							sr = new StreamReader(sPath + sFilename, Encoding.GetEncoding(1252));

							BACNetFile bNetFile = new BACNetFile(this);
							pcd3Device = bNetFile.GetPresetDevice(sr, nId, bServer);
						}
						catch(Exception ex)
						{
							// A parse or read error is only traced; pcd3Device stays null and is
							// returned as such.
							Trace.WriteLine("GetPresetDevice(...)", ex.Message);
						}
						finally
						{
							if (sr != null)
								sr.Close();
						}
						// Returns after the first matching file, whether parsing succeeded or not.
						return pcd3Device;
					}	
				}
			}
			return null;
		}

		/// <summary>
		/// Same search as GetPresetDevice, but parses the file through BACNetFile as an object.
		/// </summary>
		public PCD3Object GetPresetObject(string sPath, string sFilename, int nId)
		{
			PCD3Object pcd3Object = null;

			if (sPath == "")
			{
				sPath = sServerPresetPath;
			}
			if (sPath != "")
			{
				DirectoryInfo di = new DirectoryInfo(sPath);
				FileInfo[] fi = di.GetFiles("*.bnv");
				foreach (FileInfo f in fi)
				{

					if (sFilename == f.Name)
					{
						StreamReader sr = null;
						try
						{
							sr = new StreamReader(sPath + sFilename, Encoding.GetEncoding(1252));

							BACNetFile bNetFile = new BACNetFile(this);
							pcd3Object = bNetFile.GetPresetObject(sr, nId);
						}
						catch(Exception ex)
						{
							Trace.WriteLine("GetPresetObject(...)", ex.Message);
						}
						finally
						{
							if (sr != null)
								sr.Close();
						}
						return pcd3Object;
					}	
				}
			}
			return null;
		}

		
		/// <summary>
		/// Returns false when the user declines to overwrite or any step throws, otherwise true.
		/// The folder is created if missing.
		/// </summary>
		public bool SavePresetFile(IWin32Window owner, object expItem, string sFilename, bool bServerTemplate)
		{
			bool bsuccess = true;

			try
			{
				string sPath = "";
				if (bServerTemplate)
					sPath = sServerPresetPath;
				else
					sPath = sProjectPresetPath;

				// does directory exist ?
				if (!System.IO.Directory.Exists(sPath))
				{
					// no, dann erstellen
					System.IO.Directory.CreateDirectory(sPath); 
				}

				// The folder path and file name are joined by plain concatenation, so the preset
				// folder fields must end with a separator.
				sPath += sFilename;
				// does file exist ?
				if (System.IO.File.Exists(sPath))
				{
					// Only an existing file triggers the question; anything but OK cancels without
					// writing.
					string sMsg = string.Format(Texts[TextCtrl.TextId.OVERWRITE_PRESET], sFilename);
					if (MessageBox.Show(owner, sMsg, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
						return false;
				}

				// try to save
				BACNetFile bNetFile = new BACNetFile(this);
				bNetFile.ExportPreset(owner, sPath, expItem);
				
			}catch(Exception ex)
			{
				// Errors are shown without an owner window, unlike the overwrite question.
				string sMsg = string.Format(Texts.GetText(TextCtrl.TextId.ERR_TEMPLATE_SAVE), ex.Message);
				MessageBox.Show(sMsg, Texts.GetText(TextCtrl.TextId.ERR_FILE_SAVE_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				bsuccess = false;
			}
			return bsuccess;
		}
		#endregion		//preset

		#region config-xml-file
		//
		// only for internal use
		//
		enum EnumXmlPos
		{
			/// <summary>
			/// Records which section the reader is in; it decides where Property, Type and Shortcut
			/// values are stored.
			/// </summary>
			None, ServerDev, ClientDev, Obj, GblObj
		}

		/*
		 * Read XML Configuration-File
		 * **/
		public bool ReadConfigXML(string sFile)
		{
			bool bsuccess = true;

			sXmlConfigFile	= sFile;

			try
			{
				XmlTextReader textReader = new XmlTextReader (sXmlConfigFile);
				// With no resolver, external DTDs and entities are not fetched while reading.
				textReader.XmlResolver = null;

				// Defaut-Object-Properties
				PCD3Object obj  = null;
				PCD3Object clObj= null;

				PCD3Property pcd3Prop  = null;
				// Default-Server-Device
				EnumXmlPos actPos = EnumXmlPos.None;

				// Holds the name of the last recognised leaf element. The next text node is routed
				// by it and then it is cleared, so text under other elements is ignored.
				string sCurrentXmlID="";
				//
				// Read config-xml
				//
				while (textReader.Read())
				{

					switch (textReader.NodeType)
					{
						case XmlNodeType.Element: // The node is an element.
							switch(textReader.Name)
							{
								case "PropertySetup":	// Root
									break;
								case "Version":			// Versions
									break;
								case "Plugin":			// Allowed Plugins
									break;

									// Device (Root-node) -------------
								case "ServerDevice":
									DefaultServerDevice = new PCD3Device();
									actPos = EnumXmlPos.ServerDev;
									break;
								case "ClientDevice":
									DefaultClientDevice = new PCD3Device();
									actPos = EnumXmlPos.ClientDev;
									break;
								case "ObjList":
									break;


									// Objekt
								case "Object":
									// Each Object creates a paired server and client definition at
									// the same index in both lists; later Type and Shortcut text
									// goes to both.
									obj = new PCD3Object();
									clObj = new PCD3Object();

									DefObjList.Add(obj);
									DefClObjList.Add(clObj);

									actPos = EnumXmlPos.Obj;
									break;
								case "GblPropList":
									actPos = EnumXmlPos.GblObj;
									break;

									// Property-----------------------		
								case "Property":
									// The new property is attached according to the current
									// section. Global properties go to DefaultServerDevice, so
									// ServerDevice must appear before GblPropList in the XML.
									pcd3Prop = new PCD3Property();
									if (actPos == EnumXmlPos.ServerDev)
										DefaultServerDevice.AddProperty(pcd3Prop);
									else if (actPos == EnumXmlPos.ClientDev)
										DefaultClientDevice.AddProperty(pcd3Prop);
									else if (actPos == EnumXmlPos.Obj)
										obj.AddProperty(pcd3Prop);
									else if (actPos == EnumXmlPos.GblObj)
										DefaultServerDevice.AddGblObjProp(pcd3Prop);
									else
										Trace.WriteLine("ReadConfigXML(...)", "can't handle Property");
									break;
								// Client-only properties are accepted only inside an Object and
								// are attached to the client definition alone.
								case "ClientProperty":
									pcd3Prop = new PCD3Property();
									if (actPos == EnumXmlPos.Obj)
										clObj.AddProperty(pcd3Prop);
									else
										Trace.WriteLine("ReadConfigXML(...)", "can't handle Property");
									break;
									
								
									//Id Values
								case "Name":
								case "Type":
								case "Flags":
								case "Definition":
								case "Shortcut":
								case "Format":
								case "Info":
								case "ConfigFormat":
								case "ConfigSubversion":
								case "UserVersion":
								case "EDEKey":
								case "NoFormatFlags":
								case "NoClientFormatFlags":
								case "PostEdit":
								case "Client":
								case "SymbolType":
								case "Group":
								case "HelpFile":
								case "Upload":
								case "Disassembler":
									sCurrentXmlID = textReader.Name;
									break;
							}
							break;
						case XmlNodeType.Text: //Display the text in each element.
						{
							switch (sCurrentXmlID)
							{
								case "Name":
									// Property-level values go to the most recently created
									// property; text of this kind before any Property would throw
									// and make the whole read return false.
									pcd3Prop.sName = textReader.Value;
									break;
								case "Type":		//Device/Object Type
									if	(actPos == EnumXmlPos.ServerDev)	// Device
										DefaultServerDevice.sType = textReader.Value;
									else if	(actPos == EnumXmlPos.ClientDev)		// Client-Device
										DefaultClientDevice.sType = textReader.Value;
									else if (actPos == EnumXmlPos.Obj)			// Object
									{
										obj.sType = textReader.Value;
										clObj.sType = textReader.Value;
									}
									break;
								case "Flags":
									pcd3Prop.AddFlag(textReader.Value,null);
									break;
								case "Definition":
									pcd3Prop.DefinitionList.Add(textReader.Value);
									break;
								case "Shortcut":
									if	(actPos == EnumXmlPos.ServerDev)	// Device
										DefaultServerDevice.sShortcut = textReader.Value;
									else if	(actPos == EnumXmlPos.ClientDev)		// Client-Device
										DefaultClientDevice.sShortcut = textReader.Value;
									else if (actPos == EnumXmlPos.Obj)			// Object
									{
										obj.sShortcut = textReader.Value;
										// The client shortcut gets the "_" plus sClientObjShortcut
										// suffix, e.g. "AI" becomes "AI_CL".
										clObj.sShortcut = textReader.Value + "_" + sClientObjShortcut;												
									}
									break;
								case "Format":	// may be [Format|Parameters]
								{
									char[] charSplit = {'|',';',','};
									// Splits at the first '|', ';' or ',' into at most two parts:
									// "INT|Min:0:Max:100" gives format "INT" and parameters
									// "Min:0:Max:100".
									string[] sParam = textReader.Value.Split(charSplit, 2);
									pcd3Prop.sFormat	= sParam[0];
									if (sParam.Length == 2)
									{
										// we have child-data
										EnumFormat eFormat = (EnumFormat) Enum.Parse(typeof(EnumFormat), sParam[0], true);
										switch (eFormat)
										{
											case EnumFormat.CHOICE_XML:
												pcd3Prop.sXmlList	= sParam[1];
												break;
											case EnumFormat.DIALOG:
												Type tDialogType = typeof(DrataVan.DataType);
												pcd3Prop.DialogType = 0;
												// The parameter is either a bare DataType name or
												// Name(a,b). For "Name(a,b)" the type part is "Name"
												// and sDialogParam becomes "a,b". An unknown name
												// leaves DialogType at 0.
												if (Enum.IsDefined(tDialogType, sParam[1])) 
												{
													pcd3Prop.DialogType = (DataType) Enum.Parse(tDialogType, sParam[1], true);
												}
												else
												{
													int nPos = sParam[1].IndexOf("(");
													if (nPos > -1)
													{
														string   sTypeStr = sParam[1].Substring(0,nPos);
														// Removing the type name leaves "(a,b)", and
														// trimming the parentheses leaves the values.
														string	 sTypeParams = sParam[1].Replace(sTypeStr, "");
														string	 sParamValues = sTypeParams.Trim(new Char[]{'(',')'});
												
														if (Enum.IsDefined(tDialogType, sTypeStr)) 
														{
															pcd3Prop.DialogType = (DataType) Enum.Parse(tDialogType, sTypeStr, true);
															pcd3Prop.sDialogParam = sParamValues;
														}
													}
												}
												break;
											default:
											{
												// Format with interval parameters
												pcd3Prop.DialogType = 0;
												// Interval parameters apply only when the property's
												// value type is one of the numeric formats below;
												// other formats ignore them.
												EnumFormat eValueType = pcd3Prop.ValueType(false);
												switch (eValueType)
												{
													case EnumFormat.INT:
													case EnumFormat.UINT:
													case EnumFormat.UINTNN:
													case EnumFormat.REAL:
													case EnumFormat.UREAL:
													{
														string sParams = sParam[1];
														// SetInterval-Values
														char[] splitChar = {':'};
														// Tokens split on ':' act as a small grammar: a
														// number after "Max" sets maxval and a number after
														// "Min" sets minval. "Min:0:Max:100" gives minval 0
														// and maxval 100.
														string[] values = sParams.Split(splitChar);
														if (values == null || values.Length <= 0)
															break;

														bool bMinHeadSet = false;
														bool bMaxHeadSet = false;
														foreach(string value in values)
														{
															if (value.Trim() == "Max")
															{
																bMaxHeadSet = true;
															}
															else if (value.Trim() == "Min")
															{
																bMinHeadSet = true;
															}
															else
															{
																double d;
																if (double.TryParse(value.Trim(), out d))
																{
																	// When both headers precede one number, as in
																	// "Max:Min:5", it becomes minval. A number with no
																	// header is ignored, and both flags reset after each
																	// number.
																	if (bMaxHeadSet && !bMinHeadSet)
																		pcd3Prop.maxval = d;
																	else if (bMinHeadSet)
																		pcd3Prop.minval = d;
																}
																bMinHeadSet = bMaxHeadSet = false;
															}
														}
														break;
													}
												}
												break;
											}
										}
									}
									else
									{
										// Format without parameters
										pcd3Prop.DialogType = 0;
										// Without parameters, only DATE and TIME get a dialog
										// type, and only if DataType defines those names.
										EnumFormat eFormat = pcd3Prop.ValueType(false);
										switch (eFormat)
										{
											case EnumFormat.DATE:
												if (Enum.IsDefined(typeof(DrataVan.DataType), "Date"))
													pcd3Prop.DialogType = DataType.Date;
												break;
											case EnumFormat.TIME:
												if (Enum.IsDefined(typeof(DrataVan.DataType), "Time"))
													pcd3Prop.DialogType = DataType.Time;
												break;
											default:
												pcd3Prop.DialogType = 0;
												break;
										}
									}
									break;
								}
								
								case "Info":
									pcd3Prop.sInfo = textReader.Value;
									break;
								// Config-Format
								case "EDEKey":
									pcd3Prop.edeField = textReader.Value;
									break;
								case "NoFormatFlags":
									pcd3Prop.sNoFormatFlags = textReader.Value;
									break;
								case "NoClientFormatFlags":
									pcd3Prop.sNoClientFormatFlags = textReader.Value;
									break;
								case "PostEdit":
									pcd3Prop.sPostEdit = textReader.Value;
									break;
								case "ConfigFormat":
									// The version found is recorded first. On a mismatch the user
									// decides: No aborts the read with false and skips FilterAll,
									// Yes continues.
									sVerInfo.cConfigFormatFound= textReader.Value.Trim();
									if (String.Compare(textReader.Value.Trim(), sVerInfo.cConfigFormat.Trim()) != 0)
									{	
										string sMsg = string.Format(Texts.GetText(TextCtrl.TextId.ERR_WRONG_CONFIG_VERSION),textReader.Value, sVerInfo.cConfigFormat);
										if (MessageBox.Show(sMsg, Texts.GetText(TextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
											return false;
										else
											sVerInfo.cConfigFormatFound= textReader.Value.Trim();
									}
									break;
								case "ConfigSubversion":
									sVerInfo.cConfigSubersion   = textReader.Value.Trim();
									break;
								case "UserVersion":
									sVerInfo.cUserVersion   = textReader.Value.Trim();
									break;
								case "HelpFile":
									sHelpfile   = textReader.Value;
									break;
								case "Client":
									// Outside the global list, the current property is also passed
									// to the paired client definition.
									pcd3Prop.sClientMode   = textReader.Value.Trim();
									if	(actPos != EnumXmlPos.GblObj)
										clObj.AddProperty(pcd3Prop);
									break;
								case "SymbolType":
									// Converted to a filter value by
									// OpenSymbolDlg.ParseSymbolFlags.
									pcd3Prop.nSymbolFilter = OpenSymbolDlg.ParseSymbolFlags(textReader.Value);
									break;
								case "Group":
									pcd3Prop.GroupList.Add(textReader.Value);
									break;
								case "Upload":
									sUpload = textReader.Value;
									break;
								case "Disassembler":
									sDisassembler = textReader.Value;
									break;
							}
							sCurrentXmlID="";
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception ends the read; elements already parsed stay in the lists.
				Trace.WriteLine("ReadConfigXML(...)", ex.Message);
				bsuccess  = false;
			}
			// FilterAll appends without clearing, so loading again adds each shortcut once more.
			if (bsuccess)
				FilterAll();
			return bsuccess;
		}
		
		//
		//
		// read selected list from Extra-File
		//
		// <Ident>AO|v154_13</Ident>
		// <Value>--,None
		// Normal,Normal96k
		// High,High96k
		// Error,Error96k</Value>
		
		public ArrayList ReadValueListXML(string sFile, string sObjShortCut, string sName)
		{
			// Ident texts of the form "Obj|Name" build a set of keys until a Value arrives.
			// Consecutive Idents accumulate, and the first Ident after a Value starts a new set. A
			// key matches when its name equals sName and its object part equals sObjShortCut or is
			// "*".
			ArrayList tmpList = new ArrayList();

			try
			{
				XmlTextReader textReader = new XmlTextReader (sXmlConfigFile);
				textReader.XmlResolver = null;
				ArrayList   arFirst  = new ArrayList();
				ArrayList   arSecond = new ArrayList();		

				bool bFoundIdent = false;
				bool bFoundValue = false;
				bool bBoolStart  = false;
				bool bFoundWrite = false;
				bool bWriteFlag  = false;
				
				while (textReader.Read())
				{
					switch (textReader.NodeType)
					{
						case XmlNodeType.Element: // Endknoten.
							switch(textReader.Name)
							{
							case "Ident":
								bFoundIdent = true;
								break;
							case "Value":
								bFoundValue = true;
								break;
							case "WriteValue":
								bFoundWrite = true;
								break;
							}
							break;
						case XmlNodeType.Text: //Display the text in each element.
							if (bFoundIdent)
							{
								if (bBoolStart	!= true)
								// delete old list
								{
									arFirst.Clear();
									arSecond.Clear();
								}
								bBoolStart=true;
								// the sign "|" must be inside parameters !!!!!!!

								char[] charSplit = {'|'};
								// "AO|v154_13" splits into object part "AO" and name "v154_13";
								// fewer than two parts are only traced.
								string[] sParam = textReader.Value.Split(charSplit);
								if (sParam.GetLength(0) >= 2)
								{
									arFirst.Add(sParam[0]);
									arSecond.Add(sParam[1]);
								}
								else
									Trace.Write("ReadValueListXML(...) wrong Ident Format '*|Property'");

								bFoundIdent = false;
							}
							else if (bFoundValue)
							{
								bBoolStart=false;
								for(int i =0; i<arSecond.Count; i++)
								{
									if (sName == arSecond[i].ToString() && (sObjShortCut == arFirst[i].ToString() || arFirst[i].ToString()=="*"))
									{
										ChoiceValueType cValue = new ChoiceValueType();

										// save Display and Write-Value combined with ","
										char[] charSplit = {','};
										// Only the first two comma-separated parts are used, and
										// "@@" in them turns back into a comma. "a@@b,c" displays
										// "a,b" and writes "c"; a single part serves as both
										// values.
										string[] sVal = textReader.Value.Split(charSplit);
										if (sVal.GetLength(0) >= 2)
										{
											cValue.sDispVal = sVal[0].Replace("@@",",");			// display value
											cValue.sWriteVal= sVal[1].Replace("@@",",");			// value written to device
										}
										else if (sVal.GetLength(0) == 1)
										{
											cValue.sDispVal = sVal[0].Replace("@@",",");			// display value
											cValue.sWriteVal= sVal[0].Replace("@@",",");			// value written to device
										}
										else
										{
											cValue.sDispVal = "";
											cValue.sWriteVal= "";
										}
										// Takes the current flag. A matching WriteValue sets it
										// and nothing in this method clears it, so it must come
										// before the Value and stays on for every later entry.
										cValue.useWriteVal = bWriteFlag;
										tmpList.Add(cValue);		//add to list
									}
								}
								bFoundValue = false;
							}
							else if (bFoundWrite)
							{
								bFoundWrite = false;
								for(int i =0; i<arSecond.Count; i++)
								{
									if (sName == arSecond[i].ToString() && (sObjShortCut == arFirst[i].ToString() || arFirst[i].ToString()=="*"))
									{
										// Only the exact texts "true" or "TRUE" set the flag.
										if (textReader.Value == "true" || textReader.Value == "TRUE")
											bWriteFlag = true;
									}
								}
							}
							break;
					}
				}
			}
			catch(Exception ex)
			{
				// Errors are traced and the entries collected so far are still returned.
				Trace.WriteLine("ReadValueList(...)", ex.Message);
			}

			return tmpList;
		}
		#endregion

		#region device / object helper
		/*
		 * get selected server-device
		 */
		public PCD3Device GetServerDevice()
		{
			// Returns the first device reporting IsServer, or null when the list holds none.
			foreach (PCD3Device dev in DeviceList)
			{
				if (dev.IsServer())
					return dev;
			}
			return null;
		}

		public bool CheckIfServerExist()
		{
			foreach (PCD3Device dev in DeviceList)
			{
				if (dev.IsServer())
					return true;
			}
			return false;
		}
		//
		// Selected client-device
		//
		public PCD3Device GetClientDevice(int nID)
		{
			foreach (PCD3Device dev in DeviceList)
			{
				// Server devices are skipped even if their id matches.
				if (dev.nID == nID && !dev.IsServer())
					return dev;
			}
			return null;
		}
		
		//
		// Build Object-Address
		//
		public string BuildObjAddr(int nID, string sShortcut)
		{
			// Joins shortcut and id with a space; BuildObjAddr(5, "AI") gives "AI 5".
			return sShortcut + " " + nID;
		}
		
		public bool CheckIfDevExist(PCD3Device devSelf, int nID)
		{
			foreach (PCD3Device dev in DeviceList)
			{
				// The comparison is by reference, so devSelf is excluded while any other device
				// with the same id, server or client, counts.
				if (dev.nID == nID && devSelf != dev)
					return true;
			}
			return false;
		}

		public bool CheckIfObjExist(PCD3Device dev, PCD3Object objSelf, string sAddr, string sName)
		{
			foreach (PCD3Object obj in dev.ObjList)
			{
				//ignore self
				if (objSelf != null && objSelf == obj)
					continue;
				
				// An object clashes when its address matches, or on the server when its name
				// matches. objSelf is skipped by reference so an edited object does not clash with
				// itself.
				if (BuildObjAddr(obj.nID,obj.sShortcut) == sAddr || 
					// test name for server (BACNET ID will be dynamically assigned)
					(dev.IsServer() && obj.sName == sName)
					)
				{
					return true;
				}
			}
			return false;
		}

		public PCD3Object GetIfObjExist(PCD3Device dev, PCD3Object objSelf, string sAddr, string sName)
		{
			foreach (PCD3Object obj in dev.ObjList)
			{
				//ignore self
				if (objSelf != null && objSelf == obj)
					continue;
				
				// Same test as CheckIfObjExist, returning the first clashing object instead of a
				// flag.
				if (BuildObjAddr(obj.nID,obj.sShortcut) == sAddr || 
					// test name for server (BACNET ID will be dynamically assigned)
					(dev.IsServer() && obj.sName == sName)
					)
				{
					return obj;
				}
			}
			return null;
		}

		public void AddDevice(PCD3Device aDevice)
		{
			if(aDevice != null)
				DeviceList.Add(aDevice);
		}

		public void DelDevice(int nID)
		{
			// nID is a list index here, not a device id; an index outside the list throws.
			DeviceList.RemoveAt(nID);
		}
		
		public void DelDevice(PCD3Device rdevice)
		{
			// Removes the first occurrence; an absent device leaves the list unchanged.
			if (DeviceList.Contains(rdevice))
				DeviceList.Remove(rdevice);
		}

		public PCD3Object GetDefObjFromShortcut(string sShortcut)
		{
			// Returns the first definition whose shortcut matches exactly; null when none does.
			for (int i=0, nc = DefObjList.Count; i < nc; i++)
			{
				string sShort = ((PCD3Object)DefObjList[i]).sShortcut;
				if (sShort == sShortcut)
					return (PCD3Object)DefObjList[i];
			}
			return null;
		}

		public PCD3Object GetDefClObjFromShortcut(string sShortcut)
		{
			// Client shortcuts carry the suffix, so the argument must be in the "AI_CL" form.
			for (int i=0, nc = DefClObjList.Count; i < nc; i++)
			{
				string sShort = ((PCD3Object)DefClObjList[i]).sShortcut;
				if (sShort == sShortcut)
					return (PCD3Object)DefClObjList[i];
			}
			return null;
		}

		public PCD3Object GetDefObjFromType(string sType)
		{
			for (int i=0, nc = DefObjList.Count; i < nc; i++)
			{
				string sTp = ((PCD3Object)DefObjList[i]).sType;
				if (sTp == sType)
					return (PCD3Object)DefObjList[i];
			}
			return null;
		}

		public PCD3Object GetDefClObjFromType(string sType)
		{
			for (int i=0, nc = DefClObjList.Count; i < nc; i++)
			{
				string sTp = ((PCD3Object)DefClObjList[i]).sType;
				if (sTp == sType)
					return (PCD3Object)DefClObjList[i];
			}
			return null;
		}
		//
		// Filter-Methods
		//
		public void FilterAll()
		{
			foreach(PCD3Object obj in DefObjList)
				FilterAdd(obj.sShortcut);        
		}

		public void FilterNone()
		{
			FilterList.Clear();
		}

		public void FilterAdd(object sShort)
		{
			// FilterContains compares entries with Equals, so entries added here should be
			// shortcut strings.
			FilterList.Add(sShort);
		}

		public int FilterCount()
		{
			return FilterList.Count;
		}

		public bool FilterContains(object sShort)
		{
			return FilterList.Contains(sShort);
		}

		public bool CheckUserKey()
		{
			// Looks for USER.KEY one folder above the application folder.
			string sPath  = AppPath + @"..\USER.KEY";
			try
			{
				using(StreamReader sr = new StreamReader(sPath, Encoding.GetEncoding(1252)))
				{
					string sLine = "";
					string sSection = "";
					char[] charsToTrim = {'[',']'};
					char[] splitChar = {'='};

					int nIndex = 0;
					while ((sLine = sr.ReadLine()) != null) 
					{
						nIndex++;
						sLine = sLine.Trim();
						if (sLine.Length != 0)
						{
							if (sLine[0] == '[')
							{
								sSection = sLine.Trim(charsToTrim);
							}
							else if (sLine[0] != ';')
							{
								switch(sSection)
								{
									case "User":
										string[] sKeyValue = sLine.Split(splitChar);
										if (sKeyValue != null && sKeyValue.Length > 1) 
										{
											switch(sKeyValue[0].Trim())
											{
												// The first UserName under a [User] section is
												// stored in sVerInfo.cUserName and ends the check
												// with true.
												case "UserName":
													sVerInfo.cUserName = sKeyValue[1].Trim();
													return true;
											}
										}
										break;
								}
							}
						}
					}
				}
				// A readable file without a UserName also counts as success.
				return true;	//OK
			}
			catch
			{
				// Only a failure to open or read the file shows the error and returns false.
				MessageBox.Show(Texts[TextCtrl.TextId.NO_USER_KEY], Texts[TextCtrl.TextId.ERROR_HEAD], MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
		#endregion		//device / object helper
	}
}
