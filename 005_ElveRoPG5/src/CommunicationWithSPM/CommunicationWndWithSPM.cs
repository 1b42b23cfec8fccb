using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ElveRo.PG5.DeviceConfigurator;


namespace ElveRo.PG5.CommunicationWithSPM
{
	/// <summary>
	/// This class provide a window used for the communication with SPM.
    /// </summary>
	public class CommunicationWndWithSPM : System.Windows.Forms.Form
	{
        #region Members
        private System.Windows.Forms.Label label1;

        private MainForm mainForm;
        /// <summary>
        /// Zero until SPM's window is found. SendCopyData looks it up again while it stays zero.
        /// </summary>
        private IntPtr ipReceiverHandle;
        private IntPtr ipSenderHandle;
        private uint msgIsFileEdited;
        private uint msgAnyChangedFiles;
        private uint msgSaveIfModified;
        private uint msgAckMsg;
        private System.Text.StringBuilder sb;

        /// <summary>
        /// The explicit add and remove keep the subscribers in these fields, so the comm server
        /// callbacks can test them for null before invoking them.
        /// </summary>
        private OnMessageFromSPM isDeviceOpenRequestHandler;

        private OnMessageFromSPM openDeviceRequestHandler;

        private CommServer commServer;

        #endregion // Members

        #region Events
        public event OnMessageFromSPM IsDeviceOpenRequestEvent
		{
			add 
			{
				isDeviceOpenRequestHandler += value; 
			}
			remove 
			{
				isDeviceOpenRequestHandler -= value;
			}
		}

        public event OnMessageFromSPM OpenDeviceRequestEvent
        {
            add
            {
                openDeviceRequestHandler += value;
            }
            remove
            {
                openDeviceRequestHandler -= value;
            }
        }
        #endregion // Events

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
          base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(204, 31);
            this.label1.TabIndex = 0;
            this.label1.Text = "This form is used for the communication with SPM (WindProc).";
            // 
            // CommunicationWndWithSPM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(228, 76);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Name = "CommunicationWndWithSPM";
            this.ShowInTaskbar = false;
            this.Text = "Lanverex52:SDevConfWnd";
            this.TopMost = true;
            this.WindowState = FormWindowState.Minimized;
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an instance of a CommunicationWndWithSPM.
        /// </summary>
        public CommunicationWndWithSPM(MainForm MainForm)
		{
			this.mainForm = MainForm;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.InitWindowMessaging();
            this.InitCommServer();

            // Show creates and loads the form. Hiding it at once keeps it off screen while WndProc
            // still receives messages.
            this.Show();
            this.Visible = false;
		}
		#endregion // Constructors

        #region Private Methods
        /// <summary>
		/// Initialized window messaging for the communication.
		/// </summary>
		private void InitWindowMessaging()
		{ 
			ipReceiverHandle = IntPtr.Zero; 
			// Reading Handle creates the window handle here. It is sent to SPM as the sender of
			// every WM_COPYDATA.
			ipSenderHandle = Handle;

			// RegisterWindowMessage returns the same ID in every process for the same string, so
			// these names must match the ones SPM registers.
			msgIsFileEdited = Win32Class.RegisterWindowMessage("PG4MsgIsFileEdited");
            msgAnyChangedFiles = Win32Class.RegisterWindowMessage("PG5:AnyChangedFiles");
            msgSaveIfModified = Win32Class.RegisterWindowMessage("PG4MsgSaveIfModified");
            msgAckMsg = Win32Class.RegisterWindowMessage("MsgPG4Ack");

            // The atom's name is read into this buffer, so it holds the 300 characters asked for.
            sb = new System.Text.StringBuilder(300);
        }

        /// <summary>
		/// Replaces the form window procedure and handles the messages received from SPM.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// Registered IDs are known only at run time, so they are compared in an if chain
			// instead of a switch.
			if (m.Msg == msgIsFileEdited)
			{
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, "Lanverex52.IsFileEdited message received");

                // LParam holds a global atom whose name, up to 300 characters, is handed to
                // CommWithSPM_IsFileOpen. Its result goes back as the message result.
                Win32Class.GlobalGetAtomName((ushort)m.LParam.ToInt32(), sb, 300);
                m.Result = (IntPtr)mainForm.CommWithSPM_IsFileOpen(sb.ToString());
			}
            else if (m.Msg == msgAnyChangedFiles)
            {
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, "Lanverex52.AnyChangedFiles message received");

