/*
 * Lists notification severities; ProgressBarDialog has Trace to Fatal helpers for each.
 */
namespace NotificationForm {
    public enum NotificationType {
        Trace,
        Info,
        Warn,
        Error,
        Fatal
    }
}
