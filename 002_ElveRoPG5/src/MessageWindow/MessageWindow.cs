namespace ElveRo.PG5.MessageWindow
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using ElveRo.PG5.Messages;

    /// <summary>The message the user selected in the message window.</summary>
    public class MessageSelectionEventArgs : EventArgs
    {
        public MessageSelectionEventArgs(MessageData message)
        {
            Message = message;
        }

        public MessageData Message { get; private set; }
    }

    /// <summary>
    /// Lists messages (importance, code, item, message) for the view that is active. Each client
    /// view, named by its window handle, keeps its own messages; before any client is set, and after
    /// the active one is removed, the default view is shown. Selecting a message raises
    /// MWMessageSelected.
    /// </summary>
    public class MessageWindow : UserControl
    {
        public delegate void DelegateMessageSelected(object sender, MessageSelectionEventArgs messageArg);

        public event DelegateMessageSelected MWMessageSelected;

        private readonly ListView listView;
        private readonly Dictionary<string, List<MessageData>> views = new Dictionary<string, List<MessageData>>();
        private string sCurrentView = MW_Global.sDEFAULTVIEW_NAME;

        public MessageWindow()
        {
            listView = new ListView();
            listView.Name = "listViewMessages";
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.MultiSelect = false;
            listView.HideSelection = false;
            listView.Columns.Add(MW_Global.sMSG_IMPORTANCE, MW_Global.iWIDTH_IMPORTANCE);
            listView.Columns.Add(MW_Global.sMSG_ERRORID, MW_Global.iWIDTH_ERRORID);
            listView.Columns.Add(MW_Global.sMSG_ITEM, MW_Global.iWIDTH_ITEM);
            listView.Columns.Add(MW_Global.sMSG_MESSAGE, MW_Global.iWIDTH_MESSAGE);
            listView.SelectedIndexChanged += listView_SelectedIndexChanged;
            listView.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.F1) ElveRo.PG5.HelpManagement.HelpManager.ShowTopic(this, MW_Global.sHELPTOPIC);
            };
            Controls.Add(listView);
            views.Add(sCurrentView, new List<MessageData>());
        }

        /// <summary>The messages of the active view, in the order they were set.</summary>
        public IList<MessageData> Messages
        {
            get { return CurrentMessages.AsReadOnly(); }
        }

        private List<MessageData> CurrentMessages
        {
            get
            {
                List<MessageData> list;
                if (!views.TryGetValue(sCurrentView, out list))
                    views.Add(sCurrentView, list = new List<MessageData>());
                return list;
            }
        }

        /// <summary>Adds the messages to the active view.</summary>
        public void SetMessages(MessageList messages)
        {
            if (messages == null) return;
            listView.BeginUpdate();
            foreach (MessageData message in messages.Messages)
            {
                if (message == null) continue;
                CurrentMessages.Add(message);
                listView.Items.Add(CreateItem(message));
            }
            listView.EndUpdate();
        }

        /// <summary>Empties the active view.</summary>
        public void ClearList()
        {
            CurrentMessages.Clear();
            listView.Items.Clear();
        }

        /// <summary>Shows the messages of the given client view, which is created when new.</summary>
        public void SetClientMessageView(string sClientView)
        {
            sCurrentView = sClientView;
            Trace.WriteLineIf(MW_Global.MessageWindowSwitch.TraceVerbose, "Verbose: message view " + sClientView);
            Refill();
        }

        /// <summary>Drops a client view; when it was shown, the default view is shown.</summary>
        public void RemoveClientMessageView(string sClientView)
        {
            views.Remove(sClientView);
            if (sCurrentView == sClientView)
            {
                sCurrentView = MW_Global.sDEFAULTVIEW_NAME;
                Refill();
            }
        }

        private void Refill()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (MessageData message in CurrentMessages)
                listView.Items.Add(CreateItem(message));
            listView.EndUpdate();
        }

        private static ListViewItem CreateItem(MessageData message)
        {
            ListViewItem item = new ListViewItem(message.Level.ToString());
            item.SubItems.Add(message.MessageIDString);
            item.SubItems.Add(message.Item);
            item.SubItems.Add(message.Description);
            item.Tag = message;
            return item;
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0 || MWMessageSelected == null)
                return;
            MWMessageSelected(this, new MessageSelectionEventArgs((MessageData)listView.SelectedItems[0].Tag));
        }
    }
}
