/*
 * Holds spooled messages in a list bounded by a capacity taken from the FA.SpoolingCapability
 * setting, or 1000. Enque filters each message and appends it until the list is full; after that
 * it either rejects new messages or, when overwrite is on, replaces the oldest one in place, with
 * startIndex tracking where the oldest entry now sits. Dequeue returns messages oldest first,
 * unwinding any wrap, and a full ring becomes NotFull again. Both take a lock on the list, so
 * enqueue and dequeue from different threads do not interleave.
 */
using System;
using System.Collections.Generic;
using Aitex.Core.RT.SCCore;
using Aitex.Core.Util;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Spooling
{
    public enum SpoolingLoadState
    {
        NotFull,
        Full,
    }

    /// <summary>
    /// 存储数据的环
    /// </summary>
    public class SpoolingRing
    {
        private const int DEFAULT_SPOOLING_CAPABILITY = 1000;
        private const string stringSpoolingCapability = "FA.SpoolingCapability";

        /// <summary>
        /// A value of 0 from the setting makes Enque reject every message.
        /// </summary>
        private int spoolingCapability = DEFAULT_SPOOLING_CAPABILITY;

        private List<SecsMessage> spoolingRing;

        private SpoolingLoadState loadState;
        public SpoolingLoadState LoadState
        {
            get { return loadState; }
        }

        private bool overWriteSpool = false;

        /// <summary>
        /// Messages currently held; stays at capacity while overwriting, since a replaced message
        /// is not added.
        /// </summary>
        private int countActual;
        public int CountActual
        {
            get { return countActual; }
        }

        /// <summary>
        /// Messages accepted since the last reset, including those later overwritten; only the
        /// setter resets it.
        /// </summary>
        private int countTotal;
        public int CountTotal
        {
            get { return countTotal; }
            set { countTotal = value; }
        }

        public event EventHandler<string> OnQueueFull;

        /// <summary>
        /// Index of the oldest entry once the ring is full and overwriting; 0 at all other times.
        /// </summary>
        private int startIndex = 0;

        public SpoolingRing(bool overWriteSpool)
        {
            if (SC.ContainsItem(stringSpoolingCapability))
            {
                spoolingCapability = SC.GetValue<int>(stringSpoolingCapability);
            }

            // The list capacity only preallocates; the bound itself is enforced through loadState
            // in Enque.
            spoolingRing = new List<SecsMessage>(spoolingCapability);
            this.overWriteSpool = overWriteSpool;

            startIndex = 0;
        }

        /// <summary>
        /// 数据入队
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool Enque(SecsMessage message)
        {
            if (spoolingCapability == 0)
            {
                LogUtil.Error(string.Format(SpoolingCommonDefinePanel.logSpoolingCapablilitiesIsZero, message.Header.Stream, message.Header.Function));

                return false;
            }

            if (!CanBeEnqueued(message))
                return false;

            lock (spoolingRing)
            {
                if (loadState != SpoolingLoadState.Full)
                {
                    spoolingRing.Add(message);

                    // The message that fills the list is still stored and counted; only later ones
                    // see the Full state.
                    if (spoolingRing.Count >= spoolingCapability)
                    {
                        loadState = SpoolingLoadState.Full;

                        if (OnQueueFull != null)
                        {
                            OnQueueFull(this, SpoolingCommonDefinePanel.noneString);
                        }
                    }

                    countActual++;
                    countTotal++;

                    LogUtil.Info(string.Format(SpoolingCommonDefinePanel.logSpoolingMessageEnqueSuccess, message.Header.Stream, message.Header.Function, message.Header.TransactionId, countActual));
                }
                else
                {
                    if (overWriteSpool)
                    {
                        // startIndex wraps before the write, so with capacity 3, after writing
                        // slot 2 it holds 3 until the next overwrite resets it to 0 and writes
                        // slot 0.
                        if (startIndex >= spoolingCapability)
                        {
                            startIndex = 0;
                        }

                        spoolingRing[startIndex] = message;
                        startIndex++;
                        countTotal++;

                        LogUtil.Info(string.Format(SpoolingCommonDefinePanel.logSpoolingMessageEnqueSuccess, message.Header.Stream, message.Header.Function, message.Header.TransactionId, startIndex));
                    }
                    else
                    {
                        // Without overwrite, a full ring drops the new message and reports false.
                        LogUtil.Error(SpoolingCommonDefinePanel.logSpoolingMessageEnqueFail);

                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// 检查消息是否可以入队
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool CanBeEnqueued(SecsMessage message)
        {
            // Rejects stream 1, even function numbers and anything not a data message, in that
            // order; only then is the allow list consulted.
            if (message.Header.Stream == 1)
            {
                LogUtil.Error(string.Format(SpoolingCommonDefinePanel.logSpoolingStreamCanNeverSpool, message.Header.Stream, message.Header.Function));

                return false;
            }

            if (message.Header.Function % 2 == 0)
            {
                LogUtil.Error(string.Format(SpoolingCommonDefinePanel.logSpoolingPrimaryMessage, message.Header.Stream, message.Header.Function));

                return false;
            }

            if (message.Header.SType != EnumData.SType.DataMessage)
            {
                LogUtil.Error(SpoolingCommonDefinePanel.logSpoolingDataMessageOnly);

                return false;
            }
            else
            {
                string streamAllFunctions = string.Format(SpoolingCommonDefinePanel.secsStreamAllValue, message.Header.Stream);
                string streamAndFunction = string.Format(SpoolingCommonDefinePanel.secsStreamAndFunctionValue, message.Header.Stream, message.Header.Function);

                // An empty SpoolingStreamFunctions list allows every remaining stream and
                // function; otherwise the message needs either its stream-wide entry or its exact
                // stream-and-function entry.
                if (GlobalData.EquipmentVariables.SpoolingStreamFunctions.Count != 0)
                {
                    if (!GlobalData.EquipmentVariables.SpoolingStreamFunctions.Contains(streamAllFunctions)
                        && !GlobalData.EquipmentVariables.SpoolingStreamFunctions.Contains(streamAndFunction))
                    {
                        LogUtil.Error(string.Format(SpoolingCommonDefinePanel.logSpoolingStreamFunctionNotAllowed, message.Header.Stream, message.Header.Function));

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 数据出队
        /// </summary>
        /// <param name="countSpoolTransmit"></param>
        /// <returns></returns>
        public List<SecsMessage> Dequeue(int countSpoolTransmit)
        {
            int countTransmit = 0;

            List<SecsMessage> secsMessages = new List<SecsMessage>();

            lock (spoolingRing)
            {
                // A count of 0, or one at least the list size, takes every held message.
                if (countSpoolTransmit == 0 || countSpoolTransmit >= spoolingRing.Count)
                {
                    countTransmit = countActual;
                }
                else
                {
                    countTransmit = countSpoolTransmit;
                }

                if (loadState == SpoolingLoadState.Full)
                {
                    // Entries from startIndex to the end are the oldest, so they are taken before
                    // the wrapped ones at the front. Example, capacity 5, list [F,G,C,D,E] with
                    // startIndex 2: Dequeue(0) takes C,D,E then F,G; Dequeue(2) takes C,D, leaving
                    // [F,G,E], which the else branch rotates to [E,F,G].
                    int countToEnd = countActual - startIndex;
                    int countSurplus = 0;
                    if (countToEnd < countTransmit)
                    {
                        countSurplus = countTransmit - countToEnd;

                        secsMessages.AddRange(spoolingRing.GetRange(startIndex, countToEnd));

                        spoolingRing.RemoveRange(startIndex, countToEnd);

                        secsMessages.AddRange(spoolingRing.GetRange(0, countSurplus));

                        spoolingRing.RemoveRange(0, countSurplus);

                        countActual = spoolingRing.Count;
                    }
                    else
                    {
                        secsMessages.AddRange(spoolingRing.GetRange(startIndex, countTransmit));
                        spoolingRing.RemoveRange(startIndex, countTransmit);
                        countActual = spoolingRing.Count;

                        // Moves the entries before startIndex behind the rest, so the remaining
                        // list is oldest first and startIndex can be reset to 0.
                        var messagesBeforeStart = spoolingRing.GetRange(0, startIndex);
                        spoolingRing.RemoveRange(0, startIndex);
                        spoolingRing.AddRange(messagesBeforeStart);
                    }

                    startIndex = 0;
                    // After any dequeue from a full ring there is room again, so appends resume.
                    loadState = SpoolingLoadState.NotFull;
                }
                else
                {
                    // Not full means no wrap, so the oldest messages are at the front.
                    secsMessages.AddRange(spoolingRing.GetRange(0, countTransmit));
                    spoolingRing.RemoveRange(0, countTransmit);
                    countActual = spoolingRing.Count;
                }
            }

            return secsMessages;
        }
    }
}
