/*
 * Queues outgoing SECS messages and sends them from one background loop over a socket, waiting up
 * to T3 for a reply when a message asks for one. Messages offered while the channel is not
 * Communicating go to the spooling manager instead of the queue. SendBuildCommunication sends the
 * establish-communication message outside the queue and moves the channel to Communicating only
 * when its reply arrives. Replies come in from outside through AddReplyIntoDictionary, keyed by
 * transaction id, and WaitForReply polls that dictionary for them. A failed write, or an
 * unanswered message flagged TimeoutDisconnect, sets the state to DisConnected and raises
 * OnDisConnection.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Aitex.Core.Util;
using SecsGem.Core.EnumData; 
using SecsGem.Core.Encoder;
using SecsGem.Core.HSMS.Stream.Entity;
using SecsGem.Core.Spooling;
using SecsGem.Core.Utility;

namespace SecsGem.Core
{
    public class NetClientSender
    {
        #region Field

        /// <summary>
        /// Set from outside through the Socket property; until it is set the send loop only sleeps
        /// in 500 ms steps and leaves the queue untouched.
        /// </summary>
        private Socket _socket;

        private string _channelId;

        /// <summary>
        /// Read only through the private Timeout property by WaitForReply, so the queued-message
        /// wait and the establish-communication wait use the same value.
        /// </summary>
        private readonly int _timeout;

        /// <summary>
        /// 消息编码
        /// </summary>
        private SecsGem.Core.Encoder.MessageEncoder _messageEncoder = null;

        /// <summary>
        /// Cleared by Dispose; the send loop checks it once per pass, so a message already being
        /// sent or waited on finishes its pass first.
        /// </summary>
        private bool _threadRunning = false;

        /// <summary>
        /// The send loop peeks the head and removes it only once it is sent, answered, dropped or
        /// rotated to the back.
        /// </summary>
        private ConcurrentQueue<DataQueueEntity> _queue = new ConcurrentQueue<DataQueueEntity>();

        /// <summary>
        /// AddReplyIntoDictionary fills this and WaitForReply removes the entry it was waiting for,
        /// which consumes that reply.
        /// </summary>
        private ConcurrentDictionary<int, SecsMessage> _replyQueue = new ConcurrentDictionary<int, SecsMessage>();

        /// <summary>
        /// The message whose reply the send loop awaits. The establish-communication wait keeps its
        /// own message, so the two waits do not share this field.
        /// </summary>
        private SecsMessage _waitingReplyMessage = null;

        /// <summary>
        /// Volatile because the send loop and the establish-communication task write it while
        /// callers of AddIntoDataMessageQueue read it on other threads.
        /// </summary>
        private volatile ClientChannelState _clientChannelState;

        #endregion

        #region Property 

        /// <summary>
        /// Write-only; the sender neither creates nor closes the socket itself.
        /// </summary>
        public Socket Socket
        {
            set { this._socket = value; }
        }

        public string ChannelId { get => _channelId; set => _channelId = value; }

        private int Timeout
        {
            get { return _timeout; }
        }

        #endregion

        #region Event

        /// <summary>
        /// Raised with the channel id each time DisConnectedProc runs, which can happen once per
        /// failed write.
        /// </summary>
        public event EventHandler<string> OnDisConnection;

        /// <summary>
        /// Raised with the channel id when the establish-communication reply arrives.
        /// </summary>
        public event EventHandler<string> OnClientChannelCommunicating;

        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="T3"></param>
        /// <param name="encoder"></param> 
        public NetClientSender(int T3, SecsGem.Core.Encoder.MessageEncoder encoder)
        {
            _messageEncoder = encoder;
            _timeout = T3;
            // Must be true before the loop task starts, or SendData would leave its while loop on
            // the first check.
            _threadRunning = true;
            //线程开启           
            Task.Run(SendData);
        }

        #region Method 

        /// <summary>
        /// A message reaches the send queue only while the channel is Communicating; otherwise it
        /// is handed to the spooling manager and the entity built here is discarded.
        /// </summary>
        public void AddIntoDataMessageQueue(SecsMessage data)
        {
            DataQueueEntity dataQueueEntity = new DataQueueEntity();
            dataQueueEntity.SetSecsMessage(data);

            if (_clientChannelState != ClientChannelState.Communicating)
            {
                //进入缓存池
                Singleton<SpoolingManager>.Instance.Enqueue(data);
                return;
            }         

            _queue.Enqueue(dataQueueEntity);
        }

        /// <summary>
        /// Writes straight to the socket rather than through the queue, because
        /// AddIntoDataMessageQueue would spool the message while the channel is not yet
        /// Communicating. A write failure or no reply within T3 both end in DisConnectedProc; a
        /// reply in time leads to CommunicatingProc.
        /// </summary>
        public void SendBuildCommunication(SecsMessage data)
        {
            Task.Run(
               () =>
               {
                   SecsGem.Core.Utility.LogUtil.Info("事件报告CommunicationBuilder 发送中。。。");
                     

                   bool isSuccess = WriteSocket(data);
                   if (!isSuccess)
                   {
                       DisConnectedProc();
                   }
                   else
                   {
                       if (WaitForReply(data))
                       {
                           CommunicatingProc();
                       }
                       else
                       {
                           SecsGem.Core.Utility.LogUtil.Error(string.Format("TransactionId:{0} 消息等待恢复超时！", data.Header.TransactionId));

                           DisConnectedProc();
                       }
                   }
               }
           );
        }

        /// <summary>
        /// The count at the moment of the call; the send loop may change it right after.
        /// </summary>
        public int GetQueueCount()
        {
            return this._queue.Count;
        }

        /// <summary>
        /// Only the first reply stored for a transaction id is kept; another with the same id is
        /// ignored until WaitForReply removes the first. Link test responses are only logged at
        /// debug level, all other replies go to the host log as SML text.
        /// </summary>
        public void AddReplyIntoDictionary(int transactionId, SecsMessage secsMessage)
        {
            if (secsMessage.Header.SType == SType.LinkTestResponse)
            {
                SecsGem.Core.Utility.LogUtil.Debug("接收到HOST方 LinkTestResponse 数据");
            }
            else
            {
                SecsGem.Core.Utility.LogUtil.WriteHostInfo(SmlSerializationUtil.SerializeItemToString(secsMessage));
            }

            if (!_replyQueue.ContainsKey(transactionId))
            {
                _replyQueue.TryAdd(transactionId, secsMessage);
            }
        }

        #endregion

        /// <summary>
        /// Send loop. It runs until Dispose clears _threadRunning and sleeps while there is no
        /// socket or no message. An exception is logged and the loop carries on with the same head
        /// message.
        /// </summary>
        private void SendData()
        {
            while(this._threadRunning)
            {
                try
                {
                    //判断是不是可以发送数据的状态
                    if (_socket == null)
                    {                        
                        // No socket yet, so nothing can be sent; queued messages wait here.
                        Thread.Sleep(500);
                        continue;
                    }

                    if (_queue.Count == 0)
                    {
                        Thread.Sleep(50);
                        continue;
                    }

                    DataQueueEntity msgData = null;

                    //获取队列中的第一个数据,不退出队列
                    _queue.TryPeek(out msgData);
                    // The peek can still come back empty if the queue was emptied after the count
                    // check, for example by Dispose.
                    if (msgData == null)
                    {
                        //队列是空的那么过10ms再循环
                        Thread.Sleep(10);
                        continue;
                    }

                    // A message without a header cannot be encoded, so it is taken off.
                    if (msgData.GetSecsMessage().Header == null)
                    {
                        _queue.TryDequeue(out msgData);
                        continue;
                    }

                    //如果当前的通讯状态不是 ClientChannelState.Communicating 并且第一个数据不是数据消息，那么就把这个数据移除
                    if (this._clientChannelState != ClientChannelState.Communicating)
                    {
                        // While not Communicating, only data messages may still go out; a head of
                        // any other kind is dropped unsent.
                        if (msgData.GetSecsMessage().Header.SType != SType.DataMessage)
                        {
                            _queue.TryDequeue(out msgData);
                            continue;
                        }
                    }

                    // The head stays in the queue during the write and the wait, so after a failed
                    // write it is sent again once the 500 ms pause is over.
                    bool isSuccess = WriteSocket(msgData.GetSecsMessage());
                   
                    if (!isSuccess) //如果写入socket 发送数据失败那么就标记连接断开。
                    {
                        this.DisConnectedProc();

                        Thread.Sleep(500);
                        continue;
                    }

                    //如果当前的message需要等待回复
                    if (msgData.GetSecsMessage().Header.ReplyFlag)
                    {
                        //以下是需要等待回复的通讯流程
                        //设置等待回复的标识
                        _waitingReplyMessage = msgData.GetSecsMessage();

                        //等待回复
                        if (this.WaitForReply(_waitingReplyMessage))
                        {
                            //如果等到了回复那么就可以把这个冲队列中取走
                            _queue.TryDequeue(out msgData);
                        }
                        else
                        {
                            //如果需要等待回复并且对端没有回复，并且这个消息超时后需要断开连接
                            if (_waitingReplyMessage.TimeoutDisconnect)
                            {
                                //那么就移除这条数据
                                _queue.TryDequeue(out msgData);

                                // Every stored reply is discarded before the disconnect, so no
                                // reply from the broken session can answer a later wait.
                                this._replyQueue.Clear();

                                //获取到等待对方回复的超时内容，打印出来
                                SecsGem.Core.Utility.LogUtil.Error(string.Format("TransactionId:{0} 消息等待恢复超时！", _waitingReplyMessage.Header.TransactionId));

                                // Continuing here skips the spooling check below, so a message
                                // dropped this way is neither retried nor spooled.
                                this.DisConnectedProc();
                                continue;
                            }                            

                            //那么就把当前的数据出队列之后就把这个消息放到队列的末尾，一会儿继续发送
                            // The entity is rotated to the back of the queue, so other messages
                            // are sent before this one is retried.
                            msgData.SetRetryCount(msgData.GetRetryCount() + 1);

                            // Worked example, starting from a count of 0: a message whose reply
                            // never comes is re-queued with counts 1, 2 and 3; after the fourth
                            // unanswered send its count becomes 4, it is not put back and falls
                            // through to the spooling check.
                            _queue.TryDequeue(out msgData);

                            // Past three retries the message is not put back; it goes to spooling
                            // below.
                            if (msgData.GetRetryCount() <= 3)
                            {
                                _queue.Enqueue(msgData);
                            }
                        }

                        //不管发送成功还是没有发送成功，都要把等待回复的变量清空
                        _waitingReplyMessage = null;
                    }
                    else
                    {
                        //如果不等待回复那么就队列出队列 继续发送下一条数据
                        _queue.TryDequeue(out msgData);
                    }

                    //这种消息可以放到spooling 中
                    if (msgData.GetRetryCount() > 3)
                    {
                         // Reached only by an entity whose count passed 3; CheckNeedBackToSpooling
                         // decides whether it is spooled, and otherwise it is dropped.
                         SecsGem.Core.Utility.LogUtil.Error("由于重试的次数达到了3次，因此本次消息不在发送，开始进入spooling");

                        if (StreamFunctionUtil.CheckNeedBackToSpooling(msgData.GetSecsMessage()))
                        {
                            //进入缓存池
                            Singleton<SpoolingManager>.Instance.Enqueue(msgData.GetSecsMessage());
                        }
                    }

                    // A short pause between messages even when more are queued.
                    Thread.Sleep(10);
                }
                catch(Exception exp)
                {
                    SecsGem.Core.Utility.LogUtil.Error("当前发送线程发送数据异常", exp);
                }
            }
        }

        /// <summary>
        /// Returns false instead of throwing when encoding or Socket.Send fails, so every caller
        /// turns a send error into a disconnect. The message is logged as SML before encoding and
        /// the raw bytes after; link test requests are only logged at debug level.
        /// </summary>
        private bool WriteSocket(SecsMessage secsMessage)
        {
            if (secsMessage.Header.SType == SType.LinkTestRequest)
            {
                SecsGem.Core.Utility.LogUtil.Debug("发送 SxFy ：LinkTestRequest" );
            }
            else
            {
                SecsGem.Core.Utility.LogUtil.WriteEquipmentLog(SmlSerializationUtil.SerializeItemToString(secsMessage));
            }

            try
            {
                byte[] sendBuffer = this._messageEncoder.EncodeMessage(secsMessage);

                SecsGem.Core.Utility.LogUtil.WriteSendBuffer(sendBuffer);

                this._socket.Send(sendBuffer, SocketFlags.None);

                return true;
            }
            catch (Exception exp)
            {
                SecsGem.Core.Utility.LogUtil.Error("通过SOCKET 发送 ", exp);

                return false;
            }         
        }

        /// <summary>
        /// Stops the loop and empties the queue; the socket, the reply dictionary and already
        /// spooled messages are left as they are.
        /// </summary>
        public void Dispose()
        {
            this._threadRunning = false;
            while (this._queue.Count != 0)
            {
                DataQueueEntity dataQueueEntity;
                this._queue.TryDequeue(out dataQueueEntity);
            }
        }

        /// <summary>
        /// UpdateDisConnectState sets the same state without raising the event.
        /// </summary>
        private void DisConnectedProc()
        {
            this._clientChannelState = ClientChannelState.DisConnected;

            if (this.OnDisConnection != null)
            {
                this.OnDisConnection(this, this._channelId);
            }
        }

        /// <summary>
        /// Marks the channel disconnected without raising OnDisConnection, which makes
        /// AddIntoDataMessageQueue spool from then on.
        /// </summary>
        public void UpdateDisConnectState()
        {
            this._clientChannelState = ClientChannelState.DisConnected;
        }

        /// <summary>
        /// 等待回复，在T3时间内没有收到对端的回复那么就返回失败
        /// </summary>
        /// <returns></returns>
        private bool WaitForReply(SecsMessage waitingReplyMessage) 
        {
            // The polling task stops once the wait is over, so after a timeout it takes no later
            // reply.
            bool waiting = true;
            // Polls every 10 ms, so a T3 of 10000 ms allows about a thousand checks of the
            // dictionary.
            Task task = Task.Run(() => 
            {
                while (true)
                {
                    //等待结束
                    if (!Volatile.Read(ref waiting))
                    {
                        return;
                    }

                    //已收到回复消息
                    if (this._replyQueue.ContainsKey(waitingReplyMessage.Header.TransactionId))
                    {
                        SecsMessage msg = null;
                        // Removing the entry consumes the reply, so it cannot answer a later wait
                        // on the same transaction id.
                        this._replyQueue.TryRemove(waitingReplyMessage.Header.TransactionId, out msg);
                        return;
                    }
                    //配置文件中设置的时间Timeout后通讯仍然没有建立那么就返回失败了。
                    Thread.Sleep(10);
                }
            });

            // Timeout is T3 in milliseconds, as Task.Wait(int) takes. True means the reply arrived.
            bool replied = task.Wait(Timeout);//等待规定时间，然后判断等待的消息回复过来没有
            Volatile.Write(ref waiting, false);
            return replied;
        }

        /// <summary>
        /// After this, AddIntoDataMessageQueue queues messages instead of spooling them.
        /// </summary>
        private void CommunicatingProc()
        {
            this._clientChannelState = ClientChannelState.Communicating;

            //设置通讯成功
            if (this.OnClientChannelCommunicating != null)
            {
                this.OnClientChannelCommunicating(this, this._channelId);
            }
        }

        /// <summary>
        /// Matches on transaction id only and scans a moment-in-time snapshot of the queue, so a
        /// message dequeued right after the check is still reported as present.
        /// </summary>
        public bool CheckMessageIsInQueue(SecsMessage message)
        {
            DataQueueEntity tempData = _queue.FirstOrDefault(p => p.GetSecsMessage().Header.TransactionId == message.Header.TransactionId);
            //当前消息正在队列中
            if (tempData != null)
            {
                return true;
            }

            return false;
        }
    }
}
