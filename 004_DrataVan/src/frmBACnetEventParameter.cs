/*
 * Edits one BACnet event-parameter value, held as text in the inherited sProperty, in a modal
 * dialog that has one group box of controls per supported event type. On Load the event-type combo
 * is filled from BACnetEventTypes.EventTypes, and then ScanPropertyString splits sProperty into
 * the controls of the matching group. Picking a type in the combo shows only that type's group.
 * The "..." buttons open sub-dialogs that edit nested lists and references as text. On OK,
 * BuildPropertyString writes the chosen type and that group's values back to sProperty as "([type]
 * (fields))", with '.' as the decimal point whatever the culture.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Zusammenfassung für frmBACnetEventParameter.
	/// </summary>
	public class frmBACnetEventParameter : DatatypeBaseForm
	{
		/// <summary>
		/// The designer gives this button DialogResult.Cancel, so it closes the dialog without
		/// calling BuildPropertyString and leaves sProperty as ScanPropertyString left it.
		/// </summary>
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
        private System.Windows.Forms.Label txtEventType;
		/// <summary> Erforderliche Designervariable.</summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Items are ObjectPropertyType objects taken from BACnetEventTypes.EventTypes. The type
        /// field of the selected item picks the group that is shown, the parse branch and the build
        /// branch.
        /// </summary>
        private System.Windows.Forms.ComboBox cbbEventType;
        private System.Windows.Forms.Label txtBitmask;
        private System.Windows.Forms.Label txtBitList;
        /// <summary>
        /// Holds the bitmask and the bitstring list as one comma-joined text. ScanPropertyString
        /// joins them and BuildPropertyString writes the text back unchanged.
        /// </summary>
        private System.Windows.Forms.TextBox tbBitList;
        private System.Windows.Forms.Button buBitList;
        private System.Windows.Forms.Button buPropStates;
        private System.Windows.Forms.TextBox tbPropStates;
        private System.Windows.Forms.Label txtBitstrDelay;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudBitstrDelay;
        /// <summary>
        /// The nine group boxes sit on top of each other at almost the same spot, which is why
        /// cbbEventType_SelectedIndexChanged hides all of them before showing one.
        /// </summary>
        private System.Windows.Forms.GroupBox grpBitstring;
        private System.Windows.Forms.Label txtCoStateDelay;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudCoStateDelay;
        private System.Windows.Forms.GroupBox grpComFailure;
        private System.Windows.Forms.Label txtComFDelay;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudComFDelay;
        private System.Windows.Forms.Label txtComFPropRef;
        private System.Windows.Forms.TextBox tbComFPropRef;
        private System.Windows.Forms.Button buComFPropRef;
        private System.Windows.Forms.GroupBox grpFloatLimit;
        private System.Windows.Forms.TextBox tbFLimSetRef;
        private System.Windows.Forms.Button buFLimSetRef;
        private System.Windows.Forms.Label txtFLimSetRef;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudFLimDelay;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudFLimLowDiff;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudFLimHighDiff;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudFLimDeadband;
        private System.Windows.Forms.Label txtFLimLowDiff;
        private System.Windows.Forms.Label txtFLimHighDiff;
        private System.Windows.Forms.Label txtFLimDeadband;
        private System.Windows.Forms.GroupBox grpOoRange;
        private System.Windows.Forms.Label txtOoRDelay;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudOoRDelay;
        private System.Windows.Forms.Label txtOoRDeadband;
        private System.Windows.Forms.Label txtOoRHigh;
        private System.Windows.Forms.Label txtOoRLow;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudOoRDeadband;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudOoRHigh;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudOoRLow;
        private System.Windows.Forms.GroupBox grpBufReady;
        private System.Windows.Forms.Label txtBRPrevCount;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudBRPrevCount;
        private System.Windows.Forms.Label txtBRThreshold;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudBRThreshold;
        private System.Windows.Forms.GroupBox grpUnsigned;
        private System.Windows.Forms.Label txtUnsDelay;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudUnsDelay;
        private System.Windows.Forms.Label txtUnsLow;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudUnsLow;
        private System.Windows.Forms.Label txtUnsHigh;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudUnsHigh;
        private System.Windows.Forms.GroupBox grpCOV;
        private System.Windows.Forms.Label txtCovDelay;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudCovDelay;
        private System.Windows.Forms.Label txtCovType;
        private System.Windows.Forms.ComboBox cbbCovType;
        private System.Windows.Forms.Label txtCoStateValues;
        private System.Windows.Forms.Label txtCovCriteria;
        private System.Windows.Forms.Label txtFlimDelay;
        /// <summary>
        /// This text box shares the criteria slot with nudCovCriteria. cbbCovType decides which one
        /// is visible and which one is read or written.
        /// </summary>
        private System.Windows.Forms.TextBox tbCovCriteria;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudCovCriteria;
        private System.Windows.Forms.GroupBox grpExtended;
        private System.Windows.Forms.Label txtExtVendorId;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudExtVendorId;
        private System.Windows.Forms.Label txtExtEvtType;
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudExtEvtType;
        private System.Windows.Forms.TextBox tbExtParams;
        private System.Windows.Forms.Label txtExtParams;
        private System.Windows.Forms.Button buExtParams;
        /// <summary>
        /// The designer limits this to 1..80. ScanPropertyString sets it from the number of list
        /// elements, and a count outside that range makes the control throw.
        /// </summary>
        private DrataVan.ExtendedComponents.ExtNumericUpDown nudBitCount;
        private System.Windows.Forms.GroupBox grpCoState;
        #region
        /// <summary>
        /// Fills the controls from sProperty. It returns true on every path that does not throw,
        /// and leaves a control unchanged when its field is missing or not numeric.
        /// </summary>
        protected override bool ScanPropertyString()
        {
            // "---" is treated like an empty value: sProperty is cleared and the controls keep the
            // defaults that Load set.
            if ((sProperty == null) || (sProperty == "") || (sProperty == "---"))
            {
                sProperty = "";
                return true;
            }

            sProperty = DeleteUnusedBrackets(sProperty);
            if ((sProperty == null) || (sProperty == ""))
            {
                sProperty = "";
                return true;
            }

            // IndexOf("[", 0, 1) looks only at the first character, so a leading '[' is skipped,
            // and otherwise the text is read from index 0. Two characters are taken and a trailing
            // ']' is trimmed. "[4] (...)" gives "4]" and then "4", while "[10] (...)" gives "10".
            // Text shorter than this makes Substring throw.
            string sType = sProperty.Substring(sProperty.IndexOf("[", 0, 1) + 1, 2);
            // Everything after the first ']' is the parameter body that the branches below split.
            string sParameter = sProperty.Substring(sProperty.IndexOf("]", 0) + 1);
            char[] charsToTrim = {']'};
            sType = sType.TrimEnd(charsToTrim);
            
            // A type that is not numeric falls back to 0, which is parsed as change of bitstring.
            int intType = 0;
            if (IsNumeric(sType))
            {
                intType = int.Parse(sType);
            }
            // Setting SelectedItem raises cbbEventType_SelectedIndexChanged, which shows the
            // matching group. A type missing from BACnetEventTypes.EventTypes keeps the type that
            // Load selected, so the dialog always has one to show and to write.
            cbbEventType.SelectedItem = GetEventItem(intType) ?? cbbEventType.SelectedItem;

            // Types with no case here (for example 6, 7 or 8) fill no controls. The combo still
            // selects them if they are listed.
            switch (intType)
            {
                case 0:    // change of bitstring  [(TG)(EVPPL)]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    // Each branch accepts only an exact element count and otherwise leaves the
                    // group unchanged.
                    string[] sBitStrParts = ScanSequence(sParameter);
                    if (sBitStrParts != null)
                    {
                        if (sBitStrParts.Length==3)
                        {
                            if (IsNumeric(sBitStrParts[0]))
                            {
                                nudBitstrDelay.Value = int.Parse(sBitStrParts[0]);
                            }

                            // The bit count is not stored on its own. It is rebuilt from the
                            // number of elements in the second part, so a list of 3 items sets
                            // nudBitCount to 3.
                            string[] sBitList=ScanSequence(DeleteUnusedBrackets(sBitStrParts[1]));
                            if ((sBitList!=null)&&(sBitList.Length>0))
                            {
                                nudBitCount.Value=sBitList.Length;
                            }
                            // The last two parts are joined back into one text for the sub-dialog.
                            // BuildPropertyString writes that text unchanged.
                            tbBitList.Text = String.Format("{0},{1}", sBitStrParts[1], sBitStrParts[2]);
                        }
                    }
                    break;
                case 1:    // change of state      [(TG)(EWPSL)]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    string[] sStateParts = ScanSequence(sParameter);
                    if (sStateParts != null)
                    {
                        if (sStateParts.Length == 2)
                        {
                            if (IsNumeric(sStateParts[0]))
                            {
                                nudCoStateDelay.Value = int.Parse(sStateParts[0]);
                            }
                            tbPropStates.Text = sStateParts[1];
                        }
                    }
                    break;
                case 2:      // change of value  [(TG)([WAP(TOCV)][BORR(OCR)])]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    string[] sCOVParts = ScanSequence(sParameter);
                    if (sCOVParts != null)
                    {
                        if (sCOVParts.Length == 2)
                        {
                            if (IsNumeric(sCOVParts[0]))
                            {
                                nudCovDelay.Value = int.Parse(sCOVParts[0]);
                            }

                            string sClean="";
                            // The second part may come wrapped in parentheses. They are removed
                            // only when '(' is the first character, so that the '[' of the choice
                            // tag is first again.
                            if (sCOVParts[1].IndexOf("(") == 0)
                            {
                                sClean = DeleteUnusedBrackets(sCOVParts[1]);
                            }
                            else
                            {
                                sClean = sCOVParts[1];
                            }
                            // Takes a single character after the leading '[', so the choice tag
                            // must be one digit. The criterion is whatever follows the first ']'.
                            string sCovType = sClean.Substring(sClean.IndexOf("[", 0, 1) + 1, 1);
                            string sCovCriteria = sClean.Substring(sClean.IndexOf("]", 0) + 1);
                            if (IsNumeric(sCovType))
                            {
                                // Setting the index raises cbbCovType_SelectedIndexChanged, which
                                // swaps tbCovCriteria and nudCovCriteria. A digit of 2 or more is
                                // outside the two combo items and throws.
                                cbbCovType.SelectedIndex=int.Parse(sCovType);
                            }
                            else
                            {
                                cbbCovType.SelectedIndex = 0;
                            }

                       
                            switch (cbbCovType.SelectedIndex)
                            {
                                case 0: // Bitstring
                                    // The bitstring criterion is kept as text. BuildPropertyString
                                    // wraps it in parentheses again.
                                    tbCovCriteria.Text = sCovCriteria.Trim();
                                    break;
                                case 1: // Real
                                    try
                                    {
                                        // Stored numbers always use '.'. With decimalSep "," the
                                        // text "0.5" becomes "0,5" before the culture-dependent
                                        // decimal.Parse. A FormatException leaves the previous
                                        // value in place.
                                        nudCovCriteria.Value =decimal.Parse(sCovCriteria.Replace(".", decimalSep));
                                    }
                                    catch (FormatException oError)
                                    {
                                        oError.ToString();
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case 3:      // command failure  [(TG)([WAP(ABDR(DPV))])]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    string[] sFeedbackParts = ScanSequence(sParameter);
                    if (sFeedbackParts != null)
                    {
                        if (sFeedbackParts.Length == 2)
                        {
                            if (IsNumeric(sFeedbackParts[0]))
                            {
                                nudComFDelay.Value= int.Parse(sFeedbackParts[0]);
                            }
                            // The property reference is kept as text for
                            // frmBACnetDevObjPropReference to edit.
                            tbComFPropRef.Text = sFeedbackParts[1];
                        }
                    }
                    break;
                case 4:      // floating limit   [(TG)([WAP(SRR)](ESBF)(FLRLD)(FLRHD)FLR])]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    string[] sFLimParts = ScanSequence(sParameter);
                    if (sFLimParts != null)
                    {
                        // Five parts in order: delay, setpoint reference, low-diff limit,
                        // high-diff limit and deadband.
                        if (sFLimParts.Length == 5)
                        {
                            if (IsNumeric(sFLimParts[0]))
                            {
                                nudFLimDelay.Value= int.Parse(sFLimParts[0]);
                            }
                            tbFLimSetRef.Text = sFLimParts[1];
                            
                            try
                            {   
                                nudFLimLowDiff.Value=decimal.Parse(sFLimParts[2].Replace(".", decimalSep));
                                nudFLimHighDiff.Value=decimal.Parse(sFLimParts[3].Replace(".", decimalSep));
                                nudFLimDeadband.Value=decimal.Parse(sFLimParts[4].Replace(".", decimalSep));
                            }
                            catch(FormatException oError)
                            {
                                // All three numbers are reset together. With "1.5,abc,2" the low
                                // limit is set to 1.5 first, the high limit fails, and then all
                                // three become 0.
                                nudFLimLowDiff.Value =0;
                                nudFLimHighDiff.Value =0;
                                nudFLimDeadband.Value =0;
                                oError.ToString();
                            }
                        }
                    }
                    break;
                case 5:      // out of range     [(TG)([WAP(LHD)])]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    string[] sOoRangeParts = ScanSequence(sParameter);
                    if (sOoRangeParts != null)
                    {
                        // Four parts in order: delay, low limit, high limit and deadband.
                        if (sOoRangeParts.Length == 4)
                        {
                            if (IsNumeric(sOoRangeParts[0]))
                            {
                                nudOoRDelay.Value= int.Parse(sOoRangeParts[0]);
                            }

                            try
                            {   
                                nudOoRLow.Value=decimal.Parse(sOoRangeParts[1].Replace(".", decimalSep));
                                nudOoRHigh.Value=decimal.Parse(sOoRangeParts[2].Replace(".", decimalSep));
                                nudOoRDeadband.Value=decimal.Parse(sOoRangeParts[3].Replace(".", decimalSep));
                            }
                            catch(FormatException oError)
                            {
                                // As in the floating-limit branch, one bad number resets all three
                                // limits to 0.
                                nudOoRLow.Value =0;
                                nudOoRHigh.Value =0;
                                nudOoRDeadband.Value =0;
                                oError.ToString();
                            }
                        }
                    }
                    break;
                case 9:      // extended         [(VID)(ET)(P)]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    string[] sExtParts = ScanSequence(sParameter);
                    if (sExtParts != null)
                    {
                        if (sExtParts.Length == 3)
                        {
                            if (IsNumeric(sExtParts[0]))
                            {
                                nudExtVendorId.Value = int.Parse(sExtParts[0]);
                            }
                            if (IsNumeric(sExtParts[1]))
                            {
                                nudExtEvtType.Value = int.Parse(sExtParts[1]);
                            }
                            // The parameter list stays text for frmEVPExtendedParamList.
                            tbExtParams.Text=sExtParts[2];
                        }
                    }
                    break;
                case 10:     // buffer ready     [(NT)(PNC)]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    string[] sBRdyParts = ScanSequence(sParameter);
                    if (sBRdyParts != null)
                    {
                        if (sBRdyParts.Length == 2)
                        {
                            if (IsNumeric(sBRdyParts[0]))
                            {
                                // Notification threshold comes first and the previous notification
                                // count second, which matches the order BuildPropertyString
                                // writes.
                                nudBRThreshold.Value = int.Parse(sBRdyParts[0]);
                            }
                            if (IsNumeric(sBRdyParts[1]))
                            {
                                nudBRPrevCount.Value = int.Parse(sBRdyParts[1]);
                            }
                        }
                    }
                    break;
                case 11:     // Unsigned Range   [(TG)([WAP(UL)(UH)])]
                    sParameter = DeleteUnusedBrackets(sParameter);
                    string[] sUnsParts = ScanSequence(sParameter);
                    if (sUnsParts != null)
                    {
                        if (sUnsParts.Length == 3)
                        {
                            if (IsNumeric(sUnsParts[0]))
                            {
                                // UInt32.Parse is used here, so values up to the controls'
                                // unsigned maximum are accepted. The int.Parse calls in the other
                                // branches throw OverflowException above Int32.MaxValue.
                                nudUnsDelay.Value = System.UInt32.Parse(sUnsParts[0]);
                            }
                            if (IsNumeric(sUnsParts[1]))
                            {
                                nudUnsLow.Value = System.UInt32.Parse(sUnsParts[1]);
                            }
                            if (IsNumeric(sUnsParts[2]))
                            {
                                nudUnsHigh.Value = System.UInt32.Parse(sUnsParts[2]);
                            }
                        }
                    }
                    break;
            }
 
            return true;
        }

        /// <summary>
        /// Serializes the selected type and its group's controls into sProperty. It returns false
        /// only when sProperty is null, and in that case it changes nothing.
        /// </summary>
        protected override bool BuildPropertyString()
        {
            if (sProperty == null)
            {
                return false;
            }

            sProperty = "(";
            // The cast needs a selected item. Load makes sure one is selected before OK can be
            // pressed.
            ObjectPropertyType EventType = (ObjectPropertyType) cbbEventType.SelectedItem;
            // The trailing space follows the tag, so type 10 starts as "([10] (".
            sProperty = sProperty + "[" + Convert.ToString(EventType.type) + "] ";
 
            sProperty = sProperty + "(";
            // A type with no case writes an empty body. Type 7 gives "([7] ())".
            switch (EventType.type)
            {
                case 0:    // change of bitstring  [(TG)(EVPPL)]
                    sProperty = sProperty + Convert.ToString(nudBitstrDelay.Value) + ",";
                    // An empty or blank list is written as two empty sequences so the body keeps
                    // its three-part shape for the next scan.
                    if (String.IsNullOrEmpty(tbBitList.Text.Trim()))
                    {
                        sProperty = sProperty + "(),()";
                    }
                    else
                    {
                        sProperty = sProperty + tbBitList.Text;                    
                    }
                    break;
                case 1:    // change of state      [(TG)(EWPSL)]
                    sProperty = sProperty + Convert.ToString(nudCoStateDelay.Value) + ",";
                    sProperty = sProperty + "(" + DeleteUnusedBrackets(tbPropStates.Text) + ")";
                    break;
                case 2:      // change of value  [(TG)([WAP(TOCV)][BORR(OCR)])]
                    sProperty = sProperty + Convert.ToString(nudCovDelay.Value) + ",";
                    // The choice tag is the combo index, so a COV value in Real mode is written as
                    // "[1] " followed by the number.
                    sProperty = sProperty + "[" + Convert.ToString(cbbCovType.SelectedIndex) + "] ";
                    switch (cbbCovType.SelectedIndex)
                    {
                        // The default case also covers index -1, so an unselected combo is written
                        // as a bitstring.
                        default: // Bitstring
                            sProperty = sProperty + String.Format("({0})", DeleteUnusedBrackets(tbCovCriteria.Text));
                            break;
                        case 1: // Real
                            // Convert.ToString follows the current culture, so decimalSep is
                            // turned back into '.'. With decimalSep "," the value 0.5 is formatted
                            // "0,5" and stored as "0.5", which ScanPropertyString reads back.
                            sProperty = sProperty + Convert.ToString(nudCovCriteria.Value).Replace(decimalSep, ".");
                            break;
                    }
                    break;
                case 3:      // command failure  [(TG)([WAP(ABDR(DPV))])]
                    sProperty = sProperty + Convert.ToString(nudComFDelay.Value) + ",";
                    sProperty = sProperty + "(" + DeleteUnusedBrackets(tbComFPropRef.Text) + ")";
                    break;
                case 4:      // floating limit   [(TG)([WAP(SRR)](ESBF)(FLRLD)(FLRHD)FLR])]
                    sProperty = sProperty + Convert.ToString(nudFLimDelay.Value) + ",";
                    sProperty = sProperty + "(" + DeleteUnusedBrackets(tbFLimSetRef.Text) + "),";
                    // Numbers must be converted with English format to float values
                    sProperty = sProperty + Convert.ToString(nudFLimLowDiff.Value).Replace(decimalSep, ".") + ",";
                    sProperty = sProperty + Convert.ToString(nudFLimHighDiff.Value).Replace(decimalSep, ".") + ",";
                    sProperty = sProperty + Convert.ToString(nudFLimDeadband.Value).Replace(decimalSep, ".");
                    break;
                case 5:      // out of range     [(TG)([WAP(LHD)])]
                    sProperty = sProperty + Convert.ToString(nudOoRDelay.Value) + ",";
                    // Numbers must be converted with English format to float values
                    sProperty = sProperty + Convert.ToString(nudOoRLow.Value).Replace(decimalSep, ".") + ",";
                    sProperty = sProperty + Convert.ToString(nudOoRHigh.Value).Replace(decimalSep, ".") + ",";
                    sProperty = sProperty + Convert.ToString(nudOoRDeadband.Value).Replace(decimalSep, ".");
                    break;
                case 9:      // extended     [(VID)(ET)(P)]
                    sProperty = sProperty + Convert.ToString(nudExtVendorId.Value) + ",";
                    sProperty = sProperty + Convert.ToString(nudExtEvtType.Value) + ",";
                    sProperty = sProperty + "(" + DeleteUnusedBrackets(tbExtParams.Text) + ")";
                    break;
                case 10:     // buffer ready     [(NT)(PNC)]
                    // With threshold 5 and previous count 2 the finished value is "([10] (5,2))".
                    sProperty = sProperty + Convert.ToString(nudBRThreshold.Value) + ",";
                    sProperty = sProperty + Convert.ToString(nudBRPrevCount.Value);
                    break;
                case 11:     // Unsigned Range     [(TG)([WAP(UL)(UH)])]
                    sProperty = sProperty + Convert.ToString(nudUnsDelay.Value)+ ",";
                    sProperty = sProperty + Convert.ToString(nudUnsLow.Value) + ",";
                    sProperty = sProperty + Convert.ToString(nudUnsHigh.Value);
                    break;
            }
            // These close the body and then the outer sequence opened at the start.
            sProperty = sProperty + ")";
            sProperty = sProperty + ")";

            return true;
        }
        #endregion

		/// <summary>
		/// The text control is passed to the base form. The constructor only builds the controls.
		/// </summary>
		public frmBACnetEventParameter(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
            InitializeComponent();
            // Runs after InitializeComponent so that every designer control already exists when
            // the collection is walked.
            ToFlatStyle(Controls);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Frees the designer component container only on an explicit Dispose, then lets the
			// base form release its own resources.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit einem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.cbbEventType = new System.Windows.Forms.ComboBox();
            this.txtEventType = new System.Windows.Forms.Label();
            this.txtBitstrDelay = new System.Windows.Forms.Label();
            this.nudBitstrDelay = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtBitmask = new System.Windows.Forms.Label();
            this.txtBitList = new System.Windows.Forms.Label();
            this.tbBitList = new System.Windows.Forms.TextBox();
            this.buBitList = new System.Windows.Forms.Button();
            this.txtCoStateValues = new System.Windows.Forms.Label();
            this.buPropStates = new System.Windows.Forms.Button();
            this.tbPropStates = new System.Windows.Forms.TextBox();
            this.grpBitstring = new System.Windows.Forms.GroupBox();
            this.nudBitCount = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtCoStateDelay = new System.Windows.Forms.Label();
            this.nudCoStateDelay = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.grpCoState = new System.Windows.Forms.GroupBox();
            this.grpComFailure = new System.Windows.Forms.GroupBox();
            this.buComFPropRef = new System.Windows.Forms.Button();
            this.tbComFPropRef = new System.Windows.Forms.TextBox();
            this.txtComFPropRef = new System.Windows.Forms.Label();
            this.nudComFDelay = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtComFDelay = new System.Windows.Forms.Label();
            this.grpFloatLimit = new System.Windows.Forms.GroupBox();
            this.txtFLimDeadband = new System.Windows.Forms.Label();
            this.txtFLimHighDiff = new System.Windows.Forms.Label();
            this.txtFLimLowDiff = new System.Windows.Forms.Label();
            this.nudFLimDeadband = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.nudFLimHighDiff = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.nudFLimLowDiff = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtFLimSetRef = new System.Windows.Forms.Label();
            this.buFLimSetRef = new System.Windows.Forms.Button();
            this.tbFLimSetRef = new System.Windows.Forms.TextBox();
            this.txtFlimDelay = new System.Windows.Forms.Label();
            this.nudFLimDelay = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.grpOoRange = new System.Windows.Forms.GroupBox();
            this.txtOoRDeadband = new System.Windows.Forms.Label();
            this.txtOoRHigh = new System.Windows.Forms.Label();
            this.txtOoRLow = new System.Windows.Forms.Label();
            this.nudOoRDeadband = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.nudOoRHigh = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.nudOoRLow = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtOoRDelay = new System.Windows.Forms.Label();
            this.nudOoRDelay = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.grpBufReady = new System.Windows.Forms.GroupBox();
            this.txtBRThreshold = new System.Windows.Forms.Label();
            this.nudBRThreshold = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtBRPrevCount = new System.Windows.Forms.Label();
            this.nudBRPrevCount = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.grpUnsigned = new System.Windows.Forms.GroupBox();
            this.txtUnsHigh = new System.Windows.Forms.Label();
            this.nudUnsHigh = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtUnsLow = new System.Windows.Forms.Label();
            this.nudUnsLow = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtUnsDelay = new System.Windows.Forms.Label();
            this.nudUnsDelay = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.grpCOV = new System.Windows.Forms.GroupBox();
            this.nudCovCriteria = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.tbCovCriteria = new System.Windows.Forms.TextBox();
            this.txtCovCriteria = new System.Windows.Forms.Label();
            this.cbbCovType = new System.Windows.Forms.ComboBox();
            this.txtCovType = new System.Windows.Forms.Label();
            this.txtCovDelay = new System.Windows.Forms.Label();
            this.nudCovDelay = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.grpExtended = new System.Windows.Forms.GroupBox();
            this.buExtParams = new System.Windows.Forms.Button();
            this.txtExtParams = new System.Windows.Forms.Label();
            this.tbExtParams = new System.Windows.Forms.TextBox();
            this.txtExtEvtType = new System.Windows.Forms.Label();
            this.nudExtEvtType = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            this.txtExtVendorId = new System.Windows.Forms.Label();
            this.nudExtVendorId = new DrataVan.ExtendedComponents.ExtNumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudBitstrDelay)).BeginInit();
            this.grpBitstring.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBitCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCoStateDelay)).BeginInit();
            this.grpCoState.SuspendLayout();
            this.grpComFailure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudComFDelay)).BeginInit();
            this.grpFloatLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFLimDeadband)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFLimHighDiff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFLimLowDiff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFLimDelay)).BeginInit();
            this.grpOoRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOoRDeadband)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOoRHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOoRLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOoRDelay)).BeginInit();
            this.grpBufReady.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBRThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBRPrevCount)).BeginInit();
            this.grpUnsigned.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUnsHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUnsLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUnsDelay)).BeginInit();
            this.grpCOV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCovCriteria)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCovDelay)).BeginInit();
            this.grpExtended.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudExtEvtType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudExtVendorId)).BeginInit();
            this.SuspendLayout();
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(296, 256);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bu_Cancel.TabIndex = 2;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.Location = new System.Drawing.Point(216, 256);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.Size = new System.Drawing.Size(75, 23);
            this.bu_OK.TabIndex = 1;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(8, 240);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(376, 4);
            this.pa_Seperator_001.TabIndex = 24;
            // 
            // cbbEventType
            // 
            this.cbbEventType.Location = new System.Drawing.Point(144, 9);
            this.cbbEventType.Name = "cbbEventType";
            this.cbbEventType.Size = new System.Drawing.Size(192, 21);
            this.cbbEventType.TabIndex = 25;
            this.cbbEventType.Text = "change-of-bitstring";
            this.cbbEventType.SelectedIndexChanged += new System.EventHandler(this.cbbEventType_SelectedIndexChanged);
            // 
            // txtEventType
            // 
            this.txtEventType.Location = new System.Drawing.Point(24, 8);
            this.txtEventType.Name = "txtEventType";
            this.txtEventType.Size = new System.Drawing.Size(100, 23);
            this.txtEventType.TabIndex = 26;
            this.txtEventType.Text = "Event Type:";
            this.txtEventType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBitstrDelay
            // 
            this.txtBitstrDelay.Location = new System.Drawing.Point(8, 24);
            this.txtBitstrDelay.Name = "txtBitstrDelay";
            this.txtBitstrDelay.Size = new System.Drawing.Size(100, 23);
            this.txtBitstrDelay.TabIndex = 27;
            this.txtBitstrDelay.Text = "Time Delay:";
            this.txtBitstrDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudBitstrDelay
            // 
            this.nudBitstrDelay.Location = new System.Drawing.Point(136, 25);
            this.nudBitstrDelay.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudBitstrDelay.Name = "nudBitstrDelay";
            this.nudBitstrDelay.Size = new System.Drawing.Size(80, 20);
            this.nudBitstrDelay.TabIndex = 28;
            // 
            // txtBitmask
            // 
            this.txtBitmask.Location = new System.Drawing.Point(8, 56);
            this.txtBitmask.Name = "txtBitmask";
            this.txtBitmask.Size = new System.Drawing.Size(96, 23);
            this.txtBitmask.TabIndex = 30;
            this.txtBitmask.Text = "Bit Count:";
            this.txtBitmask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBitList
            // 
            this.txtBitList.Location = new System.Drawing.Point(8, 88);
            this.txtBitList.Name = "txtBitList";
            this.txtBitList.Size = new System.Drawing.Size(120, 23);
            this.txtBitList.TabIndex = 32;
            this.txtBitList.Text = "Mask, List of Bitstrings:";
            this.txtBitList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBitList
            // 
            this.tbBitList.Location = new System.Drawing.Point(136, 89);
            this.tbBitList.Name = "tbBitList";
            this.tbBitList.Size = new System.Drawing.Size(168, 20);
            this.tbBitList.TabIndex = 33;
            // 
            // buBitList
            // 
            this.buBitList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buBitList.Location = new System.Drawing.Point(312, 89);
            this.buBitList.Name = "buBitList";
            this.buBitList.Size = new System.Drawing.Size(24, 20);
            this.buBitList.TabIndex = 34;
            this.buBitList.Text = "...";
            this.buBitList.Click += new System.EventHandler(this.buBitList_Click);
            // 
            // txtCoStateValues
            // 
            this.txtCoStateValues.Location = new System.Drawing.Point(8, 64);
            this.txtCoStateValues.Name = "txtCoStateValues";
            this.txtCoStateValues.Size = new System.Drawing.Size(100, 23);
            this.txtCoStateValues.TabIndex = 35;
            this.txtCoStateValues.Text = "List of Values:";
            this.txtCoStateValues.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buPropStates
            // 
            this.buPropStates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buPropStates.Location = new System.Drawing.Point(312, 65);
            this.buPropStates.Name = "buPropStates";
            this.buPropStates.Size = new System.Drawing.Size(24, 20);
            this.buPropStates.TabIndex = 37;
            this.buPropStates.Text = "...";
            this.buPropStates.Click += new System.EventHandler(this.buPropStates_Click);
            // 
            // tbPropStates
            // 
            this.tbPropStates.Location = new System.Drawing.Point(136, 65);
            this.tbPropStates.Name = "tbPropStates";
            this.tbPropStates.Size = new System.Drawing.Size(168, 20);
            this.tbPropStates.TabIndex = 36;
            // 
            // grpBitstring
            // 
            this.grpBitstring.Controls.Add(this.txtBitstrDelay);
            this.grpBitstring.Controls.Add(this.nudBitstrDelay);
            this.grpBitstring.Controls.Add(this.buBitList);
            this.grpBitstring.Controls.Add(this.tbBitList);
            this.grpBitstring.Controls.Add(this.txtBitmask);
            this.grpBitstring.Controls.Add(this.txtBitList);
            this.grpBitstring.Controls.Add(this.nudBitCount);
            this.grpBitstring.Location = new System.Drawing.Point(24, 56);
            this.grpBitstring.Name = "grpBitstring";
            this.grpBitstring.Size = new System.Drawing.Size(352, 136);
            this.grpBitstring.TabIndex = 38;
            this.grpBitstring.TabStop = false;
            this.grpBitstring.Text = "Change of Bitstring";
            // 
            // nudBitCount
            // 
            this.nudBitCount.Location = new System.Drawing.Point(136, 57);
            this.nudBitCount.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.nudBitCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBitCount.Name = "nudBitCount";
            this.nudBitCount.Size = new System.Drawing.Size(80, 20);
            this.nudBitCount.TabIndex = 48;
            this.nudBitCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtCoStateDelay
            // 
            this.txtCoStateDelay.Location = new System.Drawing.Point(8, 32);
            this.txtCoStateDelay.Name = "txtCoStateDelay";
            this.txtCoStateDelay.Size = new System.Drawing.Size(100, 23);
            this.txtCoStateDelay.TabIndex = 35;
            this.txtCoStateDelay.Text = "Time Delay:";
            this.txtCoStateDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudCoStateDelay
            // 
            this.nudCoStateDelay.Location = new System.Drawing.Point(136, 33);
            this.nudCoStateDelay.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudCoStateDelay.Name = "nudCoStateDelay";
            this.nudCoStateDelay.Size = new System.Drawing.Size(80, 20);
            this.nudCoStateDelay.TabIndex = 36;
            // 
            // grpCoState
            // 
            this.grpCoState.Controls.Add(this.txtCoStateDelay);
            this.grpCoState.Controls.Add(this.nudCoStateDelay);
            this.grpCoState.Controls.Add(this.buPropStates);
            this.grpCoState.Controls.Add(this.txtCoStateValues);
            this.grpCoState.Controls.Add(this.tbPropStates);
            this.grpCoState.Location = new System.Drawing.Point(24, 56);
            this.grpCoState.Name = "grpCoState";
            this.grpCoState.Size = new System.Drawing.Size(352, 112);
            this.grpCoState.TabIndex = 39;
            this.grpCoState.TabStop = false;
            this.grpCoState.Text = "Change of State";
            // 
            // grpComFailure
            // 
            this.grpComFailure.Controls.Add(this.buComFPropRef);
            this.grpComFailure.Controls.Add(this.tbComFPropRef);
            this.grpComFailure.Controls.Add(this.txtComFPropRef);
            this.grpComFailure.Controls.Add(this.nudComFDelay);
            this.grpComFailure.Controls.Add(this.txtComFDelay);
            this.grpComFailure.Location = new System.Drawing.Point(24, 48);
            this.grpComFailure.Name = "grpComFailure";
            this.grpComFailure.Size = new System.Drawing.Size(352, 112);
            this.grpComFailure.TabIndex = 40;
            this.grpComFailure.TabStop = false;
            this.grpComFailure.Text = "Command Failure";
            // 
            // buComFPropRef
            // 
            this.buComFPropRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buComFPropRef.Location = new System.Drawing.Point(312, 70);
            this.buComFPropRef.Name = "buComFPropRef";
            this.buComFPropRef.Size = new System.Drawing.Size(24, 20);
            this.buComFPropRef.TabIndex = 42;
            this.buComFPropRef.Text = "...";
            this.buComFPropRef.Click += new System.EventHandler(this.buComFPropRef_Click);
            // 
            // tbComFPropRef
            // 
            this.tbComFPropRef.Location = new System.Drawing.Point(136, 70);
            this.tbComFPropRef.Name = "tbComFPropRef";
            this.tbComFPropRef.Size = new System.Drawing.Size(168, 20);
            this.tbComFPropRef.TabIndex = 41;
            // 
            // txtComFPropRef
            // 
            this.txtComFPropRef.Location = new System.Drawing.Point(8, 64);
            this.txtComFPropRef.Name = "txtComFPropRef";
            this.txtComFPropRef.Size = new System.Drawing.Size(112, 32);
            this.txtComFPropRef.TabIndex = 40;
            this.txtComFPropRef.Text = "Feedback Property Reference:";
            this.txtComFPropRef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudComFDelay
            // 
            this.nudComFDelay.Location = new System.Drawing.Point(136, 25);
            this.nudComFDelay.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudComFDelay.Name = "nudComFDelay";
            this.nudComFDelay.Size = new System.Drawing.Size(80, 20);
            this.nudComFDelay.TabIndex = 39;
            // 
            // txtComFDelay
            // 
            this.txtComFDelay.Location = new System.Drawing.Point(8, 24);
            this.txtComFDelay.Name = "txtComFDelay";
            this.txtComFDelay.Size = new System.Drawing.Size(100, 23);
            this.txtComFDelay.TabIndex = 38;
            this.txtComFDelay.Text = "Time Delay:";
            this.txtComFDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpFloatLimit
            // 
            this.grpFloatLimit.Controls.Add(this.txtFLimDeadband);
            this.grpFloatLimit.Controls.Add(this.txtFLimHighDiff);
            this.grpFloatLimit.Controls.Add(this.txtFLimLowDiff);
            this.grpFloatLimit.Controls.Add(this.nudFLimDeadband);
            this.grpFloatLimit.Controls.Add(this.nudFLimHighDiff);
            this.grpFloatLimit.Controls.Add(this.nudFLimLowDiff);
            this.grpFloatLimit.Controls.Add(this.txtFLimSetRef);
            this.grpFloatLimit.Controls.Add(this.buFLimSetRef);
            this.grpFloatLimit.Controls.Add(this.tbFLimSetRef);
            this.grpFloatLimit.Controls.Add(this.txtFlimDelay);
            this.grpFloatLimit.Controls.Add(this.nudFLimDelay);
            this.grpFloatLimit.Location = new System.Drawing.Point(24, 48);
            this.grpFloatLimit.Name = "grpFloatLimit";
            this.grpFloatLimit.Size = new System.Drawing.Size(352, 184);
            this.grpFloatLimit.TabIndex = 41;
            this.grpFloatLimit.TabStop = false;
            this.grpFloatLimit.Text = "Floating Limit";
            // 
            // txtFLimDeadband
            // 
            this.txtFLimDeadband.Location = new System.Drawing.Point(8, 151);
            this.txtFLimDeadband.Name = "txtFLimDeadband";
            this.txtFLimDeadband.Size = new System.Drawing.Size(120, 23);
            this.txtFLimDeadband.TabIndex = 47;
            this.txtFLimDeadband.Text = "Deadband:";
            this.txtFLimDeadband.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFLimHighDiff
            // 
            this.txtFLimHighDiff.Location = new System.Drawing.Point(8, 119);
            this.txtFLimHighDiff.Name = "txtFLimHighDiff";
            this.txtFLimHighDiff.Size = new System.Drawing.Size(120, 23);
            this.txtFLimHighDiff.TabIndex = 46;
            this.txtFLimHighDiff.Text = "High-diff-limit:";
            this.txtFLimHighDiff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFLimLowDiff
            // 
            this.txtFLimLowDiff.Location = new System.Drawing.Point(8, 89);
            this.txtFLimLowDiff.Name = "txtFLimLowDiff";
            this.txtFLimLowDiff.Size = new System.Drawing.Size(120, 23);
            this.txtFLimLowDiff.TabIndex = 45;
            this.txtFLimLowDiff.Text = "Low-diff-limit:";
            this.txtFLimLowDiff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudFLimDeadband
            // 
            this.nudFLimDeadband.DecimalPlaces = 4;
            this.nudFLimDeadband.Location = new System.Drawing.Point(136, 152);
            this.nudFLimDeadband.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nudFLimDeadband.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudFLimDeadband.Name = "nudFLimDeadband";
            this.nudFLimDeadband.Size = new System.Drawing.Size(80, 20);
            this.nudFLimDeadband.TabIndex = 44;
            // 
            // nudFLimHighDiff
            // 
            this.nudFLimHighDiff.DecimalPlaces = 4;
            this.nudFLimHighDiff.Location = new System.Drawing.Point(136, 120);
            this.nudFLimHighDiff.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nudFLimHighDiff.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudFLimHighDiff.Name = "nudFLimHighDiff";
            this.nudFLimHighDiff.Size = new System.Drawing.Size(80, 20);
            this.nudFLimHighDiff.TabIndex = 43;
            // 
            // nudFLimLowDiff
            // 
            this.nudFLimLowDiff.DecimalPlaces = 4;
            this.nudFLimLowDiff.Location = new System.Drawing.Point(136, 90);
            this.nudFLimLowDiff.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nudFLimLowDiff.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudFLimLowDiff.Name = "nudFLimLowDiff";
            this.nudFLimLowDiff.Size = new System.Drawing.Size(80, 20);
            this.nudFLimLowDiff.TabIndex = 42;
            // 
            // txtFLimSetRef
            // 
            this.txtFLimSetRef.Location = new System.Drawing.Point(8, 61);
            this.txtFLimSetRef.Name = "txtFLimSetRef";
            this.txtFLimSetRef.Size = new System.Drawing.Size(120, 23);
            this.txtFLimSetRef.TabIndex = 41;
            this.txtFLimSetRef.Text = "Setpoint Reference:";
            this.txtFLimSetRef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buFLimSetRef
            // 
            this.buFLimSetRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buFLimSetRef.Location = new System.Drawing.Point(312, 62);
            this.buFLimSetRef.Name = "buFLimSetRef";
            this.buFLimSetRef.Size = new System.Drawing.Size(24, 20);
            this.buFLimSetRef.TabIndex = 40;
            this.buFLimSetRef.Text = "...";
            this.buFLimSetRef.Click += new System.EventHandler(this.buFLimSetRef_Click);
            // 
            // tbFLimSetRef
            // 
            this.tbFLimSetRef.Location = new System.Drawing.Point(136, 62);
            this.tbFLimSetRef.Name = "tbFLimSetRef";
            this.tbFLimSetRef.Size = new System.Drawing.Size(168, 20);
            this.tbFLimSetRef.TabIndex = 39;
            // 
            // txtFlimDelay
            // 
            this.txtFlimDelay.Location = new System.Drawing.Point(8, 24);
            this.txtFlimDelay.Name = "txtFlimDelay";
            this.txtFlimDelay.Size = new System.Drawing.Size(100, 23);
            this.txtFlimDelay.TabIndex = 37;
            this.txtFlimDelay.Text = "Time Delay:";
            this.txtFlimDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudFLimDelay
            // 
            this.nudFLimDelay.Location = new System.Drawing.Point(136, 25);
            this.nudFLimDelay.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudFLimDelay.Name = "nudFLimDelay";
            this.nudFLimDelay.Size = new System.Drawing.Size(80, 20);
            this.nudFLimDelay.TabIndex = 38;
            // 
            // grpOoRange
            // 
            this.grpOoRange.Controls.Add(this.txtOoRDeadband);
            this.grpOoRange.Controls.Add(this.txtOoRHigh);
            this.grpOoRange.Controls.Add(this.txtOoRLow);
            this.grpOoRange.Controls.Add(this.nudOoRDeadband);
            this.grpOoRange.Controls.Add(this.nudOoRHigh);
            this.grpOoRange.Controls.Add(this.nudOoRLow);
            this.grpOoRange.Controls.Add(this.txtOoRDelay);
            this.grpOoRange.Controls.Add(this.nudOoRDelay);
            this.grpOoRange.Location = new System.Drawing.Point(24, 56);
            this.grpOoRange.Name = "grpOoRange";
            this.grpOoRange.Size = new System.Drawing.Size(352, 160);
            this.grpOoRange.TabIndex = 42;
            this.grpOoRange.TabStop = false;
            this.grpOoRange.Text = "Out of Range";
            // 
            // txtOoRDeadband
            // 
            this.txtOoRDeadband.Location = new System.Drawing.Point(8, 120);
            this.txtOoRDeadband.Name = "txtOoRDeadband";
            this.txtOoRDeadband.Size = new System.Drawing.Size(120, 23);
            this.txtOoRDeadband.TabIndex = 53;
            this.txtOoRDeadband.Text = "Deadband:";
            this.txtOoRDeadband.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOoRHigh
            // 
            this.txtOoRHigh.Location = new System.Drawing.Point(8, 88);
            this.txtOoRHigh.Name = "txtOoRHigh";
            this.txtOoRHigh.Size = new System.Drawing.Size(120, 23);
            this.txtOoRHigh.TabIndex = 52;
            this.txtOoRHigh.Text = "High-limit:";
            this.txtOoRHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOoRLow
            // 
            this.txtOoRLow.Location = new System.Drawing.Point(8, 56);
            this.txtOoRLow.Name = "txtOoRLow";
            this.txtOoRLow.Size = new System.Drawing.Size(120, 23);
            this.txtOoRLow.TabIndex = 51;
            this.txtOoRLow.Text = "Low-limit:";
            this.txtOoRLow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudOoRDeadband
            // 
            this.nudOoRDeadband.DecimalPlaces = 4;
            this.nudOoRDeadband.Location = new System.Drawing.Point(136, 120);
            this.nudOoRDeadband.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nudOoRDeadband.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudOoRDeadband.Name = "nudOoRDeadband";
            this.nudOoRDeadband.Size = new System.Drawing.Size(80, 20);
            this.nudOoRDeadband.TabIndex = 50;
            // 
            // nudOoRHigh
            // 
            this.nudOoRHigh.DecimalPlaces = 4;
            this.nudOoRHigh.Location = new System.Drawing.Point(136, 88);
            this.nudOoRHigh.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nudOoRHigh.Minimum = new decimal(new int[] {
            4194302,
            0,
            0,
            -2147483648});
            this.nudOoRHigh.Name = "nudOoRHigh";
            this.nudOoRHigh.Size = new System.Drawing.Size(80, 20);
            this.nudOoRHigh.TabIndex = 49;
            // 
            // nudOoRLow
            // 
            this.nudOoRLow.DecimalPlaces = 4;
            this.nudOoRLow.Location = new System.Drawing.Point(136, 56);
            this.nudOoRLow.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nudOoRLow.Minimum = new decimal(new int[] {
            4194302,
            0,
            0,
            -2147483648});
            this.nudOoRLow.Name = "nudOoRLow";
            this.nudOoRLow.Size = new System.Drawing.Size(80, 20);
            this.nudOoRLow.TabIndex = 48;
            // 
            // txtOoRDelay
            // 
            this.txtOoRDelay.Location = new System.Drawing.Point(8, 24);
            this.txtOoRDelay.Name = "txtOoRDelay";
            this.txtOoRDelay.Size = new System.Drawing.Size(100, 23);
            this.txtOoRDelay.TabIndex = 37;
            this.txtOoRDelay.Text = "Time Delay:";
            this.txtOoRDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudOoRDelay
            // 
            this.nudOoRDelay.Location = new System.Drawing.Point(136, 24);
            this.nudOoRDelay.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudOoRDelay.Name = "nudOoRDelay";
            this.nudOoRDelay.Size = new System.Drawing.Size(80, 20);
            this.nudOoRDelay.TabIndex = 38;
            // 
            // grpBufReady
            // 
            this.grpBufReady.Controls.Add(this.txtBRThreshold);
            this.grpBufReady.Controls.Add(this.nudBRThreshold);
            this.grpBufReady.Controls.Add(this.txtBRPrevCount);
            this.grpBufReady.Controls.Add(this.nudBRPrevCount);
            this.grpBufReady.Location = new System.Drawing.Point(24, 56);
            this.grpBufReady.Name = "grpBufReady";
            this.grpBufReady.Size = new System.Drawing.Size(344, 96);
            this.grpBufReady.TabIndex = 43;
            this.grpBufReady.TabStop = false;
            this.grpBufReady.Text = "Buffer ready";
            // 
            // txtBRThreshold
            // 
            this.txtBRThreshold.Location = new System.Drawing.Point(8, 24);
            this.txtBRThreshold.Name = "txtBRThreshold";
            this.txtBRThreshold.Size = new System.Drawing.Size(128, 23);
            this.txtBRThreshold.TabIndex = 41;
            this.txtBRThreshold.Text = "Notification Threshold:";
            this.txtBRThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudBRThreshold
            // 
            this.nudBRThreshold.Location = new System.Drawing.Point(144, 24);
            this.nudBRThreshold.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudBRThreshold.Name = "nudBRThreshold";
            this.nudBRThreshold.Size = new System.Drawing.Size(104, 20);
            this.nudBRThreshold.TabIndex = 42;
            // 
            // txtBRPrevCount
            // 
            this.txtBRPrevCount.Location = new System.Drawing.Point(8, 56);
            this.txtBRPrevCount.Name = "txtBRPrevCount";
            this.txtBRPrevCount.Size = new System.Drawing.Size(128, 32);
            this.txtBRPrevCount.TabIndex = 39;
            this.txtBRPrevCount.Text = "Previous Notification Count:";
            this.txtBRPrevCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudBRPrevCount
            // 
            this.nudBRPrevCount.Location = new System.Drawing.Point(144, 62);
            this.nudBRPrevCount.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudBRPrevCount.Name = "nudBRPrevCount";
            this.nudBRPrevCount.Size = new System.Drawing.Size(104, 20);
            this.nudBRPrevCount.TabIndex = 40;
            // 
            // grpUnsigned
            // 
            this.grpUnsigned.Controls.Add(this.txtUnsHigh);
            this.grpUnsigned.Controls.Add(this.nudUnsHigh);
            this.grpUnsigned.Controls.Add(this.txtUnsLow);
            this.grpUnsigned.Controls.Add(this.nudUnsLow);
            this.grpUnsigned.Controls.Add(this.txtUnsDelay);
            this.grpUnsigned.Controls.Add(this.nudUnsDelay);
            this.grpUnsigned.Location = new System.Drawing.Point(24, 56);
            this.grpUnsigned.Name = "grpUnsigned";
            this.grpUnsigned.Size = new System.Drawing.Size(352, 128);
            this.grpUnsigned.TabIndex = 44;
            this.grpUnsigned.TabStop = false;
            this.grpUnsigned.Text = "Unsigned Range";
            // 
            // txtUnsHigh
            // 
            this.txtUnsHigh.Location = new System.Drawing.Point(8, 88);
            this.txtUnsHigh.Name = "txtUnsHigh";
            this.txtUnsHigh.Size = new System.Drawing.Size(100, 23);
            this.txtUnsHigh.TabIndex = 41;
            this.txtUnsHigh.Text = "High Limit:";
            this.txtUnsHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudUnsHigh
            // 
            this.nudUnsHigh.Location = new System.Drawing.Point(136, 88);
            this.nudUnsHigh.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudUnsHigh.Name = "nudUnsHigh";
            this.nudUnsHigh.Size = new System.Drawing.Size(80, 20);
            this.nudUnsHigh.TabIndex = 42;
            // 
            // txtUnsLow
            // 
            this.txtUnsLow.Location = new System.Drawing.Point(8, 56);
            this.txtUnsLow.Name = "txtUnsLow";
            this.txtUnsLow.Size = new System.Drawing.Size(100, 23);
            this.txtUnsLow.TabIndex = 39;
            this.txtUnsLow.Text = "Low Limit:";
            this.txtUnsLow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudUnsLow
            // 
            this.nudUnsLow.Location = new System.Drawing.Point(136, 56);
            this.nudUnsLow.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudUnsLow.Name = "nudUnsLow";
            this.nudUnsLow.Size = new System.Drawing.Size(80, 20);
            this.nudUnsLow.TabIndex = 40;
            // 
            // txtUnsDelay
            // 
            this.txtUnsDelay.Location = new System.Drawing.Point(8, 24);
            this.txtUnsDelay.Name = "txtUnsDelay";
            this.txtUnsDelay.Size = new System.Drawing.Size(100, 23);
            this.txtUnsDelay.TabIndex = 37;
            this.txtUnsDelay.Text = "Time Delay:";
            this.txtUnsDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudUnsDelay
            // 
            this.nudUnsDelay.Location = new System.Drawing.Point(136, 24);
            this.nudUnsDelay.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudUnsDelay.Name = "nudUnsDelay";
            this.nudUnsDelay.Size = new System.Drawing.Size(80, 20);
            this.nudUnsDelay.TabIndex = 38;
            // 
            // grpCOV
            // 
            this.grpCOV.Controls.Add(this.nudCovCriteria);
            this.grpCOV.Controls.Add(this.tbCovCriteria);
            this.grpCOV.Controls.Add(this.txtCovCriteria);
            this.grpCOV.Controls.Add(this.cbbCovType);
            this.grpCOV.Controls.Add(this.txtCovType);
            this.grpCOV.Controls.Add(this.txtCovDelay);
            this.grpCOV.Controls.Add(this.nudCovDelay);
            this.grpCOV.Location = new System.Drawing.Point(24, 56);
            this.grpCOV.Name = "grpCOV";
            this.grpCOV.Size = new System.Drawing.Size(352, 128);
            this.grpCOV.TabIndex = 45;
            this.grpCOV.TabStop = false;
            this.grpCOV.Text = "Change of Value";
            // 
            // nudCovCriteria
            // 
            this.nudCovCriteria.DecimalPlaces = 4;
            this.nudCovCriteria.Location = new System.Drawing.Point(136, 88);
            this.nudCovCriteria.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nudCovCriteria.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudCovCriteria.Name = "nudCovCriteria";
            this.nudCovCriteria.Size = new System.Drawing.Size(120, 20);
            this.nudCovCriteria.TabIndex = 45;
            // 
            // tbCovCriteria
            // 
            this.tbCovCriteria.Location = new System.Drawing.Point(136, 89);
            this.tbCovCriteria.Name = "tbCovCriteria";
            this.tbCovCriteria.Size = new System.Drawing.Size(120, 20);
            this.tbCovCriteria.TabIndex = 44;
            // 
            // txtCovCriteria
            // 
            this.txtCovCriteria.Location = new System.Drawing.Point(8, 88);
            this.txtCovCriteria.Name = "txtCovCriteria";
            this.txtCovCriteria.Size = new System.Drawing.Size(120, 23);
            this.txtCovCriteria.TabIndex = 43;
            this.txtCovCriteria.Text = "COV-Criteria:";
            this.txtCovCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbbCovType
            // 
            this.cbbCovType.Items.AddRange(new object[] {
            "Bitstring",
            "Real"});
            this.cbbCovType.Location = new System.Drawing.Point(136, 56);
            this.cbbCovType.Name = "cbbCovType";
            this.cbbCovType.Size = new System.Drawing.Size(96, 21);
            this.cbbCovType.TabIndex = 42;
            this.cbbCovType.Text = "Bitstring";
            this.cbbCovType.SelectedIndexChanged += new System.EventHandler(this.cbbCovType_SelectedIndexChanged);
            // 
            // txtCovType
            // 
            this.txtCovType.Location = new System.Drawing.Point(8, 56);
            this.txtCovType.Name = "txtCovType";
            this.txtCovType.Size = new System.Drawing.Size(120, 23);
            this.txtCovType.TabIndex = 41;
            this.txtCovType.Text = "Type of COV-Criteria:";
            this.txtCovType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCovDelay
            // 
            this.txtCovDelay.Location = new System.Drawing.Point(8, 24);
            this.txtCovDelay.Name = "txtCovDelay";
            this.txtCovDelay.Size = new System.Drawing.Size(100, 23);
            this.txtCovDelay.TabIndex = 39;
            this.txtCovDelay.Text = "Time Delay:";
            this.txtCovDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudCovDelay
            // 
            this.nudCovDelay.Location = new System.Drawing.Point(136, 25);
            this.nudCovDelay.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudCovDelay.Name = "nudCovDelay";
            this.nudCovDelay.Size = new System.Drawing.Size(96, 20);
            this.nudCovDelay.TabIndex = 40;
            // 
            // grpExtended
            // 
            this.grpExtended.Controls.Add(this.buExtParams);
            this.grpExtended.Controls.Add(this.txtExtParams);
            this.grpExtended.Controls.Add(this.tbExtParams);
            this.grpExtended.Controls.Add(this.txtExtEvtType);
            this.grpExtended.Controls.Add(this.nudExtEvtType);
            this.grpExtended.Controls.Add(this.txtExtVendorId);
            this.grpExtended.Controls.Add(this.nudExtVendorId);
            this.grpExtended.Location = new System.Drawing.Point(24, 56);
            this.grpExtended.Name = "grpExtended";
            this.grpExtended.Size = new System.Drawing.Size(352, 120);
            this.grpExtended.TabIndex = 46;
            this.grpExtended.TabStop = false;
            this.grpExtended.Text = "Extended";
            // 
            // buExtParams
            // 
            this.buExtParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buExtParams.Location = new System.Drawing.Point(312, 80);
            this.buExtParams.Name = "buExtParams";
            this.buExtParams.Size = new System.Drawing.Size(24, 20);
            this.buExtParams.TabIndex = 47;
            this.buExtParams.Text = "...";
            this.buExtParams.Click += new System.EventHandler(this.buExtParams_Click);
            // 
            // txtExtParams
            // 
            this.txtExtParams.Location = new System.Drawing.Point(8, 79);
            this.txtExtParams.Name = "txtExtParams";
            this.txtExtParams.Size = new System.Drawing.Size(100, 23);
            this.txtExtParams.TabIndex = 46;
            this.txtExtParams.Text = "Parameters:";
            this.txtExtParams.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbExtParams
            // 
            this.tbExtParams.Location = new System.Drawing.Point(136, 80);
            this.tbExtParams.Name = "tbExtParams";
            this.tbExtParams.Size = new System.Drawing.Size(168, 20);
            this.tbExtParams.TabIndex = 45;
            // 
            // txtExtEvtType
            // 
            this.txtExtEvtType.Location = new System.Drawing.Point(8, 48);
            this.txtExtEvtType.Name = "txtExtEvtType";
            this.txtExtEvtType.Size = new System.Drawing.Size(100, 23);
            this.txtExtEvtType.TabIndex = 43;
            this.txtExtEvtType.Text = "Event Type:";
            this.txtExtEvtType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudExtEvtType
            // 
            this.nudExtEvtType.Location = new System.Drawing.Point(136, 48);
            this.nudExtEvtType.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudExtEvtType.Name = "nudExtEvtType";
            this.nudExtEvtType.Size = new System.Drawing.Size(80, 20);
            this.nudExtEvtType.TabIndex = 44;
            // 
            // txtExtVendorId
            // 
            this.txtExtVendorId.Location = new System.Drawing.Point(8, 16);
            this.txtExtVendorId.Name = "txtExtVendorId";
            this.txtExtVendorId.Size = new System.Drawing.Size(100, 23);
            this.txtExtVendorId.TabIndex = 41;
            this.txtExtVendorId.Text = "Vendor ID:";
            this.txtExtVendorId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudExtVendorId
            // 
            this.nudExtVendorId.Location = new System.Drawing.Point(136, 16);
            this.nudExtVendorId.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudExtVendorId.Name = "nudExtVendorId";
            this.nudExtVendorId.Size = new System.Drawing.Size(80, 20);
            this.nudExtVendorId.TabIndex = 42;
            // 
            // frmBACnetEventParameter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(386, 295);
            this.Controls.Add(this.grpExtended);
            this.Controls.Add(this.grpCOV);
            this.Controls.Add(this.grpUnsigned);
            this.Controls.Add(this.grpBufReady);
            this.Controls.Add(this.grpOoRange);
            this.Controls.Add(this.grpFloatLimit);
            this.Controls.Add(this.grpCoState);
            this.Controls.Add(this.grpBitstring);
            this.Controls.Add(this.txtEventType);
            this.Controls.Add(this.cbbEventType);
            this.Controls.Add(this.bu_Cancel);
            this.Controls.Add(this.bu_OK);
            this.Controls.Add(this.pa_Seperator_001);
            this.Controls.Add(this.grpComFailure);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBACnetEventParameter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BACnetEventParameter";
            this.Load += new System.EventHandler(this.frmBACnetEventParameter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudBitstrDelay)).EndInit();
            this.grpBitstring.ResumeLayout(false);
            this.grpBitstring.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBitCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCoStateDelay)).EndInit();
            this.grpCoState.ResumeLayout(false);
            this.grpCoState.PerformLayout();
            this.grpComFailure.ResumeLayout(false);
            this.grpComFailure.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudComFDelay)).EndInit();
            this.grpFloatLimit.ResumeLayout(false);
            this.grpFloatLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFLimDeadband)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFLimHighDiff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFLimLowDiff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFLimDelay)).EndInit();
            this.grpOoRange.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudOoRDeadband)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOoRHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOoRLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOoRDelay)).EndInit();
            this.grpBufReady.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudBRThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBRPrevCount)).EndInit();
            this.grpUnsigned.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudUnsHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUnsLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUnsDelay)).EndInit();
            this.grpCOV.ResumeLayout(false);
            this.grpCOV.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCovCriteria)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCovDelay)).EndInit();
            this.grpExtended.ResumeLayout(false);
            this.grpExtended.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudExtEvtType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudExtVendorId)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
        #region Action
        /// <summary>
        /// Order matters here: the combo must hold the event types before ScanPropertyString
        /// selects one by object, and both combos need a valid selection before parsing.
        /// </summary>
        private void frmBACnetEventParameter_Load(object sender, EventArgs e)
        {
            foreach (ObjectPropertyType EventType in BACnetEventTypes.EventTypes)
            {                
                cbbEventType.Items.Add(EventType);
            }
            // Raises cbbEventType_SelectedIndexChanged, so the first type's group is visible even
            // when sProperty is empty or its type is unknown.
            cbbEventType.SelectedIndex = 0;
            // Switching to 1 and then to 0 makes sure the change event fires for index 0 whatever
            // the starting index was. That hides nudCovCriteria and shows tbCovCriteria, which sit
            // in the same slot.
            cbbCovType.SelectedIndex = 1;
            cbbCovType.SelectedIndex = 0;
            // Any exception from parsing (Substring, Parse, out-of-range control values) is
            // discarded. Controls filled before the failure keep their new values and the rest
            // keep their defaults.
            try
            {
                ScanPropertyString();
            }
            catch
            {
             }

        }
        #endregion

        #region Action
        /// <summary>
        /// The return value of BuildPropertyString is not checked. Setting DialogResult closes the
        /// modal dialog with OK.
        /// </summary>
        private void bu_OK_Click(object sender, EventArgs e)
        {
            BuildPropertyString();
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// Hides every group first because they overlap, then shows the single group for the
        /// selected type. Types without a group (the default branch) leave the area empty.
        /// </summary>
        private void cbbEventType_SelectedIndexChanged(object sender, EventArgs e)
        {
            grpBitstring.Hide();
            grpCoState.Hide();
            grpComFailure.Hide();
            grpFloatLimit.Hide();
            grpOoRange.Hide();
            grpBufReady.Hide();
            grpUnsigned.Hide();
            grpCOV.Hide();
            grpExtended.Hide();
            int intType=((ObjectPropertyType)cbbEventType.SelectedItem).type;

            switch (intType)
            {
                case 0:
                    grpBitstring.Show();
                    break;
                case 1:
                    grpCoState.Show();
                    break;
                case 2:
                    grpCOV.Show();
                    break;
                case 3:
                    grpComFailure.Show();
                    break;
                case 4:
                    grpFloatLimit.Show();
                    break;
                case 5:
                    grpOoRange.Show();
                    break;
                case 9:
                    grpExtended.Show();
                    break;
                case 10:
                    grpBufReady.Show();
                    break;
                case 11:
                    grpUnsigned.Show();
                    break;
                default:
                    break;
            }
  
        }

        /// <summary>
        /// Returns the first entry in BACnetEventTypes.EventTypes whose type matches, or null.
        /// Because these are the same objects Load added to the combo, assigning the result to
        /// SelectedItem finds them.
        /// </summary>
        private ObjectPropertyType GetEventItem(int type)
        {
            foreach (ObjectPropertyType EventType in BACnetEventTypes.EventTypes)
            {
                if (EventType.type==type)
                {
                    return EventType;
                }
            }
            return null;
        }

        /// <summary>
        /// The current bit count limits the sub-dialog. Its result replaces the text only on OK,
        /// and Cancel keeps the old mask and list.
        /// </summary>
        private void buBitList_Click(object sender, EventArgs e)
        {
            frmEVPBitStringList oList= new frmEVPBitStringList(this.Texts);
            oList.BitCount = Convert.ToUInt32(nudBitCount.Value);
            oList.SetPropertyString(tbBitList.Text);
            if (oList.ShowDialog(this) == DialogResult.OK)
            {
                tbBitList.Text = oList.GetPropertyString();
            }
        }

        /// <summary>
        /// Round-trips the state list text through frmEVPPropertyStateList and updates it only on
        /// OK.
        /// </summary>
        private void buPropStates_Click(object sender, EventArgs e)
        {
            frmEVPPropertyStateList oList= new frmEVPPropertyStateList(this.Texts);
            oList.SetPropertyString(tbPropStates.Text);
            if (oList.ShowDialog(this) == DialogResult.OK)
            {
                tbPropStates.Text = oList.GetPropertyString();
            }       
        }

        /// <summary>
        /// Edits the feedback reference through the shared reference dialog. The same dialog class
        /// serves the setpoint reference below.
        /// </summary>
        private void buComFPropRef_Click(object sender, EventArgs e)
        {
            frmBACnetDevObjPropReference oList= new frmBACnetDevObjPropReference(this.Texts);
            oList.SetPropertyString(tbComFPropRef.Text);
            if (oList.ShowDialog(this) == DialogResult.OK)
            {
                tbComFPropRef.Text = oList.GetPropertyString();
            }       
        }

        private void buFLimSetRef_Click(object sender, EventArgs e)
        {
            frmBACnetDevObjPropReference oList= new frmBACnetDevObjPropReference(this.Texts);
            oList.SetPropertyString(tbFLimSetRef.Text);
            if (oList.ShowDialog(this) == DialogResult.OK)
            {
                tbFLimSetRef.Text = oList.GetPropertyString();
            }       
        }

        /// <summary>
        /// The default branch handles index 0 and also -1, so the text box shows unless Real (index
        /// 1) is selected.
        /// </summary>
        private void cbbCovType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbbCovType.SelectedIndex)
            {
                default: // Bitstring
                    nudCovCriteria.Hide();
                    tbCovCriteria.Show();
                    break;
                case 1: // Real
                    nudCovCriteria.Show();
                    tbCovCriteria.Hide();
                    break;
            }         
        }

        /// <summary>
        /// Extended parameters are edited as a whole text in frmEVPExtendedParamList and kept only
        /// on OK.
        /// </summary>
        private void buExtParams_Click(object sender, EventArgs e)
        {
            frmEVPExtendedParamList oList= new frmEVPExtendedParamList(this.Texts);
            oList.SetPropertyString(tbExtParams.Text);
            if (oList.ShowDialog(this) == DialogResult.OK)
            {
                tbExtParams.Text = oList.GetPropertyString();
            }       
        }

        #endregion

    
    }
}
