/*
 * Turns a device's XML configuration into an ordered list of two-column print elements, formatted
 * with the heading styles held in TESpecificPrintSettings. Run walks the device's slot categories
 * and slots, adds a heading per category and per slot, and then adds the slot's properties as
 * description/value rows. It recurses into devices that sit inside slots. Every row goes into the
 * shared PElement list, and each row's font and spacing come from the paragraph formats of the
 * print manager's settings. A slot whose first column reads "+" is held back and printed just
 * before the next slot, or at the end of Run.
 */
using System;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.Printing;
using ElveRo.PG5.XmlPropertyGrid;
using ElveRo.PG5.PropertyScript;
using System.Collections.Generic;
using System.Xml;


namespace ElveRo.PG5.DeviceConfigurator
{
    /// <summary>
    /// Print settings for this configurator: one paragraph format per heading level, the gap
    /// between the two columns, and flags that hide disabled properties or all properties.
    /// </summary>
    [Serializable]
    public class TESpecificPrintSettings : SpecificPrintSettings
    {
        /// <summary>
        /// Indexed by (int)EheaderLevel in PrintFormatter.GetFormat, so it needs an entry for every
        /// level that the formatter uses.
        /// </summary>
        public ParagraphFormat[] paraList;
        public float gap = 0; // gap space in mm between left and right column
        /// <summary>
        /// When true, PrintProperties skips properties that are not enabled, except that their
        /// media type is still recorded.
        /// </summary>
        public bool bHideDisabled;
        /// <summary>
        /// When true, PrintProperties returns at once, so only category and slot headings are
        /// printed.
        /// </summary>
        public bool bHideProperties;

        public TESpecificPrintSettings()
        {            
            InitializeSpecificValue();
        }

        public override void InitializeSpecificValue()
        {
            bHideDisabled = false;
            bHideProperties = false;
            List<ParagraphFormat> paraFormatList = new List<ParagraphFormat>();
            // One empty format per enum value keeps paraList the same length as the number of
            // heading levels; UpdateDefaultValues then fills in the fonts and spacings.
            foreach (EheaderLevel hLevel in System.Enum.GetValues(typeof(EheaderLevel)))
            {
                ParagraphFormat paraFormat = new ParagraphFormat();
                paraFormatList.Add(paraFormat);
            }
            paraList = paraFormatList.ToArray();
            // Replaces the field initializer's 0 with a 20 mm default gap.
            gap = 20.0f;
            UpdateDefaultValues();
        }

        /// <summary>
        /// Resets the font size and spacing of every level while keeping the font face of level 0,
        /// and falls back to Arial when level 0 has no font. The loop starts at level 0, so
        /// defaultFont is set before levels 1 and up read its name. For example, a level 0 font
        /// named X gives X at 14, 12 and 10 points for levels 0 to 2, and X at 10 points for each
        /// later level.
        /// </summary>
        public void UpdateDefaultValues()
        {
            System.Drawing.Font defaultFont = null;

            for (int level = 0; level < paraList.GetLength(0); level++)
            {
                ParagraphFormat paraFormat = paraList[level];

                switch (level)
                {
                    case 0:
                        if (paraFormat.font == null)
                        {
                            defaultFont = new System.Drawing.Font("Arial", 14.0f);
                        }
                        else
                        {
                            // A clone is taken so that only the face name is borrowed; the level 0
                            // font is then replaced by a new 14 point font of that face.
                            defaultFont = (System.Drawing.Font)(paraFormat.font.Clone());
                        }
                        paraFormat.font = new System.Drawing.Font(defaultFont.Name, 14.0f);
                        paraFormat.spaceBefore = 20.0f;
                        paraFormat.spaceAfter = 3.0f;
                        break;
                    case 1:
                        paraFormat.font = new System.Drawing.Font(defaultFont.Name, 12.0f);
                        paraFormat.spaceBefore = 15.0f;
                        paraFormat.spaceAfter = 3.0f;
                        break;
                    case 2:
                        paraFormat.font = new System.Drawing.Font(defaultFont.Name, 10.0f);
                        paraFormat.spaceBefore = 10.0f;
                        paraFormat.spaceAfter = 2.0f;
                        break;
                    // Levels beyond the third share the 10 point size but are packed tightly, with
                    // 1 unit of space before and after.
                    default:
                        paraFormat.font = new System.Drawing.Font(defaultFont.Name, 10.0f);
                        paraFormat.spaceBefore = 1.0f;
                        paraFormat.spaceAfter = 1.0f;
                        break;
                }

                paraFormat.initStringFormat();
            }
        }
    }

