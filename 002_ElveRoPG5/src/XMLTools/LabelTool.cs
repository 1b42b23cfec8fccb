using System.Xml;

namespace ElveRo.PG5.XMLTools
{
	/// <summary>
	/// Fills the address texts of a module label. A label item that carries an "address"
	/// attribute (an offset) shows the module base address plus that offset.
	/// </summary>
	public sealed class LabelTool
	{
		/// <summary>
		/// The Label element of the module being worked on.
		/// </summary>
		public static XmlElement xLabel;

		public static void UpdateLabelText(int iBaseAddress)
		{
			if (xLabel == null)
				return;
			foreach (XmlElement xItem in xLabel.SelectNodes("PropertyList/Category/Item[@address]"))
			{
				int iOffset;
				if (int.TryParse(xItem.GetAttribute("address"), out iOffset))
					xItem.InnerText = (iBaseAddress + iOffset).ToString();
			}
		}
	}
}
