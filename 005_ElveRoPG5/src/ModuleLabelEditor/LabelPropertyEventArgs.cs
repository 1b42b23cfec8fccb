using System;
using System.Xml;

namespace ElveRo.PG5.ModuleLabelEditor
{
	/// <summary>
	/// Arguments of Label.ShowPropertyEvent: the label's object, its index among the view's
	/// controls and its property list merged with the object's data.
	/// </summary>
	public class LabelPropertyEventArgs : EventArgs
	{
		private string sObjectName;
		private int iLabelIndex;
		private XmlElement xLabelProperties;

		public LabelPropertyEventArgs(string sObjectName, int iLabelIndex, XmlElement xLabelProperties)
		{
			this.sObjectName = sObjectName;
			this.iLabelIndex = iLabelIndex;
			this.xLabelProperties = xLabelProperties;
		}

		public string ObjectName { get { return sObjectName; } }
		public int LabelIndex { get { return iLabelIndex; } }
		public XmlElement LabelProperties { get { return xLabelProperties; } }
	}
}
