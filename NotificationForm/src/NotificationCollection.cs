using System.Collections;
using System.Collections.Generic;

namespace NotificationForm
{
    /// <summary>
    /// The dialog's messages in arrival order. Update merges a result into the stored item with the
    /// same Token and keeps that item's parameters; an item whose token is not stored is added.
    /// </summary>
    public class NotificationCollection : IEnumerable<Notification>
    {
        private readonly List<Notification> items = new List<Notification>();

        public void Put(Notification item)
        {
            lock (items)
            {
                items.Add(item);
            }
        }

        public Notification Update(Notification item)
        {
            lock (items)
            {
                var stored = item.Token == null ? null : items.Find(o => o.Token == item.Token);
                if (stored == null)
                {
                    items.Add(item);
                    return item;
                }
                stored.Message = item.Message;
                stored.Type = item.Type;
                stored.ErrorCode = item.ErrorCode;
                stored.Description = item.Description;
                return stored;
            }
        }

        public bool HasErrors
        {
            get
            {
                lock (items)
                {
                    return items.Exists(o => o.Type == NotificationType.Error || o.Type == NotificationType.Fatal);
                }
            }
        }

        public IEnumerator<Notification> GetEnumerator()
        {
            lock (items)
            {
                return new List<Notification>(items).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
