/*
 * Publishes a singleton RemoteCommServer on a named IPC channel so another process can send this
 * program command-line arguments, and passes them on to this program's subscribers. Start first
 * hooks RemoteCommServer's static command event and device-check callback to private handlers,
 * then registers the channel and the service. Received arguments reach OpenFileDelegate as a file
 * path plus an optional device. Device-open queries are answered by FileAlreadyOpenDelegate.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;

using ElveRo.PG5.RemoteCommunication;

namespace ElveRo.PG5.CommunicationWithSPM
{
	public class CommServer
	{
        public event OpenFileHandlerDelegate OpenFileDelegate;
        public event CheckIfFileAlreadyOpenDelegate FileAlreadyOpenDelegate;

		/// <summary>
		/// Proxy obtained from the local IPC URI after registration; it stays null when StartServer
		/// fails before that point.
		/// </summary>
		private RemoteCommServer serverCommObj;
		
		public CommServer()
		{
		}
		
        public void Start()
        {
            // Both hooks are static on RemoteCommServer and are set before the service is
            // published, so a command that arrives as soon as the channel opens already finds a
            // handler. Calling Start twice adds the event handler twice.
            RemoteCommServer.ReceiveCommandEvent += new ReceiveCommandEventHandler(RemoteCommServer_ReceiveCommandEvent);
            RemoteCommServer.CheckIfDeviceOpen = new CheckIfDeviceOpenDelegate(CheckIfDevOpen);

            StartServer();
        }

        private void StartServer()
		{
            Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Try to start IPC CommServer (port '" + "IPCServerChannel" + "')");

            try 
			{
                IDictionary channelProperties = new Hashtable();
                channelProperties["portName"] = "IPCServerChannel";
                using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
                {
                    // authorizedGroup is set to the account this process runs under, which limits
                    // which callers may connect. The identity is disposed as soon as its name is
                    // read.
                    channelProperties["authorizedGroup"] = currentIdentity.Name;
                }

                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                // The Low filter level restricts which types the binary formatter deserializes
                // from incoming calls.
                serverProvider.TypeFilterLevel = TypeFilterLevel.Low;
                BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();

                IpcChannel channel = new IpcChannel(channelProperties, clientProvider, serverProvider);
                if(ChannelServices.GetChannel(channel.ToString()) == null)
                {
                    ChannelServices.RegisterChannel(channel, false);
                }
                // Singleton mode sends every client call to one shared RemoteCommServer instance.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteCommServer), "RemoteCommServer", WellKnownObjectMode.Singleton);
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Communication channel registered.");

                serverCommObj = (RemoteCommServer) Activator.GetObject(typeof(ElveRo.PG5.RemoteCommunication.RemoteCommServer), "ipc://IPCServerChannel/RemoteCommServer");

                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: IPC CommServer started (port '" + "IPCServerChannel" + "')");
			}
			catch(Exception ex)
			{
                // Any failure is only traced. Start still returns normally, and the program runs
                // without the IPC channel.
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceError, "Error: Unable to start 'CommServer' ('" + ex.Message + "')");
            }
		}

        private void RemoteCommServer_ReceiveCommandEvent(object sender, CommandLineEventArgs e)
        {
            string[] sCommandLineArguments = e.CommandLineArguments;
            if(sCommandLineArguments.Length > 1)
            {
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Receive command event: '" + sCommandLineArguments[0] + "; " + sCommandLineArguments[1] + "')");
            }
            else if(sCommandLineArguments.Length > 0)
            {
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Receive command event: '" + sCommandLineArguments[0] + "')");
            }
            else
            {
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Receive command event: no argument");
            }

            // With no arguments nothing is opened, and only the trace above records the call.
            if(OpenFileDelegate != null && sCommandLineArguments.Length > 0)
            {
                // A second argument is the device of a new file, as on this program's own command line.
                OpenFileDelegate(sCommandLineArguments[0], sCommandLineArguments.Length > 1 ? sCommandLineArguments[1] : null);
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, "Verbose: Calls the Open file delegate.");
            }
        }

        /// <summary>
        /// The remote caller receives the subscriber's answer unchanged, or false when there is no
        /// subscriber.
        /// </summary>
        private bool CheckIfDevOpen(string sDeviceFilePath)
        {
            if(FileAlreadyOpenDelegate != null)
            {
               return FileAlreadyOpenDelegate(sDeviceFilePath);
            }
            else
            {
                return false;
            }
        }
    }
}
