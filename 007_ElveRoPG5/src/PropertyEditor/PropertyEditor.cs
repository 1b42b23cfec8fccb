/*
 * Shows modal dialogs for editing complex PG5 property values that are stored as strings. Each
 * dialog method turns the current string into the dialog's inputs, shows the dialog owned by
 * parentForm, and returns a new string only when the user confirms with OK. On any other result it
 * returns the input unchanged. All four check methods return true without looking at the value.
 * The resource allocation method sets the shared static PropTool.xPropertiesRoot before it reads
 * device limits, so it reads them from the node it was given.
 */
namespace ElveRo.PG5.PropertyEditor
{
    using System;
    using System.ComponentModel;
    using System.Xml;

    using System.Windows.Forms;

    using ElveRo.PG5.XMLTools;
    using ElveRo.PG5.ModemDialogs;
    using ElveRo.PG5.NetworkGroupsDialog;
    using ElveRo.PG5.DynamicMediaAllocationDialog;
    using ElveRo.PG5.DynamicMediaAllocation;
    using ElveRo.PG5.IOSymbolEdition;
    using ElveRo.PG5.SasmAccess;

    /// <summary>
    /// Implement a set of function to show modal dialog boxes to edit the value of some
    /// complex PG5 Properties
    /// </summary>
    public sealed class PropertyEditor
    {

        ///<summary>
        /// Manage the Modem Name of the current device
        ///</summary>
        public static string ModemNameDialog(IWin32Window parentForm, string sModemName, object DefaultModem,
            string sDisplayedPropertyName, XmlNode xPropertyNode, string sDeviceFilePath, bool bReadOnly)
        {
            ChooseModemDialog frmModem = new ChooseModemDialog();

            // The dialog starts with the current name, and the edited name is used only if the
            // result is OK; cancelling keeps sModemName.
            frmModem.ModemName = sModemName;
            frmModem.ReadOnly = bReadOnly;
            DialogResult result = frmModem.ShowDialog(parentForm);
            if (result == DialogResult.OK)
            {
                return frmModem.ModemName;
            }

            return sModemName;
        }

        ///<summary>
        /// Check the Modem Name
        ///</summary>
        public static bool ModemNameCheck(string sModemName)
        {
            return true;
        }

        public static string NetworkGroupsDialog(IWin32Window parentForm, string sNetworkGroups, object DefaultNetworkGroup,
            string sDisplayedPropertyName, System.Xml.XmlNode xPropertyNode, string sDeviceFilePath, bool bReadOnly)
        {
            int iClientFlags = 0;
            int iServerFlags = 0;
            // sNetworkGroups must not be null, since Split is called on it directly. With a count
            // of 2, "3;5" gives ["3","5"], while "3;5;7" gives ["3","5;7"]; the second part then
            // fails to parse, and both flags fall back to 0. Input with no ';' yields one element,
            // so both flags stay 0.
            string[] aszNetworkGroupFlags = sNetworkGroups.Split(new char[] { ';' }, 2);
            if (aszNetworkGroupFlags.Length == 2 && aszNetworkGroupFlags[0] != null && aszNetworkGroupFlags[1] != null)
            {
                // A failure in either parse resets both values, so a half-valid pair such as "4;x"
                // opens the dialog with 0 and 0, not 4 and 0.
                try
                {
                    iClientFlags = Int32.Parse(aszNetworkGroupFlags[0]);
                    iServerFlags = Int32.Parse(aszNetworkGroupFlags[1]);
                }
                catch
                {
                    iClientFlags = 0;
                    iServerFlags = 0;
                }
            }
            NetworkGroupsDialog dlNetworkGroups = new NetworkGroupsDialog();
            dlNetworkGroups.ClientFlags = iClientFlags;
            dlNetworkGroups.ServerFlags = iServerFlags;
            dlNetworkGroups.ReadOnly = bReadOnly;
            DialogResult result = dlNetworkGroups.ShowDialog(parentForm);
            if (result == DialogResult.OK)
            {
                iClientFlags = dlNetworkGroups.ClientFlags;
                iServerFlags = dlNetworkGroups.ServerFlags;
                // Rebuilds the value in the same client;server form; for example, client 6 and
                // server 1 give "6;1".
                return iClientFlags.ToString() + ";" + iServerFlags.ToString();
            }
            return sNetworkGroups;
        }

        public static bool NetworkGroupsCheck(string sValue)
        {
            return true;
        }

