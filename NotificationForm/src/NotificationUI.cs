/*
 * Presents the progress and result of a file task in a fixed-size window and keeps every
 * notification it receives. Callers push progress, status and messages through the public methods,
 * which route UI changes through Task.RefreshUI. Items flagged for the UI update either the
 * file-status labels or the header and title. HandleResult ends the run: it records success,
 * appends a final message and raises Completed, then either enlarges the window to show the
 * message list on failure or closes it on success. The actions table is built only in OnShown, so
 * header updates and result messages need the form to have been shown first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NotificationForm
{
    public partial class NotificationUI : Form, INotificationUI
    {
        /// <summary>
        /// Every appended or updated notification; HasErrors here decides success in HandleResult.
        /// </summary>
        private NotificationCollection collection;
        private MessageListExpander expander;
        /// <summary>
        /// Maps each ActionMode to a format string with one placeholder; Generic maps to an empty
        /// string, which GetResultMessage treats as having no action wording.
        /// </summary>
        private Dictionary<ActionMode, string> actions;

        public NotificationUI()
        {
            InitializeComponent();
            this.collection = new NotificationCollection();
            // The expander fills messageListPanel; each toggle resizes the whole form rather than
            // the panel.
            this.expander = new MessageListExpander(this) { Dock = DockStyle.Fill };
            this.messageListPanel.Controls.Add(this.expander);
            this.expander.Expanded += (o, e) =>
            {
                // With a MessageListHeight of 200, expanding adds 200 pixels and collapsing
                // subtracts 200, so the form returns to its earlier height.
                var delta = this.expander.IsExpanded
                    ? this.expander.MessageListHeight
                    : -1 * this.expander.MessageListHeight;

                this.SetMessagePanelVisible(delta);
            };

            // Stays hidden until SetResultMessage picks the success or error image.
            this.resultPicture.Visible = false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            this.lblProject.Text = Translation.Project;
            this.lblStatus.Text = Translation.Status;
            this.lblFile.Text = Translation.File;

            this.actions = new Dictionary<ActionMode, string>()
            {
                { ActionMode.Generic, string.Empty },
                { ActionMode.Convert, Translation.Conversion },
                { ActionMode.Validate, Translation.Validation },
                { ActionMode.Verify, Translation.Verification },
                { ActionMode.ConvertAndVerify, Translation.ConversionAndVerification },
            };

            // The close box is grayed while the task runs and re-enabled only by HandleResult or
            // Terminate.
            this.EnableCloseButton(false);
            this.IsShown = true;
        }

        private void EnableCloseButton(bool enabled)
        {
            Task.RefreshUI(this, (_enabled) =>
            {
                // EnableMenuItem takes 0 to enable the system-menu item and 1 to gray it.
                var state = _enabled ? 0 : 1;

                var hMenu = Win32API.GetSystemMenu(this.Handle, false);
                Win32API.EnableMenuItem(hMenu, Win32API.SC_CLOSE, state);
            }, enabled, false);
        }

        public event EventHandler Completed;

        public bool IsSuccess { get; private set; }
        public bool IsCompleted { get; private set; }

        public LogFormatAction LogFormat { internal get; set; }

        public ActionMode Mode { get; set; }

        public List<Notification> Messages
        {
            // A new list is returned, so callers can hold or change it without touching the stored
            // collection.
            get { return new List<Notification>(this.collection); }
        }

        public bool IsShown { get; private set; }

        public void HandleResult()
        {
            Task.RefreshUI(this, () =>
            {
                // Success means no error item was collected, including items appended before this
                // call.
                this.IsSuccess = !this.collection.HasErrors;
                this.IsCompleted = true;
                this.UpdateProgress(100);

                var resultMessage = this.GetResultMessage(this.IsSuccess);
                var item = this.IsSuccess
                    ? Notification.CreateInfoItem(resultMessage, null, string.Empty)
                    : Notification.CreateErrorItem(resultMessage, null, string.Empty);

                // The result is stored as the last item, as info or error, so it also appears in
                // the message list.
                this.AppendMessage(item);

                this.SetTitle(resultMessage);
                this.EnableCloseButton(true);
                this.OnCompleted(EventArgs.Empty);
                this.SetResultMessage(resultMessage);

                if (!this.IsSuccess)
                {
                    // On failure the form grows by MoreDetailsHeight to reveal the message list
                    // and stays open.
                    this.SetMessagePanelVisible(this.expander.MoreDetailsHeight);
                }
                else
                {
                    this.AutoClose();
                }
            }, false);
        }

        private void AutoClose()
        {
            // With a 500 ms interval, the first tick only lowers countDown from 1 to 0; the second
            // tick, about one second in, stops the timer and sets DialogResult, which closes a
            // modally shown form.
            int countDown = 1;
            var timer = new Timer();
            timer.Interval = 500;
            timer.Tick += (o, e) =>
             {
                 if (countDown == 0)
                 {
                     timer.Enabled = false;
                     timer.Stop();
                     this.DialogResult = DialogResult.OK;
                 }

                 countDown--;
             };
            timer.Enabled = true;
            timer.Start();
        }

        public void UpdateProgress(int percent)
        {
            Task.RefreshUI(this, (value) =>
            {
                // Values above 100 are clamped to 100 before reaching the progress bar.
                if (value > 100)
                {
                    value = 100;
                }

                this.progressBar.Value = value;
            }, percent, false);
        }

        public void AppendMessage(Notification item, AppendMessageCallback callback = null)
        {
            this.collection.Put(item);
            // The item is stored before the UI changes, so Messages already includes it.
            this.UpdateUI(item);

            if (callback != null)
            {
                callback.Invoke(item);
            }
        }

        public void UpdateMessage(Notification item, AppendMessageCallback callback = null)
        {
            // Update returns the merged item, which the labels show, while the callback receives
            // the item as passed in.
            var mergedItem = this.collection.Update(item);
            this.UpdateUI(mergedItem);
            if (callback != null)
            {
                callback.Invoke(item);
            }
        }

        private void UpdateUI(Notification item)
        {
            Task.RefreshUI(this, (_item) =>
            {
                // Items without the UI parameter are only stored; a true flag updates status,
                // project and file labels, and false rebuilds header, result text and title from
                // the action's template.
                if (_item.Parameters.ContainsKey(Notification.UI))
                {
                    bool isForFile = _item.Get<bool>(Notification.UI, false);
                    if (isForFile)
                    {
                        this.lblIndicator.Text = _item.Get<string>(Notification.Status, null);
                        this.lblProjectName.Text = _item.Get<string>(Notification.Project, null);
                        this.lblFileName.Text = _item.Get<string>(Notification.File, null);
                    }
                    else
                    {
                        var pco = _item.Get<string>(Notification.Pco, string.Empty);
                        var action = _item.Get<ActionMode>(Notification.Action, ActionMode.Generic);
                        var defaultTitle = this.actions[action];
                        // Without a Pco value the template is filled with Translation.Files; with
                        // one, FilesFor is first formatted with that value and the result goes
                        // into the template.
                        var headerString = string.IsNullOrEmpty(pco)
                            ? string.Format(defaultTitle, Translation.Files)
                            : string.Format(defaultTitle, string.Format(Translation.FilesFor, pco));
                        this.lblHeader.Text = headerString;
                        this.lblResultMessage.Text = string.Format(defaultTitle, Translation.InProgress);
                        var titleFiles = string.Format(defaultTitle, Translation.Files);
                        // The title joins the action's files wording and the item's message with a
                        // dash.
                        this.SetTitle(string.Format("{0} - {1}", titleFiles, _item.Message));
                    }
                }
            }, item, false);
        }

        public void SetTitle(string message)
        {
            Task.RefreshUI(this, (_message) =>
            {
                this.Text = _message;
            }, message, false);
        }

        public void Terminate()
        {
            Task.RefreshUI(this, () =>
            {
                // Terminate marks the run failed but neither raises Completed nor closes the form.
                this.IsCompleted = true;
                this.IsSuccess = false;
                this.SetResultMessage(Translation.Terminated);
                this.EnableCloseButton(true);
            }, false);
        }

        private string GetResultMessage(bool isSuccess)
        {
            // Mode must be a key of actions; every ActionMode value added in OnShown is one.
            var title = this.actions[this.Mode];
            // generic action
            if (string.IsNullOrEmpty(title))
            {
                return isSuccess ? Translation.Success : Translation.Failed;
            }

            return string.Format(title, isSuccess ? Translation.Success : Translation.Failed);
        }

        private void SetResultMessage(string resultMessage)
        {
            this.resultPicture.Visible = true;
            this.lblResultMessage.Text = resultMessage;
            // IsSuccess must already be set, since it chooses the image here.
            this.resultPicture.Image = this.IsSuccess
                ? Properties.Resources.Success
                : Properties.Resources.Error;
        }

        private void SetMessagePanelVisible(int height)
        {
            // The height change is applied with layout suspended, then laid out once.
            this.SuspendLayout();
            this.Height += height;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void SetBarStyle(ProgressBarStyle progressBarStyle)
        {
            Task.RefreshUI(this, (_progressBarStyle) =>
            {
                this.progressBar.Style = _progressBarStyle;
            }, progressBarStyle, false);
        }

        protected virtual void OnCompleted(EventArgs e)
        {
            // Copying the handler to a local means a handler removed during the check can't leave
            // a null to invoke.
            var handler = this.Completed;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
