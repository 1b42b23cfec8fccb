using System;
using System.Text;

namespace ElveRo.SFtpCli
{
	/// <summary>
	/// Helpers for the stored password and for PCD paths. A PCD path separates its parts with '/',
	/// as the FTP URLs do, e.g. "M1_FLASH/APP/prog.txt".
	/// </summary>
	internal static class Divers
	{
		/// <summary>
		/// The password as stored in the settings file, so it isn't kept as plain text.
		/// </summary>
		public static string Encode(string s)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
		}

		public static string Decode(string s)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(s));
		}

		/// <summary>
		/// Joins a PCD directory and a file name with one '/'. An empty directory gives the file name.
		/// </summary>
		public static string PcdJoin(string dir, string file)
		{
			if (String.IsNullOrEmpty(dir))
				return file;
			return dir.TrimEnd('/') + "/" + file;
		}

		/// <summary>
		/// The part before the last '/', or "" when there is none.
		/// </summary>
		public static string GetDirectoryName(string path)
		{
			int n = path.LastIndexOf('/');
			return n < 0 ? String.Empty : path.Substring(0, n);
		}

		/// <summary>
		/// The part after the last '/', or the whole path when there is none.
		/// </summary>
		public static string GetFileName(string path)
		{
			return path.Substring(path.LastIndexOf('/') + 1);
		}

		/// <summary>
		/// Turns '\' into '/' and makes repeated '/' after the "ftp://" one,
		/// e.g. "ftp://host//M1_FLASH\APP" gives "ftp://host/M1_FLASH/APP".
		/// </summary>
		public static string NormalisePcdPathName(string url)
		{
			int n = url.IndexOf("//") + 2;
			string path = url.Substring(n).Replace('\\', '/');
			while (path.Contains("//"))
				path = path.Replace("//", "/");
			return url.Substring(0, n) + path;
		}

		/// <summary>
		/// The URL of the directory holding the file or directory that url names, ending in '/';
		/// isComponent tells whether url names one. The root "ftp://host/" names none and gives "".
		/// </summary>
		public static string GetPcdParentDirectory(string url, out bool isComponent)
		{
			string s = url.TrimEnd('/');
			int root = s.IndexOf('/', s.IndexOf("//") + 2);
			isComponent = root > 0 && root < s.Length - 1;
			return isComponent ? s.Substring(0, s.LastIndexOf('/') + 1) : String.Empty;
		}
	}
}
