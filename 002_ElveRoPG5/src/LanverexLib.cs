using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

namespace ElveRo.PG5
{
	/// <summary>
	/// Shared helpers of the PG5 library.
	/// </summary>
	public class LanverexLib
	{
		/// <summary>
		/// Culture used to read and write the numbers of the device files (decimal point).
		/// </summary>
		public static readonly CultureInfo CultureInfoGB = new CultureInfo("en-GB");

		/// <summary>
		/// Name of the device file written by "save as default", in the application folder.
		/// </summary>
		public const string sDEFAULT_DEVICE_FILE = "Default.dev";

		/// <summary>
		/// Name of the modem list file, in the application folder.
		/// </summary>
		public const string sPCDMODEM_FILE = "PCDModem.ini";

		/// <summary>
		/// Register and flag areas of the controller media address space: registers are 4 bytes
		/// each from REGISTER_BASE, flags one byte each from FLAG_BASE.
		/// </summary>
		public const uint REGISTER_BASE = 0x00000;
		public const uint REGISTER_COUNT = 16384;
		public const uint FLAG_BASE = 0x10000;
		public const uint FLAG_COUNT = 16384;

		/// <summary>
		/// One modem of the PCDModem.ini file.
		/// </summary>
		public class PcdModemData
		{
			public string ModemName;
			public string InitString;
			public string ResetString;
		}

		/// <summary>
		/// Removes the white space at the end of the string builder.
		/// </summary>
		public static void TrimRight(ref StringBuilder sb)
		{
			int len = sb.Length;
			while (len > 0 && Char.IsWhiteSpace(sb[len - 1]))
				len--;
			sb.Length = len;
		}

		/// <summary>
		/// The folder of the program that runs (where LanverexLib52.dll and its tools lie): the
		/// code base, also when the library runs from a shadow copy.
		/// </summary>
		public static string GetLanverexPG5ApplicationDirectory()
		{
			return Path.GetDirectoryName(new Uri(typeof(LanverexLib).Assembly.CodeBase).LocalPath);
		}

		public static string GetDefaultDeviceConfigurationFilePath()
		{
			return Path.Combine(GetLanverexPG5ApplicationDirectory(), sDEFAULT_DEVICE_FILE);
		}

		public static string GetPcdModemFilePath()
		{
			return Path.Combine(GetLanverexPG5ApplicationDirectory(), sPCDMODEM_FILE);
		}

		public static string GetParentDir(string sPath)
		{
			return Path.GetDirectoryName(sPath);
		}

		public static bool IsReadOnly(string sPath)
		{
			try
			{
				return File.Exists(sPath) && (File.GetAttributes(sPath) & FileAttributes.ReadOnly) != 0;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The path with its extension replaced ("a/b.xml", ".5hw" gives "a/b.5hw").
		/// </summary>
		public static string ChangeFileExtension(string sPath, string sExtension)
		{
			return Path.ChangeExtension(sPath, sExtension);
		}

		/// <summary>
		/// True when both files exist and hold the same bytes.
		/// </summary>
		public static bool FileCompare(string sFile1, string sFile2)
		{
			if (!File.Exists(sFile1) || !File.Exists(sFile2))
				return false;
			byte[] a = File.ReadAllBytes(sFile1);
			byte[] b = File.ReadAllBytes(sFile2);
			if (a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
				if (a[i] != b[i])
					return false;
			return true;
		}

		/// <summary>
		/// True when the path is well formed and, if bMustExist, the file exists.
		/// </summary>
		public static bool IsValidPath(string sPath, bool bMustExist)
		{
			if (string.IsNullOrEmpty(sPath) || sPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
				return false;
			try
			{
				Path.GetFullPath(sPath);
			}
			catch
			{
				return false;
			}
			return !bMustExist || File.Exists(sPath);
		}

		public static bool TryToConvertRegisterNumberFromAddress(uint iAddress, out uint iRegister)
		{
			iRegister = 0;
			if (iAddress < REGISTER_BASE || (iAddress - REGISTER_BASE) % 4 != 0 || (iAddress - REGISTER_BASE) / 4 >= REGISTER_COUNT)
				return false;
			iRegister = (iAddress - REGISTER_BASE) / 4;
			return true;
		}

		public static bool TryToConvertFlagNumberFromAddress(uint iAddress, out uint iFlag)
		{
			iFlag = 0;
			if (iAddress < FLAG_BASE || iAddress - FLAG_BASE >= FLAG_COUNT)
				return false;
			iFlag = iAddress - FLAG_BASE;
			return true;
		}

		/// <summary>
		/// Reads the modems of the PCDModem.ini file: one section a modem, with Init and Reset
		/// entries. A missing file gives an empty list.
		/// </summary>
		public static ArrayList ReadPcdModemFile(string sPath)
		{
			ArrayList modems = new ArrayList();
			IniFile ini = new IniFile();
			if (!File.Exists(sPath) || !ini.Read(sPath))
				return modems;
			for (int i = 0; i < ini.GetNumSections(); i++)
			{
				PcdModemData modem = new PcdModemData();
				modem.ModemName = ini.GetSectionName(i);
				modem.InitString = ini.GetEntryValue(i, "Init");
				modem.ResetString = ini.GetEntryValue(i, "Reset");
				modems.Add(modem);
			}
			return modems;
		}

		/// <summary>
		/// True when the modem is named in the PCDModem.ini file (case ignored).
		/// </summary>
		public static bool IsModemValid(string sModemName)
		{
			if (string.IsNullOrEmpty(sModemName))
				return false;
			foreach (PcdModemData modem in ReadPcdModemFile(GetPcdModemFilePath()))
				if (string.Compare(modem.ModemName, sModemName, true) == 0)
					return true;
			return false;
		}
	}
}
