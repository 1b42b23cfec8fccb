using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using ElveRo.PG5.RemoteCommunication;

namespace ElveRo.PG5.CommunicationWithSPM
{
	/// <summary>
	/// This class is used by an application requesting to communicate to remote Lanverex PG5 instance.
	/// </summary>
	public class CommClient
	{

		#region Fields

		/// <summary>
		/// Both are set by ConnectToServer and cleared by DisconnectServer. Each public call opens
		/// and closes its own connection.
		/// </summary>
		private		RemoteCommServer		serverCommObj = null;
		private		IpcChannel				registedChannel = null;

		#endregion

		public CommClient()
		{
		}

		/// <summary>
		/// If a correct instance of Lanverex PG5 is found send then send the specified argument. 
		/// </summary>
		/// <param name="args">Array of specified argument to send.</param>
		/// <returns>True if a correct instance is found and the remote operation successfull.</returns>
		public bool FindInstanceAndSendCommand(string[] args)
		{
			// In case now instance is found return false.
			if( !InstanceAlreadyRunning() )
				return false;

			bool	bSuccess = false;

			if( ConnectToServer() )
				bSuccess = SendCommandLineArguments(args);

			// This runs even when ConnectToServer failed; it returns at once if no channel was
			// stored.
			DisconnectServer();

			return bSuccess;
		}

		/// <summary>
		/// Check is the specified file is already open by a remote instance of Lanverex PG5.
		/// </summary>
		/// <param name="sDeviceFileName">Device file path to check.</param>
		/// <param name="bDeviceFileOpen">1 if the file is open 0 either.</param>
		/// <returns>True if remote communication is successfully completed.</returns>
		public bool FindInstanceAndCheckIfDeviceOpen(string sDeviceFileName, out bool bDeviceFileOpen)
		{
			// With no other instance the file cannot be open elsewhere, so the check counts as
			// successful with the flag false.
			bDeviceFileOpen = false;

			// In case no instance is found return true.
			if( !InstanceAlreadyRunning() )
				return true;

			bool	bSuccess = false;

			if( ConnectToServer() )
				bSuccess = CheckIfDeviceOpen(sDeviceFileName, out bDeviceFileOpen);

			DisconnectServer();

			return bSuccess;
		}

		/// <summary>
		/// Find if an instance of Lanverex PG5 is already running.
		/// </summary>
		/// <returns>True if another instance of Lanverex PG5 is already running.</returns>
		private static bool InstanceAlreadyRunning()
		{
			// Counts processes with this process's name; more than one is needed because this
			// process counts itself. Any failure reads as no other instance.
			try
			{
				// Get the current process.
				Process currentProcess = Process.GetCurrentProcess();

				// Get the exe name of the current process.
				string strModuleName = currentProcess.ProcessName;

				// See how many processes are executing currently...
				int iInstances = Process.GetProcessesByName(strModuleName).Length;
				// Under Mono the other instances bear the runtime's name: their command line names
				// the configurator's program, and they have loaded this very file.
				string sRuntimeName = Path.GetFileNameWithoutExtension(currentProcess.MainModule.FileName);
				string sProgramPath = typeof(CommClient).Assembly.Location;
				if (sRuntimeName != strModuleName)
				{
					foreach (Process process in Process.GetProcessesByName(sRuntimeName))
					{
						// A process that ends meanwhile is no instance.
						try
						{
							string sProgram = File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0').Skip(1).FirstOrDefault(s => !s.StartsWith("-"));
							if (process.Id != currentProcess.Id && sProgram != null && Path.GetFileName(sProgram) == Path.GetFileName(sProgramPath) &&
								File.ReadAllText("/proc/" + process.Id + "/maps").Contains(sProgramPath + "\n"))
								iInstances++;
						}
						catch (Exception)
						{
						}
					}
				}
				if (iInstances > 1)
				{
					Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Found a running instance of 'configurator'.");
					return true;
				}

				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Running instance of 'configurator' not found.");

				return false;
			}
			catch(Exception e)
			{
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, 
									string.Format("Info: Unable to retrieve process information ({0}).", e.Message)
								);
				return false;
			}
		}

		/// <summary>
		/// Connect to server.
		/// </summary>
		/// <returns>True if connection is OK.</returns>
		private bool ConnectToServer()
		{
			try 
			{ 			
				IpcChannel		clientChannel;

				// Create the channel.
				clientChannel = new IpcChannel("IPCClientChannel");

				// Register the channel.
				if( ChannelServices.GetChannel(clientChannel.ToString())==null )
				{
					// Registration is skipped when GetChannel already finds a channel under this
					// key, so repeated calls do not register twice.
					ChannelServices.RegisterChannel(clientChannel, false);
					Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Communication channel registered.");
				}

				registedChannel = clientChannel;

				// Get instance of remote object.
				serverCommObj = (RemoteCommServer)Activator.GetObject(typeof(RemoteCommServer), "ipc://IPCServerChannel/RemoteCommServer");
			}
			catch(Exception e)
			{
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, 
									string.Format("Info: Unable to connect to server ({0}).", e.Message)
								);
				return false;
			}

			// Only a proxy exists at this point. A missing server shows up as an exception on the
			// first remote call, which the callers catch.
			Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Instance of remote object created.");

			// All is OK.
			return true;
		}

		/// <summary>
		/// Disconnect to server.
		/// </summary>
		private void DisconnectServer()
		{
			if( registedChannel==null )
				return;

			try 
			{
				// A failed unregister is only logged; the proxy is dropped either way.
				ChannelServices.UnregisterChannel(registedChannel);
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Disconected from remote server.");
			}
			catch(Exception e)
			{
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, 
									string.Format("Info: Unable to disconnect to server ({0}).", e.Message)
								);
			}

			serverCommObj = null;
		}

		/// <summary>
		/// Send command line argument to remote Lanverex PG5 instance.
		/// </summary>
		/// <param name="sCommandLineArg">Command line argument.</param>
		/// <returns>True if argument correctly send.</returns>
		private bool SendCommandLineArguments(string[] sCommandLineArg)
		{
			if( serverCommObj == null )
				return false;

			bool bSuccess = false;

			try
			{
				serverCommObj.SendCommandLineArguments(sCommandLineArg, ref bSuccess);
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, string.Format("Verbose: Send command line to server: '{0}'.", sCommandLineArg));
			}
			catch(Exception e)
			{
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, string.Format("Info: Unable send command line argument to connect to server ({0}).", e.Message) );
			}

			return bSuccess;
		}

		/// <summary>
		/// Check if the specified file path is already open by a remote Lanverex PG5 instance.
		/// </summary>
		/// <param name="sDeviceFilePath">File path to check.</param>
		/// <param name="bDeviceOpen">True if the device file is already open.</param>
		/// <returns>True if file is successfully searched.</returns>
		private bool CheckIfDeviceOpen(string sDeviceFilePath, out bool bDeviceOpen)
		{
			bDeviceOpen = false;

			if(serverCommObj == null) 
				return false;

			bool bSuccess = false;

			try
			{
				// The server's return value is the result. An exception resets both the result and
				// the flag to false.
				bSuccess = serverCommObj.IsDeviceOpen(sDeviceFilePath, ref bDeviceOpen);
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, 
									string.Format("Verbose: device file '{0}' open : '{1}'.", 
									sDeviceFilePath, bDeviceOpen ? "TRUE" : "FALSE")
								  );
			}
			catch(Exception e)
			{
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, 
									string.Format("Info: Unable to check if device file already open ({0}).", e.Message)
								);
				bDeviceOpen = false;
				bSuccess = false;
			}

			return bSuccess;
		}

	}
}
