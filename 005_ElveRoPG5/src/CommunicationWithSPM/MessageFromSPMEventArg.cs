using System;

namespace ElveRo.PG5.CommunicationWithSPM
{
	/// <summary>
	/// Event argument for messages received on special communication port.
	/// </summary>
	public class MessageFromSPMEventArg : System.EventArgs
	{
		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public MessageFromSPMEventArg()
		{
			// The message defaults to empty, so Message is not null unless null is passed or set.
			sMessage = string.Empty;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="sMessage"></param>
		public MessageFromSPMEventArg(string sMessage)
		{
			// A null message is stored as given.
			this.sMessage = sMessage;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The message to set or get.
		/// </summary>
		public string Message
		{
			get
			{
				return sMessage;
			}
			set
			{
				sMessage = value;
			}
		}

		/// <summary>
		/// Device of a new file handed on with it; null when the file is to be opened.
		/// </summary>
		public string DeviceName { get; set; }
		#endregion

		#region local variable
		/// <summary>
		/// The message.
		/// </summary>
		private string sMessage;
		#endregion
	}
}
