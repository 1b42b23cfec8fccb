namespace ElveRo.PG5.LanguageManagement
{
    public sealed class LM_Global
    {
        /// <summary>
		/// Trace switch for testing language manager
		/// </summary>
		static public System.Diagnostics.TraceSwitch LanguageManagerSwitch = 
			new System.Diagnostics.TraceSwitch("LanguageManagerSwitch", 
			                                   "Language manager trace switch");



        //--------------------------------------------
        // Several constants which are unlikely to need changing to fit into LanverexLib

        // The first line of each language file (which allows the code to check that the file is valid before using it!)
        public const string sLANGUAGETEXTHEADER = "ElveRo Controls  : Language file (do not edit)";

        // Standard categories
        public const string sCATEGORYMESSAGE = "Messages";
        public const string sCATEGORYLANGUAGE = "Languages";

        // Key to list of installed languages in "Languages" category
        public const string sKEYLANGUAGESLIST = "LanguageList";

        // Override form: dictionary name used to display base elements (ie Form) as read-only
        public const string sBASISDICTIONARY = "Basis";

        // Extension for language files
        public const string sLANGUAGEFILEEXTENSION = ".saiatext";

        // Used to create keys
        public const string sTOOLTIP = "TOOLTIP";
        public const string sDOCKLABEL = "DOCKLABEL";
        public const string sCONTEXTMENU = "_CM_";

        public const string sDEFAULTLANGUAGE = "en";
    }
}
