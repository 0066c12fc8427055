/*
 * Holds the fields of a SECS message header (device id, stream, function, reply flag, transaction
 * id, header type and session type) as plain settable properties, and leaves turning them into
 * bytes to subclasses through EncodeTo. The reply factory reads these properties on received
 * headers and overwrites them on derived reply headers, so a header object is shared mutable state
 * rather than a fixed value.
 */
using SecsGem.Core.EnumData;
using System.Diagnostics;

namespace SecsGem.Core
{
    public abstract class SecsMessageHeader
    {
        /// <summary>
        /// The backing fields are hidden from the debugger so watch windows show only the
        /// properties; no setter checks its value, so Stream and Function accept any byte from 0 to
        /// 255.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HeaderType headerType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort deviceId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte stream;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte function;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool replyFlag;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int transactionId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SType stype;

        /// <summary>
        /// The buffer is passed by reference so an implementation can allocate or replace the
        /// array; the S9 error builder passes in null and uses whatever array is left there as the
        /// message body.
        /// </summary>
        public abstract void EncodeTo(ref byte[] buffer);

        public HeaderType HeaderType
        {
            get
            {
                return this.headerType;
            }
            set
            {
                this.headerType = value;
            }
        }

        public ushort DeviceId
        {
            get
            {
                return this.deviceId;
            }
            set
            {
                this.deviceId = value;
            }
        }

        public byte Stream
        {
            get
            {

                return this.stream;
            }
            set
            {
                this.stream = value;
            }
        }

        public byte Function
        {
            get
            {
                return this.function;
            }
            set
            {
                this.function = value;
            }

        }


        public bool ReplyFlag
        {
            get
            {
                return this.replyFlag;
            }
            set
            {
                this.replyFlag = value;
            }
        }

        public int TransactionId
        {
            get
            {
                return this.transactionId;
            }
            set
            {
                this.transactionId = value;
            }
        }

        public SType SType
        {
            get
            {
                return this.stype;
            }
            set
            {
                this.stype = value;
            }
        }
    }
}
