/*
 * Exposes an FTP client to COM under a fixed ProgId: CFtpCli implements the IDispatch interface
 * IFtpCli and raises the events of IFtpCliEvents as a connection-point source. Each operation
 * method builds a new CFtpHelper, which calls back into the internal Send methods and SetLastError
 * while it runs. The events therefore fire on the caller's thread before the method returns. Every
 * event carries the Tag value, so one sink can tell several client instances apart.
 */
#region Using directives

using System;
using ElveRo.BravoDor;
using System.Runtime.InteropServices;
#endregion

namespace ElveRo.BravoDor
{
	[Guid("9cd8b468-7244-11dc-a5f5-005056c00008")]
	public enum ProgressOp : uint
	{
		/// <summary>
		/// STOR marks upload progress, RETR marks download progress, and DONE is passed at the end
		/// of each copy whatever its outcome.
		/// </summary>
		NOOP=0,STOR=1,RETR=2,DONE=255
	}	
	
	[Guid("9cd8b466-7244-11dc-a5f5-005056c00008")]
	public enum NotificationAnswer : uint
	{
		/// <summary>
		/// Only IDCANCEL changes behaviour by stopping a copy; any other answer lets it go on.
		/// </summary>
		NOTIMPL=0,	IDOK=1,	IDCANCEL=2
	}
	
	[Guid("9cd8b469-7244-11dc-a5f5-005056c00008")]
	public enum Notification : uint
	{
		/// <summary>
		/// Only CALLBACK makes the copies raise FtpProgress; NONE and INTERNAL both suppress it.
		/// </summary>
		NONE = 1, INTERNAL = 2, CALLBACK = 3
	}
	
