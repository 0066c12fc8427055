/*
 * Samples a fixed set of status variables on a one-shot timer and sends the samples as S6F1 trace
 * reports in groups. The constructor arms the timer once. Each TickCallback reads the variables
 * into a shared buffer through BuildStatusVariables, sends and clears the buffer when a group is
 * full or the last sample is reached, and then re-arms the timer, so ticks do not overlap. After
 * the total sample count is reached, or when the tick body throws, the timer is stopped and the
 * trace is removed from SecsGemDataUtil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core
{
    public class TraceReport
    {
        private int _totalRecordCount;
        private int _interval;
        private List<int> _svids;
        private int _reportGroupSize;
        private Timer _timer;
        private string _moduleName;
        private ushort _deviceId;
        private List<Item> _statusVariableItems = new List<Item>();

        public int TraceId
        {
            get { return _traceId; }
            set { _traceId = value; }
        }

        private int _recordCount = 0;
        private int _traceId;

        public TraceReport(string moduleName, ushort deviceId, int traceId, int totalSample, int interval, int reportGroupSize, List<int> svids)
        {
            _traceId = traceId;
            _deviceId = deviceId;
            _totalRecordCount = totalSample;
            _interval = interval;
            _reportGroupSize = reportGroupSize;
            _moduleName = moduleName;
            // The id list is copied, so later changes to the caller's list do not affect the
            // trace.
            _svids = svids.ToList();
            // The due time is the interval with no period, so each tick must re-arm the timer
            // itself.
            _timer = new Timer(TickCallback, null, interval, Timeout.Infinite);
        }

        private void TickCallback(object o)
        {
            try
            {
                _recordCount++;
                Console.WriteLine(DateTime.Now.ToString(SecsGemDataUtil.GetSystemTimeFormat(_moduleName))+"   "+string.Format("*************************************************Record Count [{0}]*************************************************", _recordCount));
                BuildStatusVariables();
                // A group holds reportGroupSize samples of every variable: with a group size of 2
                // and 3 ids, a report goes out once the buffer reaches 6 items, and the final
                // sample sends whatever remains.
                if (_statusVariableItems.Count != 0 && ((_statusVariableItems.Count % (_reportGroupSize * _svids.Count) == 0) || _recordCount == _totalRecordCount))
                {
                    SecsMessage secsMessage = SecsSendMessageFactory.CreateS6F1TraceReportMessage(_deviceId, _moduleName, _traceId, _recordCount, _statusVariableItems);
                    if (secsMessage != null)
                    {
                        InnerOperation.DoOperation(_moduleName + SecsGemConstData.SendMessageOperation, secsMessage);
                        _statusVariableItems.Clear();
                    }
                }

                if (_recordCount >= _totalRecordCount)
                {
                    _timer.Change(Timeout.Infinite, Timeout.Infinite);
                    _timer.Dispose();
                    SecsGemDataUtil.RemoveTraceReport(_moduleName, _traceId);
                    return;
                }
                // With an interval of 0 the timer is not re-armed, so sampling ends after the
                // first tick unless that tick was already the last.
                if (_interval != 0)
                {
                    _timer.Change(_interval, Timeout.Infinite);
                }
            }
            catch (Exception exp)
            {
                // A failed tick ends the trace, so it is not left registered with a stopped timer.
                LogUtil.Error(string.Format("Trace {0} stopped", _traceId), exp);
                Stop();
                SecsGemDataUtil.RemoveTraceReport(_moduleName, _traceId);
            }
        }

        /// <summary>
        /// Stops the sampling timer; a trace that is removed, or replaced under its id, sends no
        /// more samples.
        /// </summary>
        public void Stop()
        {
            _timer.Dispose();
        }

        private void BuildStatusVariables()
        {
            for (int i = 0; i < _svids.Count; i++)
            {
                StatusVariable statusVariable = SecsGemDataUtil.GetStatusVariableById(_moduleName, _svids[i]);

                // A missing variable discards the whole unsent buffer, including earlier samples
                // and this tick's partial values.
                if (statusVariable == null)
                {
                    _statusVariableItems.Clear();
                    return;
                }
                _statusVariableItems.Add(statusVariable.Value);
            }
        }
    }
}
