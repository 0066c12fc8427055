/*
 * Sets up a trace data collection from the host's request and replies with a TIACK byte. The
 * request is a list of five items. It holds the trace id, the sampling period text, the total
 * sample count, the number of samples per report, and a list of status variable ids. After
 * parsing, the request is checked against system limits, and then a trace report is stored for the
 * module.
 */
using System.Collections.Generic;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S2F23Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var tiackResult = SecsTIACCK.EveryThingCorrect;
            var listItem = secsMessage.Data as ListItem;
            // Only the first four items are null-checked here; the fifth is tested when it is cast
            // to a list.
            if (listItem == null || listItem.Count() < 5 || listItem.DataItems[0] == null ||
                listItem.DataItems[1] == null || listItem.DataItems[2] == null || listItem.DataItems[3] == null)
            {
                return createS2F24Message(secsMessage.Header, SecsTIACCK.Other);
            }
            var traceReportIDItem = listItem.DataItems[0];
            int traceReportId;
            if (!int.TryParse(traceReportIDItem.GetValue(), out traceReportId))
            {
                return createS2F24Message(secsMessage.Header, SecsTIACCK.Other);
            }
            var dsPerItem = listItem.DataItems[1];
            string dsPer = dsPerItem.GetString();

            // The period must be 6 or 8 digits; anything else gives InvalidPeriod.
            if (!checkDsPer(dsPer))
            {
                tiackResult = SecsTIACCK.InvalidPeriod;
                return createS2F24Message(secsMessage.Header, tiackResult);
            }
            int dsperInt = convertDsPer(dsPer);

            var totalSampleItem = listItem.DataItems[2];
            int totalSample;
            if (!int.TryParse(totalSampleItem.GetValue(), out totalSample))
            {
                return createS2F24Message(secsMessage.Header, SecsTIACCK.Other);
            }

            var reportGroupsizeItem = listItem.DataItems[3];            
            int reportGroupSize;
            if (!int.TryParse(reportGroupsizeItem.GetValue(), out reportGroupSize))
            {
                return createS2F24Message(secsMessage.Header, SecsTIACCK.Other);
            }

            // Every id must parse and name an existing status variable. The first one that does
            // not rejects the whole request with Other.
            var svids = new List<int>();
            var svidsItem = listItem.DataItems[4] as ListItem;
            if (svidsItem == null)
            {
                return createS2F24Message(secsMessage.Header, SecsTIACCK.Other);
            }
            for (int i = 0; i < svidsItem.Count();i++ )
            {
                var svidItem = svidsItem.DataItems[i];
                int svid;
                if (svidItem == null || !int.TryParse(svidItem.GetValue(), out svid))
                {
                    return createS2F24Message(secsMessage.Header, SecsTIACCK.Other);
                }
                var statusVariable = SecsGemDataUtil.GetStatusVariableById(moduleName,svid);
                if (statusVariable == null)
                {
                    tiackResult = SecsTIACCK.Other;
                    return createS2F24Message(secsMessage.Header, tiackResult);
                }
                svids.Add(svid);
            }
            // Missing settings give Other. Too many ids gives TooManySvids. A new trace id when
            // TraceMaxCount traces already exist gives NoMoreTracesAllowed.
            var settings = SecsGemDataUtil.GetSystemInfo(moduleName);
            if (settings == null)
            {
                tiackResult = SecsTIACCK.Other;
            }
            else if (svids.Count > settings.TraceSampleMax)
            {
                tiackResult = SecsTIACCK.TooManySvids;
            }
            else if (!SecsGemDataUtil.IsTraceReportContained(moduleName, traceReportId) && SecsGemDataUtil.GetTraceReportCount(moduleName) >= settings.TraceMaxCount)
            {
                tiackResult = SecsTIACCK.NoMoreTracesAllowed;
            }
            if (tiackResult == SecsTIACCK.EveryThingCorrect)
            {
                // A trace id already in use is replaced: the old trace is removed, which stops it.
                SecsGemDataUtil.RemoveTraceReport(moduleName, traceReportId);
                // The trace keeps the sender's device id along with the period in milliseconds
                // from convertDsPer.
                var traceReport = new TraceReport(moduleName, secsMessage.Header.DeviceId, traceReportId,
                    totalSample, dsperInt,
                    reportGroupSize, svids);
                SecsGemDataUtil.AddTraceReport(moduleName, traceReport);
            }
            return createS2F24Message(secsMessage.Header, tiackResult);
        }

        /// <summary>
        /// 时间长度是否为6位或者8位
        /// </summary>
        /// <param name="dsPer"></param>
        /// <returns></returns>
        private bool checkDsPer(string dsPer)
        {
            // Only the length and numeric form are checked; the parts are not range-checked here,
            // and convertDsPer adds them as given.
            if (dsPer == null || (dsPer.Length != 6 && dsPer.Length != 8))
            {
                return false;
            }
            long x=-1;
            if (long.TryParse(dsPer, out x))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// 把时间转化为毫秒值
        /// </summary>
        /// <param name="dsPer"></param>
        /// <returns></returns>
        private int convertDsPer(string dsPer)
        {
            // The text is read as hhmmss with an optional two-digit hundredths part.
            int hour = 0;
            var hourStr = dsPer.Substring(0, 2);
            int.TryParse(hourStr, out hour);
            int minute = 0;
            var minuteStr = dsPer.Substring(2, 2);
            int.TryParse(minuteStr, out minute);
            int second = 0;
            var secondStr = dsPer.Substring(4, 2);
            int.TryParse(secondStr, out second);
            int ms = 0;
            if (dsPer.Length == 8)
            {
                var msStr = dsPer.Substring(6, 2);
                int.TryParse(msStr, out ms);
            }
            // For example, "00013050" gives (0*60+1)*60+30 = 90 s, then 90*1000+50*10 = 90500 ms; the
            // last two digits are hundredths of a second.
            var sum = ((hour * 60 + minute) * 60 + second) * 1000 + ms * 10;
            // The result has a floor of 500 ms, so "000000" or "000010" both give 500.
            if (sum < 500)
            {
                sum = 500;
            }
            return sum;
        }

        private SecsMessage createS2F24Message(SecsMessageHeader secsMessageHeader, SecsTIACCK sp)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessageHeader);
            Item replyItem = new BinaryItem(new[] {(byte) (sp)});
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
