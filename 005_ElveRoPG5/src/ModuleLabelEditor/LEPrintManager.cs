/*
 * Print manager for the label editor that keeps label-specific settings next to the print engine's
 * common ones. The constructor restores those settings from a serialized file in the user's
 * application data folder. If that fails, it builds defaults and applies their margins to the
 * engine's page settings. Page setup and print preview both write the settings back to that file.
 * SetupBody makes a single primitive the whole page body.
 */
using System;

namespace ElveRo.PG5.ModuleLabelEditor
{
	internal class LEPrintManager: ElveRo.PG5.Printing.PrintManager
	{
		
		#region -=-=-=-=-=-=-= ATTRIBUTES =-=-=-=-=-=-=-
		//
		// The specific print settings
		LESpecificPrintSettings specificSettings = null;
		#endregion

		#region -=-=-=-=-=-=- CONSTRUCTOR =-=-=-=-=-=-=-

		public LEPrintManager()
		{
			// initilize the specificSettings
			InitilizeSpecificSettings();
		}

		#endregion -=-=-=-=-=-=-=- CONSTRUCTOR =-=-=-=-=-=-=-=-

		#region -=-=-=-=-=-=-= PROPERTIES -=-=-=-=-=-=-=
		public LESpecificPrintSettings SpecificSettings
		{
			get { return specificSettings; }
		}

		#endregion -=-=-=-=-=-=- PROPERTIES -=-=-=-=-=-=-=-

		#region --=-=-=-=-=-=-= METHODS +=-=-=-=-=-=-==-

		public override void PrintSetup()
		{
			// Without an installed printer nothing happens: no dialog is shown and no settings
			// change.
			if (printEngine.PrinterInstalled(true))
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				LabelEditorPageSetup frmPageSetup = new LabelEditorPageSetup();

				// format the specific part
				frmPageSetup.StandardPageSettings = printEngine.DefaultPageSettings;
				frmPageSetup.HeaderConfiguration = printEngine.HeaderConfiguration;
				frmPageSetup.FooterConfiguration = printEngine.FooterConfiguration;
				// The dialog receives the current specific settings, and after OK the manager
				// adopts the object the dialog hands back.
				frmPageSetup.SpecificSettings = specificSettings;

				// let's go!
				if (frmPageSetup.ShowDialog()== System.Windows.Forms.DialogResult.OK)
				{
					printEngine.DefaultPageSettings = frmPageSetup.StandardPageSettings;
					printEngine.HeaderConfiguration = frmPageSetup.HeaderConfiguration;
					printEngine.FooterConfiguration = frmPageSetup.FooterConfiguration;
					// The common settings are saved before the specific file, so a failure writing
					// the specific file still leaves them stored; that failure is reported only as
					// a warning box.
					printEngine.StoreCommonSettings();

					specificSettings = frmPageSetup.SpecificSettings;
					try
					{
						StoreSpecificSettings();
					}
					catch	(Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(ex.Message,"Print setup", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		public override void ShowPrintPreview(System.Windows.Forms.Form parentForm)
		{
			// The settings are stored after the preview closes, so any changes to the preview's
			// form settings are kept in the file.
			PrintPreview(parentForm, specificSettings.PrintPreviewFormSettings);
			// store the settings
			this.StoreSpecificSettings();
		}
		
		public void SetupBody(Printing.IPrintPrimitive bodyElement)
		{
			//
			// because the class printEngine.Body = a Primitive, we create a PrintElement
			// Note: the fact that we do an add (and not a replace), leaves the possibility
			//			to have a header or footer with PrintLine in the future...
			if (printEngine.Body == null) printEngine.Body = new Printing.PrintElement(null);
			printEngine.Body.Clear();
			printEngine.Body.AddPrimitive(bodyElement); 
		}
		private void InitilizeSpecificSettings()
		{
			try
			{
				// well this class is serializbale...
				specificSettings = (LESpecificPrintSettings) Serialization.Serializer.Deserialize(System.Windows.Forms.Application.UserAppDataPath + "\\LabelEditor.saiaprint");
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLineIf(Printing.PE_Global.PrintEngineSwitch.TraceWarning, string.Format("Warning: unable to open specific IniFile ({0})",e.Message));
			}

			// Loaded settings are copied into the engine's page settings; defaults only set the
			// page margins.
			if (specificSettings != null)
			{
				// if found, update the settings
				specificSettings.UpdatePageSettingsWithSpecificSettings(printEngine.DefaultPageSettings);
			}
			else
			{
				System.Diagnostics.Trace.WriteLineIf(Printing.PE_Global.PrintEngineSwitch.TraceWarning,"Warning: unable to open specific IniFile.");
				// load Default values
				specificSettings = new LESpecificPrintSettings();
				specificSettings.UpdatePageSettingsMargins(printEngine.DefaultPageSettings);
			}
		}
		/// <summary>
		/// Copies the engine's current page settings into specificSettings before writing them, so
		/// the file matches what was last used. A write failure is rethrown as a plain Exception
		/// carrying only the message, which PrintSetup shows.
		/// </summary>
		private void StoreSpecificSettings()
		{
			// update the specific settings
			specificSettings.UpdateSpecificSettingWithPageSettings(printEngine.DefaultPageSettings);			
			// store the specific settings
			try
			{
				Serialization.Serializer.Serialize(System.Windows.Forms.Application.UserAppDataPath + "\\LabelEditor.saiaprint", specificSettings);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		#endregion -=-=-=-=-=-=- METHODS -=-=-=-=-=-=-=-

	}
}
