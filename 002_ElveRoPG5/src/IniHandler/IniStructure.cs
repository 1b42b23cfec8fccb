using System.IO;

namespace ElveRo.PG5.IniHandler
{
	/// <summary>
	/// The sections and keys of a .5hw settings file, read and written through IniFile.
	/// </summary>
	public class IniStructure
	{
		private IniFile iniFile = new IniFile();

		/// <summary>
		/// Reads an INI file; null when it is missing or unreadable.
		/// </summary>
		public static IniStructure ReadIni(string sPath)
		{
			if (string.IsNullOrEmpty(sPath) || !File.Exists(sPath))
				return null;
			IniStructure ini = new IniStructure();
			if (!ini.iniFile.Read(sPath))
				return null;
			return ini;
		}

		public static bool WriteIni(IniStructure ini, string sPath)
		{
			if (ini == null)
				return false;
			return ini.iniFile.Write(sPath);
		}

		/// <summary>
		/// The value of a key; empty when the section or key is missing.
		/// </summary>
		public string GetValue(string sSection, string sKey)
		{
			return iniFile.GetEntryValue(sSection, sKey);
		}

		/// <summary>
		/// The value of a key; null when the section or key is missing.
		/// </summary>
		public string GetKeyValueString(string sSection, string sKey)
		{
			if (iniFile.GetEntryIndex(sSection, sKey) < 0)
				return null;
			return iniFile.GetEntryValue(sSection, sKey);
		}

		/// <summary>
		/// Sets a key's value. A missing key (or section) is added only when bCreate is set;
		/// otherwise the call returns false.
		/// </summary>
		public bool ModifyValue(string sSection, string sKey, string sValue, bool bCreate)
		{
			if (!bCreate && iniFile.GetEntryIndex(sSection, sKey) < 0)
				return false;
			return iniFile.SetEntryValue(sSection, sKey, sValue ?? string.Empty) >= 0;
		}
	}
}
