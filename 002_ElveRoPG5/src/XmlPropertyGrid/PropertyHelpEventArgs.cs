/*
 * Event data carrying the identity of a property for which help is asked. The identity given to
 * the constructor can later be replaced through the settable PropertyID.
 */
namespace ElveRo.PG5.XmlPropertyGrid {

    using System;

    public class PropertyHelpEventArgs: EventArgs {
        private string sPropertyID;

        /// <summary>Constructor</summary> 
        /// <param name="sPropertyID">property identity</param>
        public PropertyHelpEventArgs(string sPropertyID) {
            this.sPropertyID = sPropertyID;
        }

        /// <summary>Property identity accessor</summary> 
        /// <returns>The property identity</returns>
		public string PropertyID {
			get { return this.sPropertyID; }
            set { this.sPropertyID = value; }
        }
    }
}
