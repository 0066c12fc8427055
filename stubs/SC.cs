// Stand-in for the host framework's system configuration Aitex.Core.RT.SCCore.SC (the framework
// can't be had): an in-memory store that SetItemValue fills.
using System;
using System.Collections.Concurrent;

namespace Aitex.Core.RT.SCCore
{
    public static class SC
    {
        private static readonly ConcurrentDictionary<string, object> items = new ConcurrentDictionary<string, object>();

        public static bool ContainsItem(string name)
        {
            return items.ContainsKey(name);
        }

        public static string GetStringValue(string name)
        {
            object value;
            return items.TryGetValue(name, out value) && value != null ? value.ToString() : null;
        }

        public static T GetValue<T>(string name)
        {
            object value;
            if (!items.TryGetValue(name, out value) || value == null)
                return default(T);
            return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T));
        }

        public static void SetItemValue(string name, object value)
        {
            items[name] = value;
        }
    }
}
