/*
 * Decides when outgoing messages are held in a SpoolingRing and how held messages are later sent.
 * Initialiize builds the ring from settings and publishes status values and events; SetActive and
 * SetInActive switch the state that Enqueue requires before storing anything. StartTransmit
 * launches a background task that drains the ring through GlobalData.NetSender one message at a
 * time, while Purge and DisableSpooling discard the ring's contents. isEnabled and spoolingState
 * are read by that task on its own thread, so turning spooling off or back to Active ends it.
 */
using Aitex.Core.RT.DataCenter;
using Aitex.Core.RT.Event;
using Aitex.Core.RT.SCCore;
using SecsGem.Core.SecsEnumData;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SecsGem.Core.Spooling
{
    public enum SpoolingState
    {
        InActive,
        Active
    }

    public class SpoolingManager
    {
        private const string eventSpoolingActivated = "SpoolingActivated";
        private const string eventSpoolingDeactivated = "SpoolingDeactivated";

        /// <summary>
        /// Starts as InActive, the enum default; only SetActive, which requires isEnabled, moves it
        /// to Active.
        /// </summary>
        private SpoolingState spoolingState;
        public SpoolingState State
        {
            get { return spoolingState; }
        }

        private bool isEnabled;
        public bool IsEnabled
        {
            get { return isEnabled; }
        }

        /// <summary>
        /// Year 1, the default DateTime, marks a time as unset; the SVIDs below report noneString
        /// for it.
        /// </summary>
        private DateTime spoolActivateTime;
        private DateTime spoolDeactivateTime;

        private SpoolingRing spoolingRing;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialiize()
        {
            // Overwrite stays off unless the setting exists and equals enableString exactly; it
            // decides whether a full ring replaces its oldest entries or rejects new ones.
            bool overwriteSpool = false;
            if (SC.ContainsItem(SVID.FA_SpoolOverWrite))
            {
                string overwrite = SC.GetStringValue(SVID.FA_SpoolOverWrite);
                overwriteSpool = (overwrite == SpoolingCommonDefinePanel.enableString);
            }

            // The other members use spoolingRing, which is only created here, so this method has
            // to run before them.
            spoolingRing = new SpoolingRing(overwriteSpool);
            spoolingRing.OnQueueFull += SpoolingRing_OnQueueFull;

            RegisterSVID();
            RegisterEvents();
        }



        /// <summary>
        /// spoolingRing队列以满
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpoolingRing_OnQueueFull(object sender, string e)
        {
            // The moment the ring fills is reported as the spool stop time, although the state
            // stays Active.
            spoolDeactivateTime = DateTime.Now;
        }

        /// <summary>
        /// 注册SVID
        /// </summary>
        private void RegisterSVID()
        {
            // Each SVID is a callback, so values are read at query time rather than copied now.
            DATA.Subscribe(SVID.SpoolCountActual, () => { return (spoolingRing.CountActual.ToString()); });
            DATA.Subscribe(SVID.SpoolCountTotal, () => { return (spoolingRing.CountTotal.ToString()); });
            DATA.Subscribe(SVID.SpoolState, () => { return (spoolingState.ToString()); });
            DATA.Subscribe(SVID.SpoolStartTime, () =>
            {
                if (spoolActivateTime.Year != default(DateTime).Year)
                {
                    return (spoolActivateTime.ToString(SpoolingCommonDefinePanel.formatTimeYYMMDDHHMMSS));
                }
                return (SpoolingCommonDefinePanel.noneString);
            });
            DATA.Subscribe(SVID.SpoolStopTime, () =>
            {
                if (spoolDeactivateTime.Year != default(DateTime).Year)
                {
                    return (spoolDeactivateTime.ToString(SpoolingCommonDefinePanel.formatTimeYYMMDDHHMMSS));
                }
                return (SpoolingCommonDefinePanel.noneString);
            });

            if (SC.ContainsItem(SVID.FA_SpoolEnable))
            {
                isEnabled = SC.GetValue<bool>(SVID.FA_SpoolEnable);
            }

            if (SC.ContainsItem(SVID.FA_SpoolStreamAndFunction))
            {
                // Batch size for one transmit request; 0 means the whole ring is sent.
                countSpoolTransmit = SC.GetValue<int>(SVID.FA_SpoolStreamAndFunction);
            }

            DATA.Subscribe(SVID.SpoolEnable, () => { return isEnabled; });
        }

        /// <summary>
        /// 初始化时注册事件
        /// </summary>
        private void RegisterEvents()
        {
            EV.Subscribe(new EventItem(SpoolingCommonDefinePanel.eventManualSpooling, eventSpoolingActivated, SpoolingCommonDefinePanel.eventActiveComment));
            EV.Subscribe(new EventItem(SpoolingCommonDefinePanel.eventManualSpooling, eventSpoolingDeactivated, SpoolingCommonDefinePanel.eventInactiveComment));
        }

        /// <summary>
        /// 开启打包
        /// </summary>
        public void EnableSpooling()
        {
            isEnabled = true;
            SC.SetItemValue(SVID.FA_SpoolEnable, isEnabled);
        }

        private int countSpoolTransmit = 0;

        private bool IsSpoolTransmitting = false;

        private readonly object transmitLock = new object();
        /// <summary>
        /// 关闭打包
        /// </summary>
        public void DisableSpooling()
        {
            isEnabled = false;
            // Dequeue(0) takes every message and the returned list is dropped, so disabling
            // discards the spool and resets its counters and times.
            spoolingRing.Dequeue(0);

            spoolActivateTime = default(DateTime);
            spoolDeactivateTime = default(DateTime);

            spoolingRing.CountTotal = 0;

            SC.SetItemValue(SVID.FA_SpoolEnable, isEnabled);
        }

        /// <summary>
        /// 收到消息入队
        /// </summary>
        /// <param name="message"></param>
        public void Enqueue(SecsMessage message)
        {
            // Messages arriving while inactive or disabled are ignored here, not stored.
            if (isEnabled && spoolingState == SpoolingState.Active)
            {
                spoolingRing.Enque(message);
            }
        }

        /// <summary>
        /// 激活为打包状态
        /// </summary>
        public void SetActive()
        {
            // When disabled the call has no effect: no state change and no event.
            if (isEnabled)
            {
                spoolActivateTime = DateTime.Now;
                spoolDeactivateTime = default(DateTime);
                spoolingState = SpoolingState.Active;
                EV.Notify(eventSpoolingActivated);
            }
        }

        /// <summary>
        /// 未激活为未打包状态
        /// </summary>
        public void SetInActive()
        {
            // Unlike SetActive, this runs even when spooling is disabled, and it leaves the stop
            // time untouched.
            spoolActivateTime = default(DateTime);
            spoolingState = SpoolingState.InActive;
            EV.Notify(eventSpoolingDeactivated);
        }

        /// <summary>
        /// 清空spool
        /// </summary>
        public void Purge()
        {
            // Removes all spooled messages without sending them; CountTotal is kept, unlike in
            // DisableSpooling.
            spoolingRing.Dequeue(0);
        }

        /// <summary>
        /// 开始传输
        /// </summary>
        /// <returns></returns>
        public SecsRSDA StartTransmit()
        {
            // Only one transmit task may run; the check and the flag are one step under the lock.
            lock (transmitLock)
            {
                // A second request while a task runs is refused rather than queued, and an empty
                // ring is refused before any task starts.
                if (IsSpoolTransmitting)
                {
                    return (SecsRSDA.DeniedTryLater);
                }

                if (spoolingRing.CountActual == 0)
                {
                    return SecsRSDA.DeniedDataNotExist;
                }

                IsSpoolTransmitting = true;
            }

            // The flag is already set under the lock, so a request arriving before the task starts
            // is still refused; the task clears it when it ends.
            Task.Run(new Action(StartTransmitTask));
            return (SecsRSDA.OK);
        }

        /// <summary>
        /// Sends spooled messages in order, keeping at most one of them in the sender queue at a
        /// time. Example with countSpoolTransmit 3 and five messages spooled: three are dequeued,
        /// the first is sent, the second and third follow as each predecessor leaves the queue,
        /// then the loop stops with two left in the ring for a later request.
        /// </summary>
        private void StartTransmitTask()
        {
            List<SecsMessage> messages = null;
            SecsMessage preMessage = null;

            bool isBatchTaken = false;
            IsSpoolTransmitting = true;

            while (isEnabled)
            {
                // If spooling became Active again, the unsent rest of the batch goes back to the
                // end of the ring and sending stops; the message already handed to the sender is
                // not put back.
                if (spoolingState == SpoolingState.Active)
                {
                    if (messages != null && messages.Count != 0)
                    {
                        foreach (SecsMessage message in messages)
                        {
                            spoolingRing.Enque(message);
                        }
                    }
                    break;
                }

                int countDataMessages = spoolingRing.CountActual;
                if (countDataMessages == 0 && (messages == null || messages.Count == 0))
                {
                    break;
                }

                if (messages == null || messages.Count == 0)
                {
                    // With a fixed batch size, one request sends one batch; with 0, the loop keeps
                    // taking whatever has arrived until the ring is empty.
                    if (countSpoolTransmit != 0 && isBatchTaken)
                    {
                        break;
                    }
                    else if ((!isBatchTaken && countSpoolTransmit != 0) || countSpoolTransmit == 0)
                    {
                        messages = spoolingRing.Dequeue(countSpoolTransmit);
                        if (messages.Count == 0)
                        {
                            break;
                        }

                        isBatchTaken = true;

                        preMessage = messages[0];

                        messages.RemoveAt(0);

                        GlobalData.NetSender.AddIntoDataMessageQueue(preMessage);
                    }
                }
                else
                {
                    if (preMessage == null && messages.Count != 0)
                    {
                        preMessage = messages[0];

                        messages.RemoveAt(0);

                        GlobalData.NetSender.AddIntoDataMessageQueue(preMessage);
                    }
                    else if (preMessage != null)
                    {
                        // Polls every 10 ms until CheckMessageIsInQueue reports the last queued
                        // message gone before handing over the next.
                        if (!GlobalData.NetSender.CheckMessageIsInQueue(preMessage))
                        {
                            preMessage = messages[0];

                            messages.RemoveAt(0);

                            GlobalData.NetSender.AddIntoDataMessageQueue(preMessage);
                        }
                    }
                }
                Thread.Sleep(10);
            }

            // Cleared on every exit path, including when isEnabled turns false mid-loop, so a new
            // StartTransmit can run.
            IsSpoolTransmitting = false;
        }
    }
}
