/*
 * Holds the FTP client's settings in one shared ProgramParams object, loads them from and saves
 * them to an INI file, and exposes them to a property grid. Load picks which INI entries to read
 * from the Action text, the Explore flag and SpmVersion. Save reads the existing file, sets
 * entries, then writes it back. myIniFile adds bool, int and default-aware string readers to
 * IniFile. Four Prop_ftp classes give per-action grid views that write straight through to one
 * ProgramParams. Three UITypeEditor classes open modal pickers and reach that same ProgramParams
 * through the grid's selected object.
 */
using System;
using System.IO;
using ElveRo.PG5;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Diagnostics;

namespace ElveRo.SFtpCli.Params
{
	/// <summary>
	/// Created only inside GetInstance because the constructor is private, so every caller that
	/// goes through GetInstance shares the same settings.
	/// </summary>
	internal sealed class ProgramParams
	{
		#region constants
		/// <summary>
		/// Fallback credentials, used when the settings file cannot be read and when the User or
		/// Password entry or its section is missing.
		/// </summary>
		private const string USER		= "root";
		private const string PASSWORD	= "rootpasswd";
		#endregion

		#region SINGLETON
		private static ProgramParams m_params = null;
		private ProgramParams() {}

		/// <summary>
		/// Builds the instance on the first call; later calls return that same object with whatever
		/// Load or the grid views last stored in it.
		/// </summary>
		internal static ProgramParams GetInstance()
		{
			if (m_params == null) {
				m_params = new ProgramParams();
			}
			return m_params;
		}
		#endregion

		#region Attributes
		private string  m_action;
		private string	m_user;
		private string	m_password;
		private string	m_ipAddress;
		private string	m_PcdFilename;
		private string	m_PcdDirname;
		private string	m_PcFilename;
		private string	m_PcDirname;
		private bool	m_savepasswrd;
		private bool	m_silent;
		private bool	m_autostart;
		private string  m_language;
		/// <summary>
		/// Not read by Load; any positive value makes Spm true, which changes which INI entries
		/// Load reads and enables isAutoclose.
		/// </summary>
		private int		m_spmVersion;
		private bool	m_expert;
		private bool	m_explore;
		private string	m_title_txt;
		#endregion

		#region read/write properties
		public string Action { get { return m_action; } set { m_action = value; } }
		public string User { get { return m_user; } set { m_user = value; } }
		public string Password { get { return m_password; } set { m_password = value; } }
		public string IpAddress { get { return m_ipAddress; } set { m_ipAddress = value; } }
		public string PcdFilename { get { return m_PcdFilename; } set { m_PcdFilename = value; } }
		public string PcdDirname { get { return m_PcdDirname; } set { m_PcdDirname = value; } }
		public string PcFilename { get { return m_PcFilename; } set { m_PcFilename = value; } }
		public string PcDirname { get { return m_PcDirname; } set { m_PcDirname = value; } }
		public bool SavePassword { get { return m_savepasswrd; } set { m_savepasswrd = value; } }
		public bool Silent { get { return m_silent; } set { m_silent = value; } }
		public bool Autostart { get { return m_autostart; } set { m_autostart = value; } }
		/// <summary>
		/// True only for SpmVersion above zero, so 0 and negative versions behave alike.
		/// </summary>
		public bool Spm
		{
			get
			{
				return SpmVersion > 0;
			}
		}
		/// <summary>
		/// Matches "Download" ignoring case, so "download" also counts. A null Action compares as
		/// less than any string and gives false rather than throwing. Explore takes priority, so
		/// this is false whenever isActionExplore is true.
		/// </summary>
		public bool isActionDownload
		{
			get
			{
				return (0==String.Compare(Action, "Download", true)) && !isActionExplore;
			}
		}
		public bool isActionUpload
		{
			get
			{
				return (0==String.Compare(Action, "Upload", true)) && !isActionExplore;
			}
		}
		/// <summary>
		/// True when the Explore flag is set or Action equals "Explore" ignoring case. Because
		/// download and upload both exclude this case, at most one of the three action checks is
		/// true.
		/// </summary>
		public bool isActionExplore
		{
			get 
			{
				return Explore || ( 0 == String.Compare(Action, "Explore", true) );
			}
		}
        /// <summary>
        /// True only for an upload when SpmVersion is positive.
        /// </summary>
        public bool isAutoclose
        {
            get { return Spm && isActionUpload; }
        }
		public string FtpBaseUrl
		{
			get { return "ftp://"+IpAddress+"/"; }
		}
		/// <summary>
		/// Read-only and set only by Load's successful branch, so it stays null if the settings
		/// file could not be read.
		/// </summary>
		public string Language
		{
			get { return m_language; }
		}
		/// <summary>
		/// Uses only the executable's base name, for example "C:\bin\Tool.exe" gives "Tool_xx.chm"
		/// with no directory part.
		/// </summary>
		public string HelpFilename
		{
			get
			{
				string s1 = Application.ExecutablePath;
				return Path.GetFileNameWithoutExtension(s1)+"_xx.chm";
			}
		}

