using System;

namespace ElveRo.PG5.RemoteCommunication
{
	public delegate void ReceiveCommandEventHandler(object sender, CommandLineEventArgs e);
	public delegate bool CheckIfDeviceOpenDelegate(string sDeviceFilePath);

	/// <summary>
	/// Command line handed on by a second instance of the configurator.
	/// </summary>
	public class CommandLineEventArgs : EventArgs
	{
		private string[] sCommandLineArguments;

		public CommandLineEventArgs(string[] sCommandLineArguments)
		{
			this.sCommandLineArguments = sCommandLineArguments;
		}

		public string[] CommandLineArguments
		{
			get { return sCommandLineArguments; }
		}
	}

	/// <summary>
	/// Remote object of the running instance, published on the IPC channel by CommServer and
	/// called by CommClient from a second instance. Calls arrive on a remoting thread; the
	/// handlers are the running instance's static ones.
	/// </summary>
	public class RemoteCommServer : MarshalByRefObject
	{
		public static event ReceiveCommandEventHandler ReceiveCommandEvent;
		public static CheckIfDeviceOpenDelegate CheckIfDeviceOpen;

		/// <summary>
		/// The singleton lives as long as the instance that published it.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Hands the command line to the running instance; bSuccess tells whether anyone took it.
		/// </summary>
		public void SendCommandLineArguments(string[] sCommandLineArguments, ref bool bSuccess)
		{
			ReceiveCommandEventHandler handler = ReceiveCommandEvent;
			bSuccess = handler != null;
			if (handler != null)
				handler(this, new CommandLineEventArgs(sCommandLineArguments));
		}

		/// <summary>
		/// Asks the running instance whether the device file is open; false when it cannot tell.
		/// </summary>
		public bool IsDeviceOpen(string sDeviceFilePath, ref bool bDeviceOpen)
		{
			CheckIfDeviceOpenDelegate check = CheckIfDeviceOpen;
			bDeviceOpen = false;
			if (check == null)
				return false;
			bDeviceOpen = check(sDeviceFilePath);
			return true;
		}
	}
}
