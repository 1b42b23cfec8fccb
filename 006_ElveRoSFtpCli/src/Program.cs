/*
 * Reads command-line switches into the shared ProgramParams instance, picks a settings file path,
 * then runs Form1. Trace is fetched first and stays null if that fails. Main returns 1 without
 * opening the form when no known switch is given. isRunning tells whether another process already
 * holds the same named mutex.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using ElveRo.SFtpCli.Params;

namespace ElveRo.SFtpCli
{
	static class Program
	{
		internal static string DefaultSettingsFile = string.Empty;
		internal static ProgramParams Settings = ProgramParams.GetInstance();

		private static Mutex m_mtx;

		private static bool m_bCancel;
		public static bool Cancel
		{
			set { m_bCancel = value; }
			get { return m_bCancel; }
		}

		internal static CTrace Trace = null;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			try
			{
				Trace = CTrace.GetInstance();
			}
			catch (Exception)
			{
			}

			// Trace stays null if CTrace.GetInstance throws; the program then runs without it.
			Trace?.TraceTrace("args = \"{0}\"\n", string.Join(" ", args));

			bool bValid = false;

			// Switches match case-insensitively with either a "/" or "-" prefix; if both "/spm1"
			// and "/spm2" appear, the later one wins.
			foreach (string sArg in args)
			{
				if (string.Compare(sArg, "/expert", true) == 0 || string.Compare(sArg, "-expert", true) == 0)
				{
					Settings.Expert = true;
					bValid = true;
				}
				else if (string.Compare(sArg, "/spm1", true) == 0 || string.Compare(sArg, "-spm1", true) == 0)
				{
					Settings.SpmVersion = 1;
					bValid = true;
				}
				else if (string.Compare(sArg, "/spm2", true) == 0 || string.Compare(sArg, "-spm2", true) == 0)
				{
					Settings.SpmVersion = 2;
					bValid = true;
				}
				else if (string.Compare(sArg, "/explore", true) == 0 || string.Compare(sArg, "-explore", true) == 0)
				{
					Settings.Explore = true;
					bValid = true;
				}
				else
				{
					// With "-spm2 a.cfg b.cfg", SpmVersion becomes 2 and the file is b.cfg, the
					// last such argument.
					if (!sArg.StartsWith(";")) DefaultSettingsFile = sArg;
				}
			}
			// A file path with no switch still counts as invalid.
			if (!bValid)
			{
				MessageBox.Show("Invalid command line", "SFtp52 error");
				return 1;
			}
			if (DefaultSettingsFile.Length == 0)
			{
				DefaultSettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Default.saiaftp");
			}

			Cancel = false;
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
			return 0;
		}
		internal static bool isRunning()
		{
			bool isNew;
			bool result = false;
			// isNew is false when another process already created this name; that handle is then
			// closed, otherwise m_mtx keeps it open.
			m_mtx = new Mutex(false, "ElveRo_SFtpCli_mtx", out isNew);
			if (!isNew)
			{
				// This is not first to run
				m_mtx.Close();
				result = true;
			}
			return result;
		}
	}
}