		public int SpmVersion
		{
			get	{ return m_spmVersion; }
			set	{ m_spmVersion = value; }
		}

		public bool Expert
		{
			get { return m_expert; }
			set { m_expert = value; }
		}
		public bool Explore
		{
			get { return m_explore; }
			set { m_explore = value; }
		}
		public string TitleText
		{
			get { return m_title_txt; }
			set { m_title_txt = value; }
		}
		#endregion

		#region read/write methods
		/// <summary>
		/// Fills the settings from iniFile. If the file can't be read, fixed fallbacks are used.
		/// Otherwise entries are read in an order where Action comes before the branch that depends
		/// on it.
		/// </summary>
		internal void Load(string iniFile)
		{
			myIniFile ini = new myIniFile();
			// Fallback path: Action, Language, SpmVersion, Expert and Explore keep whatever values
			// they already had.
			if (!ini.Read(iniFile)) 
			{
				Program.Trace?.TraceWarning("Settings ({0}) not found\n", iniFile);
				User = USER;
				Password = PASSWORD;
				SavePassword = true;
				IpAddress = String.Empty;
				PcdFilename = String.Empty;
				PcFilename = String.Empty;
				PcdDirname = String.Empty;
				PcDirname = String.Empty;
				Silent = false;
				Autostart = false;
			} 
			else 
			{
				string s;

				Program.Trace?.TraceTrace("Settings {0}\n", iniFile);

				// A missing section or entry gives USER, but a present empty "User=" line gives an
				// empty string.
				User = ini.GetStringEntryWithDefaults("FtpSettings", "User", "", USER);
				// The missing-entry default is passed through Divers.Encode, so that Decode below
				// gives back PASSWORD; an empty entry passes "" to Decode instead.
				s = ini.GetStringEntryWithDefaults("FtpSettings", "Password", "", Divers.Encode(PASSWORD));
				Password = Divers.Decode(s);
				// A missing or empty entry counts as remembered; only "0" turns it off.
				SavePassword = ini.GetBoolEntryWithDefault("FtpSettings", "RememberPassword", true);

				// Must be read before the Spm branch, since isActionUpload and isActionDownload
				// are computed from it.
				Action = ini.GetEntryValue("Command", "Action");
				Silent = ini.GetBoolEntry("Command", "Silent");
				Autostart = ini.GetBoolEntry("Command", "AutoStart");
				// The same fixed default is used whether the entry is missing or present but
				// empty.
				IpAddress = ini.GetStringEntryWithDefaults("FtpSettings", "IPAddress", "0.0.0.0");
				m_language = ini.GetStringEntryWithDefaults("Command", "language", "en");

				// SpmVersion is never read from the file here, so the caller must set it before
				// Load for this branch to be taken.
				if (Spm) 
				{
					if (isActionUpload)
					{
						// Under Spm, upload takes the PC directory from Command/DestDir, not from
						// UploadFiles/PCDirName as the non-Spm branch does.
						PcDirname = ini.GetEntryValue("Command", "DestDir");
						PcFilename = ini.GetEntryValue("UploadFiles", "PCFileName");
						PcdDirname = ini.GetEntryValue("UploadFiles", "PCDDirName");
						PcdFilename = ini.GetEntryValue("UploadFiles", "PCDFileName");
					}
					else if (isActionDownload)
					{
						// Only File0 is used whatever Count says. A Count of 0 or missing leaves
						// all four path fields unchanged, and non-numeric Count text makes
						// GetIntEntry throw.
						int nn = ini.GetIntEntry("DownloadFiles", "Count");
						if (nn>0) 
						{
							s = ini.GetEntryValue("DownloadFiles", "File0");
							if (s == String.Empty) 
							{
								PcDirname = String.Empty;
								PcFilename = String.Empty;
								PcdFilename = String.Empty;
							} 
							else 
							{
								// For example File0 "C:\data\prog.bin" gives PcDirname "C:\data"
								// and PcFilename "prog.bin". PcdFilename takes the same name, so
								// the file keeps its name on both sides.
								PcDirname = Path.GetDirectoryName(s);
								PcFilename = Path.GetFileName(s);
								PcdFilename = PcFilename;
							}
							PcdDirname = ini.GetEntryValue("DownloadFiles", "PCDDirName");
						}
					}
					else if (isActionExplore)
					{
					}
					else
					{
						// No recognised action: the path fields keep their earlier values and only
						// a warning is traced.
						Program.Trace?.TraceWarning("No action defined in {0}\n", iniFile);
					}
				} 
				else 
				{
					// Without Spm, all four paths come from UploadFiles whatever the Action is.
					PcDirname = ini.GetEntryValue("UploadFiles", "PCDirName");
					PcFilename = ini.GetEntryValue("UploadFiles", "PCFileName");
					PcdDirname = ini.GetEntryValue("UploadFiles", "PCDDirName");
					PcdFilename = ini.GetEntryValue("UploadFiles", "PCDFileName");
				}
			}
		}

