/*
 * Keeps reports in GlobalData.DicReport by RID and, through Add, Remove and Clear, keeps
 * GlobalData.EquipmentVariables.Reports in step with it.
 */
using SecsGem.Core;
using SecsGem.Core.Variables;
using System.Collections.Generic;
using System.Linq;

namespace SecsGem.Core.Utility
{
    public class ReportUtil
    {
        /// <summary>
        /// Only the dictionary is filled here, unlike Add, which also appends to the
        /// EquipmentVariables list.
        /// </summary>
        public static void Init(Report report)
        {
            if (!GlobalData.DicReport.ContainsKey(report.Id))
            {
                GlobalData.DicReport.TryAdd(report.Id, report);
            }
        }

        public static bool IsContained(int rpid)
        {
            return GlobalData.DicReport.ContainsKey(rpid);
        }


        public static Report GetReport(int id )
        {
            if (GlobalData.DicReport.ContainsKey(id))
            {
                return GlobalData.DicReport[id];
            }
            return null;
        }

        public static void Remove(int rpid)
        {
            if (GlobalData.DicReport.ContainsKey(rpid))
            {
                Report report;
                // The removed object itself is then taken out of the list, so the same instance
                // must be held in both collections.
                GlobalData.DicReport.TryRemove(rpid, out report);

                GlobalData.EquipmentVariables.Reports.Remove(report);
            } 
        }

        /// <summary>
        /// A report whose RID is already present is ignored, so neither collection gets a
        /// duplicate; EquipmentVariables must be set before this is called.
        /// </summary>
        public static void Add(Report report)
        {
            if (!GlobalData.DicReport.ContainsKey(report.Id))
            {
                GlobalData.DicReport.TryAdd(report.Id, report);
                GlobalData.EquipmentVariables.Reports.Add(report);
            } 
        }

        public static void Clear()
        {
            GlobalData.DicReport.Clear();
            GlobalData.EquipmentVariables.Reports.Clear(); 
        }

        public static List<int> GetAllIds()
        {
            return GlobalData.DicReport.Keys.ToList<int>();
        }
    }
}
