namespace ElveRo.PG5.XmlPropertyGrid {
	using System;

	/// <summary>
	/// Used to allow a PropertyBag to carry values from its source if needed.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs {
		private PropertySpec	property;
		private object			val;

		/// <summary>
		/// Creates a new instance of the PropertySpecEventArgs class.
		/// </summary>
		public PropertySpecEventArgs(PropertySpec property, object val) {
			// Value starts as the supplied value; handlers may replace it.
			this.property = property;
			this.val = val;
		}

		/// <summary>
		/// Returns the PropertySpec that represents the property that is about
		/// to be queried.
		/// </summary>
		public PropertySpec	Property {
			get { return property; }
		}

		/// <summary>
		/// Gets or sets the Value of the property that is about to be queried.
		/// Setting this value will cause it to be returned to the PropertyGrid.
		/// </summary>
		public object Value {
			get { return val; }
			// Settable so get handlers can supply the value shown in the grid and set handlers can
			// read the new one.
			set { val = value; }
		}
	}

}