		/// <summary>
		/// Writes the current settings into iniFile. Which file-path sections it touches depends on
		/// Expert and the current action.
		/// </summary>
		internal void Save(string iniFile)
		{
			myIniFile ini = new myIniFile();
			// The result of Read is not checked; the entries below are set on whatever content was
			// read, and then the whole file is written.
			ini.Read(iniFile);

			ini.SetEntryValue("FtpSettings", "User", User);

			// When the password is not remembered, the entry is blanked, so a later Load reads an
			// empty value and decodes "".
			if (SavePassword)
				ini.SetEntryValue("FtpSettings", "Password", Divers.Encode(Password));
			else
				ini.SetEntryValue("FtpSettings", "Password", String.Empty);
			ini.SetBoolEntry("FtpSettings", "RememberPassword", SavePassword);

			ini.SetEntryValue("FtpSettings", "IPAddress", IpAddress);

			// Expert writes the same four values under both sections; otherwise only the current
			// action's section is written, and an explore action writes neither.
			if (Expert) 
			{
				ini.SetEntryValue("DownloadFiles", "PCDirName", PcDirname);
				ini.SetEntryValue("DownloadFiles", "PCFileName", PcFilename);
				ini.SetEntryValue("DownloadFiles", "PCDDirName", PcdDirname);
				ini.SetEntryValue("DownloadFiles", "PCDFileName", PcdFilename);
				ini.SetEntryValue("UploadFiles", "PCDirName", PcDirname);
				ini.SetEntryValue("UploadFiles", "PCFileName", PcFilename);
				ini.SetEntryValue("UploadFiles", "PCDDirName", PcdDirname);
				ini.SetEntryValue("UploadFiles", "PCDFileName", PcdFilename);
			}
			else 
			{
				if (isActionDownload)
				{
					ini.SetEntryValue("DownloadFiles", "PCDirName", PcDirname);
					ini.SetEntryValue("DownloadFiles", "PCFileName", PcFilename);
					ini.SetEntryValue("DownloadFiles", "PCDDirName", PcdDirname);
					ini.SetEntryValue("DownloadFiles", "PCDFileName", PcdFilename);
				}
				else if (isActionUpload)
				{
					ini.SetEntryValue("UploadFiles", "PCDirName", PcDirname);
					ini.SetEntryValue("UploadFiles", "PCFileName", PcFilename);
					ini.SetEntryValue("UploadFiles", "PCDDirName", PcdDirname);
					ini.SetEntryValue("UploadFiles", "PCDFileName", PcdFilename);
					// Records a single-file list: File0 joins PcDirname with PcdFilename, for
					// example "C:\data" and "prog.bin" give "C:\data\prog.bin".
					ini.SetEntryValue("UploadFiles", "Count", "1");
					ini.SetEntryValue("UploadFiles", "File0", Path.Combine(PcDirname, PcdFilename));
				}
			}
			ini.Write(iniFile);
			Program.Trace?.TraceTrace("Saving {0}\n", iniFile);
		}
		#endregion
	}

