/*
 * Converts primitive values to and from byte arrays by reversing the byte order BitConverter uses
 * on the host. On a little-endian machine this means values are written and read most significant
 * byte first, the same layout SecsMessageHeaderDecoder reads. The GetBytesLittleEndian overloads
 * return a new array for a value. The Get...LittleEndian readers copy the type's width out of a
 * buffer at startIndex, reverse that copy and pass it to the matching BitConverter.To... call. The
 * class holds no state, so its methods can be called in any order.
 */
using System;

namespace SecsGem.Core
{
    public class BinaryConvert
    {
        /// <summary>
        /// The sbyte overload returns its single two's-complement byte, so no reordering is needed.
        /// </summary>
        public static byte[] GetBytesLittleEndian(sbyte value)
        {
            byte[] result = new byte[] { (byte)value };
            return result;
        }

        public static byte[] GetBytesLittleEndian(bool value)
        {
            // BitConverter.GetBytes(bool) yields a single byte, 1 for true and 0 for false, so it
            // is returned without reversing.
            byte[] result = BitConverter.GetBytes(value);
            return result;
        }

        public static byte[] GetBytesLittleEndian(short value)
        {
            // On a little-endian host, -2 comes back from BitConverter as {0xFE, 0xFF} and is
            // returned as {0xFF, 0xFE}.
            byte[] result = BitConverter.GetBytes(value);
            Array.Reverse(result);
            return result;
        }

        public static byte[] GetBytesLittleEndian(int value)
        {
            // On a little-endian host, 258 gives {0x02, 0x01, 0x00, 0x00} from BitConverter and
            // {0x00, 0x00, 0x01, 0x02} after the reverse.
            byte[] result = BitConverter.GetBytes(value);
            Array.Reverse(result);
            return result;
        }

        public static byte[] GetBytesLittleEndian(long value)
        {
            byte[] result = BitConverter.GetBytes(value);
            Array.Reverse(result);
            return result;
        }

        public static byte[] GetBytesLittleEndian(float value)
        {
            // The four IEEE 754 bytes are reversed as a whole, so on a little-endian host 1.0f
            // becomes {0x3F, 0x80, 0x00, 0x00}.
            byte[] result = BitConverter.GetBytes(value);
            Array.Reverse(result);
            return result;
        }

        public static byte[] GetBytesLittleEndian(double value)
        {
            byte[] result = BitConverter.GetBytes(value);
            Array.Reverse(result);
            return result;
        }

        public static byte[] GetBytesLittleEndian(ulong value)
        {
            // The unsigned overloads reverse exactly like the signed ones of the same width; only
            // the BitConverter overload chosen differs.
            byte[] result = BitConverter.GetBytes(value);
            Array.Reverse(result);
            return result;
        }

        public static byte[] GetBytesLittleEndian(uint value)
        {
            byte[] result = BitConverter.GetBytes(value);
            Array.Reverse(result);
            return result;
        }

        public static byte[] GetBytesLittleEndian(ushort value)
        {
            // SecsSerialMessageHeader.EncodeTo calls this overload to write the transaction id
            // into bytes 8 and 9 of the header.
            byte[] result = BitConverter.GetBytes(value);
            Array.Reverse(result);
            return result;
        }

        /// <summary>
        /// 获取 sbyte 类型
        /// </summary>
        public static sbyte GetSbyteLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 1;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            // Only one byte is read, so no reordering is applied before the cast.
            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            // The byte is read as two's complement, so 0xFF gives -1 and 0x7F gives 127.
            return (sbyte)data[0];
        }

        /// <summary>
        /// 获取 bool 类型
        /// </summary>
        public static bool GetBooleanLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 1;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            Array.Reverse(data);
            // BitConverter.ToBoolean returns true for any nonzero byte, so 0x02 reads as true and
            // only 0x00 reads as false.
            return BitConverter.ToBoolean(data, 0);
        }
        

        /// <summary>
        /// 获取 Int16 数据
        /// </summary>
        public static short GetShortLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 2;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            // The bytes are copied into a new array so that the in-place Array.Reverse below never
            // changes the caller's buffer.
            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            Array.Reverse(data);
            return BitConverter.ToInt16(data, 0);
        }

        /// <summary>
        /// 获取 UInt16 数据
        /// </summary>
        public static ushort GetUShortLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 2;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            Array.Reverse(data);
            return BitConverter.ToUInt16(data, 0);
        }

        /// <summary>
        /// 获取 int 数据
        /// </summary>
        public static int GetIntLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 4;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            // On a little-endian host, bytes {0x00, 0x00, 0x01, 0x02} at startIndex 0 are reversed
            // to {0x02, 0x01, 0x00, 0x00}, which ToInt32 reads as 258; this is the inverse of
            // GetBytesLittleEndian(int).
            Array.Reverse(data);

            return BitConverter.ToInt32(data, 0);
        }

        /// <summary>
        /// 获取 uint 数据
        /// </summary>
        public static uint GetUIntLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 4;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            Array.Reverse(data);

            return BitConverter.ToUInt32(data, 0);
        }

        /// <summary>
        /// 获取 long 类型
        /// </summary>
        public static long GetLongLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 8;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            Array.Reverse(data);

            return BitConverter.ToInt64(data, 0);
        }

        /// <summary>
        /// 获取 ulong 类型
        /// </summary>
        public static ulong GetULongLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 8;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            Array.Reverse(data);

            // This reads the same eight bytes as GetLongLittleEndian. A first byte of 0x80 or more
            // gives a negative long there, but a value above long.MaxValue here.
            return BitConverter.ToUInt64(data, 0);
        }

        /// <summary>
        /// 获取 float 类型
        /// </summary>
        public static float GetFloatLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 4;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            Array.Reverse(data);

            return BitConverter.ToSingle(data, 0);
        }

        /// <summary>
        /// 获取 double 类型
        /// </summary>
        public static double GetDoubleLittleEndian(byte[] bytes, int startIndex)
        {
            int length = 8;
            if (bytes.Length < startIndex + length - 1)
            {
                throw new ArgumentException();
            }

            byte[] data = new byte[length];
            Array.Copy(bytes, startIndex, data, 0, data.Length);
            Array.Reverse(data);

            // The eight bytes are read as an IEEE 754 double in the same reversed order that
            // GetBytesLittleEndian(double) writes.
            return BitConverter.ToDouble(data, 0);
        }
    }
}
