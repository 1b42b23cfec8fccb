/*
 * Declares Win32 struct layouts, result codes, handler delegates and user32/kernel32 imports for
 * passing messages between windows of separate processes. For WM_COPYDATA, a DATASTRUCT marshalled
 * to unmanaged memory is referenced by COPYDATASTRUCT.lpData, and its byte size goes in cbData.
 * The COPYDATASTRUCT is then passed to SendMessageCOPYDATA.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ElveRo.PG5.CommunicationWithSPM

{
    /// <summary>
    /// Sequential layout mirrors the native COPYDATASTRUCT, so the field order and sizes must not
    /// change.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct COPYDATASTRUCT
    {
        public UIntPtr dwData;
        /// <summary>
        /// Byte count of the block at lpData; for a DATASTRUCT that is 4 + 1024 = 1028 bytes.
        /// </summary>
        public uint cbData;
        public IntPtr lpData;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct DATASTRUCT
    {
        public uint iMessageID;
        /// <summary>
        /// ByValArray embeds the buffer inline at a fixed 1024 bytes, so the struct size stays
        /// constant however long the path is.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] XMLFileFullPath; // MAX_PATH is 256. could be longer for long file system
    }

    public enum WindowMessageResult : int
    {
        ERROR = -1,
        OK = 0,
        YES = 1,
        NO = 2,
        MODIFIED = 3,
    }

    public delegate WindowMessageResult OnMessageFromSPM(object sender, MessageFromSPMEventArg args);
    public delegate void OpenFileHandlerDelegate(string sFilePath, string sDeviceName);
    public delegate bool CheckIfFileAlreadyOpenDelegate(String sFilePath);

    public static class Win32Class
    {
        [DllImport("user32.dll")]
        public static extern int GetWindowText(
            IntPtr hWnd,
            [Out] StringBuilder lpString,
            int nMaxCount);

        [DllImport("user32.dll", CharSet=CharSet.Auto,SetLastError=true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Binds to the same SendMessage entry as the two imports below; only the lParam type
        /// differs.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="SendMessage", CharSet=CharSet.Auto,SetLastError=true)]
        public static extern int  SendMessageCLOSE(IntPtr hWnd, uint iMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Passing cd by ref sends the struct's address as lParam. SendMessage blocks until the
        /// receiver returns, so the memory behind lpData must stay valid until then.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="SendMessage", CharSet=CharSet.Auto,SetLastError=true)]
        public static extern int  SendMessageCOPYDATA(IntPtr hWnd, uint iMsg, IntPtr wParam, ref COPYDATASTRUCT cd);

        [DllImport("user32.dll", CharSet=CharSet.Auto,SetLastError=true)]
        public static extern IntPtr  SendMessage(IntPtr hWnd, uint uiMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet=CharSet.Auto,SetLastError=true)]
        public static extern IntPtr  PostMessage(IntPtr hWnd, uint uiMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Every process registering the same string gets the same message id; zero means failure.
        /// </summary>
        [DllImport("user32.dll",CharSet=CharSet.Unicode,SetLastError=true)]
        public static extern UInt32 RegisterWindowMessage(String sMessage);

    	/// <summary>
    	/// Lets the receiver of a sent message return lResult early so the blocked sender resumes.
    	/// </summary>
    	[DllImport("user32.dll", SetLastError=true)]
    	public static extern bool ReplyMessage(IntPtr lResult);

        [DllImport("kernel32.dll",CharSet=CharSet.Unicode,SetLastError=true)]
        public static extern Int32 GlobalSize(IntPtr hmem);

        //
        // ATOM microsoft, it is dedicated for table of string identified by 16 bit integer
        // The table is accessible by all process.
        //
        [DllImport("kernel32.dll",CharSet=CharSet.Unicode,SetLastError=true)]
        public static extern UInt32 GlobalGetAtomName(
            UInt16 nAtom ,  // atom to retrieve name  
            [Out] StringBuilder lpBuffer ,  //  address of buffer for atom name  
            Int32 nSize  // size of buffer  
        );

        /// <summary>
        /// Returns zero on failure; atoms are reference-counted, so each successful add needs one
        /// GlobalDeleteAtom.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Unicode, SetLastError=true)]
        public static extern UInt16 GlobalAddAtom(
            string lpString   // address of atom string
        );

        [DllImport("kernel32.dll", CharSet=CharSet.Unicode, SetLastError=true)]
        public static extern UInt16 GlobalDeleteAtom(
            UInt16 nAtom  // atom
        );
    };
}
