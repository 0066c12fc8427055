/*
 * Encodes a serial SECS message header into a fixed 10-byte block. It extends SecsMessageHeader
 * with R bit, E bit and block number fields, which SecsMessageHeaderDecoder.DecodeSerialHeader
 * fills when reading.
 */
using System.Runtime.CompilerServices;
using SecsGem.Core;

namespace SecsGemSerial.Core
{
    public class SecsSerialMessageHeader:SecsMessageHeader
    {
        
         public byte Rbit { get; set; }  

         public byte Ebit { get; set; }

         public ushort BlockNo { get; set; }

         [MethodImpl(MethodImplOptions.AggressiveInlining)]
         public override void EncodeTo(ref byte[] buffer)
         {
            buffer = new byte[10];
            byte[] deviceIdBytes = BinaryConvert.GetBytesLittleEndian(DeviceId);
            System.Array.Copy(deviceIdBytes, 0, buffer, 0, deviceIdBytes.Length);
            //R BitSet
            buffer[0] = (byte)(buffer[0] | 0x80);
            // The top bit of byte 2 is set when ReplyFlag is true; the low bits hold the stream
            // number.
            buffer[2] = (byte)(Stream | (ReplyFlag ? 0x80 : 0));
            buffer[3] = Function;
            buffer[4] = 0;
            buffer[5] = 0; 
            //EBit
            buffer[4] = (byte)(buffer[4] | 0x80);
            // The transaction id is cut to 16 bits, so 70000 is written as 4464 in bytes 8 and 9,
            // and bytes 6 and 7 stay 0.
            byte[] byteTransactionId = BinaryConvert.GetBytesLittleEndian((ushort)TransactionId);
            System.Array.Copy(byteTransactionId, 0, buffer, 8, byteTransactionId.Length);
        }
    }
}
