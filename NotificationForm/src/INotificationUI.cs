/*
 * Defines the contract for a notification window: reporting progress, appending or updating
 * Notification entries with an optional callback, setting the title, handling the result,
 * terminating, and exposing completion and success state. It also declares the delegates for log
 * formatting, per-item callbacks and parameterless UI actions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NotificationForm
{
    public delegate string LogFormatAction(List<Notification> items);
    public delegate void AppendMessageCallback(Notification item);
    public delegate void HandleUIAction();
    /// <summary>
    /// Unlike the public delegates above, this one has internal access, so it can only be used
    /// inside this assembly.
    /// </summary>
    delegate void AppendMessageAction(Notification item, AppendMessageCallback callback);
    public interface INotificationUI
    {
        event System.EventHandler Completed;
        bool IsSuccess { get; }
        bool IsCompleted { get; }
        LogFormatAction LogFormat { set; }
        ActionMode Mode { get; set; }
        List<Notification> Messages { get; }
        void HandleResult();
        void UpdateProgress(int percent);
        void AppendMessage(Notification item, AppendMessageCallback callback = null);
        void UpdateMessage(Notification item, AppendMessageCallback callback = null);
        void SetTitle(string message);
        void Terminate();
    }
}