                m.Result = (IntPtr)mainForm.CommWithSPM_AnyChangedFiles();
            }
            else if (m.Msg == msgSaveIfModified)
			{
                Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, "Lanverex52.SaveIfModified message received");
				// ReplyMessage releases the sender before the save starts, so the sender is not
				// blocked during it. The reply is always 1, whatever the save returns.
				Win32Class.ReplyMessage((IntPtr)1);
                int iRet = mainForm.CommWithSPM_SaveModifiedFiles();

				// The sender has already been answered, so the save result reaches it only through
				// this ack. The ack is posted to the window in WParam, with the result in LParam.
				Win32Class.PostMessage(m.WParam, msgAckMsg, IntPtr.Zero, (IntPtr)iRet);
				m.Result = (IntPtr) iRet;
			}
			else
			{
				base.WndProc (ref m);
			}
		}

		/// <summary>
		/// This method is used for searching SPM window.
		/// </summary>
		public void FindWindow()
		{
			// Looks up SPM by window class. The handle stays zero while SPM is not running.
			ipReceiverHandle = Win32Class.FindWindow("SPMWClass", null);

			if (ipReceiverHandle.ToInt32() == 0)
			{
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, "Info: SPM window not found");
			}
			else
			{
				Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, "Info: Found SPM window");
			}
		}

		/// <summary>
		/// This method is used for sending the message Modified to SPM.
		/// </summary>
        /// <param name="sXMLFileFullPath">XML file full path.</param>
		public void SendFileModified(string sXMLFileFullPath)
		{
            Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, string.Format("Info : send file modified ({0})", 1.ToString()));
            // Message IDs sent in WM_COPYDATA: 1 modified, 2 saved, 3 cancelled.
            SendCopyData(1, sXMLFileFullPath);
		}

		/// <summary>
        /// This method is used for sending the message Saved to SPM.
		/// </summary>
        /// <param name="sXMLFileFullPath">XML file full path.</param>
		public void SendFileSaved(string sXMLFileFullPath)
		{
			Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, string.Format("Info : send file saved ({0})", 2.ToString()));
			SendCopyData(2, sXMLFileFullPath);
        }

        /// <summary>
        /// This method is used for sending the message Cancelled to SPM.
        /// </summary>
        /// <param name="sXMLFileFullPath">XML file full path.</param>
        public void SendCancelled(string sXMLFileFullPath)
        {
            Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceInfo, string.Format("Info: send cancelled ({0})", 3.ToString()));
            SendCopyData(3, sXMLFileFullPath);
        }

		/// <summary>
        /// This method is used for sending a WM_COPYDATA message with the specified file path to SPM.
		/// </summary>
        /// <param name="iMessageID">Message identifier.</param>
        /// <param name="sXMLFullFilePath">XML file full path.</param>
        private void SendCopyData(UInt32 iMessageID, string sXMLFullFilePath)
        {
            // If SPM cannot be found or the path is null, nothing is sent and the caller is not
            // told.
            if (ipReceiverHandle.ToInt32() == 0)
            {
                FindWindow();
            }

            if (ipReceiverHandle.ToInt32() != 0)
            {
                if (sXMLFullFilePath != null)
                {
                    DATASTRUCT datastruct = new DATASTRUCT();

                    byte[] buffer;
                    try
                    {
                        // Encoding.Default is the system ANSI code page, so the path is sent as
                        // ANSI text.
                        buffer = System.Text.Encoding.Default.GetBytes(sXMLFullFilePath);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceWarning,
                            string.Format("Warning: unable to convert file path string into byte [] ({0}).", ex.Message));

                        return;
                    }

                    // The path field is a fixed 1024 bytes. Shorter paths are zero-padded and
                    // bytes past 1024 are dropped.
                    byte[] bytefilename = new byte[1024];
                    int iIndex;
                    for (iIndex = 0; iIndex < 1024; iIndex++)
                    {
                        if (iIndex < buffer.Length)
                        {
                            bytefilename[iIndex] = buffer[iIndex];
                        }
                        else
                        {
                            bytefilename[iIndex] = System.Convert.ToByte(0);
                        }
                    }

                    datastruct.XMLFileFullPath = bytefilename;
                    datastruct.iMessageID = iMessageID;

                    // Allocate memory for the data as a global string.
                    IntPtr ptrByte;
                    try
                    {
                        ptrByte = Marshal.AllocHGlobal(Marshal.SizeOf(datastruct));
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceWarning,
                            string.Format("Warning: unable allocate memory ({0}).", ex.Message));

                        return;
                    }

                    // The block has just been allocated, so StructureToPtr is told (false) not to
                    // free any old contents.
                    try
                    {
                        // Marshal the Datastruct to the global block of memory byPtr
                        Marshal.StructureToPtr(datastruct, ptrByte, false);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceWarning,
                            string.Format("Warning: unable to marshalize structure to pointer ({0}).", ex.Message));

                        return;
                    }


                    COPYDATASTRUCT cd = new COPYDATASTRUCT();
                    char[] applicationID;
                    try
                    {
                        applicationID = "CSHW".ToCharArray();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceWarning,
                            string.Format("Warning: unable to convert application ID to char[] ({0}).", ex.Message));

                        return;
                    }

                    // Packs "CSHW" into dwData, first character highest: 0x43<<24 + 0x53<<16 +
                    // 0x48<<8 + 0x57 = 0x43534857.
                    cd.dwData = (UIntPtr)(((uint)applicationID[0] << 24) +
                                ((uint)applicationID[1] << 16) +
                                ((uint)applicationID[2] << 8) +
                                applicationID[3]);

                    try
                    {
                        cd.cbData = (UInt32)Marshal.SizeOf(datastruct);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceWarning, 
                            string.Format("Warning: unable to retrieve struct size ({0}).", ex.Message));

                        return;
                    }

                    cd.lpData = ptrByte;


                    try
                    {
                        // 74 is WM_COPYDATA. SendMessage returns only after SPM has handled the
                        // message, so ptrByte stays valid while SPM reads it.
                        int iCode = Win32Class.SendMessageCOPYDATA(ipReceiverHandle, 74,
                                                            ipSenderHandle, ref cd);
                        Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceVerbose, 
                            string.Format("Verbose: WM_COPYDATA message sended; result = {0}", iCode.ToString()));
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(CW_Global.ComSPMSwitch.TraceWarning, 
                            string.Format("Warning: unable to send copy data message ({0}).", ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Initialize the comm server.
        /// </summary>
        private void InitCommServer()
        {
            commServer = new CommServer();
            commServer.OpenFileDelegate += new OpenFileHandlerDelegate(commServer_OpenFileDelegate);
            commServer.FileAlreadyOpenDelegate += new CheckIfFileAlreadyOpenDelegate(commServer_FileAlreadyOpenDelegate);
            commServer.Start();
        }

        /// <summary>
        /// The Comm server check the current open device.
        /// </summary>
        /// <param name="sFilePath">File path to check.</param>
        /// <returns>Return true if the specified device is actually open, otherwise false.</returns>
        private bool commServer_FileAlreadyOpenDelegate(string sFilePath)
        {
            if (isDeviceOpenRequestHandler != null)
            {
                WindowMessageResult result = isDeviceOpenRequestHandler(this, new MessageFromSPMEventArg(sFilePath));
                // YES and MODIFIED both count as open. Any other result, or no subscriber, gives
                // false.
                if ((result == WindowMessageResult.YES) ||
                    (result == WindowMessageResult.MODIFIED))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The comm server request to the form to open the specified device.
        /// </summary>
        /// <param name="sFilePath">Device XML file path.</param>
        /// <param name="sDeviceName">Device of a new file, or null to open the file.</param>
        private void commServer_OpenFileDelegate(string sFilePath, string sDeviceName)
        {
            // Without a subscriber the open request is dropped.
            if (openDeviceRequestHandler != null)
            {
                MessageFromSPMEventArg args = new MessageFromSPMEventArg(sFilePath);
                args.DeviceName = sDeviceName;
                openDeviceRequestHandler(this, args);
            }
        }
        #endregion // Private Methods
	}
}
