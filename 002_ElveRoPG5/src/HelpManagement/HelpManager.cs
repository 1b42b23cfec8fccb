/*
 * Opens the help file through Windows Forms Help after choosing the language variant of that file.
 * The file path and the two-letter language code are stored statically, and setting either one
 * runs the choice again; it only acts once both are set and the language is exactly two characters
 * long. The last two characters of the file name are swapped for the language code, with English
 * as the fallback when the localized file is missing. Each Show method does nothing but trace a
 * warning while no path is set.
 */
namespace ElveRo.PG5.HelpManagement
{
    #region Using Directives

    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    #endregion

    public static class HelpManager
    {
        #region Constants

        /// <summary>
        /// Appended to a topic name to form the page inside the help file, e.g. topic "Intro" opens
        /// "Intro.htm".
        /// </summary>
        private const string sTOPICEXTENSION = ".htm";
        private const string sBOOKMARKSTART = "#";
        private const string sDEFAULT_LANGUAGE = "en";

        #endregion

        #region private Variables

        private static string sHelpFile;
        private static string sLanguage;

        #endregion

        /// <summary>
        /// Warnings from this class are written only when this switch is configured at Warning
        /// level or higher.
        /// </summary>
        static TraceSwitch HelpTraceSwitch = new TraceSwitch("HelpTraceSwitch", "Help manager trace switch");

        #region Public Property's

        /// <summary>
        /// Setting this resolves the path for the current language, so the getter can return
        /// another name than the one set, e.g. "Help_en.chm" set while Language is "de" reads back
        /// as "Help_de.chm" when that file exists.
        /// </summary>
        public static string HelpFiles
        {
            get { return sHelpFile; }
            set
            {
                sHelpFile = value;
                UpdateHelpFile();
            }
        }

        public static string Language
        {
            set
            {
                sLanguage = value;
                UpdateHelpFile();
            }
        }

        #endregion

        #region Public Methods

        public static void ShowTopic(Control parent, string sTopic)
        {
            if (IsFileDefined())
                Help.ShowHelp(parent, sHelpFile, HelpNavigator.Topic, sTopic + sTOPICEXTENSION);
        }

        /// <summary>
        /// Builds the page reference as topic, ".htm", "#" and bookmark, e.g. "Intro" and "Start"
        /// give "Intro.htm#Start".
        /// </summary>
        public static void ShowBookmarkInTopic(Control parent, string sTopic, string sBookmark)
        {
            if (IsFileDefined())
                Help.ShowHelp(parent, sHelpFile, HelpNavigator.Topic, sTopic + sTOPICEXTENSION + sBOOKMARKSTART + sBookmark);
        }

        public static void ShowContents(Control parent)
        {
            if (IsFileDefined())
                Help.ShowHelp(parent, sHelpFile, HelpNavigator.TableOfContents);
        }

        public static void ShowIndex(Control parent)
        {
            if (IsFileDefined())
                Help.ShowHelpIndex(parent, sHelpFile);
        }

        public static void ShowFind(Control parent, string sSearchText)
        {
            if (IsFileDefined())
                Help.ShowHelp(parent, sHelpFile, HelpNavigator.Find, sSearchText);
        }

        public static void ShowFind(Control parent)
        {
            if (IsFileDefined())
                ShowFind(parent, string.Empty);
        }

        public static void ShowKeyword(Control parent, string sKeyword)
        {
            if (IsFileDefined())
                Help.ShowHelp(parent, sHelpFile, sKeyword);
        }

        #endregion

        #region Private Methods

        private static bool IsFileDefined()
        {
            bool bIsOK = true;
            if (string.IsNullOrEmpty(sHelpFile))
            {
                Trace.WriteLineIf(HelpTraceSwitch.TraceWarning,
                                  "Warning: Help file not defined");
                bIsOK = false;
            }
            return bIsOK;
        }

        /// <summary>
        /// The resolved name overwrites sHelpFile, so the next call starts from it.
        /// </summary>
        private static void UpdateHelpFile()
        {
            if (string.IsNullOrEmpty(sLanguage) || sLanguage.Length != 2)
            {
                Trace.WriteLineIf(HelpTraceSwitch.TraceWarning,
                                  string.Format("Warning: Help language '{0}' not valid.", sLanguage));
                return;
            }
            if (string.IsNullOrEmpty(sHelpFile))
            {
                Trace.WriteLineIf(HelpTraceSwitch.TraceWarning,
                                  "Warning: Help file not defined.");
                return;
            }

            sHelpFile = SetHelpFileNameFromLanguage(sHelpFile, sLanguage);

            // English is used only when the localized file does not exist; when the language
            // already is "en", the missing name is kept.
            if (!File.Exists(sHelpFile) && sLanguage != sDEFAULT_LANGUAGE)
            {
                sHelpFile = SetHelpFileNameDefault(sHelpFile);
            }
        }

        private static string SetHelpFileNameDefault(string sFilePath)
        {
            return SetHelpFileNameFromLanguage(sFilePath, sDEFAULT_LANGUAGE);
        }

        /// <summary>
        /// Treats the last two characters of the file name without extension as a language code and
        /// swaps them: "docs\Manual_de.chm" with "fr" becomes "docs\Manual_fr.chm". Besides
        /// returning the path, it also stores it in sHelpFile.
        /// </summary>
        private static string SetHelpFileNameFromLanguage(string sHelpFilePath, string sLanguage)
        {
            string sFileName = Path.GetFileNameWithoutExtension(sHelpFilePath);
            string sExtension = Path.GetExtension(sHelpFilePath);
            string sDirectory = Path.GetDirectoryName(sHelpFilePath);

            sFileName = sFileName.Substring(0, sFileName.Length - 2) + sLanguage;
            if (string.IsNullOrEmpty(sDirectory))
                return sHelpFile = sFileName + sExtension;
            else
                return sHelpFile = Path.Combine(sDirectory, sFileName + sExtension);
        }

        #endregion
    }
}