	#region Interfaces
	[Guid("9cd8b465-7244-11dc-a5f5-005056c00008")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IFtpCli
	{
		string User{set;get;}
		string Password{set;get;}
		
		string List(string url);
		/// <summary>
		/// Passed back unchanged in every event.
		/// </summary>
		uint Tag{get;set;}
		
		/// <summary>
		/// Starts empty and is set only on failure, so after a success it can still hold an earlier
		/// message.
		/// </summary>
		string LastError{get;}
		Notification NotificationType{get;set;}
		
		bool CopyToPcd(string srcFilename,string dstUrl);
		bool CopyFromPcd(string srcUrl,string dstFilename);
		bool MakePcdDirectory(string fullPath);
		bool RemovePcdDirectory(string pathName);
		bool RenamePcdFile(string oldFileName,string newFileName);
		bool DeletePcdFile(string fileName);
	}
	
	[Guid("9cd8b467-7244-11dc-a5f5-005056c00008")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IFtpCliEvents
	{
		/// <summary>
		/// The dispatch ids fix the COM identity of each event, and the CFtpCli event names must
		/// match these method names for the binding to work.
		/// </summary>
		[DispId(1)]
		int FtpProgress(string copyFrom, string copyTo, uint total,uint current,ProgressOp op,uint tag);
		[DispId(2)]
		void FtpConnected(bool bConnected,uint tag);
		[DispId(3)]
		void FtpResult(bool status,string data,uint tag);
	}
	#endregion
	
	#region FTP Client class
	[Guid("9cd8b46a-7244-11dc-a5f5-005056c00008")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(IFtpCliEvents))]
	[ProgId("Lanverex.FTP.Client")]
	public class CFtpCli : IFtpCli
	{
		public CFtpCli(){}
		
				
		string m_User;
		public string User
		{
			set{ m_User = value;}
			get{ return m_User; }
		}
		
		string m_Password;
		public string Password
		{
			set{ m_Password = value;}
			get{ return m_Password;}
		}
		
		uint m_Tag;
		public uint Tag
		{
			set{ m_Tag = value;}
			get{ return m_Tag;}
		}
		
		
		public string List(string url)
		{
			CFtpHelper helper = new CFtpHelper(this);
			
			return helper.List(url);
		
		}
		
		string m_LastError = string.Empty;
		public string LastError
		{
			get{return m_LastError;}
		}
		
		Notification m_notificationType;
		
		public Notification NotificationType
		{
			get{ return m_notificationType;}
			set{m_notificationType=value;}
		}
		
		public bool CopyToPcd(string srcFilename,string dstUrl)
		{		
			CFtpHelper helper = new CFtpHelper(this);
			
			return helper.CopyToPcd(srcFilename,dstUrl);
		}
			
		public bool CopyFromPcd(string srcUrl,string dstFilename)
		{
			CFtpHelper helper = new CFtpHelper(this);
			
			return helper.CopyFromPcd(srcUrl,dstFilename);
		}
				
		public bool MakePcdDirectory(string fullPath)
		{
			CFtpHelper helper = new CFtpHelper(this);
			
			return helper.MakePcdDirectory(fullPath);
		}
		
		public bool RemovePcdDirectory(string pathName)
		{
			CFtpHelper helper = new CFtpHelper(this);
			
			return helper.RemovePcdDiretory(pathName);
		}
		
		public bool RenamePcdFile(string oldFileName, string newFileName)
		{
			CFtpHelper helper = new CFtpHelper(this);
			
			return helper.RenamePcdFile(oldFileName,newFileName);
		}
		
		public bool DeletePcdFile(string fileName)
		{
			CFtpHelper helper = new CFtpHelper(this);
			
			return helper.DeletePcdFile(fileName);
		}
		
		#region FTP Events
		/// <summary>
		/// The Send methods invoke these delegates directly, so all handlers run in turn, and the
		/// progress answer is the return value of the last handler.
		/// </summary>
		FtpProgressEventHandler FtpProgressEvent;
		
		FtpConnectedEventHandler FtpConnectedEvent;
		
		FtpResultEventHandler FtpResultEvent;
		

		public event FtpProgressEventHandler FtpProgress
		{
			add{ FtpProgressEvent+=value;}
			remove{ FtpProgressEvent-=value;}
		}
		
		public event FtpConnectedEventHandler FtpConnected
		{
			add{ FtpConnectedEvent+=value;}
			remove{ FtpConnectedEvent-=value;}
		}
		
		public event FtpResultEventHandler FtpResult
		{
			add{ FtpResultEvent+=value;}
			remove{ FtpResultEvent-=value;}
		}
		
		// Methods to initiate notifications
		internal int SendProgress(string copyFrom,string copyTo,uint total,uint current,ProgressOp op)
		{
			// With no handler the result is 0, which equals NOTIMPL and lets the copy continue.
			int result = 0;

			if(FtpProgressEvent!=null)
			{
				result = FtpProgressEvent(copyFrom,copyTo,total,current,op,m_Tag); 
			}
			return result;
		}
		
		internal void SendConnected(bool bConnected)
		{
			if(FtpConnectedEvent!=null)
				FtpConnectedEvent(bConnected,m_Tag);
		}
		
		
		internal void SendResult(bool status,string data)
		{
			if(FtpResultEvent!=null)
				FtpResultEvent(status,data,m_Tag);
		}
		
		/// <summary>
		/// Called by CFtpHelper only. Used to set the last error msg to object instance
		/// </summary>
		/// <param name="msg"></param>
		internal void SetLastError(string msg)
		{
			m_LastError = msg;
		}
		
		#endregion
	}
	#endregion

	#region Delegates
	/// <summary>
	/// Hidden from COM; COM clients subscribe through IFtpCliEvents instead.
	/// </summary>
	[ComVisible(false)]
	public delegate int FtpProgressEventHandler(string copyFrom, string copyTo, uint total,uint current,ProgressOp op,uint tag);
	[ComVisible(false)]
	public delegate void FtpConnectedEventHandler(bool bConnected,uint tag);
	[ComVisible(false)]
	public delegate void FtpResultEventHandler(bool status,string data,uint tag);
	#endregion
}
