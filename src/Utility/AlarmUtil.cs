/*
 * Keeps alarms in the two GlobalData dictionaries, one keyed by ALID and one by logical name, and
 * reads and toggles their Enabled flags through the id dictionary. Both are plain Dictionary
 * instances shared by every caller.
 */
using SecsGem.Core;
using SecsGem.Core.Variables;
using System.Collections.Generic;
using System.Linq;

namespace SecsGem.Core.Utility
{
    public class AlarmUtil
    {
        /// <summary>
        /// Each dictionary is checked on its own, so the first alarm registered under an id or a
        /// name wins, and a later alarm that repeats only the name is still added by id.
        /// </summary>
        public static void Init(AlarmVariable alarmVariable)
        {
            if (!GlobalData.DicIdAlarm.ContainsKey(alarmVariable.Id))
            {
                GlobalData.DicIdAlarm.Add(alarmVariable.Id, alarmVariable);
            }
            if (!GlobalData.DicNameAlarm.ContainsKey(alarmVariable.LogicalName))
            {
                GlobalData.DicNameAlarm.Add(alarmVariable.LogicalName, alarmVariable);
            }
        }

        public static AlarmVariable GetAlarm(string name)
        {
            if (GlobalData.DicNameAlarm.ContainsKey(name))
            {
                return GlobalData.DicNameAlarm[name];
            }
            return null;
        }

        public static AlarmVariable GetAlarm(int id)
        {
            if (GlobalData.DicIdAlarm.ContainsKey(id))
            {
                return GlobalData.DicIdAlarm[id];
            }
            return null;
        }

        /// <summary>
        /// The keys are copied first so the loop walks a fixed list; an id whose lookup returns
        /// null is skipped.
        /// </summary>
        public static void EnabledAllAlarm(bool enabled)
        {
            List<int> listIds = GlobalData.DicIdAlarm.Keys.ToList();
            foreach (var item in listIds)
            {
                AlarmVariable variable = GetAlarm(item);
                if (variable != null)
                {
                    variable.Enabled = enabled;
                }
            }
        }

        public static bool IsContained(int id)
        {
            return GlobalData.DicIdAlarm.ContainsKey(id);
        }

        public static List<int> GetAllIds()
        {
            return GlobalData.DicIdAlarm.Keys.ToList<int>();
        }

        /// <summary>
        /// 获取所有允许上传的alarmid
        /// </summary>
        public static List<int> GetAllEnabledAlramIds()
        {
            // Example: alarms 1, 2 and 3 with only 2 disabled give [1, 3]; with no alarms the list
            // is empty.
            List<int> enabledIds = new List<int>();

            List<int> listIds = GlobalData.DicIdAlarm.Keys.ToList<int>();
            for (int i = 0; i < listIds.Count; i++)
            {
                int id = listIds[i];

                AlarmVariable alarm = GetAlarm(id); 

                if (alarm !=null && alarm.Enabled)
                {
                    enabledIds.Add(id);
                }                

            }
           
            return enabledIds;
        }
    }
}
