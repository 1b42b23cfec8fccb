using System.Xml;

namespace ElveRo.PG5.XMLTools
{
	/// <summary>
	/// Fills the address texts of a module label. A label item that carries an "address"
	/// attribute (an offset) shows the module base address plus that offset; the slot text
	/// names the module's slot ("slot4" gives "Slot 4"), by which the label editor places
	/// the printed label.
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
			XmlNode xSlotText = xLabel.SelectSingleNode("PropertyList/Category/Item[@name='textvtextslot']");
			if (xSlotText != null)
				xSlotText.InnerText = ((XmlElement)xLabel.ParentNode.ParentNode).GetAttribute("name").Replace("slot", "Slot ");
		}
	}
}
