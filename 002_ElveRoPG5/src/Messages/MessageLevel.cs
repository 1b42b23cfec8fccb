namespace ElveRo.PG5.Messages
{
	/// <summary>
	/// Importance of a message; it is given by the prefix of the message ID ("ER_", "WA_", "IN_", "OK_").
	/// </summary>
	public enum MessageLevel
	{
		OK,
		Information,
		Warning,
		Error
	}

	/// <summary>
	/// What a message refers to: its ID alone, or its ID and the item (object/slot path) it names.
	/// </summary>
	public enum MessageContext
	{
		IDContext,
		IDAndItemContext
	}
}
