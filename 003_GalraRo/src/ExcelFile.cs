using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace GalraRo
{
	/// <summary>
	/// Exports the project to one semicolon-separated file per object type and imports edited files
	/// back. Server and client devices use separate file sets, marked by "srv" or "cln" in the file
	/// name.
	/// </summary>
	public class ExcelFile
	{		      
		/// <summary>
		/// csv-Seperator
		/// </summary>
		protected string EXCSep = ";";

        /// <summary>
        /// Reference to the Configuration
        /// </summary>
        protected PCD3Config pcd3Config;

		/// <summary>
		/// Flag for the OBJECT Column
		/// </summary>
		private string sObjectHead = "OBJECT";		

		/// <summary>
		/// Path of the Export Import folders
		/// </summary>
		private string sPathName = "";

		/// <summary>
		/// Default/Start of the File Name
		/// </summary>
		private string sFileStart = "";

        /// <summary>
        /// Internal file entry: writer or reader plus the header columns
        /// </summary>
		private class ObjectFile
		{
			/// <summary>
			/// Only one of sw and sr is set, depending on which constructor was used. Export uses
			/// the writer and Import uses the reader.
			/// </summary>
			public System.IO.StreamWriter sw;
			public System.IO.StreamReader sr;
			/// <summary>
			/// These are the column names in file order. WriteObject2File and WriteObjects2TempFile
			/// rely on the same index into head matching the same column in a row.
			/// </summary>
			public ArrayList head;

			public ObjectFile(System.IO.StreamWriter s)
			{
				sw = s;
				head = new ArrayList ();
			}
			public ObjectFile(System.IO.StreamReader r)
			{
				sr = r;
				head = new ArrayList ();
			}
		} 
		
        /// <summary>
        /// Public Constructor
        /// </summary>
        /// <param name="config">Reference to the Document</param>
		public ExcelFile(PCD3Config config)
		{
			pcd3Config = config;
			string fileStart = pcd3Config.FileName;
			// Only the last extension is removed. For example, "plant.v2.cfg" becomes "plant.v2",
			// and the name has no extension if it contains no dot.
			if (fileStart.LastIndexOf(".") > -1)
				fileStart = fileStart.Substring(0,fileStart.LastIndexOf("."));
			// {0} takes "srv" or "cln" and {1} takes the type shortcut. For example,
			// "plant_srv_AI.csv".
			sFileStart = fileStart + "_{0}_{1}.csv";								
		}
        		   		
		/// <summary>
		/// Fill array up with Separator chars (must be added, if array is incomplete)
		/// </summary>
		/// <param name="str">original string</param>
		/// <param name="t">number of separator that must be added</param>
		/// <returns></returns>
		private string FillWithSeps(string str, int t) 
		{
			string rc = str;

			// Only the first character of EXCSep is used as the split character, so a
			// multi-character separator would be split wrongly.
			char[] charSeparators = new char[]{EXCSep[0]};
			String[] strarr = str.Split(charSeparators);
			if (strarr != null)
			{
				// A string with no separator splits into one field. For example, "a;b" with t = 4
				// gets two separators added and becomes "a;b;;".
				for(int i = strarr.Length; i < t;i++)
				{
					rc += EXCSep;
				}
			}
			return rc;
		}				
	
		/// <summary>
		/// Get the file of the list stored under the given shortcut
		/// </summary>
		/// <param name="sShortcut">Index into List</param>
		/// <param name="list">List of Files</param>
		/// <returns>File (Type ExcelFile.ObjectFile)</returns>
		private	ObjectFile GetObjectFile(string sShortcut, SortedList list)
		{
			// A shortcut that is not in the list gives null. Callers must handle a null file.
			object l = list[sShortcut];		
			if (l is ObjectFile) 
				return ((ObjectFile)l);
			return(null);	
		}

		/// <summary>
		/// Get the property which definitionlist contains the string of either Device or Object property list
		/// </summary>
		/// <param name="definition">the definition string</param>
		/// <param name="obj">Object that contains the property list</param>
		/// <returns>PCD3Property object found in Property List</returns>
		private PCD3Property GetProperty(string definition, object obj) // type of property must be the same!
		{
			if (obj is PCD3Device)
				return (obj as PCD3Device).GetProperty (definition);
			if (obj is PCD3Object)
				return (obj as PCD3Object).GetProperty (definition);
			return null;
		}		

		/// <summary>
		/// Build up the first line in the excel file (the Header)
		/// </summary>
		/// <param name="objref">Server or Client Object</param>
		/// <param name="list">List of PCD3 Client/Server Devices/Objects</param>
		/// <param name="bSrv">Server Device?</param>
		private void BuildExportFile (object objref, ref SortedList list, bool bSrv) // alle Objektdefinitionen in einem excel file zusammenfassen
		{				
			System.IO.StreamWriter sw = null;
			string itmp = "";	
			ArrayList plist = null;
			ArrayList gblList = null;
			string srvclnString = "srv";
			// The same header layout is used for server and client, and only the file name prefix
			// differs.
			if (!bSrv)
				srvclnString = "cln";
			
			if (objref is PCD3Device)
			{
                PCD3Device dobj = objref as PCD3Device;
                itmp = dobj.sShortcut;	
                plist = dobj.PropList;	
			}
			else if (objref is PCD3Object)
			{
                PCD3Object pobj = objref as PCD3Object;
                itmp = pobj.sShortcut;
                plist = pobj.PropList;
				// Object files also get the global object properties of the default device,
				// appended after the object's own columns.
				if (bSrv)
					gblList = pcd3Config.DefaultServerDevice.GblObjPropList;
				else
					gblList = pcd3Config.DefaultClientDevice.GblObjPropList;
			}
			else
				return;				
																										
			// This opens a new writer and overwrites any existing file. The writer stays open
			// until Export closes it through the list.
			sw = new System.IO.StreamWriter (sPathName+String.Format(sFileStart,srvclnString,itmp), false, Encoding.GetEncoding(1252));	// Western European WindowsCode (ANSI)
			ObjectFile oFile = new ObjectFile (sw);
	
			string tmp = sObjectHead + EXCSep; // Kopfdefinition des TmpFiles - immer normale Properties		
			oFile.head.Add (sObjectHead);

			// The second column is "object-name" for server files and "clobject-name" for client
			// files. Import reads this column name back from the header.
			tmp += (bSrv ? "object-name" + EXCSep : "clobject-name" + EXCSep); // if we are inside the cln file clobject-name has to be referred if present
			if (bSrv)
				oFile.head.Add ("object-name");
			else
				oFile.head.Add ("clobject-name");

			if (plist != null)
			{
				foreach(PCD3Property prop in plist)
				{
					// A property whose definition list is empty gets no column. Only its first
					// definition string is used as the header.
					if ((prop.DefinitionList != null) && (prop.DefinitionList.Count > 0))
					{
						oFile.head.Add(prop.DefinitionList[0].ToString());
						tmp = tmp + prop.DefinitionList[0].ToString()+EXCSep;
					}
				}				
			}
			if (gblList != null)
			{
				foreach(PCD3Property gbl in gblList)
				{
					if ((gbl.DefinitionList != null) && (gbl.DefinitionList.Count > 0))
					{
						oFile.head.Add(gbl.DefinitionList[0].ToString());
						tmp = tmp + gbl.DefinitionList[0].ToString()+EXCSep; 											
					}
				}								
			}

			// This removes the trailing separator, so a header line does not end with ";".
			tmp = tmp.TrimEnd(EXCSep[0]);

			sw.WriteLine(tmp);			
														
			// SortedList.Add throws if two defaults share the same shortcut, and in that case the
			// writer that was just opened stays open.
			list.Add(itmp.ToString(),oFile); // adding header object to array list
		} 
			
		/// <summary>
		/// Write Objects to File
		/// </summary>
		/// <param name="objref">Client/Server Device or Object</param>
		/// <param name="list">List of client/server devices/objects</param>
		private void WriteObject2File (object objref, SortedList list)
		{
			ObjectFile oFile = null;
			
			bool bSrv = false;		// server device?
			string sSheet = "";		// index shortcut
			string bacnetID = "";	// bacnetID+object type from shortcut
			string sName = "";		// Object name
			
			if (objref is PCD3Device)
			{
                PCD3Device dobj = objref as PCD3Device;
				bSrv = dobj.IsServer();
				sSheet = dobj.sShortcut;				
				// Server IDs have the form "[SC n]". Client IDs are prefixed with the device
				// number. For example, device 5 with object AI 3 gives "[5.AI 3]".
				if (dobj.IsServer())
					bacnetID = "[" + dobj.sShortcut + " " + dobj.nID + "]";
				else
					bacnetID = "["+dobj.nID + "."+dobj.sShortcut+" "+dobj.nID+"]";
				sName = dobj.sName;
				foreach(PCD3Object po in dobj.ObjList) // objects of device -- Recursive!
				{
					WriteObject2File(po, list);
				}
			}
			else if (objref is PCD3Object)
			{
				PCD3Object pobj = objref as PCD3Object;
				bSrv = pobj.Device.IsServer ();
				sSheet = pobj.sShortcut;
				if (pobj.Device.IsServer())
					bacnetID = "["+pobj.ObjTypeShortCut+" " + pobj.nID + "]";					
				else
					bacnetID = "["+pobj.Device.nID + "."+pobj.ObjTypeShortCut+" "+pobj.nID+"]";
				sName = pobj.sName;				
			}
			else 
				return; // should never happen

			// Rows whose shortcut has no header file are dropped without any message.
			oFile = GetObjectFile (sSheet, list);
							
			string str = bacnetID + EXCSep + sName + EXCSep; // write bacnetID and objectname											
			if (oFile == null)
				return;			
			
			PCD3Property prop = null;
			foreach(string head in oFile.head)
			{
				// These columns are skipped because the ID and name were already written. For
				// clients, "object-name" stays as a data column, but "clobject-name" is still
				// skipped.
				if ((head != "OBJECT") && (head != "clobject-name") && ((!bSrv) ||  (head != "object-name"))) 
				{																				
					prop = GetProperty (head, objref);					
					// A value of "---" or a missing property leaves the cell empty. The separator
					// is still added so the columns stay aligned.
					if ((prop != null) && ( prop.oValue.ToString() != "---")) 
					{
						str =  str + prop.oValue.ToString () + " " + BACNetFile.BuildPropFlagsString (prop, bSrv);
					}										
                    str += EXCSep;
				}
			}			
			// Trailing empty cells are removed. FillWithSeps can pad a row back out to the header
			// width.
			str = str.TrimEnd(EXCSep[0]);
			oFile.sw.WriteLine(str);
						
		}	
				
		/// <summary>
		/// Export Function
		/// </summary>
		/// <param name="owner">Parent window</param>
		/// <returns>Success?</returns>
		public bool Export(IWin32Window owner)
		{
			bool bRet = true;
			
            // A relative project path produces a leading backslash. The "." prefix makes it
            // relative to the current directory.
            sPathName = pcd3Config.PrjPath.TrimEnd('\\') + "\\" + pcd3Config.PrjName + "\\excel";
			if (sPathName.StartsWith("\\"))
				sPathName = "."+ sPathName; 

			try 
			{
				// Failures are ignored here. If the folder cannot be created, the StreamWriter
				// constructor throws later, and Export does not catch that exception.
				System.IO.Directory.CreateDirectory(sPathName);
			}
			catch (Exception exc)
			{
				string dummy = exc.Message;
			}
			sPathName += "\\";

			SortedList slist = new SortedList (); // Binaersuche
			
			// Headers must exist before any rows are written, because WriteObject2File looks up
			// files that were opened here.
			BuildExportFile(pcd3Config.DefaultServerDevice, ref slist, true);			
			foreach (PCD3Object o in pcd3Config.DefObjList)
				BuildExportFile(o, ref slist, true);
            
			PCD3Device dev = pcd3Config.GetServerDevice(); // dev block fuellen usw.
			// xls data device ausgeben
			if (dev != null)
				WriteObject2File (dev, slist);

			SortedList clslist = new SortedList (); // Binaersuche
			BuildExportFile(pcd3Config.DefaultClientDevice, ref clslist, false);
			foreach (PCD3Object o in pcd3Config.DefClObjList)
				BuildExportFile(o, ref clslist, false);

			foreach (PCD3Device dev1 in pcd3Config.DeviceList)
			{
				if (!dev1.IsServer())
				{
					// dev block fuellen usw.
					// xls data device ausgeben
					WriteObject2File (dev1, clslist);
				}
			}				
			
			// This turns "plant_{0}_{1}.csv" into "plant_{0}.txt". For example, it produces
			// "plant_DataLink.txt".
			string sName = sFileStart.Replace ("_{1}","").Replace (".csv", ".txt"); // replace _sc.csv and extender by .txt
			using (StreamWriter dlwriter = new StreamWriter (sPathName + String.Format(sName, "DataLink"), false, System.Text.Encoding.GetEncoding(1252)))
			{
				BACNetFile.ExportDataLink (dlwriter, pcd3Config);
			}

			// The object writers are flushed only here. If an exception is thrown earlier, the
			// files are left open and possibly incomplete.
			foreach (DictionaryEntry de in slist)
			{
				if (de.Value is ObjectFile)
					((ObjectFile)(de.Value)).sw.Close ();
			}

			foreach (DictionaryEntry de in clslist)
			{
				if (de.Value is ObjectFile)
					((ObjectFile)(de.Value)).sw.Close ();
			}			

			return bRet;
		}		

		
		/// <summary>
		/// Build up the Import Array List and prepare the source files
		/// </summary>
		/// <param name="objref">Server or Client objects</param>
		/// <param name="list">List of imported rows</param>
		/// <param name="sPathName">Path of the excel files</param>
		/// <param name="bSrv">Server Device?</param>
		private void BuildImportFile (object objref, ref SortedList list, string sPathName, bool bSrv) 
		{			
			StreamReader sr = null;	
			string itmp = "";	
						
			if (objref is PCD3Device)
				itmp = (objref as PCD3Device).sShortcut;	
			else if (objref is PCD3Object)
				itmp  = (objref as PCD3Object).sShortcut;				
			else
				return;
			
			string srvclnString = "srv";
			if (!bSrv)
				srvclnString = "cln";

			// A missing file for a type is not an error, and that type is simply not imported.
			string iFile = sPathName + string.Format (sFileStart, srvclnString, itmp);
			if (System.IO.File.Exists (iFile)) 
			{
				sr = new StreamReader (iFile, Encoding.GetEncoding(1252));
				ObjectFile oFile = new ObjectFile (sr);						
				// The header line is trimmed of blanks and separators before it is split. An empty
				// or missing header line leaves head empty, and all rows are ignored.
				string firstLine = sr.ReadLine () ?? "";
				firstLine = firstLine.Trim();				
				firstLine = firstLine.Trim (EXCSep[0]);
				if (firstLine != "")
				{
					string[] words = firstLine.Split (EXCSep[0]); // Header lesen
					if ((words != null) && (words.Length > 0))
					{
						foreach (string word in words) 
						{
							oFile.head.Add (word.Trim ());
						}
					}
				}
				// The reader is stored even if the header is empty, so the finally block in Import
				// still closes it.
				list.Add (itmp.ToString (), oFile);
			}
		}

        /// <summary>
        /// Write objects from excel to temporary file
        /// </summary>
        /// <param name="oFile">Object file excel</param>
        /// <param name="sw">Object in temporary file</param>
        private void WriteObjects2TempFile (ObjectFile oFile, StreamWriter sw, bool bServer)
        {
            string line = "";
            while ((line = oFile.sr.ReadLine()) != null)
            {
                line = line.Trim();
                line = line.Trim(EXCSep[0]);
                string[] parts = line.Split(EXCSep[0]);
                // A row counts only if it has at least an ID and one more cell, and its first cell
                // starts with "[". Other rows add only a blank line.
                if ((parts != null) && (parts.Length > 1) && (parts[0].StartsWith("["))) // minimum parts = ID, name.
                {
                    sw.WriteLine(parts[0]);
                    // Cells beyond the header width are ignored, and empty cells write no property
                    // line.
                    for (int i = 1; (i < parts.Length) && (i < oFile.head.Count); i++)
                    {
                        if (parts[i].Trim() != "")
                        {
                            string sHead = oFile.head[i].ToString();
                            // For clients, "clobject-name" is written with "#@" in front so the
                            // config parser skips that line.
                            if ((sHead.Trim() == "clobject-name") && (!bServer))
                                sHead = "#@"+sHead; // wird vom Config-Parser ignoriert
                            string paramValue = parts[i].Trim();
                            // A quoted cell that contains doubled quotes is unescaped. For
                            // example, "\"a\"\"b\"" becomes a"b. A quoted cell without doubled
                            // quotes keeps its quotes.
                            if (paramValue.StartsWith("\"") && paramValue.EndsWith("\"") && ((paramValue.Contains("\"\"")))) // doppelte anfuehrungszeichen rausreplacen
                                paramValue = paramValue.Replace("\"\"", "\"").Trim('"');

                            sw.WriteLine(sHead + " = " + paramValue);
                        }
                    }
                }
                sw.WriteLine(""); // fuer bessere Lesbarkeit trenner rein
            }
        }

		/// <summary>
		/// Actual Import of Excel Files. The files found in the folder are opened and their rows are
		/// written into a temporary file together with the data link file. If a file is in use,
		/// an Error Message is shown. After closing of all the source files the temporary file is
		/// processed by the normal import function. After successful import, the device list and
		/// data link of the current document are replaced; on failure the old ones are restored.
		/// </summary>
		/// <param name="owner">Parent Window</param>
		/// <param name="sPathName">Folder of the excel files; empty for the project's excel folder</param>
		/// <returns>Success?</returns>
		public bool Import(IWin32Window owner, string sPathName)
		{				 
			bool bRet = true;
			if (sPathName == "")
			{
                sPathName = pcd3Config.PrjPath.TrimEnd('\\') + "\\" + pcd3Config.PrjName + "\\excel\\";
				if (sPathName.StartsWith("\\"))
					sPathName = "."+ sPathName;
			}
						
			DirectoryInfo di = new DirectoryInfo(sPathName);                				

			if (di.Exists )
			{				
				SortedList slist = new SortedList (); // serverobjekte einlesen
				SortedList clslist = new SortedList (); // client objekte einlesen
				// di.FullName ends with the trailing backslash given in sPathName. That is needed
				// because this file name is appended directly.
				string sTmpFile = di.FullName + "pcd3_excImport.tmp"; // Datei ist verfuegbar, temporaere Datei wird angelegt
				try 
				{
					BuildImportFile(pcd3Config.DefaultServerDevice, ref slist, di.FullName, true);			
					foreach (PCD3Object o in pcd3Config.DefObjList)
						BuildImportFile(o, ref slist, di.FullName, true);			

					BuildImportFile(pcd3Config.DefaultClientDevice, ref clslist, di.FullName, false);
					foreach (PCD3Object o in pcd3Config.DefClObjList)
						BuildImportFile(o, ref clslist, di.FullName, false);
				
					using (StreamWriter sw = new StreamWriter (sTmpFile, false, System.Text.Encoding.GetEncoding(1252)))
					{

                    #region Header of Temporary File

                    sw.WriteLine("# Attention:                         #");
					sw.WriteLine("# PCD3 Configurator generated file   #");
					sw.WriteLine("# manual changing is not recommended #");	

					sw.WriteLine("");
					sw.WriteLine("");

					sw.WriteLine("[header]");
					sw.WriteLine("name = " + sTmpFile);
					DateTime dt = System.DateTime.Now;
					sw.WriteLine("date = " + dt.Day + "." + dt.Month + "." + dt.Year + " " + dt.Hour + ":" + dt.Minute + ":" + dt.Second );
					sw.WriteLine("mayor-version = " + BACNetFile.actual_mayor_version);			
					sw.WriteLine("minor-version = " + BACNetFile.actual_minor_version);			
					sw.WriteLine("modification-index = 0");
					sw.WriteLine("");

                    #endregion    

					// Serveranteil importieren

					ObjectFile oFile = GetObjectFile (pcd3Config.DefaultServerDevice.sShortcut, slist);
					if (oFile != null)
					{					
						WriteObjects2TempFile(oFile, sw, true);
						oFile = null;
					}

					foreach(DictionaryEntry de in slist)
					{
						if ((de.Key.ToString() != pcd3Config.DefaultServerDevice.sShortcut) && (de.Value is ObjectFile))
						{
							oFile = (de.Value as ObjectFile);
							WriteObjects2TempFile(oFile, sw, true);
							oFile = null;
						}
					}

					// Clientteil importieren

					oFile = GetObjectFile (pcd3Config.DefaultClientDevice.sShortcut, clslist);					
					if (oFile != null)
					{						
						WriteObjects2TempFile(oFile, sw, false);						
					}

					foreach(DictionaryEntry de in clslist)
					{
						if ((de.Key.ToString() != pcd3Config.DefaultClientDevice.sShortcut) && (de.Value is ObjectFile))
						{
							oFile = (de.Value as ObjectFile);
							WriteObjects2TempFile(oFile, sw, false);
							oFile = null;
						}
					}
                    
					// Datalink
					string sName = sFileStart.Replace ("_{1}","").Replace (".csv", ".txt"); // replace _sc.csv and extender by .txt
					string sDataLink = di.FullName + String.Format(sName, "DataLink");
					if (System.IO.File.Exists (sDataLink)) // File exists
					{
						sw.WriteLine ("");
						string sLine="";
						try
						{
							// The DataLink lines are copied unchanged after all object blocks.
							using (StreamReader sDlReader = new StreamReader (sDataLink, Encoding.GetEncoding(1252)))
							{
								while((sLine = sDlReader.ReadLine()) != null) 
								{
									sw.WriteLine (sLine);
								}
							}
						}
						catch (System.IO.IOException)
						{
							string sMessage = String.Format(pcd3Config.Texts[TextCtrl.TextId.ERR_FILE_IN_USE], sDataLink);
							sMessage += pcd3Config.Texts[TextCtrl.TextId.ERR_FILE_IN_USE_NO_IMPORT];								
							MessageBox.Show(owner, sMessage, pcd3Config.Texts[TextCtrl.TextId.ERR_IO_HEAD],MessageBoxButtons.OK, MessageBoxIcon.Error);
							// The return happens inside finally's scope, so the object readers are
							// still closed, but the temporary file is left on disk.
							return false;	
						}
					}
					}
				}
				catch (System.IO.IOException)
				{
					string sMessage = String.Format(pcd3Config.Texts[TextCtrl.TextId.ERR_FILE_IN_USE], sPathName);
					sMessage += pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE_NO_IMPORT);								
					MessageBox.Show(owner, sMessage, pcd3Config.Texts[TextCtrl.TextId.ERR_IO_HEAD],MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;	
				}
				finally
				{
					// The readers are closed before the temporary file is parsed, so the user can
					// edit the files again afterwards.
					foreach (DictionaryEntry de in slist)
					{
						if (de.Value is ObjectFile)
							((ObjectFile)(de.Value)).sr.Close ();
					}

					foreach (DictionaryEntry de in clslist)
					{
						if (de.Value is ObjectFile)
							((ObjectFile)(de.Value)).sr.Close ();
					}			
				}

				if (bRet)
				{
					// The current device list and DataLink are kept aside, because
					// BACNetFile.Import fills the fresh, empty ones.
					ArrayList oldDevList = pcd3Config.DeviceList;
					PCD3Datalink oldDataLink = pcd3Config.pcd3Datalink; // in case of failure, restore it
					pcd3Config.DeviceList = new ArrayList ();
					pcd3Config.pcd3Datalink = new PCD3Datalink ();

					BACNetFile bacnetFile = new BACNetFile(pcd3Config);
					bRet = bacnetFile.Import (owner, sTmpFile, false);	
																					
					// The temporary file is deleted whether the import succeeded or failed.
					System.IO.File.Delete (sTmpFile);
					if (bRet)
					{
						if (owner is frmPCD3Main)
						{
							(owner as frmPCD3Main).BuildTree ();
							(owner as frmPCD3Main).SetPrjModified(true);
						}
						// Clear runs only after the import has succeeded, because the failure
						// branch needs the old list back.
						oldDevList.Clear();
					}
					else
					{
						pcd3Config.DeviceList = oldDevList;
						pcd3Config.pcd3Datalink = oldDataLink;
						string sMessage = pcd3Config.Texts[TextCtrl.TextId.EXCEL_IMP_ERROR];
						MessageBox.Show(owner,sMessage, pcd3Config.Texts[TextCtrl.TextId.ERR_IO_HEAD], MessageBoxButtons.OK, MessageBoxIcon.Error);													
					}												
				}
				else
				{
					string sMessage = pcd3Config.Texts[TextCtrl.TextId.EXCEL_IMP_ERROR];
					MessageBox.Show(owner,sMessage, pcd3Config.Texts[TextCtrl.TextId.ERR_IO_HEAD],MessageBoxButtons.OK, MessageBoxIcon.Error);				
				}
			}
			else
			{				
				MessageBox.Show(owner, pcd3Config.Texts[TextCtrl.TextId.EXCEL_IMP_NOTFOUND], pcd3Config.Texts[TextCtrl.TextId.ERR_IO_HEAD], MessageBoxButtons.OK, MessageBoxIcon.Information);
				bRet = false;				
			}

			return bRet;
		}	


	}
}
