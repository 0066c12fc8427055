/*
 * Registers status variables in GlobalData by SVID and by logical name, looks them up by either
 * key and lists all SVIDs; an unknown key gives null.
 */
using System.Collections.Generic;
using System.Linq;
using SecsGem.Core;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Utility
{
   public class StatusVariableUtil
    {
        /// <summary>
        /// The id and name checks are separate, so the first variable under each key wins and a
        /// later one may be added under only one of them.
        /// </summary>
        public static void Init(StatusVariable statusVariable)
        {
            if (!GlobalData.DicIdStatusVariable.ContainsKey(statusVariable.Id))
            {
                GlobalData.DicIdStatusVariable.Add(statusVariable.Id, statusVariable);
            }
            if (!GlobalData.DicNameStatusVariable.ContainsKey(statusVariable.LogicalName))
            {
                GlobalData.DicNameStatusVariable.Add(statusVariable.LogicalName, statusVariable);
            }
        }

        public static StatusVariable GetStatusVariable(string name)
        {
            if (GlobalData.DicNameStatusVariable.ContainsKey(name))
            {
                return GlobalData.DicNameStatusVariable[name];
            }
            return null;
        }

        public static StatusVariable GetStatusVariable(int id)
        {
            if (GlobalData.DicIdStatusVariable.ContainsKey(id))
            {
                return GlobalData.DicIdStatusVariable[id];
            }
            return null;
        }

        /// <summary>
        /// Returns a copy of the SVIDs, so callers can change GlobalData while walking the list.
        /// </summary>
        public static List<int> GetAllIds()
        {
            return GlobalData.DicIdStatusVariable.Keys.ToList<int>();
        }

        public static bool IsContained(int svid)
        { 
            return GlobalData.DicIdStatusVariable.ContainsKey(svid);
        }
    }
}
