namespace ElveRo.PG5.UpDownloadManagement
{
	/// <summary>
	/// Results of the up- and download, as UpDownloadManager returns them from Sload5
	/// (see UDL_Global for the others).
	/// </summary>
	public enum Errors
	{
		NoError = 0,
		/// <summary>The user cancelled the action (UDL_Global.iSLOAD5_ACTIONCANCELLED).</summary>
		UserAbort = UDL_Global.iSLOAD5_ACTIONCANCELLED
	}
}