        /// <summary>
        /// Manage the Dynamic resource Allocation properties
        /// </summary>
        public static String DynamicResourceAllocationDialog(IWin32Window parentForm, string sDynamicAllocationSettings, object DefaultSettings,
            string sDisplayedPropertyName, System.Xml.XmlNode xPopertyNode, string sDeviceFilePath, bool bReadOnly)
        {
            MediaAllocationDialog dlAllocation = new MediaAllocationDialog();

            // A default that is not a string, including null, is treated as an empty string.
            string sDefaultSettings = string.Empty;
            if (DefaultSettings is string)
                sDefaultSettings = DefaultSettings as string;

            // Parse the settings string into the medias allocation
            MediasAllocation maPG5Medias = MediasAllocation.Parse(sDynamicAllocationSettings, sDefaultSettings);
            // If the settings can't be parsed, the original string is returned and no dialog is
            // shown.
            if (maPG5Medias == null)
                return sDynamicAllocationSettings;

            // If in the xml for the device the max properties exist, their values are set to the dialog too
            PropTool.xPropertiesRoot = (XmlElement)xPopertyNode;
            int iMaxRegister = PropTool.GetPropertyValueInt("maxregister");
            // A value of 0 leaves the parsed range end unchanged, so a device limit of zero is
            // never applied. For example, maxregister 4000 sets the register range end to 4000.
            if (iMaxRegister != 0)
                maPG5Medias.Registers.Range.LastValue = iMaxRegister;

            // One device limit caps both texts and data blocks.
            int iMaxTexts = PropTool.GetPropertyValueInt("maxtextdb");
            if (iMaxTexts != 0)
            {
                maPG5Medias.Texts.Range.LastValue = iMaxTexts;
                maPG5Medias.DataBlocks.Range.LastValue = iMaxTexts;
            }

            // RAM texts and RAM data blocks share the maxramtextdb limit.
            int iMaxRamTexts = PropTool.GetPropertyValueInt("maxramtextdb");
            if (iMaxRamTexts != 0)
            {
                maPG5Medias.RAMTexts.Range.LastValue = iMaxRamTexts;
                maPG5Medias.RAMDataBlocks.Range.LastValue = iMaxRamTexts;
            }

            // The last timer, timers and counters all share one limit.
            int iMaxTimersCounters = PropTool.GetPropertyValueInt("maxtimercounter");
            if (iMaxTimersCounters != 0)
            {
                maPG5Medias.LastTimer.Range.LastValue = iMaxTimersCounters;
                maPG5Medias.Timers.Range.LastValue = iMaxTimersCounters;
                maPG5Medias.Counters.Range.LastValue = iMaxTimersCounters;
            }

            // The last volatile flag, volatile flags and flags all share the maxflags limit.
            int iMaxFlags = PropTool.GetPropertyValueInt("maxflags");
            if (iMaxFlags != 0)
            {
                maPG5Medias.LastVolatileFlag.Range.LastValue = iMaxFlags;
                maPG5Medias.VolatileFlags.Range.LastValue = iMaxFlags;
                maPG5Medias.Flags.Range.LastValue = iMaxFlags;
            }

            // Collecting the number of medias already used from the sasm file
            if (!string.IsNullOrEmpty(sDeviceFilePath))
            {
                // Used counts are filled in only when a device path is given and GetAllocatedMedia
                // returns true. The path it reads has the device file's extension changed to
                // ".pcd". In every other case the Used values stay as Parse produced them.
                AllocatedMedia amUsedMedia = new AllocatedMedia();
                if (amUsedMedia.GetAllocatedMedia(LanverexLib.GetLanverexPG5ApplicationDirectory(), LanverexLib.ChangeFileExtension(sDeviceFilePath, ".pcd")))
                {
                    maPG5Medias.Registers.Used = amUsedMedia.UsedRegisters;
                    maPG5Medias.Texts.Used = amUsedMedia.UsedTexts;
                    maPG5Medias.DataBlocks.Used = amUsedMedia.UsedDBs;
                    maPG5Medias.RAMTexts.Used = amUsedMedia.UsedRAMTexts;
                    maPG5Medias.RAMDataBlocks.Used = amUsedMedia.UsedRAMDBs;
                    maPG5Medias.Timers.Used = amUsedMedia.UsedTimers;
                    maPG5Medias.Counters.Used = amUsedMedia.UsedCounters;
                    maPG5Medias.VolatileFlags.Used = amUsedMedia.UsedVolatileFlags;
                    maPG5Medias.Flags.Used = amUsedMedia.UsedFlags;
                }
            }

            // Send the new medias to the dialog
            dlAllocation.Medias = maPG5Medias;

            // If read-only mode
            dlAllocation.ReadOnly = bReadOnly;

            DialogResult result = dlAllocation.ShowDialog(parentForm);
            if (result == DialogResult.OK)
            {
                // The returned string is serialized from maPG5Medias, not read back from the
                // dialog.
                sDynamicAllocationSettings = maPG5Medias.ToString();
            }

            return sDynamicAllocationSettings;
        }

        /// <summary>
        /// Check properties settings of the ressource allocation property
        /// </summary>
        public static bool DynamicResourceAllocationCheck(string sValue)
        {
            return true;
        }

        public static string SymbolEditionDialog(IWin32Window parentForm, string sSymbols, object DefaultSettings,
            string sDisplayedPropertyName, XmlNode xPopertyNode, string sDeviceFilePath, bool bReadOnly)
        {
            IOSymbolEditionDialog dlSymbolsEdition = new IOSymbolEditionDialog();
            // Same default rule as above: anything that is not a string becomes empty.
            string sDefaultSettings = (DefaultSettings is string) ? DefaultSettings as string : string.Empty;

            string[] aszDefaultsSymbols;
            int iSymbolsCount;

            //Formatting the symbols string for the dialog
            string[] aszSymbolDefinitions = IOSymbolDefinitionConverter.GetSymbolsDefinitionFromXmlString(sSymbols, sDefaultSettings, sDisplayedPropertyName, xPopertyNode, out aszDefaultsSymbols, out iSymbolsCount);

            dlSymbolsEdition.ReadOnly = bReadOnly;
            dlSymbolsEdition.SymbolsCount = iSymbolsCount;
            dlSymbolsEdition.SymbolsToEdit = aszSymbolDefinitions;
            dlSymbolsEdition.DefaultSymbols = aszDefaultsSymbols;

            DialogResult result = dlSymbolsEdition.ShowDialog(parentForm);
            if (result == DialogResult.OK)
            {
                // On OK, the dialog's own updated string is returned as is, with no conversion
                // back from the definitions array.
                return dlSymbolsEdition.UpdatedSymbolsString;
            }
            return sSymbols;
        }

        public static bool SymbolEditionCheck(string sValue)
        {
            return true;
        }
    }
}
