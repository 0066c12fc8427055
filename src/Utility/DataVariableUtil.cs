/*
 * Registers data variables in GlobalData by DVID and by logical name and looks them up by either
 * key, returning null for an unknown key.
 */
using SecsGem.Core;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Utility
{
    public class DataVariableUtil
    {
        /// <summary>
        /// Each dictionary is checked on its own, so the first variable registered under an id or a
        /// name stays and later ones are not added under that key.
        /// </summary>
        public static void Init(DataVariable dataVariable)
        {
            if (!GlobalData.DicIdDataVariable.ContainsKey(dataVariable.Id))
            {
                GlobalData.DicIdDataVariable.Add(dataVariable.Id, dataVariable);
            }
            if (!GlobalData.DicNameDataVariable.ContainsKey(dataVariable.LogicalName))
            {
                GlobalData.DicNameDataVariable.Add(dataVariable.LogicalName, dataVariable);
            }
        }

        public static DataVariable GetDataVariable(string name)
        {
            if (GlobalData.DicNameDataVariable.ContainsKey(name))
            {
                return GlobalData.DicNameDataVariable[name];
            }
            return null;
        }

        public static DataVariable GetDataVariable(int id)
        {
            if (GlobalData.DicIdDataVariable.ContainsKey(id))
            {
                return GlobalData.DicIdDataVariable[id];
            }
            return null;
        }

        public static bool IsContained(int dvid)
        {
            return GlobalData.DicIdDataVariable.ContainsKey(dvid);
        }
    }
}
