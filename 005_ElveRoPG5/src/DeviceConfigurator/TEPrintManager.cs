using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;

using ElveRo.PG5.Printing;
using ElveRo.PG5.Serialization;

namespace ElveRo.PG5.DeviceConfigurator
{
	/// <summary>
	/// Device configurator printing
	/// </summary>
	public class TEPrintManager : PrintManager
	{
		#region Constants
		/// <summary>
		/// Specific setting inifilename
		/// </summary>
		private const string sSPECSETTINGS_INIFILE = "DeviceConfigurator";
		#endregion

		#region Member variables
		/// <summary>
		/// Specific print settings.
		/// </summary>
		private TESpecificPrintSettings specificSettings;
		/// <summary>
		/// Print settings.
		/// </summary>
		private ElveRo.PG5.Printing.CPrintSettings settings;
		#endregion

		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		public TEPrintManager() : base()
		{
			// This must run first: specificSettings supplies the paragraph count and gap below,
			// and it is never null after this call.
			InitilizeSpecificSettings();
			settings = new ElveRo.PG5.Printing.CPrintSettings(specificSettings.paraList.Length, specificSettings.gap);

			// The title paragraph's font name is reused by every later paragraph, so index 0 must
			// be handled before the others, as this loop does.
			Font first = null;				// font of the first paragraph
			
			for (int i = 0; i < specificSettings.paraList.Length; i++)
			{
				settings.ParagraphList[i] = specificSettings.paraList[i];

				switch (i)
				{
					case 0: // title paragraph
						if (specificSettings.paraList[i].font == null)
						{
							// Only the font's name is used; the size is replaced. For example, a
							// saved Arial 16 gives title Arial 14, level two Arial 12, and level
							// three and beyond Arial 10.
							first = new Font("Arial", 16);
						}
						else
						{
							first = (Font)specificSettings.paraList[i].font.Clone();
						}
						specificSettings.paraList[i].font = new Font(first.Name, 14);
						specificSettings.paraList[i].spaceBefore = 20;
						specificSettings.paraList[i].spaceAfter = 3;
						
						break;
					
					case 1: // second level paragraph
						specificSettings.paraList[i].font = new Font(first.Name, 12);
						specificSettings.paraList[i].spaceBefore = 15;
						specificSettings.paraList[i].spaceAfter = 3;
						break;
					
					case 2: // third level paragraph
						specificSettings.paraList[i].font = new Font(first.Name, 10);
						specificSettings.paraList[i].spaceBefore = 10;
						specificSettings.paraList[i].spaceAfter = 2;
						break;

					// Every paragraph from index 3 on gets size 10 with a spacing of 1 before and
					// after.
					default: // others: take last paragraph settings
						specificSettings.paraList[i].font = new Font(first.Name, 10);
						specificSettings.paraList[i].spaceBefore = 1;
						specificSettings.paraList[i].spaceAfter = 1;
						break;
				}
				settings.ParagraphList[i].initStringFormat();
			}
			// This registers StoreSpecificSettings so the print engine can persist the specific
			// settings itself.
			printEngine.StoreSpecificSetting = new ElveRo.PG5.Printing.PrintEngine.DelegateStoreSpecificSettings(StoreSpecificSettings);
		}
		#endregion

