using System;

namespace ElveRo.PG5.DBBuilder
{
	/// <summary>
	/// Provides a comment line in the data block; it holds no data. An empty comment gives an
	/// empty line.
	/// </summary>
	public class CommentElement : ADBElement
	{
		//-------------------------------------
		public CommentElement(string sComment) : base(sComment)
		{
		}

		//-------------------------------------
		public override string GetValueString()
		{
			return string.Empty;
		}

		public override int GetValueSize()
		{
			return 0;
		}

		public override string ToString()
		{
			return "; " + Comment;
		}

	}	// End of class

}	// End of namespace
