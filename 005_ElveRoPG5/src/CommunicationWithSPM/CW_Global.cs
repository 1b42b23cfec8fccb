using System.Diagnostics;

namespace ElveRo.PG5.CommunicationWithSPM
{
	/// <summary>
	/// Global valiable for the communication with SPM.
	/// </summary>
	public sealed class CW_Global
	{
		/// <summary>
		/// Message type to send with the message 'WM_COPYDATA'.
		/// </summary>
		public const int WM_COPYDATA = 0x4A;
		/// <summary>
		/// Value to send with the iMessage of the 'WM_COPYDATA' method.
		/// </summary>
		public const int iMSG_FILEMODIFIED = 0x01;
		/// <summary>
		/// Value to send with the iMessage of the 'WM_COPYDATA' method.
		/// </summary>
		public const int iMSG_FILESAVED = 0x02;
		/// <summary>
		/// Value to send with the iMessage of the 'WM_COPYDATA' method.
		/// </summary>
		public const int iMSG_CANCELLED = 0x03;
		/// <summary>
		/// Value to send with the iMessage of the 'WM_COPYDATA' method.
		/// </summary>
		public const int iMSG_CLOSE = 1000;
		/// <summary>
		/// Value to send with the iMessage of the 'WM_COPYDATA' method.
		/// </summary>
		public const int iMSG_ISDEVICEOPEN = 1001;
		/// <summary>
		/// Value to send with the iMessage of the 'WM_COPYDATA' method.
		/// </summary>
		public const int iMSG_SAVEDEVICE = 1002;
		/// <summary>
		/// PG4 application ID.
		/// </summary>
		public const string sAPPLICATION_ID = "CSHW";
		/// <summary>
		/// PG4 main window class.
		/// </summary>
		public const string sSPMWINDOW = "SPMWClass";
		/// <summary>
		/// Shutdown message.
		/// </summary>
		public const string sMESSAGE_SHUTDOWN = "PG4:Shutdown";
		/// <summary>
		/// Shutdown message param.
		/// </summary>
		public const int iMESSAGE_SHUTDOWNPARAM = 123;
		/// <summary>
		/// IPC hannel name between PG5 and PG4.
		/// </summary>
		public const string sIPCSERVER_CHANNELNAME = "IPCServerChannel";
		/// <summary>
		/// IPC client channel name.
		/// </summary>
		public const string sIPCCLIENT_CHANNELNAME = "IPCClientChannel";
		/// <summary>
		/// IPC chanel URI.
		/// </summary>
		public const string sIPCSERVER_URL = "ipc://IPCServerChannel/RemoteCommServer";
		/// <summary>
		/// IPC channel object name.
		/// </summary>
		public const string sIPCSERVER_OBJECTURI = "RemoteCommServer";
        /// <summary>
        /// Used to send different commands to spm4
        /// </summary>
        public const string sCOMMAND_CREATE = "/create";
        /// <summary>
		/// Trace switch for Communication with PG5.
		/// </summary>
		public static TraceSwitch ComSPMSwitch = new TraceSwitch("ComSPMSwitch", "Communication with PG5 SPM trace switch");
	}
}
