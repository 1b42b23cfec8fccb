using ElveRo.PG5.IniHandler;

namespace ElveRo.PG5.ConfigurationConversion
{
	/// <summary>
	/// Reads the Channel key of the GoOnline section, so the file must be in INI form.
	/// </summary>
	public class SPM5hwInfo
	{
		/// <summary>
		/// Returns the online channel defined in a ".5hw" file
		/// </summary>
		/// <param name="sDeviceFilePath">Device's file path</param>
		/// <returns>The device's online channel</returns>
		public static string GetOnlineChannel(string sDeviceFilePath)
		{
			// Read 5hw file
			IniStructure iniStructure = IniStructure.ReadIni(sDeviceFilePath);
			if (iniStructure == null)
				return null;
			// Return GoOnline's Channel's value
			return iniStructure.GetValue("GoOnline","Channel");
		}
	}
}
