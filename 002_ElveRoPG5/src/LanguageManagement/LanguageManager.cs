namespace ElveRo.PG5.LanguageManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Syncfusion.Windows.Forms.Tools;
    using Syncfusion.Windows.Forms.Tools.XPMenus;

    /// <summary>
    /// Gives a window the texts of the current language. The texts are read from the language file
    /// "Languages\&lt;language&gt;.saiatext" beside this library: its first line is the header
    /// LM_Global.sLANGUAGETEXTHEADER, then "[Category]" lines, each followed by "key=value" lines
    /// ("\n" in a value is a line break). A window's category is its form name, or the type name of
    /// a user control; a control's text has its control name as key. "@" keys are messages, found in
    /// the category "Messages". A missing or unreadable file falls back to the default language;
    /// a text that is not found keeps its key (or, for a control, its designer text).
    /// </summary>
    public class LanguageManager
    {
        private const string sLANGUAGEFOLDER = "Languages";

        private static string sLanguage = LM_Global.sDEFAULTLANGUAGE;
        private static Dictionary<string, Dictionary<string, string>> texts;

        private readonly Control owner;

        public LanguageManager(Control owner)
        {
            this.owner = owner;
        }

        #region Language selection

        /// <summary>
        /// The language code ("en") of the texts; setting it reads that language's file.
        /// </summary>
        public static string Language
        {
            get { return sLanguage; }
            set
            {
                sLanguage = String.IsNullOrEmpty(value) ? LM_Global.sDEFAULTLANGUAGE : value;
                texts = null;
            }
        }

        public string CurrentLanguage
        {
            get { return Language; }
        }

        /// <summary>
        /// The installed languages, from the key LanguageList (comma separated) of the category
        /// Languages.
        /// </summary>
        public string[] AvailableLanguages
        {
            get
            {
                string sList;
                if (!Texts.ContainsKey(LM_Global.sCATEGORYLANGUAGE) ||
                    !Texts[LM_Global.sCATEGORYLANGUAGE].TryGetValue(LM_Global.sKEYLANGUAGESLIST, out sList))
                    return new string[] { Language };
                List<string> languages = new List<string>();
                foreach (string s in sList.Split(','))
                    if (s.Trim().Length > 0) languages.Add(s.Trim());
                return languages.ToArray();
            }
        }

        /// <summary>The file that holds the texts of the given language.</summary>
        public static string GetLanguageFileName(string sLanguageCode)
        {
            return Path.Combine(Path.Combine(LanverexLib.GetLanverexPG5ApplicationDirectory(), sLANGUAGEFOLDER), sLanguageCode + LM_Global.sLANGUAGEFILEEXTENSION);
        }

        private static Dictionary<string, Dictionary<string, string>> Texts
        {
            get
            {
                if (texts == null)
                {
                    texts = ReadLanguageFile(GetLanguageFileName(sLanguage));
                    if (texts == null && sLanguage != LM_Global.sDEFAULTLANGUAGE)
                        texts = ReadLanguageFile(GetLanguageFileName(LM_Global.sDEFAULTLANGUAGE));
                    if (texts == null)
                        texts = new Dictionary<string, Dictionary<string, string>>();
                }
                return texts;
            }
        }

        /// <summary>
        /// Reads a language file into categories of keys and texts; null when the file is missing,
        /// cannot be read or does not start with the header line.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> ReadLanguageFile(string sPath)
        {
            try
            {
                string[] lines = File.ReadAllLines(sPath, Encoding.UTF8);
                if (lines.Length == 0 || lines[0].Trim() != LM_Global.sLANGUAGETEXTHEADER)
                {
                    Trace.WriteLineIf(LM_Global.LanguageManagerSwitch.TraceWarning,
                        string.Format("Warning: '{0}' is not a language file.", sPath));
                    return null;
                }
                Dictionary<string, Dictionary<string, string>> result = new Dictionary<string, Dictionary<string, string>>();
                Dictionary<string, string> category = null;
                for (int i = 1; i < lines.Length; i++)
                {
                    string sLine = lines[i].Trim();
                    if (sLine.Length == 0 || sLine.StartsWith(";"))
                        continue;
                    if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                    {
                        string sName = sLine.Substring(1, sLine.Length - 2);
                        if (!result.TryGetValue(sName, out category))
                            result.Add(sName, category = new Dictionary<string, string>());
                        continue;
                    }
                    int iEqual = sLine.IndexOf('=');
                    if (category == null || iEqual <= 0)
                        continue;
                    category[sLine.Substring(0, iEqual).Trim()] = sLine.Substring(iEqual + 1).Replace("\\n", "\n");
                }
                return result;
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(LM_Global.LanguageManagerSwitch.TraceWarning,
                    string.Format("Warning: unable to read language file '{0}' ({1}).", sPath, e.Message));
                return null;
            }
        }

        #endregion

        #region Messages

        /// <summary>
        /// The text of an "@" key from the category Messages; any other text is returned as it is.
        /// </summary>
        public string GetMessage(string sKey)
        {
            if (String.IsNullOrEmpty(sKey) || !sKey.StartsWith("@"))
                return sKey;
            return GetMessage(LM_Global.sCATEGORYMESSAGE, sKey);
        }

        /// <summary>The text of a key in a category (a form name, Languages or Messages), or the key.</summary>
        public string GetMessage(string sCategory, string sKey)
        {
            string sText;
            return TryGetText(sCategory, sKey, out sText) ? sText : sKey;
        }

        private static bool TryGetText(string sCategory, string sKey, out string sText)
        {
            Dictionary<string, string> category;
            sText = null;
            return sCategory != null && sKey != null && Texts.TryGetValue(sCategory, out category) && category.TryGetValue(sKey, out sText);
        }

        public DialogResult Show(IWin32Window owner, string sText, string sCaption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, sText, sCaption, buttons, icon, MessageBoxDefaultButton.Button1, new object[0]);
        }

        public DialogResult Show(IWin32Window owner, string sText, string sCaption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, sText, sCaption, buttons, icon, defaultButton, new object[0]);
        }

        /// <summary>The message is a format whose {0} is arg.</summary>
        public DialogResult Show(IWin32Window owner, string sText, object arg, string sCaption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, sText, sCaption, buttons, icon, MessageBoxDefaultButton.Button1, new object[] { arg });
        }

        /// <summary>The message is a format whose {0} and {1} are arg1 and arg2.</summary>
        public DialogResult Show(IWin32Window owner, string sText, object arg1, object arg2, string sCaption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, sText, sCaption, buttons, icon, MessageBoxDefaultButton.Button1, new object[] { arg1, arg2 });
        }

        private DialogResult Show(IWin32Window owner, string sText, string sCaption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, object[] args)
        {
            string sMessage = GetMessage(sText);
            if (args.Length > 0)
            {
                try { sMessage = string.Format(sMessage, args); }
                catch (FormatException) { }
            }
            return MessageBox.Show(owner, sMessage, GetMessage(sCaption), buttons, icon, defaultButton);
        }

        #endregion

        #region Control texts

        public void SetControlLanguage(Control control)
        {
            SetControlLanguage(control, null, null, null);
        }

        public void SetControlLanguage(Control control, ContextMenu contextMenu)
        {
            SetControlLanguage(control, null, null, contextMenu);
        }

        /// <summary>
        /// Sets the texts of a window: its caption and child controls by name, the bar items by ID
        /// (and their tooltips by ID + TOOLTIP), the docked controls' dock labels by name +
        /// DOCKLABEL, and the context menu's entries by _CM_ and their position.
        /// </summary>
        public void SetControlLanguage(Control control, MainFrameBarManager barManager, DockingManager dockingManager, ContextMenu contextMenu)
        {
            string sCategory = control is Form ? control.Name : control.GetType().Name;
            string sText;
            if (control is Form && TryGetText(sCategory, control.Name, out sText))
                control.Text = sText;
            SetChildrenLanguage(sCategory, control, dockingManager);

            if (barManager != null)
            {
                foreach (BarItem item in barManager.Items)
                {
                    if (TryGetText(sCategory, item.ID, out sText))
                        item.Text = sText;
                    if (TryGetText(sCategory, item.ID + LM_Global.sTOOLTIP, out sText))
                        item.Tooltip = sText;
                }
            }
            if (contextMenu != null)
                SetMenuLanguage(sCategory, LM_Global.sCONTEXTMENU, contextMenu.MenuItems);
        }

        private void SetChildrenLanguage(string sCategory, Control parent, DockingManager dockingManager)
        {
            string sText;
            foreach (Control child in parent.Controls)
            {
                // MDI children and controls with their own language handling set their texts themselves.
                if (child is Form || child is MdiClient)
                    continue;
                if (dockingManager != null && dockingManager.GetEnableDocking(child) &&
                    TryGetText(sCategory, child.Name + LM_Global.sDOCKLABEL, out sText))
                    dockingManager.SetDockLabel(child, sText);
                if (child is ILanguage)
                    continue;
                if (!String.IsNullOrEmpty(child.Name) && TryGetText(sCategory, child.Name, out sText))
                    child.Text = sText;
                if (child is ListView)
                {
                    foreach (ColumnHeader column in ((ListView)child).Columns)
                        if (!String.IsNullOrEmpty(column.Name) && TryGetText(sCategory, column.Name, out sText))
                            column.Text = sText;
                }
                else if (child is ToolStrip)
                {
                    SetToolStripLanguage(sCategory, ((ToolStrip)child).Items);
                }
                SetChildrenLanguage(sCategory, child, dockingManager);
            }
        }

        private void SetToolStripLanguage(string sCategory, ToolStripItemCollection items)
        {
            string sText;
            foreach (ToolStripItem item in items)
            {
                if (!String.IsNullOrEmpty(item.Name) && TryGetText(sCategory, item.Name, out sText))
                    item.Text = sText;
                if (item is ToolStripDropDownItem)
                    SetToolStripLanguage(sCategory, ((ToolStripDropDownItem)item).DropDownItems);
            }
        }

        private void SetMenuLanguage(string sCategory, string sKeyPrefix, Menu.MenuItemCollection items)
        {
            string sText;
            for (int i = 0; i < items.Count; i++)
            {
                string sKey = sKeyPrefix + i;
                if (items[i].Text != "-" && TryGetText(sCategory, sKey, out sText))
                    items[i].Text = sText;
                SetMenuLanguage(sCategory, sKey + "_", items[i].MenuItems);
            }
        }

        #endregion
    }
}
