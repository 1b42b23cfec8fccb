/*
 * Writes a plain-text listing of every server device in the configuration and of its objects,
 * marking each property R or W. The constructor loads the object-type choice list once. During
 * export, each device or object shortcut goes through GetObjectId to get a numeric string. That
 * number is then looked up in the BACnetObjects table to get the type name printed on the "begin"
 * lines. Only the device list of the configuration is read; nothing is changed in it.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace GalraRo
{
    /// <summary>
    /// Text File Format Exporter
    /// </summary>
	public class TextFile
	{
		protected PCD3Config pcd3Config; 
		/// <summary>
		/// Filled once by the constructor and read by GetObjectId; holds PCD3Config.ChoiceValueType
		/// items pairing a display value with a write value.
		/// </summary>
		protected ArrayList objectIds;

        /// <summary>
        /// Public Constructor
        /// </summary>
        /// <param name="config">PCD3Config Document Object</param>
		public TextFile (PCD3Config config) 
		{
			pcd3Config = config;
			objectIds = pcd3Config.ReadValueListXML(pcd3Config.sXmlConfigFile,"*","ObjectType");
		}

        /// <summary>
        /// Returns the object type id for a shortcut
        /// </summary>
        /// <param name="shortcut">shortcut string</param>
        /// <returns>object type id, empty if not found</returns>
		private string GetObjectId (string shortcut)
		{
			foreach (PCD3Config.ChoiceValueType item in objectIds)
			{
				// The comparison is exact and case-sensitive, and the first matching entry wins,
				// so a duplicate display value later in the list is never reached.
				if (string.Compare(item.sDispVal, shortcut) == 0)
				{
					return item.sWriteVal;
				}				
			}
			return "";
		}

        /// <summary>
        /// Exports as Text File
        /// </summary>
        /// <returns>Success?</returns>
		public bool Export ()
		{
			bool bRet = true;

			// Returns before any path is built, so no file is created or truncated.
			if (pcd3Config == null)
				return false;


			string trunc = pcd3Config.FileName;
			// Drops the extension of the configuration file name; for "plant.cfg" the result is
			// "plant", which becomes "plant.txt" below.
			trunc = trunc.Substring (0, trunc.LastIndexOf ("."));
			string filename = pcd3Config.PrjPath.TrimEnd('\\') + "\\" + pcd3Config.PrjName + "\\" + trunc + ".txt";
			// An empty project path yields a name starting with a backslash, such as
			// "\Prj\plant.txt". Prefixing "." turns it into ".\Prj\plant.txt", relative to the
			// current directory.
			if (filename.StartsWith ("\\"))
				filename = "."+filename;
			try 
			{
				// The file is overwritten rather than appended, in code page 1252, matching the
				// other exporters.
				using (StreamWriter sw = new StreamWriter (filename, false, Encoding.GetEncoding (1252)))
				{

				foreach (PCD3Device device in pcd3Config.DeviceList)
				{
					if (device.IsServer())  // write only server devices
					{
						string sp = "    ";
						string dd = " : ";
						string ret;
							
						string ID = Convert.ToString (device.nID);
						string name = device.sName;
						string type = BACnetObjects.GetObject (int.Parse (GetObjectId (device.sShortcut))).name;
						// For a device of type "device" with ID 7 named "Boiler", this writes
						// "begin device:device(7);device(7);Boiler"; the type and ID pair is
						// written twice.
						ret = "begin device:" + type +"(" + ID + ");" + type +"(" + ID + ");" + name;
						sw.WriteLine (ret);
						ret ="  APDU props:";
						sw.WriteLine (ret);
						ret = "  Tags:";
						sw.WriteLine (ret);														

						// These four properties are always listed as read-only, ahead of and
						// independent of the device's own property list.
						sw.WriteLine (sp + "object-identifier" + dd + "R");
						sw.WriteLine (sp + "object-list" + dd + "R");
						sw.WriteLine (sp + "object-name" + dd + "R");
						sw.WriteLine (sp + "object-type" + dd + "R");
						
						foreach (PCD3Property prop in device.PropList)
						{
							// A property without any definition name has nothing to print and is
							// skipped; only the first definition name is used.
							if (prop.DefinitionList.Count > 0)
							{
								ret = sp + prop.DefinitionList[0] + dd;
								// A property is W when its ReadWrite flag is set, unless the flag's
								// value is the text "false".
								if (prop.CheckFlag(EnumFlag.ReadWrite) && !"false".Equals(prop.GetFlagValue(EnumFlag.ReadWrite)))
									ret += "W";
								else ret += "R";
								sw.WriteLine (ret);
							}
						}
						foreach (PCD3Object obj in device.ObjList)
						{
							ret = "";
							// The blank line separates each object block from the one before it.
							sw.WriteLine (ret);
							string devID = Convert.ToString (obj.nID);
							string devName = obj.sName;
							string devType = BACnetObjects.GetObject (int.Parse (GetObjectId (obj.sShortcut))).name;
							ret = "begin object:" + devType +"(" + devID + ");" + devType +"(" + devID + ");" + devName;
							sw.WriteLine (ret);
							sw.WriteLine (sp + "object-identifier" + dd + "R");
							sw.WriteLine (sp + "object-list" + dd + "R");
							sw.WriteLine (sp + "object-name" + dd + "R");
							sw.WriteLine (sp + "object-type" + dd + "R");
							
							foreach (PCD3Property prop in obj.PropList)
							{
								if (prop.DefinitionList.Count > 0)
								{
									ret = sp + prop.DefinitionList[0] + dd;
									// Same R/W rule as for device properties.
									if (prop.CheckFlag(EnumFlag.ReadWrite) && !"false".Equals(prop.GetFlagValue(EnumFlag.ReadWrite)))
										ret += "W";
									else ret += "R";
									sw.WriteLine (ret);
								}
							}
							// Global properties of the object follow its own properties, using the
							// same skip and R/W rules.
							foreach (PCD3Property prop in obj.GblPropList)
							{
								if (prop.DefinitionList.Count > 0)
								{
									ret = sp + prop.DefinitionList[0] + dd;
									if (prop.CheckFlag(EnumFlag.ReadWrite) && !"false".Equals(prop.GetFlagValue(EnumFlag.ReadWrite)))
										ret += "W";
									else ret += "R";
									sw.WriteLine (ret);
								}
							}
						}
					}
				}
				}
			}
			catch (System.IO.IOException )
			{
				// Only IOException is caught here. The message inserts the file name into the
				// in-use text and appends the no-export text. The dialog is shown without an owner
				// window.
				string sMessage = String.Format(pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE), filename);
				sMessage += pcd3Config.Texts.GetText (TextCtrl.TextId.ERR_FILE_IN_USE_NO_EXPORT);								
				MessageBox.Show(null, sMessage, pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_IO_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;	
			}
			// Reaching this point means the whole listing was written.
			return bRet;
		}

        /// <summary>
        /// BACnet object type: name and enumeration value
        /// </summary>
        public class ObjectPropertyType
		{
			public string name;
            public int type;
			/// <summary>
			/// False unless the three-argument constructor is given true.
			/// </summary>
			public bool isArray;			

			public ObjectPropertyType (string sName, int nType)
			{
				name = sName;
				type = nType;
				isArray = false;
			}

			public ObjectPropertyType (string sName, int nType, bool array)
			{
				name = sName;
				type = nType;
				isArray = array;
			}

			public override String ToString()
			{
				// Lets an instance show its type name when displayed as text, for example in a
				// list control.
				return name;
			}
		}

        /// <summary>
        /// Table of the BACnet object types
        /// </summary>
        private struct BACnetObjects
        {

            /// <summary>
            /// The entries are not in enum order, so lookups scan the whole array instead of
            /// indexing it by type number.
            /// </summary>
            public static ObjectPropertyType[] objects = 
            {

                //         name  enum type

                new ObjectPropertyType ("accumulator", 23),
                new ObjectPropertyType ("analog-input", 0),
                new ObjectPropertyType ("analog-output", 1),
                new ObjectPropertyType ("analog-value", 2),
                new ObjectPropertyType ("averaging", 18),
                new ObjectPropertyType ("binary-input", 3),
                new ObjectPropertyType ("binary-output", 4), 
                new ObjectPropertyType ("binary-value", 5),
                new ObjectPropertyType ("calendar", 6), 
                new ObjectPropertyType ("command", 7), 
                new ObjectPropertyType ("device", 8), 
                new ObjectPropertyType ("event-enrollment", 9), 
                new ObjectPropertyType ("file", 10),
                new ObjectPropertyType ("group", 11),
                new ObjectPropertyType ("life-safety-point", 21), 
                new ObjectPropertyType ("life-safety-zone", 22), 
                new ObjectPropertyType ("loop", 12), 
                new ObjectPropertyType ("multi-state-input", 13), 
                new ObjectPropertyType ("multi-state-output", 14), 
                new ObjectPropertyType ("multi-state-value", 19), 
                new ObjectPropertyType ("notification-class", 15), 
                new ObjectPropertyType ("program", 16), 
                new ObjectPropertyType ("pulse-converter", 24), 
                new ObjectPropertyType ("schedule", 17),
                new ObjectPropertyType ("trend-log", 20)
            };

            /// <summary>
            /// Converts from int to ObjectPropertyType
            /// </summary>
            /// <param name="id">int object id</param>
            /// <returns>ObjectPropertyType</returns>
            public static ObjectPropertyType GetObject (int id)
            {
                // Linear search; returns the first entry whose enum value equals id, or null when
                // no entry matches.
                foreach (ObjectPropertyType obj in objects)
                {                    
                    if (obj.type == id)
                    {
                        return obj;
                    }
                }
                return null;
            }
            /// <summary>
            /// Converts from string to ObjectPropertyType
            /// </summary>
            /// <param name="str">string object id</param>
            /// <returns>ObjectPropertyType</returns>
            public static ObjectPropertyType GetObject (string str)
            {
                foreach (ObjectPropertyType obj in objects)
                {                     
                    // Matches the name exactly and case-sensitively, so "Analog-Input" does not
                    // find "analog-input" and the method returns null.
                    if (string.Compare(obj.name, str) == 0)
                    {
                        return obj;
                    }
                }
                return null;
            }
        }
    }


}
