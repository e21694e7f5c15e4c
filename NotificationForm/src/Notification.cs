/*
 * Describes one message of the progress dialog and builds it. Each instance gets an increasing Id,
 * shared across the process, when it is constructed. The factory methods fill Token, Message,
 * Type, ErrorCode and Description, while Parameters starts empty and is filled later through Set
 * and read back through Get. A message built without a token (CreateItem and the variants without
 * WithToken) can never be found by a later update, so it stays its own entry.
 */
using System.Collections.Generic;
using System.Threading;

namespace NotificationForm
{
    /// <summary>
    /// One message of the progress dialog. The Token ties a result to the item it updates; the
    /// Parameters carry what the dialog and its callers attach (see the keys below).
    /// </summary>
    public class Notification
    {
        /// <summary>
        /// Shared key names for Parameters, so the code that sets a value and the code that reads
        /// it spell the key the same way.
        /// </summary>
        public const string UI = "UI";
        public const string Status = "Status";
        public const string Project = "Project";
        public const string File = "File";
        public const string Pco = "Pco";
        public const string Action = "Action";
        public const string FilePath = "FilePath";

        /// <summary>
        /// Last Id handed out, shared by all instances; it starts at 0, so the first message gets
        /// Id 1.
        /// </summary>
        private static long lastId;

        public Notification()
        {
            // Interlocked keeps Ids distinct when messages are created on several threads at once.
            Id = Interlocked.Increment(ref lastId);
            Parameters = new Dictionary<string, object>();
            // Empty rather than null by default; the factory methods overwrite it with their
            // description argument, which itself defaults to empty.
            Description = string.Empty;
        }

        public long Id { get; private set; }
        public string Token { get; set; }
        public string Message { get; set; }
        public NotificationType Type { get; set; }
        public int? ErrorCode { get; set; }
        public string Description { get; set; }
        public Dictionary<string, object> Parameters { get; private set; }

        /// <summary>
        /// Returns defaultValue when the key is missing, the stored value is null, or the value is
        /// not a T. For example, a boxed int 5 read as Get&lt;long&gt;(key, 0) gives 0, since a
        /// boxed int is not a long.
        /// </summary>
        public T Get<T>(string key, T defaultValue)
        {
            object value;
            if (Parameters.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Adds the key or replaces its value; a null value is stored, but Get then returns the
        /// default.
        /// </summary>
        public void Set(string key, object value)
        {
            Parameters[key] = value;
        }

        /// <summary>
        /// Every factory ends here; with a null token, the collection's Update cannot merge a later
        /// result into this item.
        /// </summary>
        public static Notification CreateItemWithToken(string token, string message, NotificationType type, int? errorCode = null, string description = "")
        {
            return new Notification { Token = token, Message = message, Type = type, ErrorCode = errorCode, Description = description };
        }

        public static Notification CreateItem(string message, NotificationType type, int? errorCode = null, string description = "")
        {
            return CreateItemWithToken(null, message, type, errorCode, description);
        }

        public static Notification CreateTraceItem(string message, int? errorCode = null, string description = "")
        {
            return CreateItem(message, NotificationType.Trace, errorCode, description);
        }

        public static Notification CreateTraceItemWithToken(string token, string message, int? errorCode = null, string description = "")
        {
            return CreateItemWithToken(token, message, NotificationType.Trace, errorCode, description);
        }

        public static Notification CreateInfoItem(string message, int? errorCode = null, string description = "")
        {
            return CreateItem(message, NotificationType.Info, errorCode, description);
        }

        public static Notification CreateInfoItemWithToken(string token, string message, int? errorCode = null, string description = "")
        {
            return CreateItemWithToken(token, message, NotificationType.Info, errorCode, description);
        }

        public static Notification CreateWarnItemWithToken(string token, string message, int? errorCode = null, string description = "")
        {
            return CreateItemWithToken(token, message, NotificationType.Warn, errorCode, description);
        }

        public static Notification CreateErrorItem(string message, int? errorCode = null, string description = "")
        {
            return CreateItem(message, NotificationType.Error, errorCode, description);
        }

        public static Notification CreateErrorItemWithToken(string token, string message, int? errorCode = null, string description = "")
        {
            return CreateItemWithToken(token, message, NotificationType.Error, errorCode, description);
        }
    }
}
