using System.Collections.Generic;
using System.Xml;

namespace ElveRo.PG5.XmlTemplateManager
{
	/// <summary>
	/// The PCD type numbers of the .5hw files ("PcdType") and the template objects and source
	/// constants they stand for, read from the PCDTypes list of the templates.
	/// </summary>
	public class ControllerTypeList
	{
		private class PCDType
		{
			public int iNumber;
			public string sXmlType;
			public string sConstant;
			public string sComment;
		}

		private List<PCDType> types = new List<PCDType>();

		public void Load(XmlNode xPCDTypes)
		{
			types.Clear();
			if (xPCDTypes == null)
				return;
			foreach (XmlElement x in xPCDTypes.SelectNodes("PCDType"))
			{
				PCDType t = new PCDType();
				t.iNumber = int.Parse(x.GetAttribute("number"));
				t.sXmlType = x.GetAttribute("xml");
				t.sConstant = x.GetAttribute("constant");
				t.sComment = x.GetAttribute("comment");
				types.Add(t);
			}
		}

		private PCDType Find(int iNumber)
		{
			return types.Find(t => t.iNumber == iNumber);
		}

		/// <summary>
		/// The template object (or object name prefix, for a family told apart by its settings)
		/// of a PCD type number. A number the list does not hold gives an empty string: a type
		/// this installation does not support (the entry of -1 stands for an unknown type).
		/// </summary>
		public string GetXmlPCDTypeFromNumber(int iNumber, bool bUnknownEntry)
		{
			PCDType t = Find(iNumber);
			return t == null ? string.Empty : t.sXmlType;
		}

		/// <summary>
		/// One more than the highest type number, so that 1 to count-1 covers every type.
		/// </summary>
		public int GetPCDTypeCount()
		{
			int iMax = 0;
			foreach (PCDType t in types)
				if (t.iNumber > iMax)
					iMax = t.iNumber;
			return iMax + 1;
		}

		public bool GetPCDTypeConstantAndCommentFromNumber(int iNumber, out string sConstant, out string sComment)
		{
			PCDType t = Find(iNumber);
			sConstant = t == null ? null : t.sConstant;
			sComment = t == null ? null : t.sComment;
			return t != null;
		}

		/// <summary>
		/// The source constant of a controller object; the longest type prefix matches.
		/// </summary>
		public string GetPCDTypeConstantFromXml(string sXmlType)
		{
			PCDType best = null;
			foreach (PCDType t in types)
				if (t.iNumber >= 0 && !string.IsNullOrEmpty(sXmlType) && sXmlType.StartsWith(t.sXmlType) && (best == null || t.sXmlType.Length > best.sXmlType.Length))
					best = t;
			return best == null ? null : best.sConstant;
		}
	}
}
