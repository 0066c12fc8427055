using System.Diagnostics;
using System.Runtime.CompilerServices;
using SecsGem.Core.EnumData;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Hsms
{
    /// <summary>
    /// Encodes the 10-byte HSMS header: session id, stream, function, PType, SType and transaction
    /// id.
    /// </summary>
    public class SecsHsmsMessageHeader : SecsMessageHeader
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly byte _pType = 0x00;

        public byte PType
        {
            get { return _pType; }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void EncodeTo(ref byte[] buffer)
        {
            // Create space for header
            buffer = new byte[10];

            // Only data messages carry the device id. Control messages put 0xFF in both session
            // bytes.
            if (this.SType == SType.DataMessage)
            {
                // Session id must be network order (high byte first)
                var sessionIdB = BinaryConvert.GetBytesLittleEndian(this.DeviceId);
                System.Array.Copy(sessionIdB, 0, buffer, 0, sessionIdB.Length);
            }
            else
            {
                buffer[0] = 0xff;  // SessionIdH isn't used for Control Messages
                buffer[1] = 0xff;  // SessionIdL isn't used for Control Messages
            }

            // PByte2 (Stream)
            buffer[2] = (byte)(this.Stream | (this.ReplyFlag ? 0x80 : 0x00));

            // PByte3 (Function)
            buffer[3] = this.Function;

            // PByte4 (PType)
            buffer[4] = 0x00;

            // PByte5 (SType)
            buffer[5] = (byte)this.SType;

            // Transaction id must be network order (high byte first)
            var transIdB = BinaryConvert.GetBytesLittleEndian(this.TransactionId);
            // The transaction id fills bytes 6 to 9. This assumes the converted bytes are 4 long;
            // a longer array would overrun the buffer.
            System.Array.Copy(transIdB, 0, buffer, 6, transIdB.Length);
        }
    }
}
