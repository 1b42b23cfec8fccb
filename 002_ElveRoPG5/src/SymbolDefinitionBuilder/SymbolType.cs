namespace ElveRo.PG5.SymbolDefinitionBuilder
{
	/// <summary>
	/// Type of a PCD media, as named in symbol declarations and in data block elements.
	/// </summary>
	public enum SymbolType
	{
		/// <summary>Plain value, written without a media letter.</summary>
		Constant,
		Input,
		Output,
		Flag,
		Register,
		Counter,
		Timer,
		Text,
		DataBlock
	}
}
