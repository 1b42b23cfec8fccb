/*
 * Runs the Sload5.exe command-line tool from the PG5 application directory to download device
 * settings or upload settings and DBx blocks. Each public method builds its own argument string,
 * starts the tool, waits up to 30 seconds and returns the tool's exit code, or a local code: -1
 * when Sload5.exe is absent, -2 when a required device file is absent, -3 when the process cannot
 * start and -4 when waiting or reading the exit code fails. The methods share no state.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;

namespace ElveRo.PG5.UpDownloadManagement
{   
    public static class UpDownloader
    {
        /// <summary>
        /// Values combine with bitwise OR; each flag selects one part of the download, written as
        /// MEM, SBUS or PWRD in the /DNHW list.
        /// </summary>
        [Flags]
        public enum DownloadOptions
        {
            None = 0,
            MemoryAllocation = 1,
            CommunicationSettings = 2,
            PasswordSettings = 4,
            /// <summary>
            /// All equals 7 (0|1|2|4); passing exactly All sends a bare /DNHW with no part list.
            /// </summary>
            All = None | MemoryAllocation | CommunicationSettings | PasswordSettings
        };
        
        /// <summary>
        /// Download config file with memory allocation. 
        /// Return value determine with function ends. 
        /// 0 : all ok 
        /// -1 : Error : sload couldn't be found in PG5 directory 
        /// -2 : Error : source device config file not found" 
        /// -3 : Error : unable to start download 
        /// -4 : Error : End with WaitForExit 
        /// </summary>
        /// <param name="sDeviceFilePath"></param>
        /// <returns></returns>
        public static int DownloadDeviceSettings(string sDeviceFilePath, DownloadOptions downloadOptions)
        {

            string sSloadPath = Path.Combine(LanverexLib.GetLanverexPG5ApplicationDirectory(), "Sload5.exe");

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                "Verbose : Sload5 path for download is '{0}'.", sSloadPath));

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                "Verbose : the path of the device file to download is '{0}'", sDeviceFilePath));

            FileInfo fiSload = new FileInfo(sSloadPath);

            // The tool is checked before the device file, so when both are missing the result is
            // -1.
            if (!fiSload.Exists)
                return -1;	// Error : sload couldn't be found in PG5 directory

            FileInfo srcFile = new FileInfo(sDeviceFilePath);
            
            if (!srcFile.Exists)
                return -2;  // Error : source device config file not found"


            Process p = new Process();
            p.StartInfo.FileName = sSloadPath;
            // The device path is wrapped in quotes so a path with spaces stays one argument;
            // /ONLINE=5HW and /DNHW follow unconditionally.
            StringBuilder args = new StringBuilder(
                "\"" + sDeviceFilePath + 
                "\" /ONLINE=5HW /DNHW");

            // For any value other than All a part list follows '='; e.g.
            // MemoryAllocation|PasswordSettings (5) gives /DNHW=MEM,PWRD, while None (0) leaves
            // /DNHW= with an empty list.
            if (downloadOptions != DownloadOptions.All)
            {
                args.Append("=");
                // bStart stays true until the first part is written, so a comma goes only between
                // parts and never before the first.
                bool bStart = true;

                if ((downloadOptions & DownloadOptions.MemoryAllocation) == DownloadOptions.MemoryAllocation)
                {
                    bStart = false;
                    args.Append("MEM");
                }

                if ((downloadOptions & DownloadOptions.CommunicationSettings) == DownloadOptions.CommunicationSettings)
                {
                    if (!bStart)
                        args.Append(",");
                    else
                        bStart = false;
                    
                    args.Append("SBUS");
                }

                if ((downloadOptions & DownloadOptions.PasswordSettings) == DownloadOptions.PasswordSettings)
                {
                    if (!bStart)
                        args.Append(",");
                    else
                        bStart = false;

                    args.Append("PWRD");
                }
            }

            
            // With MemoryAllocation alone the full argument string reads "<path>" /ONLINE=5HW
            // /DNHW=MEM /SILENT /PASSWORD=ASK.
            args.Append(" /SILENT /PASSWORD=ASK");

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                "Verbose : Download command argument is '{0}'.", args.ToString()));
		
			// Arguments is one string that Windows splits at spaces, which is why each path
			// carries its own quotes.
			p.StartInfo.Arguments = args.ToString();

            try
            {
                // Start throws when the tool cannot be launched; that case is traced and mapped to
                // -3.
                p.Start();
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, String.Format(
                    "Error : unable to start download ({0}).", e.Message));
                return -3;	// Error : unable to start download
            }

            try
            {
                // WaitForExit returns false after 30000 ms without stopping the tool; ExitCode
                // then throws because the process is still running, which lands in the catch as
                // -4.
                p.WaitForExit(30000);
                // Zero is the tool's own success code; any other value from Sload5 is passed
                // through unchanged, so callers can see codes beyond the documented local ones.
                return p.ExitCode;
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, String.Format(
                    "Error : End with WaitForExit ({0}).", e.Message));
                return -4;	// Error : End with WaitForExit
            }
        }

        /// <summary>
        /// Uploads the device settings into sDeviceFilePath and DBx block iDBxNumber into
        /// sDBxBinaryFilePath in one Sload5 run. Unlike DownloadDeviceSettings and
        /// UploadDeviceSettings it checks neither path, so its local results are only -1, -3 and -4
        /// besides the tool's exit code.
        /// </summary>
        public static int UploadDeviceSettingsAndDBx(string sDeviceFilePath, int iDBxNumber, string sDBxBinaryFilePath)
        {
            string sSloadPath = Path.Combine(LanverexLib.GetLanverexPG5ApplicationDirectory(), "Sload5.exe");

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                    "Verbose : Sload5 path for upload device settings and DBx {0} is '{1}'.",
                        iDBxNumber.ToString(), sSloadPath));

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                "Verbose : upload device config into '{0}'.", sDeviceFilePath));

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                    "Verbose : upload DBx {0} into '{1}'.", iDBxNumber.ToString(), sDBxBinaryFilePath));

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                "Verbose : upload DBx {0} with online settings from '{1}'.",
                    iDBxNumber.ToString(), sDeviceFilePath));

            FileInfo fiSload = new FileInfo(sSloadPath);

            if (!fiSload.Exists)
                return -1;	// Error : sload couldn't be found in PG5 directory

            Process p = new Process();
            p.StartInfo.FileName = sSloadPath;
            // For iDBxNumber 10 the arguments read "<device>" /ONLINE=5HW /UPHW
            // /UPLDBLK=DBX10,"<dbx file>" /SILENT /PASSWORD=ASK; the number is written in decimal
            // with no padding.
            StringBuilder args = new StringBuilder(
                "\"" + sDeviceFilePath + "\""
            );

            args.Append(" /ONLINE=5HW ");

            args.Append("/UPHW ");

            // DBx reference not necessary here because it is taken in device file part.
            args.Append("/UPLDBLK=DBX" + iDBxNumber.ToString() + ",");

            // Destination DBx file
			args.Append("\"" + sDBxBinaryFilePath + "\"");
			args.Append(" /SILENT");
			// This variant asks for a password; UploadDBx builds the same command without
			// /PASSWORD=ASK.
			args.Append(" /PASSWORD=ASK");
            
			p.StartInfo.Arguments = args.ToString();
            try
            {
                p.Start();
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, String.Format(
                    "Error : unable to start DBx upload ({0}).", e.Message));
                return -3;	// Error : unable to start download
            }

            try
            {
                // Same 30-second limit as the download; a tool still running afterwards yields -4.
                p.WaitForExit(30000);
                return p.ExitCode;
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, String.Format(
                    "Error : Wait for exit ({0}).", e.Message));
                return -4;	// Error : End with WaitForExit
            }
        }

        /// <summary>
        /// Upload device config file. 
        /// 
        /// </summary>
        /// <param name="sDeviceFilePath">the path to the device file to upload in</param>
        /// <returns> return value determine with function ends. 
        /// 0 : all ok 
        /// -1 : Error : sload couldn't be found in PG5 directory 
        /// -2 : Error : source device config file not found" 
        /// -3 : Error : unable to start upload
        /// -4 : Error : End with WaitForExit</returns>
        public static int UploadDeviceSettings(string sDeviceFilePath)
        {
            string sSloadPath = Path.Combine(LanverexLib.GetLanverexPG5ApplicationDirectory(), "Sload5.exe");

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                "Verbose : Sload5 path for upload is '{0}'.", sSloadPath));

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                "Verbose : upload device config into '{0}'.", sDeviceFilePath));


            FileInfo fiSload = new FileInfo(sSloadPath);

            if (!fiSload.Exists)
                return -1;	// Error : sload couldn't be found in PG5 directory

            // The device file must already exist even though this is an upload; otherwise the
            // method returns -2 without starting the tool.
            FileInfo srcFile = new FileInfo(sDeviceFilePath);

            if (!srcFile.Exists)
                return -2;  // Error : source device config file not found"


            Process p = new Process();
            p.StartInfo.FileName = sSloadPath;
            StringBuilder args = new StringBuilder(
                "\"" + sDeviceFilePath +
                "\"");

            // The arguments become "<path>" /ONLINE=5HW /UPHW /SILENT.
            args.Append(" /ONLINE=5HW ");

            args.Append("/UPHW");
			// No /PASSWORD=ASK is passed here, unlike DownloadDeviceSettings and
			// UploadDeviceSettingsAndDBx.
			args.Append(" /SILENT");

            p.StartInfo.Arguments = args.ToString();

            try
            {
                p.Start();
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, String.Format(
                    "Error : unable to start upload ({0}).", e.Message));
                return -3;	// Error : unable to start upload
            }

            try
            {
                p.WaitForExit(30000);
                return p.ExitCode;
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, String.Format(
                    "Error : Wait for exit ({0}).", e.Message));
                return -4;	// Error : End with WaitForExit
            }
        }

        /// <summary>
        /// Uploads only DBx block iDBxNumber into sDBxBinaryFilePath, taking the online settings
        /// from sDeviceFilePath; the parameter order differs from UploadDeviceSettingsAndDBx, which
        /// takes the device path first.
        /// </summary>
        public static int UploadDBx(int iDBxNumber, string sDBxBinaryFilePath, string sDeviceFilePath)
        {
            string sSloadPath = Path.Combine(LanverexLib.GetLanverexPG5ApplicationDirectory(), "Sload5.exe");

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                    "Verbose : Sload5 path for upload IO handling DBx {0} is '{1}'.",
                        iDBxNumber.ToString(), sSloadPath));

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                    "Verbose : upload DBx {0} into '{1}'.", iDBxNumber.ToString(), sDBxBinaryFilePath));

            Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceVerbose, String.Format(
                "Verbose : upload DBx {0} with online settings from '{1}'.",
                    iDBxNumber.ToString(), sDeviceFilePath));

            FileInfo fiSload = new FileInfo(sSloadPath);

            if (!fiSload.Exists)
                return -1;	// Error : sload couldn't be found in PG5 directory

            Process p = new Process();
            p.StartInfo.FileName = sSloadPath;
            StringBuilder args = new StringBuilder(
                "\"" + sDeviceFilePath + "\""
            );

            args.Append(" /ONLINE=5HW ");

            args.Append("/UPHW ");

            // DBx reference not necessary here because it is taken in device file part.
            args.Append("/UPLDBLK=DBX" + iDBxNumber.ToString() + ",");

            // Destination DBx file
            args.Append("\"" + sDBxBinaryFilePath + "\"");
            // Ends with /SILENT only, so this command differs from UploadDeviceSettingsAndDBx
            // solely by the missing /PASSWORD=ASK.
            args.Append(" /SILENT");
            
            p.StartInfo.Arguments = args.ToString();
            try
            {
                p.Start();
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, String.Format(
                    "Error : unable to start DBx upload ({0}).", e.Message));
                return -3;	// Error : unable to start upload
            }

            try
            {
                // A timeout here also ends as -4 through the ExitCode exception.
                p.WaitForExit(30000);
                return p.ExitCode;
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, String.Format(
                    "Error : Wait for exit ({0}).", e.Message));
                return -4;	// Error : End with WaitForExit
            }
        }
    }
}