    internal partial class PrintFormatter
    {
        /// <summary>
        /// Slot category name that the recursive pass skips, so the device's own category is never
        /// treated as a nested device.
        /// </summary>
        private const string thisDevice = "this";
        private LanverexObjectManager Manager;
        private DevDocument Document;
        private string Language;
        /// <summary>
        /// Output list shared with the caller; every AddPrintInformation overload appends to it in
        /// print order.
        /// </summary>
        private List<CTwoColPrintElement> PElement;
        private TEPrintManager PManager;
        
        /// <summary>
        /// Text of the last slot heading printed; a slot whose first column matches it gets no new
        /// heading.
        /// </summary>
        private string slotNameToPrint;
        /// <summary>
        /// A slot deferred because its first column was "+"; it is printed by PrintSavedSlot before
        /// the next slot or at the end of Run.
        /// </summary>
        private CPrintParams savePrintParams;
        /// <summary>
        /// True only while a deferred slot is being printed, so that the same slot is not deferred
        /// a second time.
        /// </summary>
        private bool bReentered;

        /// <summary>
        /// Manager and Language are both taken from the document's object manager, so the document
        /// must already have one.
        /// </summary>
        public PrintFormatter(List<CTwoColPrintElement> pElement, DevDocument document, TEPrintManager pManager)
        {
            this.Document = document;
            this.Manager = Document.ObjectManager;
            this.Language = Document.ObjectManager.Language;
            this.PElement = pElement;
            this.PManager = pManager;

            slotNameToPrint = string.Empty;
            savePrintParams = null;
            bReentered = false;
        }

        public void Run(XmlNode objectNode)
        {
            if (objectNode == null)
            {
                return;
            }

            // The top-level device starts at indent 0, and its name comes from the document's
            // object data.
            ProcessSlotCategories(Document.ObjectData.Name, objectNode, 0);

            // A slot still waiting after the last one is printed now.
            PrintSavedSlot();
        }

        /// <param name="identlevel">0 for device, else 1 for slots, 2 for split text</param>
        private void ProcessSlotCategories(string objectName, XmlNode objectNode, int identlevel)
        {
            // The first pass prints this object's own categories and slots; the second pass below
            // descends into nested devices. So all of an object's slots come before the slots of
            // any device plugged into them.
            int si = 0;

            while (true)
            {
                // A slot index of -1 asks for the category itself, and a null result ends the
                // walk, so categories must be numbered without gaps.
                LanverexObjectData slotCategoryData = Manager.GetSlotData(objectName, si, -1);
                if (slotCategoryData == null)
                {
                    break;
                }

                SlotColumnData slotColumnData = Manager.GetSlotColumnData(objectName, slotCategoryData.Name);
                // Categories with no column layout or no XML node are not printed, but the second
                // pass still looks into them for nested devices.
                if (slotColumnData == null)
                {
                    si++;
                    continue;
                }

                XmlNode slotCategoryNode = DevDocument.GetSlotCategoryNode(objectNode, slotCategoryData.Name);
                if (slotCategoryNode == null)
                {
                    si++;
                    continue;
                }

                // The category heading sits at the caller's indent, with slot headings at +1, slot
                // text at +2, property categories at +3 and property rows at +4.
                AddPrintInformation(slotCategoryData.Desc, identlevel, EheaderLevel.headerOne);

                int ssi = 0;
                while (true)
                {
                    LanverexObjectData slotData = Manager.GetSlotData(objectName, si, ssi);
                    if (slotData == null)
                    {
                        break;
                    }

                    XmlNode slotNode = DevDocument.GetSlotNode(slotCategoryNode, slotData.Name);
                    if (slotNode != null)
                    {
                        PrintSlotData(slotNode, objectName, slotColumnData, slotData, objectNode, slotCategoryData, identlevel);
                    }

                    ssi++;
                }
                si++;
            }

            // The second pass visits the same categories again, but this time only to find slots
            // whose content type has slots of its own.
            si = 0;
            while (true)
            {
                LanverexObjectData slotCategoryData = Manager.GetSlotData(objectName, si, -1);
                if (slotCategoryData == null)
                {
                    break;
                }

                if (slotCategoryData.Name != thisDevice)
                {
                    XmlNode slotCategoryNode = DevDocument.GetSlotCategoryNode(objectNode, slotCategoryData.Name);
                    if (slotCategoryNode != null)
                    {
                        int ssi = 0;
                        while (true)
                        {
                            LanverexObjectData slotData = Manager.GetSlotData(objectName, si, ssi);
                            if (slotData == null)
                            {
                                break;
                            }

                            XmlNode slotNode = DevDocument.GetSlotNode(slotCategoryNode, slotData.Name);
                            if (slotNode != null)
                            {
                                string type;
                                XmlNode pDesc;
                                XmlNode pGroup;
                                XmlNode pOthers;
                                // GetSlotContents gives the type of the object plugged into the
                                // slot; the other outputs are unused here.
                                bool b = Document.GetSlotContents(slotNode, out type, out pDesc, out pGroup, out pOthers);
                                if (b)
                                {
                                    if (Manager.HasSlots(type))
                                    {
                                        XmlNode childObject = slotNode.SelectSingleNode("Object");                                    
                                        // The nested device keeps the same identlevel, so its
                                        // categories print at the same indent as the parent's.
                                        ProcessSlotCategories(type, childObject, identlevel); // recursive
                                    }
                                }
                            }
                            ssi++;
                        }
                    }
                }

                si++;
            }
        }

