/*
 * Abstract contract that turns a SecsMessage into the bytes sent on the wire.
 */
namespace SecsGem.Core.Encoder
{
    public abstract class MessageEncoder  
    {
        public abstract byte[] EncodeMessage(SecsMessage secsMessage);

    }
}
