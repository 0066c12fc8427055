/*
 * Declares the callback signatures for handing a received or created SecsMessage to handlers, and
 * for remote commands with their transaction id, stream and function. The bool-returning handlers
 * give their caller a result; the void ones do not.
 */
using SecsGem.Core.Model;

namespace SecsGem.Core
{
    public class DelegateEvent
    {
        public delegate  bool JobMessageEventHandle(SecsMessage secsMessage);

        /// <summary>
        /// 远程控制: transactionId,stream,function,command
        /// </summary>
        public delegate void RemoteControlEventHandler(int transactionId, byte stream, byte function, RemoteCommand remoteCommand);
         

        /// <summary>
        /// Unlike the single-argument handlers, this one receives the transaction id separately,
        /// alongside the message.
        /// </summary>
        public delegate void MessageEventHander(int transactionId, SecsMessage secsMessage);

        /// <summary>
        /// Terminal Message Event
        /// </summary>
        public delegate bool TerminalMessageEventHandle(SecsMessage secsMessage);


        /// <summary>
        /// Sequence Control Event
        /// </summary>
        public delegate bool SequenceControlEventHandler(SecsMessage secsMessage);

        /// <summary>
        /// 创建消息
        /// </summary>
        public delegate void ObjectCreateEventHandle(SecsMessage secsMessage);


        /// <summary>
        /// 消息触发
        /// </summary>
        public delegate bool MessageTriggerEventHander(SecsMessage secsMessage);

        /// <summary>
        /// 收到接受数据事件
        /// </summary>
        public delegate void ReceiveSecsMessageEventHandle(SecsMessage secsMessage);
    }
}
