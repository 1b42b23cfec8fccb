namespace ElveRo.PG5.DBBuilder
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Text;
    using ElveRo.PG5.SymbolDefinitionBuilder;
    #endregion

    /// <summary>
    /// Build Source Code for the use in PG5
    /// </summary>
    public class DBSourceBuilder
    {
        #region Variables

        /// <summary>
        /// the comment string
        /// </summary>
        private string sComment;

        /// <summary>
        /// indentifies if the Db Nr. is a data block (DB), or a data block for handling the data within the PADs (DBX)
        /// </summary>
        private bool bDBx;

        /// <summary>
        /// the Block Number
        /// </summary>
        private uint iNr;

        /// <summary>
        /// the list of the Db Elements that shall appear in the DB
        /// </summary>
        private List<ADBElement> dbElements;
        #endregion

        #region Accessors

        /// <summary>
        /// Get or set the data block Number
        /// </summary>
        public uint DbNumber
        {
            // Written in decimal after "DB" or "DBX" in the generated header.
            get { return this.iNr; }
            set { this.iNr = value; }
        }

        /// <summary>
        /// is a 'Data block for handling the data within the PADs'
        /// </summary>
        public bool IsDBX
        {
            get { return this.bDBx; }
            set { this.bDBx = value; }
        }

        /// <summary>
        /// Set the Comment
        /// </summary>
        public string Comment
        {
            get { return this.sComment; }
            set { this.sComment = value; }
        }

        /// <summary>
        /// the size of the Db
        /// </summary>
        public int Size
        {
            get
            {
                int size = 0;
                foreach (ADBElement element in this.dbElements)
                {
                    // Sums each element's size in list order; an empty builder has size 0.
                    size += element.GetValueSize();
                }
                return size;
            }
        }
        #endregion

        #region Constructors

        /// <param name="iNr">the Db Number</param>
        /// <param name="bDBx"><c>false</c> creates a Data block; <c>true</c> for handling the data within the PADs</param>
        /// <param name="sComment">the comment for the Db</param>
        public DBSourceBuilder(uint iNr, bool bDBx, string sComment)
        {
            this.bDBx = bDBx;
            this.iNr = iNr;
            this.sComment = sComment;
            // Elements are emitted in the order they are added.
            dbElements = new List<ADBElement>();
        }

        /// <summary>
        /// With a null comment, GetDb writes no comment line.
        /// </summary>
        public DBSourceBuilder(uint nr, bool dbx) : this(nr, dbx, null) {}
        #endregion

        #region Add Definition Methods

        /// <summary>
        /// add a byte element to the list
        /// </summary>
        /// <param name="btVal">the byte value</param>
        /// <param name="sComment">the comment of the xml file</param>
        /// <returns>the new xml byte element</returns>
        public ByteElement AddByte(byte btVal, string sComment)
        {
            // Each Add method appends at the end of the list, so call order is output order.
            ByteElement newElement = new ByteElement(btVal, sComment);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a byte element to the list
        /// </summary>
        /// <param name="btVal">the byte value</param>
        /// <returns>the new xml byte element</returns>
        public ByteElement AddByte(byte btVal)
        {
            ByteElement newElement = new ByteElement(btVal);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a Word element to the list
        /// </summary>
        /// <param name="iValue">the Word value</param>
        /// <param name="sComment">the comment of the xml file</param>
        /// <returns>the new xml Word element</returns>
        public WordElement AddWord(ushort iValue, string sComment)
        {
            WordElement newElement = new WordElement(iValue, sComment);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a word element to the list
        /// </summary>
        /// <param name="iVal">the word value</param>
        /// <returns>the new xml word element</returns>
        public WordElement AddWord(ushort iVal)
        {
            WordElement newElement = new WordElement(iVal);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a Dword element to the list
        /// </summary>
        /// <param name="iVal">the Dword value</param>
        /// <param name="comment">the comment of the xml file</param>
        /// <param name="bToHex">is the value showing as Hexadecimal</param>
        /// <returns>the new xml Dword element</returns>
        public DWordElement AddDWord(uint iVal, string comment, bool bToHex)
        {
            DWordElement newElement = new DWordElement(iVal, comment, bToHex);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a Dword element to the list
        /// </summary>
        /// <param name="iVal">the Dword value</param>
        /// <param name="sComment">the comment of the xml file</param>
        /// <returns>the new xml Dword element</returns>
        public DWordElement AddDWord(uint iVal, string sComment)
        {
            DWordElement newElement = new DWordElement(iVal, sComment);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a Dword element to the list
        /// </summary>
        /// <param name="iVal">the Dword value</param>
        /// <returns>the new xml Dword element</returns>
        public DWordElement AddDWord(uint iVal)
        {
            DWordElement newElement = new DWordElement(iVal);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a Int element to the list
        /// </summary>
        /// <param name="iVal">the Int value</param>
        /// <param name="sComment">the comment of the xml file</param>
        /// <returns>the new xml Int element</returns>
        public IntElement AddInt(short iVal, string sComment)
        {
            IntElement newElement = new IntElement(iVal, sComment);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a Int element to the list
        /// </summary>
        /// <param name="iVal">the Int value</param>
        /// <returns>the new xml Int element</returns>
        public IntElement AddInt(short iVal)
        {
            IntElement newElement = new IntElement(iVal);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a LInt element to the list
        /// </summary>
        /// <param name="iVal">the Lint value</param>
        /// <param name="sComment">the comment of the xml file</param>
        /// <returns>the new xml LInt element</returns>
        public LIntElement AddLInt(int iVal, string sComment)
        {
            LIntElement newElement = new LIntElement(iVal, sComment);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a LInt element to the list
        /// </summary>
        /// <param name="iVal">the Lint value</param>
        /// <returns>the new xml LInt element</returns>
        public LIntElement AddLInt(int iVal)
        {
            LIntElement newElement = new LIntElement(iVal);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a String element to the list
        /// </summary>
        /// <param name="sVal">the String value</param>
        /// <param name="sComment">the comment of the xml file</param>
        /// <returns>the new xml String element</returns>
        public StringElement AddString(string sVal, string sComment)
        {
            StringElement newElement = new StringElement(sVal, sComment);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a String element to the list
        /// </summary>
        /// <param name="sVal">the String value</param>
        /// <returns>the new xml String element</returns>
        public StringElement AddString(string sVal)
        {
            StringElement newElement = new StringElement(sVal);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a Media element to the list
        /// </summary>
        /// <param name="mediaType">the Media Type</param>
        /// <param name="iValue">the Media Value</param>
        /// <param name="sComment">the comment of the xml file</param>
        /// <returns>the new xml Media element</returns>
        public MediaElement AddMedia(SymbolType mediaType, int iValue, string sComment)
        {
            MediaElement newElement = new MediaElement(mediaType, iValue, sComment);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a Media element to the list
        /// </summary>
        /// <param name="mediaType">the Media Type</param>
        /// <param name="iValue">the Media Value</param>
        /// <returns>the new xml Media element</returns>
        public MediaElement AddMedia(SymbolType mediaType, int iValue)
        {
            MediaElement newElement = new MediaElement(mediaType, iValue);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add a comment element to the list
        /// </summary>
        /// <param name="sComment">the comment</param>
        /// <returns>the new xml comment element</returns>
        public CommentElement AddComment(string sComment)
        {
            CommentElement newElement = new CommentElement(sComment);
            this.dbElements.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// add Data to the data block elements
        /// </summary>
        /// <param name="segmentOfDB">The Datablock from which to add all elements</param>
        /// <returns>The success of adding the values, false if the data block to add is a DBX</returns>
        public bool AddRange(DBSourceBuilder segmentOfDB)
        {
            // A DBX source is refused. Only the elements are copied, not the source's number or
            // comment, and only the source's flag is checked. A null segment throws.
            if (segmentOfDB.IsDBX) return false;
            // Later additions to the source builder do not appear here.
            this.dbElements.AddRange(segmentOfDB.dbElements);
            return true;
        }
        #endregion

        #region Source Code

        /// <summary>
        /// call this function to get the 'Source Code' of the current definition of the Data block
        /// </summary>
        /// <returns>the prepared 'Source Code'</returns>
        public string GetDb()
        {
            StringBuilder sourceCode = new StringBuilder();
            // Only null skips the comment line; an empty comment still writes "; ".
            if (this.sComment != null)
                sourceCode.AppendFormat("; {0}\n",this.sComment); // DB comment

            // Number 12 with comment "Cfg" gives "; Cfg\nDB 12\n", then the elements and "EDB\n".
            if (this.bDBx)
                sourceCode.AppendFormat("DBX {0}\n", this.iNr);
            else
                sourceCode.AppendFormat("DB {0}\n", this.iNr);

            foreach (ADBElement element in this.dbElements)
            {
                // An element that renders exactly as "; " becomes an empty line instead. This is
                // the only line ending in "\r\n"; every other line ends in "\n".
                if (element.ToString() == "; ")
                {
                    sourceCode.Append("\r\n");
                }
                else
                {
                    // ToString is called twice per element, so it must give the same text each
                    // time.
                    sourceCode.Append(element.ToString());
                    sourceCode.Append("\n");
                }
            }
            // The closing keyword must match the opening one: DBX pairs with EDBX and DB with EDB.
            if (this.bDBx)
                sourceCode.Append("EDBX\n");
            else
                sourceCode.Append("EDB\n");
            return sourceCode.ToString();
        }
        #endregion
    }
}
