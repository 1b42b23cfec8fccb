using System;

namespace ElveRo.PG5.Messages
{
	/// <summary>
	/// One validation message: its ID, level, the item it names, its text and the node or slot tag it selects.
	/// </summary>
	public class MessageData
	{
		public string MessageIDString;
		public MessageLevel Level;
		public MessageContext Context;
		public string Item;
		public string Description;
		public object Tag;

		public MessageData(string sMessageID, string sItem, object tag, MessageContext context)
		{
			MessageIDString = sMessageID;
			Item = sItem;
			Tag = tag;
			Context = context;
			Level = GetLevelFromID(sMessageID);
			Description = string.Empty;
		}

		/// <summary>
		/// Level from the ID prefix: "ER" error, "WA" warning, "OK" ok, anything else information.
		/// </summary>
		public static MessageLevel GetLevelFromID(string sMessageID)
		{
			if (sMessageID == null)
				return MessageLevel.Information;
			if (sMessageID.StartsWith("ER", StringComparison.OrdinalIgnoreCase))
				return MessageLevel.Error;
			if (sMessageID.StartsWith("WA", StringComparison.OrdinalIgnoreCase))
				return MessageLevel.Warning;
			if (sMessageID.StartsWith("OK", StringComparison.OrdinalIgnoreCase))
				return MessageLevel.OK;
			return MessageLevel.Information;
		}
	}
}
