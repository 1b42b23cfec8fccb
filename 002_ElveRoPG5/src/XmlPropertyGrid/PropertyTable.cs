namespace ElveRo.PG5.XmlPropertyGrid {
	/// <summary>
	/// Represents a PropertyStore that is simply a HashTable. This can be used
	/// by any type that wishes to quickly and easily create a PropertyBag that
	/// has no need for additional persistance.
	/// </summary>
	public class PropertyTable : PropertyBag {
		/// <summary>
		/// Keyed by property name. Names never set read back as null.
		/// </summary>
		private System.Collections.Hashtable propValues;

		/// <summary>
		/// Creates a new instance of the PropertyTable class.
		/// </summary>
		public PropertyTable() : base() {
			propValues = new System.Collections.Hashtable();
		}

		/// <summary>
		/// Provides an indexing property which allows you to directly
		/// access the individuals values of this table by name.
		/// </summary>
		public object this[string key] {
			get { return propValues[key]; }
			set { propValues[key] = value; }
		}

		/// <summary>
		/// The stored value is put in before the base call, so the base handling sees it and may
		/// still replace it.
		/// </summary>
		protected override void OnGetValue(PropertySpecEventArgs e) {
			e.Value = propValues[e.Property.Name];
			base.OnGetValue (e);
		}

		protected override void OnSetValue(PropertySpecEventArgs e) {
			// Stored before the base call, so the table already holds the new value when the base
			// runs.
			propValues[e.Property.Name] = e.Value;
			base.OnSetValue (e);
		}
	}


}
