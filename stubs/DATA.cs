// Stand-in for the host framework's data center Aitex.Core.RT.DataCenter.DATA (the framework
// can't be had): keeps the getters by name; the host's data center polls them.
using System;
using System.Collections.Concurrent;

namespace Aitex.Core.RT.DataCenter
{
    public static class DATA
    {
        private static readonly ConcurrentDictionary<string, Func<object>> getters = new ConcurrentDictionary<string, Func<object>>();

        public static void Subscribe(string name, Func<object> getter)
        {
            getters[name] = getter;
        }
    }
}
