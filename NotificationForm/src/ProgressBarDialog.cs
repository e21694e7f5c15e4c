/*
 * Runs a NotificationUI form on its own STA background thread and feeds it notifications from a
 * second background thread. Message, Update and the level helpers wrap each Notification in a
 * MessageItem, record it as unsent in messageToSend, enqueue it and signal resetEvent. OnMessage
 * wakes, drains the queue in batches and calls AppendMessage or UpdateMessage with PutSent as the
 * callback, plus UpdateProgress when a percent was given. Open must come first: it disables the
 * parent, starts the UI thread, waits for the form to show, then starts the message thread;
 * anything posted while that thread is not alive is ignored. Close waits for pending items, joins
 * both threads, closes the event and re-enables the parent.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace NotificationForm
{
    public class ProgressBarDialog
    {
        /// <summary>
        /// Set by the static constructor from the current UI culture of whichever thread first
        /// touches this type. The instance constructor copies it onto both worker threads, so
        /// SetLanguage only affects dialogs constructed after it.
        /// </summary>
        public static CultureInfo CultureInfo;
        /// <summary>
        /// Keys are matched case-sensitively, so SetLanguage("en") finds no entry and changes
        /// nothing.
        /// </summary>
        private static Dictionary<string, string> cultures = new Dictionary<string, string> { { "EN", "en-US" }, { "IT", "it-IT" }, { "ZH", "zh-CN" } };

        static ProgressBarDialog()
        {
            CultureInfo = Thread.CurrentThread.CurrentUICulture;
        }

        public static void SetLanguage(string lang)
        {
            // Switches only for a known key whose culture is not already active by parent name.
            // For example, with it-IT current, its parent name "it" matches "IT" ignoring case, so
            // SetLanguage("IT") is a no-op. SetLanguage("EN") instead creates en-US.
            if (cultures.ContainsKey(lang) && !CultureInfo.Parent.ToString().Equals(lang, StringComparison.OrdinalIgnoreCase))
            {
                var cultureInfo = CultureInfo.CreateSpecificCulture(cultures[lang]);
                if (cultureInfo != null)
                {
                    CultureInfo = cultureInfo;
                }
            }
        }

        private enum MessagingAction
        {
            New,
            Update
        }

        /// <summary>
        /// Pairs a Notification with an optional progress percent, the delivery action and a sent
        /// flag. Id is taken from the Notification, so it serves as the key in messageToSend.
        /// </summary>
        private class MessageItem
        {
            public long Id
            {
                get
                {
                    return this.Notification.Id;
                }
            }
            public int? Percent { get; set; }
            public Notification Notification { get; set; }
            public MessagingAction Action { get; set; }
            public bool IsSent { get; set; }

            /// <summary>
            /// Chains to the one-argument constructor, which sets Action to New, and then overrides
            /// Action.
            /// </summary>
            public MessageItem(Notification notification, MessagingAction action) : this(notification)
            {
                Action = action;
            }

            public MessageItem(Notification notification, int percent, MessagingAction action) : this(notification, percent)
            {
                Action = action;
            }

            public MessageItem(Notification notification)
            {
                this.Notification = notification;
                Action = MessagingAction.New;
            }

            public MessageItem(Notification notification, int percent) : this(notification)
            {
                Percent = percent;
            }
        }

        private NotificationUI ui;
        private Thread messageThread;
        private Thread uiThread;
        /// <summary>
        /// Auto-reset: each Set wakes a single WaitOne in OnMessage and then resets itself. It
        /// starts unsignalled, so the loop blocks until the first item arrives or StopThread runs.
        /// </summary>
        private System.Threading.AutoResetEvent resetEvent;
        /// <summary>
        /// Shared between producer threads and OnMessage. Every access takes a lock on the queue
        /// itself.
        /// </summary>
        private Queue<MessageItem> messageQueue;
        /// <summary>
        /// Keyed by notification Id; queuing the same notification again replaces its entry.
        /// </summary>
        private Dictionary<long, MessageItem> messageToSend;
        private Form parent;

        /// <summary>
        /// Written by StopThread on the UI thread and read by the OnMessage loop between batches.
        /// </summary>
        private bool isTerminate;
        /// <summary>
        /// Read once in ShowUI when the form starts, so handlers must be added before Open to reach
        /// the form.
        /// </summary>
        public event LogFormatAction LogFormat;

        public Form UI
        {
            get
            {
                return ui;
            }
        }

        public bool IsTerminate
        {
            get
            {
                return isTerminate;
            }
        }

        /// <summary>
        /// Stays null until a non-forced Close copies the form's messages; a forced Close leaves it
        /// unchanged.
        /// </summary>
        public List<Notification> Messages
        {
            private set; get;
        }

        /// <summary>
        /// Makes Close run its shutdown only once; later calls do nothing.
        /// </summary>
        private bool isClosed;

        public bool IsClosed
        {
            get
            {
                return isClosed;
            }
        }

        /// <summary>
        /// Copied from the form inside its Completed handler, which runs on the UI thread.
        /// </summary>
        public bool IsSuccess { get; private set; }

        /// <summary>
        /// Applied in Open once the form is up; changes made after Open are not pushed to the form.
        /// </summary>
        public ProgressBarStyle BarStyle { get; set; }

        public ProgressBarDialog(ActionMode mode) : this()
        {
            ui.Mode = mode;
        }

        public ProgressBarDialog(ActionMode mode, Form parent) : this(parent)
        {
            ui.Mode = mode;
        }

        public ProgressBarDialog(Form parent) : this()
        {
            this.parent = parent;
        }

        /// <summary>
        /// Builds the form, the queues, both threads and the event but starts nothing. The threads
        /// take the static CultureInfo as it stands at this moment.
        /// </summary>
        public ProgressBarDialog()
        {
            ui = new NotificationUI();
            messageQueue = new Queue<MessageItem>();
            messageToSend = new Dictionary<long, MessageItem>();

            messageThread = new Thread(OnMessage);
            messageThread.IsBackground = true;
            messageThread.CurrentCulture = CultureInfo;
            messageThread.CurrentUICulture = CultureInfo;

            uiThread = new Thread(ShowUI);
            // A WinForms dialog needs a single-threaded apartment on its own thread. Both threads
            // are background threads, so neither keeps the process alive.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.CurrentCulture = CultureInfo;
            uiThread.CurrentUICulture = CultureInfo;

            resetEvent = new System.Threading.AutoResetEvent(false);
            BarStyle = ProgressBarStyle.Blocks;
            ui.Mode = ActionMode.Generic;
        }

        public void SetActionMode(ActionMode mode)
        {
            ui.Mode = mode;
        }

        /// <summary>
        /// Can only run once per instance, because restarting a started Thread throws.
        /// </summary>
        public void Open(String message = null)
        {
            EnableParent(false);
            uiThread.Start();
            // Polls ui.IsShown before the message thread starts, so the first deliveries follow
            // the form being shown.
            Task.Wait(new Match(() =>
            {
                return ui.IsShown;
            }), 100);
            messageThread.Start();
            // Runs after messageThread.Start, so Trace passes the IsAlive check and the title is
            // also logged as a Trace entry.
            if (!string.IsNullOrEmpty(message))
            {
                ui.SetTitle(message);
                Trace(message);
            }
            ui.SetBarStyle(BarStyle);
        }

        /// <summary>
        /// Both branches drain pending items and join both threads. The normal branch lets the form
        /// handle its result and keeps a copy of its messages; force calls Terminate instead.
        /// </summary>
        public void Close(Boolean force = false)
        {
            if (!isClosed)
            {
                if (!force)
                {
                    WaitForSent();
                    ui.HandleResult();
                    Messages = new List<Notification>(ui.Messages);
                    // OnMessage only exits after StopThread sets isTerminate. That happens from
                    // FormClosing once the form reports completed, so this Join blocks until the
                    // form actually closes that way.
                    messageThread.Join();
                    uiThread.Join();
                }
                else
                {
                    WaitForSent();
                    ui.Terminate();
                    messageThread.Join();
                    uiThread.Join();
                }
                // Closed only once the message thread has ended, so no WaitOne or Set meets a closed handle.
                resetEvent.Close();
                // EnableParent changes parent directly, so Close, like Open, is meant to be called
                // on the thread that owns parent.
                EnableParent(true);
                isClosed = true;
            }
        }

        /// <summary>
        /// Queues an Update action, which OnMessage delivers through UpdateMessage rather than
        /// AppendMessage. Calls made before Open or after the message thread ends are silently
        /// ignored.
        /// </summary>
        public void Update(Notification notification, int? percent = null)
        {
            if (messageThread.IsAlive)
            {
                MessageItem item = null;
                if (percent != null && percent.HasValue)
                {
                    item = new MessageItem(notification, percent.Value, MessagingAction.Update);
                }
                else
                {
                    item = new MessageItem(notification, MessagingAction.Update);
                }

                // Registered as unsent before queuing so WaitForSent can wait for the UI callback
                // that marks it sent.
                PutUnsent(item);
                lock (messageQueue)
                {
                    messageQueue.Enqueue(item);
                }
                // If OnMessage is busy with a batch, the event stays signalled. Its next WaitOne
                // then returns at once, so an item enqueued during a batch still gets picked up.
                resetEvent.Set();
            }
        }


        /// <summary>
        /// Builds the notification with a token through Notification.CreateItemWithToken and queues
        /// it as an Update.
        /// </summary>
        public void Update(string token, string message, NotificationType type = NotificationType.Info, int? errorCode = null, string description = "", int? percent = null)
        {
            Update(Notification.CreateItemWithToken(token, message, type, errorCode, description), percent);
        }

        public void Message(string token, string message, NotificationType type = NotificationType.Info, int? errorCode = null, string description = "", int? percent = null)
        {
            Message(Notification.CreateItemWithToken(token, message, type, errorCode, description), percent);
        }

        /// <summary>
        /// Queues a New action. The same IsAlive rule as Update applies, so posts made before Open
        /// are lost.
        /// </summary>
        public void Message(Notification notification, int? percent = null)
        {
            if (messageThread.IsAlive)
            {
                MessageItem item = null;
                if (percent != null && percent.HasValue)
                {
                    item = new MessageItem(notification, percent.Value);
                }
                else
                {
                    item = new MessageItem(notification);
                }

                PutUnsent(item);
                lock (messageQueue)
                {
                    messageQueue.Enqueue(item);
                }
                resetEvent.Set();
            }
        }

        /// <summary>
        /// Plain-text messages carry an empty description.
        /// </summary>
        public void Message(string message, NotificationType type = NotificationType.Info, int? errorCode = null, int? percent = null)
        {
            Message(Notification.CreateItem(message, type, errorCode, ""), percent);
        }

        /// <summary>
        /// This helper and the level helpers below each forward to Message(string, ...) with a
        /// fixed NotificationType; errorCode and percent are passed only by the overloads that take
        /// them.
        /// </summary>
        public void Trace(String message)
        {
            Message(message, NotificationType.Trace);
        }

        public void Trace(String message, Int32 errorCode)
        {
            Message(message, NotificationType.Trace, errorCode);
        }

        public void Trace(String message, Int32 errorCode, Int32 percent)
        {
            Message(message, NotificationType.Trace, errorCode, percent);
        }

        public void Info(String message)
        {
            Message(message, NotificationType.Info);
        }

        public void Info(String message, Int32 errorCode)
        {
            Message(message, NotificationType.Info, errorCode);
        }

        public void Info(String message, Int32 errorCode, Int32 percent)
        {
            Message(message, NotificationType.Info, errorCode, percent);
        }

        public void Warn(String message)
        {
            Message(message, NotificationType.Warn);
        }

        public void Warn(String message, Int32 errorCode)
        {
            Message(message, NotificationType.Warn, errorCode);
        }

        public void Warn(String message, Int32 errorCode, Int32 percent)
        {
            Message(message, NotificationType.Warn, errorCode, percent);
        }

        public void Error(String message)
        {
            Message(message, NotificationType.Error);
        }

        public void Error(String message, Int32 errorCode)
        {
            Message(message, NotificationType.Error, errorCode);
        }

        public void Error(String message, Int32 errorCode, Int32 percent)
        {
            Message(message, NotificationType.Error, errorCode, percent);
        }

        public void Fatal(String message)
        {
            Message(message, NotificationType.Fatal);
        }

        public void Fatal(String message, Int32 errorCode)
        {
            Message(message, NotificationType.Fatal, errorCode);
        }

        public void Fatal(String message, Int32 errorCode, Int32 percent)
        {
            Message(message, NotificationType.Fatal, errorCode, percent);
        }

        /// <summary>
        /// Runs on uiThread. With a parent, it centres the form over it: a parent at (100,50) sized
        /// 800x600 and a form sized 400x300 give x=100+200=300 and y=50+150=200.
        /// </summary>
        private void ShowUI()
        {
            if (parent != null)
            {
                ui.StartPosition = FormStartPosition.Manual;
                var position = parent.Location;
                var x = position.X + (int)((parent.Width - ui.Width) / 2.0);
                var y = position.Y + (int)((parent.Height - ui.Height) / 2.0);
                ui.SetDesktopLocation(x, y);
            }
            else
            {
                ui.StartPosition = FormStartPosition.CenterScreen;
            }

            // Copies the event into a local before testing and using it, so one snapshot is both
            // checked and assigned.
            LogFormatAction logFormat = LogFormat;
            if (logFormat != null)
            {
                ui.LogFormat = logFormat;
            }
            // Refuses to close until the form reports completed; a permitted close then signals
            // the message loop to stop.
            ui.FormClosing += (o, e) =>
            {
                if (ui.IsCompleted)
                {
                    StopThread();
                }
                else
                {
                    e.Cancel = true;
                }
            };
            ui.Completed += (o, e) =>
            {
                IsSuccess = ui.IsSuccess;
            };
            // Blocks uiThread until the form closes, which is what uiThread.Join in Close waits
            // for.
            ui.ShowDialog();
        }

        /// <summary>
        /// Reads the queue length under the lock and sleeps on resetEvent when it is empty.
        /// Otherwise it snapshots and clears the queue under the lock, then delivers outside it so
        /// producers are never blocked by UI calls. isTerminate is only checked between batches, so
        /// a batch already started always finishes.
        /// </summary>
        private void OnMessage()
        {
            while (!isTerminate)
            {
                var count = 0;
                lock (messageQueue)
                {
                    count = messageQueue.Count;
                }
                if (count == 0)
                {
                    resetEvent.WaitOne();
                }
                else
                {
                    Queue<MessageItem> queue = null;
                    lock (messageQueue)
                    {
                        queue = new Queue<MessageItem>(messageQueue);
                        messageQueue.Clear();
                    }
                    while (queue != null && queue.Count > 0)
                    {
                        MessageItem item = queue.Dequeue();
                        if (item.Action == MessagingAction.New)
                        {
                            ui.AppendMessage(item.Notification, new AppendMessageCallback(PutSent));
                        }
                        else
                        {
                            ui.UpdateMessage(item.Notification, new AppendMessageCallback(PutSent));
                        }
                        if (item.Percent != null && item.Percent.HasValue)
                        {
                            ui.UpdateProgress(item.Percent.Value);
                        }

                        // Paces delivery at 10 ms per item, so a batch of 50 items takes at least
                        // half a second.
                        Thread.Sleep(10);
                    }
                }
            }
        }

        private void StopThread()
        {
            try
            {
                if (messageThread.IsAlive)
                {
                    // The flag is set before the event is signalled, so the woken loop sees it and
                    // exits.
                    isTerminate = true;
                    resetEvent.Set();
                }
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Snapshots the registered items, then polls through Task.Wait until the number of them
        /// marked sent equals the dictionary's entry count. Entries are never removed, so that
        /// count includes every distinct Id registered so far: with 3 Ids and 2 sent, the check
        /// fails.
        /// </summary>
        private void WaitForSent()
        {
            List <MessageItem> messages = null;
            lock (messageToSend)
            {
                messages = new List<MessageItem>(messageToSend.Values);
            }
            Task.Wait(new Match(() =>
            {
                return messages.FindAll((MessageItem item) => { return item.IsSent; }).Count == messageToSend.Count;
            }), 100);
        }

        /// <summary>
        /// Resets the sent flag and replaces any earlier entry with the same Id.
        /// </summary>
        private void PutUnsent(MessageItem item)
        {
            lock (messageToSend)
            {
                item.IsSent = false;
                messageToSend[item.Id] = item;
            }
        }

        /// <summary>
        /// Called back by the form once an item has been delivered; Ids that were never registered
        /// are ignored.
        /// </summary>
        private void PutSent(Notification notification)
        {
            lock (messageToSend)
            {
                if (messageToSend.ContainsKey(notification.Id))
                {
                    MessageItem item = messageToSend[notification.Id];
                    item.IsSent = true;
                }
            }
        }

        private void EnableParent(Boolean enabled)
        {
            // Acts only when the enabled state actually changes, and wraps the change in a layout
            // suspend and resume.
            if (parent != null && parent.Enabled != enabled)
            {
                parent.SuspendLayout();
                parent.Enabled = enabled;
                parent.ResumeLayout(false);
                parent.PerformLayout();
            }
        }
    }
}
