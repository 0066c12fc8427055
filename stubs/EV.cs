// Stand-in for the host framework's events Aitex.Core.RT.Event (the framework can't be had):
// keeps the subscribed events and records what was notified.
using System.Collections.Concurrent;

namespace Aitex.Core.RT.Event
{
    public class EventItem
    {
        public string Source { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }

        public EventItem(string source, string name, string description)
        {
            Source = source;
            Name = name;
            Description = description;
        }
    }

    public static class EV
    {
        public static readonly ConcurrentDictionary<string, EventItem> Subscribed = new ConcurrentDictionary<string, EventItem>();
        public static readonly ConcurrentQueue<string> Notified = new ConcurrentQueue<string>();

        public static void Subscribe(EventItem item)
        {
            Subscribed[item.Name] = item;
        }

        public static void Notify(string name)
        {
            Notified.Enqueue(name);
        }
    }
}