	/* -------------------------------------------------------------------*/
	// Expending IniFile to add new routines to read booleans and integers
	internal class myIniFile : IniFile
	{
		/* bool methods  */
		public bool GetBoolEntryWithDefault(string topic, string entry, bool defaults)
		{
			bool result = defaults;
			string value = GetEntryValue(topic, entry);
			if ( !String.IsNullOrEmpty(value) ) 
			{
				// Any non-empty text other than "0" counts as true, so "false" or "no" read as
				// true; "0" is false. An empty or missing value keeps the default.
				result = value != "0";
			}
			return result;
		}

		public bool GetBoolEntry(string topic, string entry)
		{
				// Missing or empty entries read as false.
				return GetBoolEntryWithDefault(topic, entry, false);
		}

		public void SetBoolEntry(string topic, string entry, bool value)
		{
			// Writes "1" or "0", which the bool readers above read back as true or false.
			string displayValue = @"0";
			if (value) 
				displayValue = @"1";
			SetEntryValue(topic, entry, displayValue);
		}

		/* int methods */
		public int GetIntEntry(string topic, string entry)
		{
			// A missing or empty entry gives 0. Int32.Parse throws on text such as "12a" or on
			// values beyond the int range.
			int result = 0;
			
			string value = GetEntryValue(topic, entry);
			if ( !String.IsNullOrEmpty(value) ) 
			{
				result = Int32.Parse(value);
			}
			return result;
		}
		
		/// <summary>
		/// Tells a missing section or entry (defaultValueUndef) apart from one present with an
		/// empty value (defaultValueEmpty); a present non-empty value is returned as is.
		/// </summary>
		public string GetStringEntryWithDefaults(string topic, string entry, string defaultValueEmpty, string defaultValueUndef)
		{
			int ns = GetSectionIndex(topic);
			if ( ns == -1 )
				return defaultValueUndef;

			int ne = GetEntryIndex(ns, entry);
			if ( ne == -1 )
				return defaultValueUndef;

			string value = GetEntryValue(ns, ne);
			if ( String.IsNullOrEmpty(value) )
				return defaultValueEmpty;
			else
				return value;
		}
		/// <summary>
		/// Uses one default for both the missing and the empty case.
		/// </summary>
		public string GetStringEntryWithDefaults(string topic, string entry, string defaultValue)
		{
			return GetStringEntryWithDefaults(topic, entry, defaultValue, defaultValue);
		}
	}

	/* -------------------------------------------------------------------*/
	// Definition of sub-classes used in Properties window
	/* -------------------------------------------------------------------*/
	// When ftp select

	[TypeConverter(typeof(PropertySorter))]
	[DefaultProperty("IpAddress")]
	class Prop_ftp
	{
		/// <summary>
		/// Shared reference to the settings object: every setter writes straight into it, and the
		/// UITypeEditors read it back from here.
		/// </summary>
		internal ProgramParams m_params;

		[Category("FTP Connection")]
		[PropertyOrder(1)]
		[Description("User name to login the FTP server\nThe default name for the PCD is root")]
		public string User { get { return m_params.User; } set { m_params.User = value; } }

