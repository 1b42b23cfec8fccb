/*
 * Event data carrying the XML element of a changed property, exposed read-only under the name
 * Properties.
 */
namespace ElveRo.PG5.XmlPropertyGrid {

	using System;
    using System.Xml;

    public class XmlPropertyChangedEventArgs : EventArgs {
		private XmlElement xProperty;
        public XmlPropertyChangedEventArgs(XmlElement xProperty) {
			this.xProperty = xProperty;
        }
		public XmlElement Properties {
			get { return this.xProperty; }
		}
	}
}
