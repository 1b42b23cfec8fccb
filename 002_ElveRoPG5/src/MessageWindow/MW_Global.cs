namespace ElveRo.PG5.MessageWindow {
    using System.Diagnostics;

    /// <summary>
    /// Column widths and headers for the message window; the width constants match the four header
    /// strings in order.
    /// </summary>
    public sealed class MW_Global {
        public const int iWIDTH_IMPORTANCE = 20; // colunm width in pixel
        public const int iWIDTH_ERRORID = 80; // colunm width in pixel
        public const int iWIDTH_ITEM = 150; // colunm width in pixel
        public const int iWIDTH_MESSAGE = 600; // colunm width in pixel

        public const string sMSG_IMPORTANCE = "!"; 
        public const string sMSG_ERRORID = "Code"; 
        public const string sMSG_ITEM = "Item";
        public const string sMSG_MESSAGE = "Message"; 

        public const string sDEFAULTVIEW_NAME = "Default_view";
        public const string sHELPTOPIC = "TPC_MessageWindow";

        /// <summary>
        /// Static switch that controls trace output for the message window.
        /// </summary>
        public static TraceSwitch MessageWindowSwitch = new TraceSwitch("MessageWindowSwitch", "Message window trace switch");
    }
}
