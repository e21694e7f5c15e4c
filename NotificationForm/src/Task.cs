using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace NotificationForm
{
    /// <summary>
    /// Thread helpers: run an action on a control's thread, and poll until a condition holds.
    /// </summary>
    public static class Task
    {
        /// <summary>
        /// Runs the action on the control's thread; with isAsync the call returns without waiting.
        /// </summary>
        public static void RefreshUI(Control control, System.Action action, bool isAsync = false)
        {
            if (control.InvokeRequired)
            {
                if (isAsync)
                {
                    control.BeginInvoke(action);
                }
                else
                {
                    control.Invoke(action);
                }
            }
            else
            {
                action();
            }
        }

        public static void RefreshUI<T>(Control control, Action<T> action, T value, bool isAsync = false)
        {
            RefreshUI(control, () => action(value), isAsync);
        }

        /// <summary>
        /// Polls the condition every interval milliseconds; returns false when timeoutSeconds ran out
        /// before it held, true once it holds. Without a timeout it waits as long as it takes.
        /// </summary>
        public static bool Wait(Match match, int interval, double? timeoutSeconds = null)
        {
            var watch = Stopwatch.StartNew();
            while (!match())
            {
                if (timeoutSeconds.HasValue && watch.Elapsed.TotalSeconds >= timeoutSeconds.Value)
                {
                    return false;
                }
                Thread.Sleep(interval);
            }
            return true;
        }
    }
}