        /// <summary>
        /// Prints the slot that waits for the next one (first column text '+'), if any.
        /// </summary>
        private void PrintSavedSlot()
        {
            // Clearing savePrintParams before the call lets the nested PrintSlotData call
            // PrintSavedSlot again without looping. Setting bReentered first stops the "+" check
            // from deferring the slot once more, and the nested call resets the flag.
            if (savePrintParams != null)
            {
                bReentered = true;

                CPrintParams saved = savePrintParams;
                savePrintParams = null;
                PrintSlotData(saved.slotNode, saved.objectName, saved.slotColumnData, saved.slotData, saved.objectNode, saved.slotCategoryData, saved.identlevel);
            }
        }

        /// <summary>
        /// Adds the slot heading from column 0 (skipped when it repeats), then the text of the
        /// other columns, then the properties. Any deferred slot is flushed first, so a "+" slot
        /// comes out just before the slot that follows it.
        /// </summary>
        private void PrintSlotData(XmlNode slotNode, string objectName, SlotColumnData slotColumnData, LanverexObjectData slotData, XmlNode objectNode, LanverexObjectData slotCategoryData, int identlevel)
        {
            // if reentered
            PrintSavedSlot();

            // get tag0
            string tag0 = Document.GetSlotColumnText(objectName, slotNode, slotData, (string)(slotColumnData.Contents[0]), Language);
            // hack for module type: if tag0=+ then defer this slot until the next one is processed
            if ((!bReentered) && (tag0.CompareTo("+") == 0))
            {
                // Nothing is printed for this slot yet; all its arguments are kept so the later
                // call can rebuild the same output.
                savePrintParams = new CPrintParams(slotNode, objectName, tag0, slotColumnData, slotData, objectNode, slotCategoryData, identlevel);
                return;
            }
            // else if reentered
            if (bReentered)
            {
                bReentered = false;

                // The deferred slot's "+" is recorded as already printed, so the check below adds
                // no "+" heading and only its column text and properties appear.
                slotNameToPrint = tag0;
            }

            // get others tags
            List<string> entries = new List<string>();
            int tagi;
            // Columns from 1 on are gathered, and empty texts are dropped, so they leave no blank
            // lines in the joined entry.
            for (tagi = 1; tagi < slotColumnData.Contents.Count; tagi++)
            {
                string tagi_string = Document.GetSlotColumnText(objectName, slotNode, slotData, (string)(slotColumnData.Contents[tagi]), Language);
                if (tagi_string.Length > 0)
                {
                    entries.Add(tagi_string);
                }
            }

            // if text is not yet printed in the page 
            if (tag0 != slotNameToPrint)
            {
                // Consecutive slots that share a column 0 text get one heading; for example, texts
                // A, A, B give the headings A and B.
                AddPrintInformation(tag0, identlevel + 1, EheaderLevel.headerTwo);
                // update slotNameToPrint
                slotNameToPrint = tag0;
            }
            // concatenate text in one entry
            string text = string.Join("\n", entries.ToArray());
            // The joined text is added even when empty, giving a row with an empty left column.
            AddPrintInformation(text, identlevel + 2, EheaderLevel.headerThree);

            // print slot data properties
            PrintProperties(slotNode, objectNode, slotCategoryData, slotData, identlevel);
        }

