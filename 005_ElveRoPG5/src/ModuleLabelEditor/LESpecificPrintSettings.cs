using System;
using System.Drawing.Printing;

using ElveRo.PG5.Printing;

namespace ElveRo.PG5.ModuleLabelEditor
{
	/// <summary>
	/// Print settings of the label editor saved with the common ones: the position on the sheet of
	/// the first label to print.
	/// </summary>
	[Serializable]
	public class LESpecificPrintSettings : SpecificPrintSettings
	{
		/// <summary>
		/// Position of the first label in the print page, from 1 to LE_Global.NumberOfLabelsPerPage.
		/// </summary>
		public int StartPosition;

		public LESpecificPrintSettings()
		{
			InitializeSpecificValue();
		}

		public override void InitializeSpecificValue()
		{
			StartPosition = 1;
		}

		/// <summary>
		/// Sets the page margins that fit the label sheet, used when no settings were saved.
		/// </summary>
		public void UpdatePageSettingsMargins(PageSettings pageSettings)
		{
			pageSettings.Margins = new Margins(LE_Global.iMARGIN_LEFT, LE_Global.iMARGIN_RIGHT, LE_Global.iMARGIN_TOP, LE_Global.iMARGIN_BOTTOM);
		}
	}
}
