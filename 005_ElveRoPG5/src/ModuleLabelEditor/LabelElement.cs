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
		/// <summary>
		/// Draws the text centred in the rectangle, turned by fAngle degrees about its centre. The
		/// graphics is moved to the centre first and the text is not clipped: on a printer page,
		/// libgdiplus takes a text's own coordinates in points rather than page units, and prints
		/// no text clipped to a rectangle.
		/// </summary>
		protected static void DrawText(Graphics graphic, string sText, Font font, Brush brush, Rectangle rect, StringFormat format, float fAngle)
		{
			format.FormatFlags |= StringFormatFlags.NoClip;
			SizeF size = fAngle == 0F ? (SizeF)rect.Size : new SizeF(rect.Height, rect.Width);
			System.Drawing.Drawing2D.GraphicsState state = graphic.Save();
			graphic.TranslateTransform(rect.X + rect.Width / 2F, rect.Y + rect.Height / 2F);
			graphic.RotateTransform(fAngle);
			graphic.DrawString(sText, font, brush, new RectangleF(-size.Width / 2F, -size.Height / 2F, size.Width, size.Height), format);
			graphic.Restore(state);
		}

		protected abstract void GetPropertiesFromXMLPropertyCategory(XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties);
		#endregion protected methods
	}
}