		#region Print Setup
		/// <summary>
		/// Print Setup
		/// </summary>
		public override void PrintSetup()
		{
			// Without an installed printer, the method returns before the cursor is changed.
			if(!printEngine.PrinterInstalled(true))
				return;
			Cursor.Current = Cursors.WaitCursor;

			// initilize and set pagesetup dialog
			EditorPageSetup f = new EditorPageSetup();
			f.StandardPageSettings = printEngine.DefaultPageSettings;
			f.HeaderConfiguration = printEngine.HeaderConfiguration;
			f.FooterConfiguration = printEngine.FooterConfiguration;
			f.SpecificSettings = specificSettings;

			// show dialog
			if(f.ShowDialog() == DialogResult.OK)
			{
				// get the modified setting from the dialog
				printEngine.DefaultPageSettings = f.StandardPageSettings;
				printEngine.HeaderConfiguration = f.HeaderConfiguration;
				printEngine.FooterConfiguration = f.FooterConfiguration;
				// The common settings are stored before the specific ones. A failure in the
				// specific store only shows a warning, and the common settings stay saved.
				printEngine.StoreCommonSettings();
				specificSettings = f.SpecificSettings;

				try
				{
					// StoreSpecificSettings rethrows on a write failure. It is caught here so the
					// cursor is still reset.
					StoreSpecificSettings();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "Print setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion Print Setup
		
		#region Print preview
		/// <summary>
		/// Show print preview.
		/// </summary>
		/// <param name="parentForm">The parent form of the print preview window.</param>
		public override void ShowPrintPreview(Form parentForm)
		{
			base.PrintPreview(parentForm, specificSettings.PrintPreviewFormSettings);
			// The settings are stored after the preview closes, so changes made to the preview
			// window settings are kept.
			this.StoreSpecificSettings();
		}
		#endregion

		#region Setup body text
		/// <summary>
		/// Setup printer body element.
		/// </summary>
		/// <param name="printerElements">The printer element list.</param>
		public void SetupBodyText(List<CTwoColPrintElement> printerElements)
		{
			// check if body is allocated
			if(printEngine.Body == null)
			{
				printEngine.Body = new PrintElement(null);
			}
			// The body is cleared on every call, so repeated setups do not pile up elements.
			printEngine.Body.Clear();

			int count = specificSettings.paraList.Length;
			ElveRo.PG5.Printing.CPrintSettings settings = new CPrintSettings(count, specificSettings.gap);

			// update paragraph list
			for (int i = 0; i < count; i++)
			{
				settings.ParagraphList[i] = specificSettings.paraList[i];
				settings.ParagraphList[i].initStringFormat();
			}

			printEngine.Body.AddElements(printerElements);
		}
		#endregion

		#region Properties
		/// <summary>
		/// exposes specific print settings
		/// </summary>
		public TESpecificPrintSettings specificPrintSettings
		{
			get
			{
				return specificSettings;
			}
			set
			{
				specificSettings = value;
			}
		}
		#endregion

		#region specific print settings stuff
		
		#region method: InitilizeSpecificSettings
		/// <summary>
		/// Initialize specific print settings
		/// </summary>
		private void InitilizeSpecificSettings()
		{
			// open the print setting data for EDITOR
			try
			{
				// The file lives in the per-user application data folder. A missing or unreadable
				// file is only traced, and defaults are used below.
				specificSettings = (TESpecificPrintSettings)Serializer.Deserialize(Application.UserAppDataPath + "\\" + sSPECSETTINGS_INIFILE + ".saiaprint");
			}
			catch(Exception ex)
			{
				Trace.WriteLineIf(PE_Global.PrintEngineSwitch.TraceWarning, string.Format("Warning: unable to open specific IniFile ({0})", ex.Message));
			}

			// update the default values

			if(specificSettings != null)
			{
				specificSettings.UpdatePageSettingsWithSpecificSettings(printEngine.DefaultPageSettings);
				specificSettings.UpdateDefaultValues();
			}
			else
			{
				Trace.WriteLineIf(PE_Global.PrintEngineSwitch.TraceWarning, "Warning: unable to open specific IniFile.");
				// This guarantees specificSettings is never null when the method returns.
				specificSettings = new TESpecificPrintSettings();
			}
		}
		#endregion

		#region method: StoreSpecificSettings
		/// <summary>
		/// Store specific print settings.
		/// </summary>
		private void StoreSpecificSettings()
		{
			// The current page settings are copied in before serializing, so the file matches the
			// active page setup.
			specificSettings.UpdateSpecificSettingWithPageSettings(printEngine.DefaultPageSettings);
			specificSettings.UpdateDefaultValues();

			try
			{
				Serializer.Serialize(Application.UserAppDataPath + "\\" + sSPECSETTINGS_INIFILE + ".saiaprint", specificSettings);
			}
			catch(Exception ex)
			{
				// Only the message survives. Callers receive a plain Exception without the
				// original type or stack.
				throw new Exception(ex.Message);
			}
		}
		#endregion
 
		#endregion
	}
}
