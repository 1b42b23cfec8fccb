/*
 * Shared values for the label editor: a trace switch, default colours and font, label and
 * selection geometry, XML category and property identifiers, print layout numbers, main form
 * defaults and help topic ids. Every member is static or const, so callers reach them through the
 * class name without creating an instance.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ElveRo.PG5.ModuleLabelEditor
{
	internal class LE_Global
	{
		public LE_Global()
		{}


		/// <summary>
		/// Its level is read from the configured switch with this name; HLine tests its
		/// TraceWarning level before tracing parse failures.
		/// </summary>
		public static System.Diagnostics.TraceSwitch LabelEditorTraceSwitch = new System.Diagnostics.TraceSwitch("LabelEditorTraceSwitch", "Label Editor trace switch");
		public static readonly Color DEFAULT_TEXTCOLOR = Color.Black;
		public static readonly Color DEFAULT_LINECOLOR = Color.Black;
		/// <summary>
		/// This one Font object is shared by every caller that reads the field.
		/// </summary>
		public static readonly Font DEFAULT_TEXTFONT = new Font("Arial", 8, FontStyle.Regular);
		public static readonly Color SELECTION_LINECOLOR = Color.Black;

		#region constants

		public const int iDEFAULT_XSPACE = 30;
		public const int iDEFAULT_YSPACE = 50;
		public const int iLABEL_HEIGTH = 263;
		public const int iLABEL_WIDTH = 98;
		/// <summary>
		/// Half of iLABEL_WIDTH: 98 / 2 = 49.
		/// </summary>
		public const int iLABEL_HALFWIDTH = 49;
		public const int iLABEL_TITLEWIDTH = 16;
		public const int iSELECTEDBORDEROFFSET_HEIGHT = 6;
		public const int iSELECTEDBORDEROFFSET_WIDTH = 6;
		public const bool bDEFAULT_PRINTENABLED = true;
		// print in column of 4 only available for specials labels
		public const bool bDEFAULT_PRINTINCOLUMNOF4LABELS = false;
		// page margins
		public const int iMARGIN_TOP = 32;
		public const int iMARGIN_LEFT = 33;
		public const int iMARGIN_BOTTOM = 59;
		public const int iMARGIN_RIGHT = 59;
		//
		public const Label_Type DEFAULT_LABELTYPE = Label_Type.pcd3label;

		// common properties of the labels
		public const float fDEFAULT_LINEWIDTH = 1.0F;
		public const bool bDEFAULT_LINEVISIBLE = true;
		public const int iDEFAULT_TEXTHEIGHT = 12;
		public const float fSELECTION_LINEWIDTH = 1.0F;
		/// <summary>
		/// Computed from the print layout constants below: 7 labels per line times 4 lines gives 28
		/// labels per page.
		/// </summary>
		public static int NumberOfLabelsPerPage {get {return iPRINT_NUMBEROFLABELSPERLINE * iPRINT_NUMBEROFLINEPERPAGE;}}

		// catIDs
		public const string sCATID_BORDER = "border";
		public const string sCATID_HTEXT = "htext";
		public const string sCATID_VTEXT = "vtext";
		public const string sCATID_HLINE = "hline";
		public const string sCATID_VLINE = "vline";

		// propIDs
		public const string sPROPID_VISIBLE = "visible";
		/// <summary>
		/// HLine compares item names with these ids using StartsWith, so any name that begins with
		/// one of them, such as "color1", is taken as that property.
		/// </summary>
		public const string sPROPID_WIDTH = "width";
		public const string sPROPID_TEXT = "text";
		public const string sPROPID_YPOSITION = "yposition";
		public const string sPROPID_XPOSITION = "xposition";
		public const string sPROPID_HEIGHT = "height";
		public const string sPROPID_FONT = "font";
		public const string sPROPID_COLOR = "color";
		// XML info
		public const string sCATNAME_SPECIFICATIONS = "specifications";
		public const string sPROPNAME_TYPE = "type";
		public const string sCATNAME_SIZEANDPOSITION = "sizeandposition";
		public const string sPROPNAME_SIZE = "size";
		public const string sPROPNAME_XYSPACE = "xyspace";
		public const string sPROPNAME_TITLEWIDTH = "titlewidth";


		/// <summary>
		/// These names identify the print category and its two flags, whose defaults are
		/// bDEFAULT_PRINTENABLED (true) and bDEFAULT_PRINTINCOLUMNOF4LABELS (false).
		/// </summary>
		public const string sCATNAME_PRINT = "print";
		public const string sPROPNAME_PRINTENABLED = "printenabled";
		public const string sPROPNAME_PRINTINCOLUMNOF4LABELS = "printincolumnof4";
		public const string sCATNAME_COMMON = "common";

		public const string sPROPNAME_COMMONFONT = "commonfont";
		public const string sPROPNAME_COMMONTEXTCOLOR = "commontextcolor";
		public const string sPROPNAME_COMMONTEXTHEIGHT = "commontextheight";
		
		/// <summary>
		/// Common line settings that label elements fall back on; HLine uses the common width,
		/// colour and visibility when its own items are missing.
		/// </summary>
		public const string sPROPNAME_COMMONWIDTH = "commonwidth";
		public const string sPROPNAME_COMMONLINECOLOR = "commonlinecolor";
		public const string sPROPNAME_COMMONLINEVISIBLE = "commonlinevisible";

		public const string sSPECSETTINGS_INIFILE = "LabelEditor";

		/// <summary>
		/// Together with the next constant this fixes the page grid at 7 by 4, which is the value
		/// NumberOfLabelsPerPage returns.
		/// </summary>
		public const int iPRINT_NUMBEROFLABELSPERLINE = 7;
		public const int iPRINT_NUMBEROFLINEPERPAGE = 4;
		public const float fPRINT_PAGESCALE = 0.8F; //because of use of this scale factor
		public const int iPRINT_XOFFSET = 30; 
		public const int iPRINT_YOFFSET = 31;

		/// <summary>
		/// Fallback placement for the main form: top-left at (50, 50), 800 by 500, in the normal
		/// window state.
		/// </summary>
		public static readonly Point MAINFORM_LOCATION  = new Point(50, 50);
		public static readonly Size MAINFORM_SIZE  = new Size(800, 500);

		public const FormWindowState MAINFORM_STATE = FormWindowState.Normal;

		//
		// help topics
		public const string sHELPTOPIC_PRINTCONTENT = "TPC_LabelEditor_PrintSettingsContents";
		public const string sHELPTOPIC_GENERAL = "TPC_LabelEditor_General";

		#endregion constants
	}
}
