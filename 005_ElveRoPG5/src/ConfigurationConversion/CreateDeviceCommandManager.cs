using System;
using System.IO;
using System.Diagnostics;

using ElveRo.PG5.CommunicationWithSPM;
using ElveRo.PG5.DevConfAuto;
using ElveRo.PG5.DeviceConfigurator;

namespace ElveRo.PG5.ConfigurationConversion
{
	/// <summary>
	/// Summary description for CreateDeviceCommandManager.
	/// </summary>
	internal class CreateDeviceCommandManager
	{
		private CommClient commClient;

		public CreateDeviceCommandManager(CommClient commClient)
		{
			this.commClient=commClient;
		}

		/// <summary>
		/// Sources are tried in order: the existing device file, then a .5hw ini file with the same
		/// name, then the default device configuration file. Whatever is opened is saved to
		/// sDeviceFilePath. Each failure is traced and returns false.
		/// </summary>
		public bool Create( string sDeviceFilePath)
		{
			// Check if file is already opened	
			bool bDeviceFileIsAlreadyOpened=false;
			// Stops when the check itself fails or another instance has the file open, so the save
			// below never writes a file held elsewhere.
			if(!commClient.FindInstanceAndCheckIfDeviceOpen(sDeviceFilePath, out bDeviceFileIsAlreadyOpened))
			{
				Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning,
					String.Format("Warning : unable to check if device '{0}' is open in another instance.", sDeviceFilePath));
				return false;
			}
			if(bDeviceFileIsAlreadyOpened)
			{                                
				Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning,
					String.Format("Warning : device '{0}' is open in another instance.", sDeviceFilePath));
				return false;
			}

			IDevConfAuto devConfAuto=new DevConfAuto.DevConfAuto();
		    DevDocument  devDocument=null;

			FileInfo xmlDeviceFile=new FileInfo(sDeviceFilePath);
			if(xmlDeviceFile.Exists)
			{
				// Open device configuration file
				devDocument = devConfAuto.Open(sDeviceFilePath);
				if(devDocument==null)
				{
					Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning,
						string.Format("Warning : unable to open device '{0}'.",sDeviceFilePath));
					return false;
				}
			}
			else
			{
				// Example: "plant.xml" becomes "plant.5hw" in the same folder.
				string sIniDeviceFilePath=System.IO.Path.ChangeExtension(sDeviceFilePath,".5hw");
				FileInfo iniDeviceFile=new FileInfo(sIniDeviceFilePath);
				if(iniDeviceFile.Exists)
				{
					bool bTypeNotSupportedByInstalledPG5=false;
					// Open device from inifile
					devDocument = devConfAuto.OpenFromDeviceIni(sIniDeviceFilePath, out bTypeNotSupportedByInstalledPG5);
					if(devDocument==null)
					{
						// The flag only picks the trace message; both cases return false.
						if(bTypeNotSupportedByInstalledPG5)
						{
							Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning,
								string.Format("Warning : unable to open device from ini file '{0}' (PCD type not supported).",sIniDeviceFilePath));
						}
						else
						{
							Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning,
								string.Format("Warning : unable to open device from ini file '{0}'.",sIniDeviceFilePath));
						}
						return false;
					}
				}
				else
				{
					string sDefaultDeviceConfigurationFilePath=LanverexLib.GetDefaultDeviceConfigurationFilePath();
					FileInfo defaultDeviceConfigurationFile=new FileInfo(sDefaultDeviceConfigurationFilePath);
					if(!defaultDeviceConfigurationFile.Exists)
					{
						Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning,
							string.Format("Warning : default device file '{0}' is not defined.",sDefaultDeviceConfigurationFilePath));
						return false;
					}
					devDocument = devConfAuto.Open(sDefaultDeviceConfigurationFilePath);
					if(devDocument==null)
					{
						Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning,
							string.Format("Warning : unable to open default device file '{0}'.",sDefaultDeviceConfigurationFilePath));
						return false;
					}
				}
			}

			// An existing device file is opened and saved back to the same path.
			if(!devConfAuto.Save(devDocument,sDeviceFilePath,true,true))
			{
				Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning,
					string.Format("Warning : unable to save file '{0}'.",sDeviceFilePath));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Return true if create command detected.
		/// </summary>
		/// <param name="commandArguments">Command arguments.</param>
		/// <returns>True if create command detected, otherwise false.</returns>
		public static bool IsCreateCommand(string[] commandArguments)
		{
			// Matches only exactly two arguments with the second being "/create", compared
			// case-sensitively; the first argument is not checked.
			return commandArguments.Length==2 && commandArguments[1]=="/create";
		}
	}
}
