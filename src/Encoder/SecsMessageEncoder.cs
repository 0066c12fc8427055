/*
 * Serializes a SecsMessage into one buffer: a four-byte length field, then the encoded header,
 * then the encoded data item when the message has one.
 */
using System;
namespace SecsGem.Core.Encoder
{
    public class SecsMessageEncoder : MessageEncoder
    {
        public override byte[] EncodeMessage(SecsMessage secsMessage)
        {
            byte[] headerBytes = null;
            secsMessage.Header.EncodeTo(ref headerBytes);

            byte[] bodyBytes = null;       
            int length = 0;
            if (secsMessage.Data != null)
            {
                secsMessage.Data.Encode(ref bodyBytes);
                length = bodyBytes.Length;
            }

            // The length field counts header and body but not its own four bytes: a 10-byte header
            // with a 6-byte body gives size 16 in a 20-byte buffer.
            int size = length + headerBytes.Length;
            // The length is written high byte first.
            byte[] messageLength = BinaryConvert.GetBytesLittleEndian(size);
            byte[] datas = new byte[4+ headerBytes.Length + length];
            Array.Copy(messageLength, 0, datas, 0, messageLength.Length);
            Array.Copy(headerBytes, 0, datas, 4, headerBytes.Length);
            // With no data item, bodyBytes stays null and the buffer ends right after the header.
            if (bodyBytes != null)
            {
                Array.Copy(bodyBytes, 0, datas, 4 + headerBytes.Length, bodyBytes.Length);
            }
            return datas;
        }
    }
}
