/*
 * Holds a category's name, read-only flag and visibility, with parsers that set the flags from
 * text. The two parsers lean opposite ways: SetReadOnly gives false unless the text is True, true
 * or 1, while SetVisible gives true unless it is False, false or 0. So missing or unknown text,
 * such as null or "yes", leaves a category editable and visible.
 */
namespace ElveRo.PG5.XmlPropertyGrid {

    public struct XMLPropertyCategory {
        private string sCategoryName;
        private bool bReadOnly;
        private bool bVisible;

        public XMLPropertyCategory(string sCategoryName, bool bReadOnly, bool bVisible) {
            this.sCategoryName = sCategoryName;
            this.bReadOnly = bReadOnly;
            this.bVisible = bVisible;
        }

        public string CategoryName {
            get { return this.sCategoryName; }
            set { this.sCategoryName = value; }
        }

        public bool ReadOnly {
            get { return this.bReadOnly; }
            set { this.bReadOnly = value; }
        }

        public bool Visible {
            get { return this.bVisible; }
            set { this.bVisible = value; }
        }

        public void SetReadOnly(string sReadOnly) {
            this.bReadOnly = false;
            if (sReadOnly == "True" || sReadOnly == "true" || sReadOnly == "1")
                this.bReadOnly = true;
        }

        public void SetVisible(string sVisible) {
            this.bVisible = true;
            if (sVisible == "False" || sVisible == "false" || sVisible == "0")
                this.bVisible = false;
        }
    }
}