        /// <summary>
        /// Prints the properties of the object in a slot as description/value rows, grouped under
        /// category headings. It also rewrites symbol list values using the media type and address
        /// properties that come before them.
        /// </summary>
        private void PrintProperties(XmlNode slotNode, XmlNode objectNode, LanverexObjectData slotCategoryData, LanverexObjectData slotData, int identlevel)
        {
            if (PManager.specificPrintSettings.bHideProperties)
            {
                return;
            }

            string type;
            XmlNode pDesc;
            XmlNode pGroup;
            XmlNode pOthers;
            bool b = Document.GetSlotContents(slotNode, out type, out pDesc, out pGroup, out pOthers);
            if (b)
            {
                XmlNode pMergedPropertyList = Manager.MergePropertiesAndData(type, pDesc);
                if (pMergedPropertyList != null)
                {
                    PropertyScriptManager script = new PropertyScriptManager();

                    script.SetScript((XmlElement)pMergedPropertyList);

                    string slotFullPath = ElveRo.PG5.XMLTools.DevTool.GetSlotFullPathFromSlotNode(slotNode);

                    // The script is loaded and notified with the merged list before the loop, so
                    // the loop reads the list as the script has left it.
                    script.RunNotification((XmlElement)pMergedPropertyList, "", (XmlElement)objectNode, slotCategoryData.Name, slotData.Name, slotFullPath);

                    string currentCategory = string.Empty;
                    string mediaType = string.Empty;
                    int mediaAddress = -1;

                    // The media type and address persist across loop iterations, because a
                    // typemedia or addressmedia property has to come before the symbol property
                    // that uses it.
                    foreach (CProperties prop in CProperties.List(pMergedPropertyList))
                    {
                        if (prop.IsNewCategory)
                        {
                            currentCategory = prop.Category;
                        }

                        if ((!PManager.specificPrintSettings.bHideDisabled) || (prop.IsEnabled))
                        {
                            // A category heading is printed only when its first visible property
                            // is reached and is then cleared, so categories whose properties are
                            // all hidden print no heading.
                            if (currentCategory != string.Empty)
                            {
                                AddPrintInformation(currentCategory, identlevel + 3, EheaderLevel.headerThree);
                                currentCategory = string.Empty;
                            }

                            if (prop.Name.CompareTo("dynamicspace") == 0)
                            {
                                prop.Value = ReformatString(prop.Value);
                            }
                            else if (prop.Name.StartsWith("flagsymbols") || prop.Name.StartsWith("registersymbols"))
                            {
                                // The media state is used by one symbol property only and then
                                // reset, so a second symbol list without new media properties gets
                                // no addresses.
                                prop.Value = ReformatSymbolString(prop.Value, mediaType, mediaAddress);
                                mediaType = string.Empty;
                                mediaAddress = -1;
                            }
                            else if (prop.Name.StartsWith("typemedia"))
                            {
                                // Any value that does not start with F counts as R.
                                if (prop.Value.StartsWith("F"))
                                {
                                    mediaType = "F";
                                }
                                else
                                {
                                    mediaType = "R";
                                }
                            }
                            else if (prop.Name.StartsWith("addressmedia"))
                            {
                                int value;
                                // An unparsable address leaves the previous value, or -1 if there
                                // is none, and -1 disables address insertion.
                                if(int.TryParse(prop.Value, out value))
                                {
                                    mediaAddress = value;
                                }
                            }
                            List<string> list = new List<string>(new string[] { prop.Desc, prop.Value });
                            // The list always has two entries, so AddPrintInformation takes its
                            // two-column branch with the description on the left and the value on
                            // the right.
                            AddPrintInformation(list, identlevel + 4, EheaderLevel.headerFour, EheaderLevel.headerFour);
                        }
                        else
                        {
                            // A hidden typemedia property still sets the media type, but a hidden
                            // addressmedia property does not set the address.
                            if (prop.Name.StartsWith("typemedia"))
                            {
                                if (prop.Value.StartsWith("F"))
                                {
                                    mediaType = "F";
                                }
                                else
                                {
                                    mediaType = "R";
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With one entry only the left column is filled. With two or more, the first entry goes
        /// left and the rest go right, joined by newlines. An empty list adds nothing.
        /// </summary>
        private void AddPrintInformation(List<string> text, int ident, EheaderLevel hleft, EheaderLevel hright)
        {
            string[] entrylist = text.ToArray();
            switch (entrylist.Length)
            {
                case 1:
                    {
                        CPrintColumn leftColumn = new CPrintColumn(hleft, entrylist[0], ident, GetFormat(hleft));
                        PElement.Add(new CTwoColPrintElement(leftColumn, null));
                    }
                    break;
                case 0:
                    // bug: should never happen
                    break;
                default:
                    {
                        // concatenate entries except the first one
                        string unitedText = string.Join("\n", entrylist, 1, entrylist.Length - 1);
                        CPrintColumn leftColumn = new CPrintColumn(hleft, entrylist[0], ident, GetFormat(hleft));
                        // The right column always gets indent 0, so the ident argument applies
                        // only to the left column.
                        CPrintColumn rightColumn = new CPrintColumn(hright, unitedText, 0, GetFormat(hright));
                        PElement.Add(new CTwoColPrintElement(leftColumn, rightColumn));
                    }
                    break;
            }
            
        }

        /// <summary>
        /// Adds a single-column row; PrintSlotData and ProcessSlotCategories use this overload for
        /// headings and slot text.
        /// </summary>
        private void AddPrintInformation(string text, int ident, EheaderLevel hleft)
        {
            CPrintColumn leftColumn = new CPrintColumn(hleft, text, ident, GetFormat(hleft));
            PElement.Add(new CTwoColPrintElement(leftColumn, null));
        }

        /// <summary>
        /// A new ParagraphFormat is built on each call from the current settings, so each row gets
        /// its own format object.
        /// </summary>
        private ParagraphFormat GetFormat(EheaderLevel level)
        {
            return new ParagraphFormat(PManager.specificPrintSettings.paraList[(int)level].font,
                                       PManager.specificPrintSettings.paraList[(int)level].spaceBefore,
                                       PManager.specificPrintSettings.paraList[(int)level].spaceAfter);
        }

        /// <summary>
        /// Reads a tab-separated list of triples and outputs one line per triple, with the parts
        /// separated by "; ". When both media type and address are set, the first field is followed
        /// by a running address. For example, "A\tx\ty\tB\tp\tq" with F and 100 gives "A; F100; x;
        /// y\nB; F101; p; q\n", while without media the first line is "A; x; y".
        /// </summary>
        private string ReformatSymbolString(string sSymbols, string sMediaType, int iMediaAddress)
        {
            // long symbol string
            string tmpSymbols = sSymbols;

            string[] pSymbolToAnalyse = tmpSymbols.Split('\t');
            // A field count that is not a multiple of three, including the single field of an
            // empty string, returns the input unchanged.
            if (pSymbolToAnalyse.Length % 3 != 0)
            {
                return sSymbols;
            }

            int iNumberOfSymbols = pSymbolToAnalyse.Length / 3;

            // buffer des symboles
            System.Text.StringBuilder pFormattedSymbolOut = new System.Text.StringBuilder();                        

            for (int j = 0; j < iNumberOfSymbols; j++)
            {
                pFormattedSymbolOut.Append(pSymbolToAnalyse[j * 3]);
                if ((iMediaAddress != -1) && (sMediaType != string.Empty))
                {
                    // insert a line with a media symbol here
                    pFormattedSymbolOut.Append("; ");
                    pFormattedSymbolOut.Append(sMediaType);
                    // Addresses count up from the base address, one per symbol, in list order.
                    pFormattedSymbolOut.Append((iMediaAddress+j).ToString());
                    pFormattedSymbolOut.Append("; ");
                }
                else
                {
                    pFormattedSymbolOut.Append("; ");
                }
                pFormattedSymbolOut.Append(pSymbolToAnalyse[j * 3 + 1]);
                pFormattedSymbolOut.Append("; ");
                pFormattedSymbolOut.Append(pSymbolToAnalyse[j * 3 + 2]);
                pFormattedSymbolOut.Append("\n");
            }

            return pFormattedSymbolOut.ToString();
        }
    }
}
