using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NotificationForm
{
    /// <summary>
    /// The details area below the progress dialog: a "More details" toggle that shows or hides the
    /// list of the owner's messages, and a button that saves them as a log file.
    /// </summary>
    public class MessageListExpander : UserControl
    {
        private NotificationUI owner;
        private CheckBox toggle;
        private Button saveLog;
        private ListView list;

        public MessageListExpander(NotificationUI owner)
        {
            this.owner = owner;
            // The designed size of the owner's messageListPanel; the anchors keep the margins
            // when the panel is scaled.
            this.Size = new Size(579, 340);
            this.toggle = new CheckBox { Appearance = Appearance.Button, Location = new Point(20, 8), Size = new Size(100, 23) };
            this.saveLog = new Button { Location = new Point(456, 8), Size = new Size(100, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.list = new ListView { View = View.Details, FullRowSelect = true, Location = new Point(20, this.MoreDetailsHeight + 8), Size = new Size(536, this.MessageListHeight - 8), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            this.list.Columns.Add(string.Empty, 250);
            this.list.Columns.Add(string.Empty, 80);
            this.list.Columns.Add(string.Empty, 200);
            this.toggle.CheckedChanged += (o, e) =>
            {
                if (this.IsExpanded)
                {
                    this.FillList();
                }

                var handler = this.Expanded;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
            this.saveLog.Click += (o, e) => this.SaveLog();
            this.Controls.AddRange(new Control[] { this.toggle, this.saveLog, this.list });
        }

        public event EventHandler Expanded;

        public bool IsExpanded
        {
            get { return this.toggle.Checked; }
        }

        /// <summary>
        /// Height of the toggle row, shown when a run fails.
        /// </summary>
        public int MoreDetailsHeight
        {
            get { return 36; }
        }

        /// <summary>
        /// Height of the message list below the toggle row, shown while expanded.
        /// </summary>
        public int MessageListHeight
        {
            get { return 300; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Texts are read here, on the dialog's thread, which carries the chosen culture.
            this.toggle.Text = Translation.MoreDetails;
            this.saveLog.Text = Translation.SaveLog;
            this.saveLog.Enabled = this.owner.LogFormat != null;
            this.list.Columns[0].Text = Translation.Message;
            this.list.Columns[1].Text = Translation.ErrorCode;
            this.list.Columns[2].Text = Translation.Description;
        }

        private void FillList()
        {
            this.list.Items.Clear();
            foreach (var item in this.owner.Messages)
            {
                this.list.Items.Add(new ListViewItem(new[] { item.Message, Convert.ToString(item.ErrorCode), item.Description }));
            }
        }

        private void SaveLog()
        {
            using (var dialog = new SaveFileDialog { Filter = "Log (*.log)|*.log|All files (*.*)|*.*", FileName = "log.log" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(dialog.FileName, this.owner.LogFormat(this.owner.Messages));
                }
            }
        }
    }
}
