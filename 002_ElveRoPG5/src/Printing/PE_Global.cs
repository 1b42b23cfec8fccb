namespace ElveRo.PG5.Printing
{
    using System.Diagnostics;

    public sealed class PE_Global
    {
        /// <summary>Trace switch for the print engine and the print managers.</summary>
        public static TraceSwitch PrintEngineSwitch = new TraceSwitch("PrintEngineSwitch", "Print engine trace switch");

        /// <summary>File, in the user's application data folder, of the settings all reports share.</summary>
        public const string sCOMMONSETTINGS_FILE = "Common.saiaprint";

        public const string sDEFAULT_HEADER = "[Project]  [CPU]  [File]";
        public const string sDEFAULT_FOOTER = "[User]  [Date]  Page [Page]";
    }
}
