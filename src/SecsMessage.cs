/*
 * Pairs a message header with its data item and a timeout-disconnect flag. All three are set once
 * by the constructor and exposed only through getters, so a message's fields cannot be reassigned
 * after it is built.
 */
using System.Diagnostics;

namespace SecsGem.Core
{
    public class SecsMessage
    {
        /// <summary>
        /// Header 头
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly SecsMessageHeader header;

        /// <summary>
        /// Header 头
        /// </summary>
        public SecsMessageHeader Header
        {
            get
            {
                return header;
            }
        }

        /// <summary>
        /// Data 数据
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly SecsGem.Core.ItemModel.Item data;

        /// <summary>
        /// Data 数据
        /// </summary>
        public SecsGem.Core.ItemModel.Item Data
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Timeout Disconnect
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly bool timeOutDisConnect = false;

        /// <summary>
        /// Timeout Disconnect
        /// </summary>
        public bool TimeoutDisconnect
        {
            get
            {
                return timeOutDisConnect;
            }
        }
         

        /// <summary>
        /// timeOutDisConnect defaults to false. header and data are stored as given, with no null
        /// check, so a null data item stays null.
        /// </summary>
        public SecsMessage(SecsMessageHeader header, SecsGem.Core.ItemModel.Item data, bool timeOutDisConnect = false)
        {
            this.header = header;
            this.data = data;
            this.timeOutDisConnect = timeOutDisConnect;
        }
    }
}
