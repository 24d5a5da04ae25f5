// Stand-in for the add-in framework's Outlook application events component
// (ObroVik.MSO.ADXOutlookAppEvents): passes the host's ItemSend and Quit on to the add-in.
using System;
using System.ComponentModel;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ObroVik.MSO
{
    public delegate void ADXOlItemSend_EventHandler(object sender, ADXOlItemSendEventArgs e);

    public class ADXOlItemSendEventArgs : EventArgs
    {
        public ADXOlItemSendEventArgs(object item, bool cancel)
        {
            Item = item;
            Cancel = cancel;
        }

        public object Item { get; private set; }
        public bool Cancel { get; set; }
    }

    public class ADXOutlookAppEvents : Component
    {
        private ADXAddinModule module;
        private Outlook.ApplicationEvents_11_Event hostEvents;

        public ADXOutlookAppEvents(IContainer container)
        {
            container.Add(this);
        }

        // Which explorer and inspector events are handled besides the application events.
        public struct HandledOutlookEvents
        {
            public HandledOutlookEvents(bool explorerEvents, bool inspectorEvents)
            {
                ExplorerEvents = explorerEvents;
                InspectorEvents = inspectorEvents;
            }

            public bool ExplorerEvents { get; private set; }
            public bool InspectorEvents { get; private set; }
        }

        public HandledOutlookEvents HandleEvents { get; set; }

        public event ADXOlItemSend_EventHandler ItemSend;
        public event EventHandler Quit;

        /// <summary>
        /// Only the host's ItemSend and Quit are hooked. HandleEvents is kept but turns on nothing
        /// in this stub, unlike the framework, where it also enables explorer and inspector events.
        /// </summary>
        internal void Connect(ADXAddinModule owner, object application)
        {
            Disconnect();
            module = owner;
            hostEvents = application as Outlook.ApplicationEvents_11_Event;
            if (hostEvents != null)
            {
                hostEvents.ItemSend += OnHostItemSend;
                hostEvents.Quit += OnHostQuit;
            }
        }

        internal void Disconnect()
        {
            if (hostEvents != null)
            {
                hostEvents.ItemSend -= OnHostItemSend;
                hostEvents.Quit -= OnHostQuit;
            }
            hostEvents = null;
            module = null;
        }

        private void OnHostItemSend(object Item, ref bool Cancel)
        {
            ADXOlItemSendEventArgs args = new ADXOlItemSendEventArgs(Item, Cancel);
            try
            {
                module.Raise(() => { if (ItemSend != null) ItemSend(this, args); });
            }
            finally
            {
                Cancel = args.Cancel;
            }
        }

        private void OnHostQuit()
        {
            module.Raise(() => { if (Quit != null) Quit(this, EventArgs.Empty); });
        }
    }
}
