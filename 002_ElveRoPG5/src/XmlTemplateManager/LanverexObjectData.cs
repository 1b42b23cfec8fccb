using System;

namespace ElveRo.PG5.XmlTemplateManager
{
	/// <summary>
	/// Name and description of a template object, slot category or slot; it is also the data
	/// dragged and copied between the selector and the device views.
	/// </summary>
	[Serializable]
	public class LanverexObjectData
	{
		public string Name;
		public string Desc;

		public LanverexObjectData(string sName, string sDesc)
		{
			Name = sName;
			Desc = sDesc;
		}

		public override string ToString()
		{
			return Desc;
		}
	}
}
