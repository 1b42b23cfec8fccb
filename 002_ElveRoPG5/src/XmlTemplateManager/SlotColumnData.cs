using System.Collections;

namespace ElveRo.PG5.XmlTemplateManager
{
	/// <summary>
	/// The columns a slot category shows: a header text and a content query each
	/// ("Slot.Desc", "Object.Desc", "Item.Object.category.item").
	/// </summary>
	public class SlotColumnData
	{
		public ArrayList HeaderTexts = new ArrayList();
		public ArrayList Contents = new ArrayList();
	}
}
