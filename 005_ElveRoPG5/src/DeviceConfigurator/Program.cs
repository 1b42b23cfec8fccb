/*
 * Starts the configurator. Command-line arguments go first to CommClient, which either runs a
 * device creation command or passes the arguments to an already running instance; the main window
 * is built only when neither of these handles them. Up to two leftover arguments are kept in the
 * static fields as a file path and a device path. The first Application.Idle pass after the
 * message loop starts uses these fields to open or create the file, then clears them.
 */
using System;
using System.Windows.Forms;
using ElveRo.PG5.ConfigurationConversion;
using ElveRo.PG5.CommunicationWithSPM;
using ElveRo.PG5.DeviceConfigurator.Properties;

namespace ElveRo.PG5.DeviceConfigurator
{
	static class Program
	{
		static string filePath;
		static string devicePath;
		static MainForm mainForm;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			if (args.Length > 0)
			{
				CommClient client = new CommClient();
				// A creation command never shows the window: the process exits with 0 when Create
				// succeeds and -1 when it fails.
				if (CreateDeviceCommandManager.IsCreateCommand(args))
				{
					CreateDeviceCommandManager createDeviceCommandManager = new CreateDeviceCommandManager(client);
					if(!createDeviceCommandManager.Create(args[0] ))
						return -1;
					return 0;
				}

				// When no running instance takes the arguments, the same arguments fall through to
				// start a full window of their own.
				if ( client.FindInstanceAndSendCommand( args ))
					return 0;
			}

			Application.EnableVisualStyles();
			mainForm = new MainForm();
			// The window is shown disabled and repainted at once, so it is visible while the
			// template index loads; it is enabled just before the message loop.
			mainForm.Enabled= false;
			mainForm.Show();
			mainForm.Update();
			// file to open given?
			if (args.Length > 2)
			{
				mainForm.languageManager.Show(mainForm, "@CommandLine_Invalid", mainForm.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (args.Length > 0)
			{
				filePath = args[0];
				if (args.Length == 2)
				{
					// A second argument names a device, which makes the idle handler call NewFile
					// instead of OpenFile.
					devicePath = args[1];
				}
				mainForm.saveFileDialog1.InitialDirectory =LanverexLib.GetParentDir(filePath);
			}


			// load the template data from the DLL library
			mainForm.objectManager = new XmlTemplateManager.LanverexObjectManager();
            mainForm.objectManager.LoadIndex(Settings.Default.Language);

			// set events function
			Application.Idle += new EventHandler(Application_Idle);
			// activate the main window
			mainForm.Enabled = true;

			// let's go
			Application.Run(mainForm);

			return 0;
		}

		/// <summary>
		/// Application in Idle
		/// </summary>
		private static void Application_Idle(object sender, EventArgs e)
		{
			// open the files
			if (devicePath !=null)
			{
				string file = filePath;
				string device = devicePath;
				// Idle fires repeatedly, so both fields are cleared before NewFile runs to make
				// sure the file is created only once.
				devicePath =null;
				filePath = null;
				mainForm.NewFile(file, device);			
			}
			else if (filePath !=null)
			{
				string file = filePath;
				filePath = null;
				mainForm.OpenFile(file);	
			}

			// update the widgets
			mainForm.UpdateDockLabel();
			mainForm.FollowActiveView();

		}
	}
}
