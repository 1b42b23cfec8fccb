using System;
using ElveRo.PG5.SymbolDefinitionBuilder;

namespace ElveRo.PG5.DBBuilder
{
	/// <summary>
	/// Provides an element that holds the address of a media (register, flag...), for example
	/// "R 100"; the block stores it as a double word.
	/// </summary>
	public class MediaElement : ADBElement
	{
		//-------------------------------------
		private SymbolType mediaType;
		private int iValue;

		//-------------------------------------
		public SymbolType MediaType
		{
			get {return mediaType;}
			set {mediaType = value;}
		}

		public int Value
		{
			get {return iValue;}
			set {iValue = value;}
		}

		//-------------------------------------
		public MediaElement(SymbolType mediaType, int iValue, string sComment) : base(sComment)
		{
			this.mediaType = mediaType;
			this.iValue = iValue;
		}

		public MediaElement(SymbolType mediaType, int iValue)
		{
			this.mediaType = mediaType;
			this.iValue = iValue;
		}

		//-------------------------------------
		public override string GetValueString()
		{
			return SymbolDefinition.GetMediaString(mediaType, iValue);
		}

		public override int GetValueSize()
		{
			return 4;
		}

	}	// End of class

}	// End of namespace
