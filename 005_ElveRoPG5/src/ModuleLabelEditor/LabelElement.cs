using System.Drawing;
using System.Xml;

namespace ElveRo.PG5.ModuleLabelEditor
{
	internal abstract class LabelElement
	{
		protected PositionAndSizeManager positionAndSizeManager;
		/// <summary>
		/// Reset to false after the XML is read, so no element reads its inverted state from XML.
		/// </summary>
		protected bool bDrawInverted;
		//
		#region constructor

		public LabelElement(PositionAndSizeManager positionAndSizeManager, XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties)
		{
			this.positionAndSizeManager = positionAndSizeManager;

			// read the XML
			GetPropertiesFromXMLPropertyCategory(xLabelSubElement, commonLabelProperties);

			// default
			bDrawInverted = false;
		}
		#endregion constructor

		#region public methods
		//
		// all elements like to be draw
		public abstract void Draw(Graphics graphic);
		#endregion public methods

		#region public properties
		public bool DrawInverted
		{
			set {bDrawInverted = value;}
			get {return bDrawInverted;}
		}

		#endregion public properties

		#region protected methods
		protected abstract void GetPropertiesFromXMLPropertyCategory(XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties);
		#endregion protected methods
	}
}
