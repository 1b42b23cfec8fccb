using System.Collections.Generic;

namespace ElveRo.PG5.Messages
{
	/// <summary>
	/// The messages of a validation, in the order they were added.
	/// </summary>
	public class MessageList
	{
		private List<MessageData> messages = new List<MessageData>();

		public List<MessageData> Messages
		{
			get { return messages; }
		}

		public int Count
		{
			get { return messages.Count; }
		}

		/// <summary>
		/// Number of messages at the error level.
		/// </summary>
		public int ErrorCount
		{
			get { return messages.FindAll(m => m.Level == MessageLevel.Error).Count; }
		}

		public MessageData AddMessage(string sMessageID, string sItem, object tag, MessageContext context)
		{
			MessageData data = new MessageData(sMessageID, sItem, tag, context);
			messages.Add(data);
			return data;
		}

		public MessageData AddMessage(string sMessageID, string sItem, object tag)
		{
			return AddMessage(sMessageID, sItem, tag, MessageContext.IDAndItemContext);
		}
	}
}
