/*
 * Holds an unsigned 16-bit value (0 to 65535) for a DB element. Its value text is the plain
 * decimal form of the number, and its size is fixed at 2 bytes. The comment, when one is given, is
 * passed to the base class.
 */
namespace ElveRo.PG5.DBBuilder {

    public class WordElement: ADBElement {
        private ushort val; // unsigned 16 bits integer

        public ushort Value {
            get { return val; }
            set { val = value; }
        }

        /// <param name="val">numeric value</param>
        /// <param name="comment">comment</param>
        public WordElement(ushort val, string comment) : base(comment) {
            this.val = val;
        }

        /// <param name="val">numeric value</param>
        public WordElement(ushort val) { this.val = val; }

        public override string GetValueString() { return this.val.ToString(); }
        public override int GetValueSize() { return 2; }
    }
}
