/*
 * Event data carrying the message list produced when property validation fails. The list is set at
 * construction and exposed read-only.
 */
namespace ElveRo.PG5.XmlPropertyGrid {

    using System;
    using ElveRo.PG5.Messages;

    public class PropertyValidationErrorEventArgs: EventArgs {
        private ElveRo.PG5.Messages.MessageList messageList;

        public PropertyValidationErrorEventArgs(ElveRo.PG5.Messages.MessageList messageList) {
            this.messageList = messageList;
        }
        public ElveRo.PG5.Messages.MessageList Messages {
            get { return this.messageList; }
        }
    }
}