		[Category("FTP Connection")]
		[PasswordPropertyText(true)]
		[PropertyOrder(2)]
		[Description("Password to login the FTP server\nThis is not the same as the PCD's password!\nThe default password for the PCD is rootpasswd")]
		public string Password { get {return m_params.Password;} set { m_params.Password = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(3)]
		[Description("Remember password\nWhen true, the password is stored encrypted in the settings file")]
		public bool RememberPassword { get { return m_params.SavePassword; } set { m_params.SavePassword = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(4)]
		[Description("IP address of the PCD to connect to")]
		public string IPAddress { get { return m_params.IpAddress; } set { m_params.IpAddress = value; } }
		
		[Category("PC")]
		[PropertyOrder(1)]
		[Description("Directory name of the file on the PC\nPress the browse (...) button to locate the directory on the PC")]
		[EditorAttribute(typeof(MyPcDirSelector), typeof(UITypeEditor))]
		public string PcDirName
		{
			get { return m_params.PcDirname; }
			// Choosing a new PC directory clears the file name, so a name picked in the old
			// directory is not kept.
			set { m_params.PcDirname = value;  m_params.PcFilename = String.Empty; }
		}

		[Category("PC")]
		[PropertyOrder(2)]
		[Description("File name of the file on the PC, can be empty\nPress the browse (...) button to locate the file on the PC")]
		[EditorAttribute(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(UITypeEditor))]
		public string PcFileName
		{
			get { return m_params.PcFilename; }
			set {
				// An empty value clears only the file name and leaves the directory as it was.
				if (value.Length == 0) {
					m_params.PcFilename = value;
					return;
				} 

				// "C:\data\prog.bin" sets PcFilename "prog.bin" and PcDirname "C:\data". A bare
				// "prog.bin" yields an empty directory, so PcDirname is kept. The field is set
				// directly, so the PcDirName setter does not clear the new name.
				m_params.PcFilename = System.IO.Path.GetFileName(value);
				string s = System.IO.Path.GetDirectoryName(value);
				if (s.Length > 0)
					m_params.PcDirname = s;
			}
		}

		[Category("PCD")]
		[PropertyOrder(1)]
		[Description("Directory name of the file on the PCD\nPress the browse (...) button to locate the directory on the PCD")]
		[EditorAttribute(typeof(MyPcdDirSelector), typeof(UITypeEditor))]
		public string PcdDirName
		{
			get {return m_params.PcdDirname;}
			set {m_params.PcdDirname = value;}
		}

		[Category("PCD")]
		[PropertyOrder(2)]
		[Description("File name of the file on the PCD, can be empty\nPress the browse (...) button to locate the file on the PCD")]
		[EditorAttribute(typeof(MyPcdFileSelector), typeof(UITypeEditor))]
		public string PcdFileName
		{
			get { return m_params.PcdFilename; }
			set {

				if (value.Length == 0) {
					m_params.PcdFilename = value;
					return;
				} 

				// PCD paths are split with the Divers helpers rather than System.IO.Path. A value
				// without a directory part keeps the current PCD directory.
				string strDir = Divers.GetDirectoryName(value);
				string strFile = Divers.GetFileName(value);
				if ( strDir.Length > 0 ) {
					m_params.PcdDirname = strDir;
				}
				m_params.PcdFilename = strFile;

			}
		}

		/// <summary>
		/// Hidden from the grid; kept for code that needs the base URL from the view object.
		/// </summary>
		[Browsable(false)]
		public string FtpBaseUrl
		{
			get { return m_params.FtpBaseUrl; }
		}

		public Prop_ftp(ProgramParams p)
		{
			m_params = p;
		}
	}

	/* -------------------------------------------------------------------*/
	// When download select
	[TypeConverter(typeof(PropertySorter))]
	[DefaultProperty("IpAddress")]
	class Prop_ftp_Dnld
	{
		/// <summary>
		/// Download view of the shared settings: the PC side is edited as one full path and the PCD
		/// side only as a directory.
		/// </summary>
		internal ProgramParams m_params;

		[Category("FTP Connection")]
		[PropertyOrder(1)]
		[Description("User name to login the FTP server\nThe default name for the PCD is root")]
		public string User { get { return m_params.User; } set { m_params.User = value; } }

		[Category("FTP Connection")]
		[PasswordPropertyText(true)]
		[PropertyOrder(2)]
		[Description("Password to login the FTP server\nThis is not the same as the PCD's password!\nThe default password for the PCD is rootpasswd")]
		public string Password { get {return m_params.Password;} set { m_params.Password = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(3)]
		[Description("Remember password\nWhen true, the password is stored encrypted in the settings file")]
		public bool RememberPassword { get { return m_params.SavePassword; } set { m_params.SavePassword = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(4)]
		[Description("IP address of the PCD to connect to")]
		public string IPAddress { get { return m_params.IpAddress; } set { m_params.IpAddress = value; } }


		/// <summary>
		/// Shown read-only in the grid, but the setter still writes through when called from code.
		/// </summary>
		[Category("FTP Connection")]
		[PropertyOrder(5)]
		[ReadOnly(true)]
		[Description("Action")]
		public string Action { get { return m_params.Action; } set { m_params.Action = value; } }


		/* Directory and filename on the PC */
		[Category("PC")]
		[PropertyOrder(2)]
		[Description("Full path name of the file on the PC\nPress the browse (...) button to locate the file on the PC")]
		[EditorAttribute(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(UITypeEditor))]
		public string PcFileName
		{
			// Shows directory and file joined, and the setter splits a full path back into the two
			// fields. An empty value clears both.
			get { return System.IO.Path.Combine(m_params.PcDirname,m_params.PcFilename); }
			set { 
				if (value == String.Empty) {
					m_params.PcFilename = value;
					m_params.PcDirname = value;
					return;
				}
				m_params.PcFilename = System.IO.Path.GetFileName(value);
				m_params.PcDirname = System.IO.Path.GetDirectoryName(value);
			}
		}


		/* Directory and filename on the PCD */

		[Category("PCD")]
		[PropertyOrder(1)]
		[Description("Directory name of the file on the PCD\nPress the browse (...) button to locate the directory on the PCD")]
		[EditorAttribute(typeof(MyPcdDirSelector), typeof(UITypeEditor))]
		public string PcdDirName
		{
			get {return m_params.PcdDirname;}
			set {
				m_params.PcdDirname = value;
			}
		}

		[Browsable(false)]
		public string FtpBaseUrl
		{
			get { return m_params.FtpBaseUrl; }
		}

		public Prop_ftp_Dnld(ProgramParams p)
		{
			m_params = p;
		}

	}

	/* -------------------------------------------------------------------*/
	// When upload select
	[TypeConverter(typeof(PropertySorter))]
	[DefaultProperty("IpAddress")]
	class Prop_ftp_Upld
	{
		/// <summary>
		/// Upload view: the PC side is edited as a directory only, and the PCD side as one full
		/// path.
		/// </summary>
		internal ProgramParams m_params;

		[Category("FTP Connection")]
		[PropertyOrder(1)]
		[Description("User name to login the FTP server\nThe default name for the PCD is root")]
		public string User { get { return m_params.User; } set { m_params.User = value; } }

		[Category("FTP Connection")]
		[PasswordPropertyText(true)]
		[PropertyOrder(2)]
		[Description("Password to login the FTP server\nThis is not the same as the PCD's password!\nThe default password for the PCD is rootpasswd")]
		public string Password { get {return m_params.Password;} set { m_params.Password = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(3)]
		[Description("Remember password\nWhen true, the password is stored encrypted in the settings file")]
		public bool RememberPassword { get { return m_params.SavePassword; } set { m_params.SavePassword = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(4)]
		[Description("IP address of the PCD to connect to")]
		public string IPAddress { get { return m_params.IpAddress; } set { m_params.IpAddress = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(5)]
		[ReadOnly(true)]
		[Description("Action")]
		public string Action { get { return m_params.Action; } set { m_params.Action = value; } }


		/* Directory and filename on the PC */
		[Category("PC")]
		[PropertyOrder(1)]
		[Description("Directory name of the file on the PC\nPress the browse (...) button to locate the directory on the PC")]
		[EditorAttribute(typeof(MyPcDirSelector), typeof(UITypeEditor))]
		public string PcDirName
		{
			get {return m_params.PcDirname;}
			set {m_params.PcDirname = value;}
		}


		/* Directory and filename on the PCD */

		[Category("PCD")]
		[PropertyOrder(2)]
		[Description("Full path name of the file on the PCD\nPress the browse (...) button to locate the file on the PCD")]
		[EditorAttribute(typeof(MyPcdFileSelector), typeof(UITypeEditor))]
		public string PcdFileName
		{
			// Shows the PCD directory and file joined by Divers.PcdJoin; the setter splits them
			// back with the Divers helpers, and an empty value clears both.
			get {return Divers.PcdJoin( m_params.PcdDirname, m_params.PcdFilename ); }
			set { 
				if (value == String.Empty) {
					m_params.PcdDirname = value;
					m_params.PcdFilename = value;
					return;
				} 

				m_params.PcdDirname = Divers.GetDirectoryName(value);
				m_params.PcdFilename = Divers.GetFileName(value);
			}
		}

		[Browsable(false)]
		public string FtpBaseUrl
		{
			get { return m_params.FtpBaseUrl; }
		}

		public Prop_ftp_Upld(ProgramParams p)
		{
			m_params = p;
		}

	}

	/* -------------------------------------------------------------------*/
	// When explore select
	[TypeConverter(typeof(PropertySorter))]
	[DefaultProperty("IpAddress")]
	class Prop_ftp_Expl
	{
		/// <summary>
		/// Explore view: exposes only the connection settings, so no path editor opens from it.
		/// </summary>
		internal ProgramParams m_params;

		[Category("FTP Connection")]
		[PropertyOrder(1)]
		[Description("User name to login the FTP server\nThe default name for the PCD is root")]
		public string User { get { return m_params.User; } set { m_params.User = value; } }

		[Category("FTP Connection")]
		[PasswordPropertyText(true)]
		[PropertyOrder(2)]
		[Description("Password to login the FTP server\nThis is not the same as the PCD's password!\nThe default for the PCD is rootpasswd")]
		public string Password { get {return m_params.Password;} set { m_params.Password = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(3)]
		[Description("Remember password\nWhen true, the password is stored encrypted in the settings file")]
		public bool RememberPassword { get { return m_params.SavePassword; } set { m_params.SavePassword = value; } }

		[Category("FTP Connection")]
		[PropertyOrder(4)]
		[Description("IP address of the PCD to connect to")]
		public string IPAddress { get { return m_params.IpAddress; } set { m_params.IpAddress = value; } }

		[Browsable(false)]
		public string FtpBaseUrl
		{
			get { return m_params.FtpBaseUrl; }
		}

		public Prop_ftp_Expl(ProgramParams p)
		{
			m_params = p;
		}

	}

	/* -------------------------------------------------------------------*/
	// Specific Dialog Boxes

	internal class MyPcdFileSelector : UITypeEditor
	{
		/// <summary>
		/// Modal style makes the grid show a browse button that calls EditValue.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}


		public override object EditValue (
			ITypeDescriptorContext context,
			IServiceProvider provider,
			object value
			)
		{
			// The settings are found by exact type of the grid's object. Any other type, such as
			// Prop_ftp_Expl or a subclass, returns the value unchanged without opening a dialog.
			ProgramParams p = null;
			if ( context.Instance.GetType() == typeof(Prop_ftp)) 
			{
				p = ((Prop_ftp)context.Instance).m_params;
			}
			else if ( context.Instance.GetType() == typeof(Prop_ftp_Dnld)) 
			{
				p = ((Prop_ftp_Dnld)context.Instance).m_params;
			}
			else if ( context.Instance.GetType() == typeof(Prop_ftp_Upld)) 
			{
				p = ((Prop_ftp_Upld)context.Instance).m_params;
			}
			else
			{
				return value;
			}

			// The dialog starts in the current PCD directory from the settings, not at the value
			// being edited.
			string s = p.FtpBaseUrl + p.PcdDirname;
			s = Divers.NormalisePcdPathName(s);
			using (SelectPcdFile wnd = new SelectPcdFile(s, SelectWhat.FILES_ONLY ))
			{
				
				if (wnd.ShowDialog() == DialogResult.OK) 
				{
					value = wnd.SelectedPathName.Substring(p.FtpBaseUrl.Length);
				}
			}

			return value;
		}
	}

	internal class MyPcdDirSelector : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue (
			ITypeDescriptorContext context,
			IServiceProvider provider,
			object value
			)
		{
			ProgramParams p = null;
			if ( context.Instance.GetType() == typeof(Prop_ftp)) 
			{
				p = ((Prop_ftp)context.Instance).m_params;
			}
			else if ( context.Instance.GetType() == typeof(Prop_ftp_Dnld)) 
			{
				p = ((Prop_ftp_Dnld)context.Instance).m_params;
			}
			else if ( context.Instance.GetType() == typeof(Prop_ftp_Upld)) 
			{
				p = ((Prop_ftp_Upld)context.Instance).m_params;
			}
			else
			{
				return value;
			}
			bool isComponent;
			// The dialog opens at the parent of the current value when
			// Divers.GetPcdParentDirectory returns a non-empty path; otherwise it opens at the
			// value itself.
			string s = p.FtpBaseUrl + (string)value;
			string path = Divers.GetPcdParentDirectory(s, out isComponent);
			if (path.Length > 0)
				s = path;
			
			using (SelectPcdFile wnd = new SelectPcdFile(s, SelectWhat.DIRS_ONLY ))
			{
				
				if (wnd.ShowDialog() == DialogResult.OK) 
				{
					// As in the file picker, the chosen path is kept relative to the server by
					// stripping the base URL length.
					value = wnd.SelectedPathName.Substring(p.FtpBaseUrl.Length);
				}
			}

			return value;
		}
	}

	internal class MyPcDirSelector : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue (
			ITypeDescriptorContext context,
			IServiceProvider provider,
			object value
			)
		{
			ProgramParams p = null;
			if ( context.Instance.GetType() == typeof(Prop_ftp)) 
			{
				p = ((Prop_ftp)context.Instance).m_params;
			}
			else if ( context.Instance.GetType() == typeof(Prop_ftp_Dnld)) 
			{
				p = ((Prop_ftp_Dnld)context.Instance).m_params;
			}
			else if ( context.Instance.GetType() == typeof(Prop_ftp_Upld)) 
			{
				p = ((Prop_ftp_Upld)context.Instance).m_params;
			}
			else
			{
				return value;
			}
			// The settings object found above is used only to give a starting folder when the
			// edited value is empty.
			System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
			using (dlg)
			{
				if ( String.IsNullOrEmpty((string)value) ) 
				{
					// An empty value falls back to the stored PC directory, so the dialog does not
					// start with nothing selected.
					dlg.SelectedPath = p.PcDirname;
				}
				else
				{
					dlg.SelectedPath = (string)value;
				}
				if (dlg.ShowDialog() == DialogResult.OK) 
				{
					// On OK the absolute local folder becomes the new value; on cancel the old
					// value is returned.
					value = dlg.SelectedPath;
				}
			}

			return value;
		}
	}

	/// <summary>
	/// Plain holder for a protocol, host address, directory and file name; it has no logic of its
	/// own.
	/// </summary>
	internal class PcdFile
	{
		string m_protocol;
		public string Protocol { get { return m_protocol; } set { m_protocol = value;} }

		string m_ipaddress;
		public string IpAddress { get { return m_ipaddress; } set { m_ipaddress = value;} }
		
		string m_directory;
		public string Directory { get { return m_directory; } set { m_directory = value;} }
		
		string m_filename;
		public string Filename { get { return m_filename; } set { m_filename = value;} }
	}
}
