/*
 * Keeps the one progress dialog as static state that every caller shares. It is created with
 * CreateProgressBar, read through ProgressBar and dropped with ReleaseProgressBar. Show displays a
 * message box owned by that dialog's window.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using NotificationForm;

namespace LilliputManager
{
    public class DialogService
    {
        static private ProgressBarDialog progressBarDialog;

        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private DialogService()
        { }

        public static void CreateProgressBar(Form form = null, ActionMode mode = ActionMode.Generic)
        {
            progressBarDialog = new ProgressBarDialog(mode, form);
        }

        public static ProgressBarDialog ProgressBar
        {
            get
            {
                return progressBarDialog;
            }
        }

        /// <summary>
        /// Replaces the contents of the given list with the dialog's notifications, then drops the
        /// reference. The dialog is not closed here, so the caller closes it first.
        /// </summary>
        public static void ReleaseProgressBar(List<Notification> items = null)
        {
            if (items != null && progressBarDialog.Messages != null)
            {
                items.Clear();
                items.AddRange(progressBarDialog.Messages);
            }
            progressBarDialog = null;
        }

        /// <summary>
        /// Runs the message box on a new STA background thread, which waits in 10 ms steps for the
        /// dialog's window handle. Join blocks the caller until that thread ends, so result stays
        /// None unless the box has set it by then.
        /// </summary>
        public static DialogResult Show(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            var result = DialogResult.None;
            var thread = new Thread(() =>
                               {
                                   NotificationForm.Task.Wait(() => { return ProgressBar.UI.IsHandleCreated; }, 10);
                                   NotificationForm.Task.RefreshUI(ProgressBar.UI, () => { result = MessageBox.Show(ProgressBar.UI, message, string.Empty, buttons, icon); });
                               });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            thread.Join();
            return result;
        }
    }
}
