/*
 * Moves device settings and the IO handling configuration between the device and the configurator
 * through UpDownloader, and turns uploaded data into a DevDocument. Uploads work on files in the
 * system temp directory: a copy of the settings file is filled by UpDownloader, converted by
 * SPM5hwToLanverexXml and then deleted, while the IO handling data comes as a DBx binary file
 * beside it that DBxReader reads. UpdateXmlDocumentWithIOHandlingSettings places each module read
 * from that file into its slot, runs the module's IO handling script and sets the peripheral
 * address mode. Methods return 0 on success, negative codes for local failures, and UpDownloader's
 * code otherwise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

using ElveRo.PG5.ConfigurationConversion;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.IOHandlingDBxScript;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.XmlTemplateManager;

namespace ElveRo.PG5.UpDownloadManagement
{
    /// <summary>
    /// This class manages the upload and download of the device settings and IO handling configuration.
    /// </summary>
    public class UpDownloadManager
    {
        #region Consts
        /// <summary>
        /// DBx number given to UpDownloader when uploading the IO configuration.
        /// </summary>
        private const int iDBX_IOCONFIGURATION = 13;
        /// <summary>
        /// UpDownloader result counted as a cancel by the user: it is traced as info instead of as
        /// an error, but still returned to the caller.
        /// </summary>
        private const int iERROR_CANCELLED_BY_USER = 28;
        /// <summary>
        /// Extension of the temp DBx binary file, whose name is built from the settings file name.
        /// </summary>
        private const string sDBX_BINARY_EXTENSION = ".DBxbin";
        #endregion // Consts

        #region Constructors
        public UpDownloadManager()
        {
        }
        #endregion // Constructors

        #region Public Methods
        /// <summary>
        /// Download the device settings.
        /// </summary>
        /// <param name="sDeviceFilePath">Device settings file path.</param>
        /// <param name="downloadOptions">Download options.</param>
        /// <returns>Error code, 0 on success.</returns>
        public int DownloadDeviceSettings(string sDeviceFilePath, UpDownloader.DownloadOptions downloadOptions)
        {
            // Download goes straight to UpDownloader; no temp copy or conversion is made.
            return UpDownloader.DownloadDeviceSettings(sDeviceFilePath, downloadOptions);
        }

        /// <summary>
        /// Upload the device settings and the IO handling DBx and build the device document.
        /// </summary>
        /// <param name="sDeviceFilePath">Device settings file path.</param>
        /// <param name="objectManager">Object manager.</param>
        /// <param name="deviceDocument">Created device document.</param>
        /// <returns>Error code, 0 on success.</returns>
        public int UploadDeviceSettingsAndIOHandlingDBx(string sDeviceFilePath, LanverexObjectManager objectManager, out DevDocument deviceDocument)
        {
            // Set before any check, so every early return leaves the out parameter null.
            deviceDocument = null;
            if (!File.Exists(sDeviceFilePath))
            {
                return -2;
            }

            // Copy the settings file into the temp directory
            string sTempDeviceFilePath = string.Empty;
            try
            {
                // The copy keeps the file name in the temp directory, so a settings file named
                // Dev1.5hw becomes temp path plus "Dev1.5hw"; overwrite is on, so an older copy
                // there is replaced.
                sTempDeviceFilePath = Path.GetTempPath() + Path.GetFileName(sDeviceFilePath);
                File.Copy(sDeviceFilePath, sTempDeviceFilePath, true);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to copy the *5hw into temp directory ({0}).", ex.Message));
                return -5;
            }

            // Build the DBx binary file name
            string sBinFilePath = string.Empty;
            try
            {
                sBinFilePath = Path.GetTempPath() + Path.GetFileName(sDeviceFilePath);
                // The binary file gets the same base name and temp directory as the settings copy,
                // differing only by the DBx binary extension.
                sBinFilePath = LanverexLib.ChangeFileExtension(sBinFilePath, sDBX_BINARY_EXTENSION);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to create the binary file name ({0}).", ex.Message));
                return -8;
            }

            // UpDownloader is given the temp copy, never the caller's file, plus the binary path
            // that UpdateXmlDocumentWithIOHandlingSettings later reads.
            int iResult = UpDownloader.UploadDeviceSettingsAndDBx(sTempDeviceFilePath, iDBX_IOCONFIGURATION, sBinFilePath);
            if (iResult != 0)
            {
                if (iResult == iERROR_CANCELLED_BY_USER)
                {
                    Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceInfo, string.Format("Info : upload device settings and DBx cancelled by user (Error : {0}).", iResult.ToString()));
                }
                else
                {
                    Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to upload the DBx (Error : {0}).", iResult.ToString()));
                }
                // UpDownloader's code is passed back unchanged, so a cancel reaches the caller as
                // 28 and not as a negative code.
                return iResult;
            }

            // Convert the settings file into a device document
            bool bFileError;
            SPM5hwToLanverexXml converter = new SPM5hwToLanverexXml(objectManager);
            // When null is returned, bFileError chooses between -6 for a file problem and -7 for
            // any other conversion failure.
            deviceDocument = converter.GetXmlDocumentFromSettingsFile(sTempDeviceFilePath, out bFileError);
            // The temp copy is deleted whether or not the conversion produced a document.
            File.Delete(sTempDeviceFilePath);
            if (deviceDocument == null)
            {
                if (bFileError)
                {
                    return -6;
                }
                return -7;
            }

            // The document already exists here, so a failing IO update (for example -9 when the
            // DBx held no modules) returns nonzero while deviceDocument stays set.
            iResult = UpdateXmlDocumentWithIOHandlingSettings(deviceDocument, sBinFilePath, objectManager);
            try
            {
                // A failed delete is only traced, so it cannot replace the IO update result.
                File.Delete(sBinFilePath);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to delete the DBx binary  file ('{0}').", ex.Message));
            }
            return iResult;
        }

        /// <summary>
        /// Upload the device settings and build the device document.
        /// </summary>
        /// <param name="sDeviceFilePath">Device settings file path.</param>
        /// <param name="objectManager">Object manager.</param>
        /// <param name="deviceDocument">Created device document.</param>
        /// <returns>Error code, 0 on success.</returns>
        public int UploadDeviceSettings(string sDeviceFilePath, LanverexObjectManager objectManager, out DevDocument deviceDocument)
        {
            deviceDocument = null;
            if (!File.Exists(sDeviceFilePath))
            {
                return -2;
            }

            // Copy the settings file into the temp directory
            string sTempDeviceFilePath = string.Empty;
            try
            {
                sTempDeviceFilePath = Path.GetTempPath() + Path.GetFileName(sDeviceFilePath);
                File.Copy(sDeviceFilePath, sTempDeviceFilePath, true);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to copy the *5hw into temp directory ({0}).", ex.Message));
                return -5;
            }

            // Only the settings are uploaded here; no DBx file is built or read.
            int iResult = UpDownloader.UploadDeviceSettings(sTempDeviceFilePath);
            if (iResult != 0)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to upload the device settings (Error : {0}).", iResult.ToString()));
                return iResult;
            }

            // Convert the settings file into a device document
            bool bFileError;
            SPM5hwToLanverexXml converter = new SPM5hwToLanverexXml(objectManager);
            deviceDocument = converter.GetXmlDocumentFromSettingsFile(sTempDeviceFilePath, out bFileError);
            File.Delete(sTempDeviceFilePath);
            if (deviceDocument == null)
            {
                if (bFileError)
                {
                    return -6;
                }
                return -7;
            }
            return 0;
        }

        /// <summary>
        /// Upload the IO handling configuration and update the device document.
        /// </summary>
        /// <param name="deviceDocument">Device document to update.</param>
        /// <param name="sDeviceFilePath">Device settings file path.</param>
        /// <param name="objectManager">Object manager.</param>
        /// <returns>Error code, 0 on success.</returns>
        public int UploadIOHandlingConfiguration(DevDocument deviceDocument, string sDeviceFilePath, LanverexObjectManager objectManager)
        {
            // A device without the mediamapping category counts as success, and nothing is
            // uploaded or changed.
            if (!SupportIOHandling(deviceDocument))
            {
                return 0;
            }
            if (!File.Exists(sDeviceFilePath))
            {
                return -2;
            }

            // Build the DBx binary file name
            string sBinFilePath = string.Empty;
            try
            {
                sBinFilePath = Path.GetTempPath() + Path.GetFileName(sDeviceFilePath);
                sBinFilePath = LanverexLib.ChangeFileExtension(sBinFilePath, sDBX_BINARY_EXTENSION);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to create the binary file name ({0}).", ex.Message));
                return -8;
            }

            // Unlike the combined upload, this works from the caller's settings file directly, not
            // from a temp copy.
            int iResult = UpDownloader.UploadDBx(iDBX_IOCONFIGURATION, sBinFilePath, sDeviceFilePath);
            if (iResult != 0)
            {
                if (iResult == iERROR_CANCELLED_BY_USER)
                {
                    Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceInfo, string.Format("Info : upload DBx cancelled by user (Error : {0}).", iResult.ToString()));
                }
                else
                {
                    Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to upload the DBx (Error : {0}).", iResult.ToString()));
                }
                return iResult;
            }

            iResult = UpdateXmlDocumentWithIOHandlingSettings(deviceDocument, sBinFilePath, objectManager);
            try
            {
                File.Delete(sBinFilePath);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(UDL_Global.UpDownloaderSwitch.TraceError, string.Format("Error : unable to delete the DBx binary  file ('{0}').", ex.Message));
            }
            return iResult;
        }
        #endregion // Public Methods

        #region Private Methods
        /// <summary>
        /// Check if the device supports the IO handling.
        /// </summary>
        /// <param name="deviceDocument">Device document.</param>
        /// <returns>True if the media mapping category is defined, otherwise false.</returns>
        private bool SupportIOHandling(DevDocument deviceDocument)
        {
            // Sets DevTool.xDeviceRoot as a side effect; the DevTool query on the next line reads
            // that shared root.
            DevTool.xDeviceRoot = deviceDocument.GetDeviceElement();
            return DevTool.IsPropertyCategoryDefined("this", "this", "mediamapping");
        }

        /// <summary>
        /// Update the device document with the IO handling settings read from the DBx binary file.
        /// </summary>
        /// <param name="deviceDocument">Device document to update.</param>
        /// <param name="sIOHandlingBinFilePath">DBx binary file path.</param>
        /// <param name="objectManager">Object manager.</param>
        /// <returns>Error code, 0 on success.</returns>
        private int UpdateXmlDocumentWithIOHandlingSettings(DevDocument deviceDocument, string sIOHandlingBinFilePath, LanverexObjectManager objectManager)
        {
            DBxReader dbxReader = new DBxReader();
            List<ModuleConfiguration> moduleConfigurations = dbxReader.OpenAndRead(sIOHandlingBinFilePath);
            // With no modules, -9 is returned before the document is touched.
            if (moduleConfigurations == null || moduleConfigurations.Count == 0)
            {
                Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceInfo, "Info : no IO handling data found in DBx");
                return -9;
            }

            // DevTool resolves every slot path below against this root, so it must point at this
            // document.
            DevTool.xDeviceRoot = deviceDocument.GetDeviceElement();
            bool bSuccess = true;
            // The base path grows by ".expansion.slots" when an expansion entry is met, so later
            // board entries go into the expansion: entries board 1, expansion, board 2 give
            // "onboardslots.slot1", then "onboardslots.expansion.slots.slot2". The list order
            // therefore decides where modules land.
            string sSlotsPath = "onboardslots";
            string sSlotContents;
            XmlNode expansionNode;
            string sSlotName, sSlotPath;
            XmlNode slotNode;
            IOHandlingFromDBxScriptManager scriptManager;
            foreach (ModuleConfiguration moduleConfiguration in moduleConfigurations)
            {
                if (moduleConfiguration.bIsExpansion)
                {
                    sSlotContents = DevTool.GetSlotContents(sSlotsPath + ".expansion");
                    // The expansion object is replaced only when the slot holds a different module
                    // identifier.
                    if (sSlotContents != moduleConfiguration.sModuleIndentifier)
                    {
                        expansionNode = DevTool.GetSlotObject(sSlotsPath + ".expansion");
                        if (expansionNode == null)
                        {
                            Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Expansion object node '{0}' not found.", sSlotsPath + ".expansion"));
                            bSuccess = false;
                            // Stops the whole loop; the peripheral address mode and base addresses
                            // below are still updated.
                            break;
                        }
                        objectManager.SetObjectInSlotNode(expansionNode, moduleConfiguration.sModuleIndentifier);
                    }
                    sSlotsPath += ".expansion.slots";
                }
                else
                {
                    // A board slot number of 3 gives "slot3" under the current base path.
                    sSlotName = string.Format("slot{0}", moduleConfiguration.usBoardSlotNumber.ToString());
                    sSlotPath = sSlotsPath + "." + sSlotName;
                    slotNode = DevTool.GetSlotObject(sSlotPath);
                    if (slotNode == null)
                    {
                        Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Object node '{0}' not found.", sSlotPath));
                        bSuccess = false;
                        break;
                    }
                    // An identical module is left in place, so only the IO handling script below
                    // changes it.
                    if (DevTool.GetSlotContents(sSlotPath) != moduleConfiguration.sModuleIndentifier)
                    {
                        objectManager.SetObjectInSlotNode(slotNode, moduleConfiguration.sModuleIndentifier);
                    }

                    // Apply the IO handling script of the module
                    scriptManager = new IOHandlingFromDBxScriptManager();
                    // Each module gets a new script manager loaded with the script source that the
                    // object manager returns for its identifier.
                    scriptManager.SetIOHandlingFromDBxScript(objectManager.GetIOHandlingFromDBxScriptSource(moduleConfiguration.sModuleIndentifier));
                    // The &= keeps bSuccess false after any failed script, while the remaining
                    // modules are still processed.
                    bSuccess &= scriptManager.Run(deviceDocument.GetDeviceElement(), (XmlElement)slotNode, moduleConfiguration);
                }
            }

            // A PeripheralAddressDefType of zero maps to "auto", any other value to "userdef".
            if ((int)dbxReader.PeripheralAddressDefType == 0)
            {
                DevTool.SetStringProperty("this", "this", "iohandling", "peripheraladdressdefinition", "auto");
            }
            else
            {
                DevTool.SetStringProperty("this", "this", "iohandling", "peripheraladdressdefinition", "userdef");
            }
            // Recomputes base addresses after all slot and script changes, and runs even when a
            // module failed.
            deviceDocument.UpdateBaseAddresses(deviceDocument.GetDeviceElement(), 0);
            if (!bSuccess)
            {
                // The document keeps the changes made before the failure, so -10 marks a partial
                // update, not an untouched document.
                return -10;
            }
            return 0;
        }
        #endregion // Private Methods
    }
}
