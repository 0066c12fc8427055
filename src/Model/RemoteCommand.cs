/*
 * Plain data holders for a remote command: its name, code and parameters, where each parameter
 * carries either one value or an array of values.
 */
using System.Collections.Generic;

namespace SecsGem.Core.Model
{
    public class RemoteCommand
    {
        public string CommandName { get; set; }

        public int CommandCode { get; set; }

        public List<ItemParameter> Parameters { get; set; }
    }

    public class RemoteCommandReply
    {
            
    }

    public class ItemParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsArray { get; set; }
        public object[] Values { get; set; }
    }
}
