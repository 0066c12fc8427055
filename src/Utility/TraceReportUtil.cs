/*
 * Tracks active trace reports in GlobalData.DicTraceReport by TraceId.
 */
using System.Collections.Generic;
using SecsGem.Core;

namespace SecsGem.Core.Utility
{
    public class TraceReportUtil
    {
        /// <summary>
        /// A report whose TraceId is already present is ignored, so the first one stays.
        /// </summary>
        public static void Add(TraceReport traceReport)
        {
            if (!GlobalData.DicTraceReport.ContainsKey(traceReport.TraceId))
            {
                GlobalData.DicTraceReport.TryAdd(traceReport.TraceId, traceReport);
            }
        }

        public static bool IsContained(int traceId)
        {
            return GlobalData.DicTraceReport.ContainsKey(traceId);
        }

        public static int GetCount()
        {
            return GlobalData.DicTraceReport.Count;
        }

        /// <summary>
        /// Removing an unknown TraceId does nothing.
        /// </summary>
        public static void Remove(int traceId)
        {
            TraceReport traceReport;
            GlobalData.DicTraceReport.TryRemove(traceId, out traceReport);
        }
    }
}
