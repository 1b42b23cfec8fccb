using System;
using System.Diagnostics;

namespace ElveRo.PG5.UpDownloadManagement
{
	/// <summary>
	/// Global class; declare constants and common fonctions
	/// </summary>
	public static class UDL_Global
	{
		// Sload5 file name
		public const string sSLOAD5_FILENAME = "Sload5.exe";
		// Delay between kill SDev and exit Sload
		public const int iSLOAD5_DELAYEXIT = 30000;

		// Type of error occured during execution of sload5:
					// ACTERR_ACTION_CANCELLED		// 28L = Cancel (User canceled an Activity)
		public const int iSLOAD5_ACTIONCANCELLED		= 28;
					// No errors occured, but sload5.exe file not found
		public const int iSLOAD5_EXEFILENOTFOUND		= -1;
					// No errors occured, but 5hw file not found
		public const int iSLOAD5_DEVICEFILENOTFOUND	= -2;
					// Can't start sload; sload.exe file was not correct or problem between machine and new process
		public const int iSLOAD5_ERRORONSTART			= -3;
					// Sload was launch by sdev but an error occured on exit, propably sdev don't kill the file
		public const int iSLOAD5_ERRORONEXIT			= -4;

		/// <summary>upload succesfull</summary>
		public const int iUPLOAD_OK						= 0;
		/// <summary>Upload not done, pcd device (Device file, 5Hw) not found</summary>
		public const int iUPLOAD_DEVICEFILENOTFOUND		 = -2;
		/// <summary>Performed OK but unable to update main data base due to errors when writing temp file</summary>
		public const int iUPLOAD_ERRORCOPYTEMP = -5;
		/// <summary>PCD controller or communication mode not supported</summary>
		public const int iUPLOAD_PCDTYPENOTSUPPORTED = -6;
		/// <summary>Performed OK but unable to update main data base due to errors when creating xml data file</summary>
		public const int iUPLOAD_ERRORONGENERATINGXMLDATAFILE = -7;
		/// <summary>Performed OK but unable to update main data base due to errors when writing temp binary file</summary>
		public const int iUPLOAD_ERRORCREATINGBINFILENAME = -8;
		/// <summary>Performed OK but no configuration declared in database, can not build final binary file.</summary>
		public const int iUPLOAD_NOCONFIGURATIONINDBX = -9;
		/// <summary>Performed OK but unable to update main data base.</summary>
		public const int iUPLOAD_DBXCONFNOTSUCCESSFULLYUPDATED = -10;


		/// <summary>Trace switch used for Up/Downloaders</summary>
		public static TraceSwitch UpDownloaderSwitch = new TraceSwitch("UpDownloaderSwitch", "Up/downloader trace switch");
	}
}
