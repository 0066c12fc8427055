/*
 * Creates SecsMessageHeader instances, choosing the class from HeaderType: Hsms gives
 * SecsHsmsMessageHeader and any other value gives SecsSerialMessageHeader. Primary headers get a
 * new transaction id from IdGenerator and have ReplyFlag set. Reply headers reuse the request's
 * device id, stream and transaction id so the reply matches its request, with ReplyFlag cleared.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGemSerial.Core;

namespace SecsGem.Core
{
    public class SecsMessageHeaderBuilder
    {
        /// <summary>
        /// Build Primary Header
        /// </summary>
        public SecsMessageHeader BuilderPrimaryHeader(ushort deviceId, byte stream, byte function, HeaderType headerType = HeaderType.Hsms, byte rbit = 0, byte ebit = 0, ushort blockNo = 0)
        {
            // For HSMS the rbit, ebit and blockNo arguments are not used, and SType is always
            // DataMessage.
            if (headerType == HeaderType.Hsms)
            {
                return new SecsHsmsMessageHeader
                {
                    DeviceId = deviceId,
                    HeaderType = HeaderType.Hsms,
                    Stream = stream,
                    Function = function,
                    SType = SType.DataMessage,
                    TransactionId = IdGenerator.GenerateTransactionId(),
                    ReplyFlag = true
                };
            }
            return new SecsSerialMessageHeader
            {
                DeviceId = deviceId,
                HeaderType = HeaderType.Serial,
                Stream = stream,
                Function = function,
                Rbit = rbit,
                Ebit = ebit,
                BlockNo = blockNo,
                TransactionId = IdGenerator.GenerateTransactionId(),
                ReplyFlag = true
            };
             
        }

        /// <summary>
        /// Build Reply Message
        /// </summary>
        public SecsMessageHeader BuilderReplyHeader(SecsMessageHeader header)
        {
            if (header.HeaderType == HeaderType.Hsms)
            {
                // Function 0 stays 0; otherwise it goes up by one, e.g. S1F13 gives S1F14. The
                // byte cast wraps 255 to 0.
                return new SecsHsmsMessageHeader
                {
                    DeviceId = header.DeviceId,
                    HeaderType = HeaderType.Hsms,
                    Stream = header.Stream,
                    Function = (byte)(header.Function == 0 ? 0 : header.Function + 1),
                    SType = SType.DataMessage,
                    TransactionId = header.TransactionId,
                    ReplyFlag = false
                };
            }


            // A non-Hsms header that is not a SecsSerialMessageHeader makes this cast throw
            // InvalidCastException. The serial reply sets Rbit to 1 and carries Ebit and BlockNo
            // over unchanged.
            SecsSerialMessageHeader serialHeader = (SecsSerialMessageHeader)header;
            return new SecsSerialMessageHeader
            {
                DeviceId = serialHeader.DeviceId,
                HeaderType = HeaderType.Serial,
                Stream = serialHeader.Stream,
                Function = (byte)(serialHeader.Function == 0 ? 0 : serialHeader.Function + 1),
                Rbit = 1,
                Ebit = serialHeader.Ebit,
                ReplyFlag = false,
                TransactionId = serialHeader.TransactionId,
                BlockNo = serialHeader.BlockNo
            };

        }

         
    }
}
