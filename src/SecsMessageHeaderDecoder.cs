/*
 * Parses the 10-byte header block of an HSMS or serial SECS message into a header object.
 * Multi-byte fields are read most significant byte first, by building reversed arrays for
 * BitConverter on a little-endian host. Both methods index bytes up to 9, so a shorter buffer
 * throws IndexOutOfRangeException.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGemSerial.Core;
using System;

namespace SecsGem.Core
{
    public class SecsMessageHeaderDecoder
    {
        public void DecodeHsmsHeader(byte[] buffer, out SecsHsmsMessageHeader header)
        {
            byte streamByte = buffer[2];
            // buffer[0] is the high byte, so bytes {0x00, 0x01} give device id 1.
            byte[] deviceIdArray = new byte[] { buffer[1], buffer[0] };
            byte[] transaction = new byte[] { buffer[9], buffer[8], buffer[7], buffer[6] };
            header = new SecsHsmsMessageHeader
            {
                HeaderType = HeaderType.Hsms,
                DeviceId = BitConverter.ToUInt16(deviceIdArray, 0),
                ReplyFlag = ((streamByte & 0x80) != 0),
                Stream = (byte)(streamByte & 0x7f),
                Function = buffer[3],
                SType = (SType)buffer[5],
                TransactionId = BitConverter.ToInt32(transaction, 0)
            };
        }

        public void DecodeSerialHeader(byte[] buffer, out SecsSerialMessageHeader header)
        {
            byte streamByte = buffer[2];
            header = new SecsSerialMessageHeader();
            header.HeaderType = HeaderType.Serial;
            // The top bit of byte 0 is the R bit and its low 7 bits are the device id's high byte,
            // so 0x81 then 0x02 gives Rbit 1 and DeviceId 0x0102, which is 258.
            header.Rbit = (byte)(buffer[0] >> 7);
            byte highByte = (byte)(buffer[0] & 0x7f);
            byte[] deviceidArray = new byte[] { buffer[1], highByte };
            header.DeviceId = BitConverter.ToUInt16(deviceidArray, 0);
            header.ReplyFlag = ((streamByte & 0x80) != 0);
            header.Stream = (byte)(streamByte & 0x7f);
            header.Function = buffer[3];
            // Byte 4 splits the same way into the E bit and the block number's high byte, with
            // byte 5 as the low byte.
            header.Ebit = (byte)(buffer[4] >> 7);
            byte blockNoHigh = (byte)(buffer[4] & 0x7f);
            byte[] blockNoArray = new byte[] { buffer[5], blockNoHigh };
            header.BlockNo = BitConverter.ToUInt16(blockNoArray, 0);
            byte[] transaction = new byte[] { buffer[9], buffer[8], buffer[7], buffer[6] };
            header.TransactionId = BitConverter.ToInt32(transaction, 0);
        }
    }
}
