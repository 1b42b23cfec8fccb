using System;
using System.Runtime.InteropServices;

namespace GalraRo
{
	using System;
	using System.Windows.Forms;


	/// <summary>
	/// An object of this class is available as the official "symbol browser"
	/// dialog box and allows the user to choose a special symbol.
	/// </summary>

	public class OpenSymbolDlg
	{
		/// <summary>
		/// Each text field is a 255-character '\0' buffer that the native browser fills. After
		/// ShowDlg it holds the cleaned text.
		/// </summary>
		public string sSymbol = new string ('\0',255);
		public string sType = new string ('\0',255);
		public string sValue = new string ('\0',255);
		public string sComment = new string ('\0',255);

		internal TextCtrl txtCtrl;

		// @doc SYMBOLBROWSER public FUNCTION DLL-PcdBrowseForSymbolDlg

		// @func Browse for a symbol using the dynamic linked library "SYMDLG.DLL".
		//
		// <byte pszSymbol> out: On return, <q pszSymbol> contains a reference to the selected element.
		//
		// @rdesc Returns TRUE if successful, FALSE otherwise.
		//
		[DllImport("..\\SymDlg", EntryPoint="PcdBrowseForSymbolDlg")]
		static extern bool PcdBrowseForSymbolDlg (
			int hParentWnd,
			[MarshalAs(UnmanagedType.LPStr)] string pszCpuPath,
			int dwFlags,
			int helpMessage,
			[MarshalAs(UnmanagedType.LPTStr)] string  pszSymbol,		
			[MarshalAs(UnmanagedType.LPTStr)] string  pszType,	
			[MarshalAs(UnmanagedType.LPTStr)] string  pszValue,
			[MarshalAs(UnmanagedType.LPTStr)] string  pszComment
			);	

		/// <summary>
		/// Turns a '|'-separated list of LanverexSymbolType names into their OR-ed flag value.
		/// Unknown or empty names are skipped and duplicates change nothing, so "" gives 0. A null
		/// string throws.
		/// </summary>
		public static int ParseSymbolFlags(string sParse)
		{
			int nFlags = 0;

			string [] sParseArray = sParse.Split('|');//object of type string[]
			if (sParseArray != null)
			{
				foreach (string sElement in sParseArray) 
				{ 
					// Check that both element type & Type flags are OK 
					if (System.Enum.IsDefined(typeof(LanverexSymbolType), sElement.Trim())) 
					{ 
						LanverexSymbolType symType; 
						symType = (LanverexSymbolType)System.Enum.Parse(typeof(LanverexSymbolType), sElement.Trim()); 
						nFlags |= (int)symType; 
					} 
				} 
			} 

			return nFlags; 
		}


		// Handle the constructor
		internal OpenSymbolDlg(TextCtrl ctrl)
		{
			txtCtrl = ctrl;
		}
	
		
		/// <summary>
		/// Shows the symbol browser dialog and stores the selected symbol, type,
		/// value and comment in the public fields.
		/// </summary>
		public void ShowDlg(string sCPUPath, int nFlags)
		{
			// New zero-filled buffers on every call, so text from an earlier pick cannot carry
			// over.
			sSymbol = new string('\0',255);
			sType = new string('\0',255);
			sValue = new string ('\0',255);
			sComment = new string ('\0',255);

	
			try 
			{
				PcdBrowseForSymbolDlg (0, sCPUPath, nFlags, 0, sSymbol, sType, sValue, sComment);
			}
			catch (DllNotFoundException)
			{
				// Only a missing DLL is caught. The buffers then stay all '\0', and the cleanup
				// below leaves all four fields empty.
				MessageBox.Show(txtCtrl.GetText(TextCtrl.TextId.SYMBOL_DLG_DLL_MISS),
					txtCtrl[TextCtrl.TextId.WARNING_HEAD],
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}

			// declare two encodings
			System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
			// Each buffer char is split into its two UTF-16LE bytes, and each byte is read as one
			// ASCII char. The '\0's are then dropped: 'A' (0x41 0x00) gives "A\0", then "A". Bytes
			// above 0x7F become '?'.
			System.Text.UnicodeEncoding unicode = new System.Text.UnicodeEncoding();

			byte[] encodedBytes = null;

			//sSymbol  
			// get the unicode bytes of the buffer
			encodedBytes = unicode.GetBytes(sSymbol);
			// read the bytes as ascii
			sSymbol = ascii.GetString(encodedBytes);
			// remove all "\0"
			sSymbol = sSymbol.Replace("\0","");

			//sType
			// get the unicode bytes of the buffer
			encodedBytes = unicode.GetBytes(sType);
			// read the bytes as ascii
			sType = ascii.GetString(encodedBytes);
			// remove all "\0"
			sType = sType.Replace("\0","");

			//sValue
			// get the unicode bytes of the buffer
			encodedBytes = unicode.GetBytes(sValue);
			// read the bytes as ascii
			sValue = ascii.GetString(encodedBytes);
			// remove all "\0"
			sValue = sValue.Replace("\0","");

			//sComment
			// get the unicode bytes of the buffer
			encodedBytes = unicode.GetBytes(sComment);
			// read the bytes as ascii
			sComment = ascii.GetString(encodedBytes);
			// remove all "\0"
			sComment = sComment.Replace("\0","");
		}

	}

}
