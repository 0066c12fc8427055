/*
 * Decodes one SECS-II item from a byte array, starting at a caller-supplied offset, and moves that
 * offset past the bytes it used so the caller can read the next item from the same buffer. Decode
 * reads the format byte and the length field. For a scalar it takes the content bytes from
 * ReadContent and passes them to one of the small Create methods, each of which wraps the bytes in
 * the matching item type. For a list it calls Decode again for each child, sharing the one offset
 * across all of them.
 */
using System;
using System.Text;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core
{
    public class ItemDecoder
    {
        public static Item Decode(byte[] bytes, ref int startIndex)
        {
            // A buffer shorter than two bytes returns null before the offset is checked, and
            // startIndex is left unchanged.
            if (bytes.Length < 2) return null;
            if (startIndex < 0 || startIndex >= bytes.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex));
            }

            //byte1
            byte formatByte = bytes[startIndex];
            // The upper six bits of the first byte hold the format code and the low two bits count
            // the length bytes that follow; for example 0x41 gives format 16 with one length byte.
            byte format = (byte)(formatByte >> 2);
            byte lengthByteCount = (byte)(formatByte & 0x3);
            // Rejects a length field that would run past the end of the buffer, which keeps the
            // copy below in range.
            if (lengthByteCount > bytes.Length - startIndex - 1)
            {
                throw new ArgumentException("Item length field exceeds message size.");
            }

            //byte2
            byte[] lengthByteArray = new byte[4];
            byte[] dest = new byte[lengthByteCount];
            Array.Copy(bytes, startIndex + 1, dest, 0, lengthByteCount);
            // The length bytes are big-endian; reversing them and padding them into four bytes
            // lets BitConverter read them as an Int32 on a little-endian machine. Bytes 0x01 0x02
            // become 02 01 00 00, which is length 258. At most three length bytes fit, so the top
            // byte stays zero and the length is never negative; with no length bytes the length is
            // 0.
            Array.Reverse(dest);
            Array.Copy(dest, 0, lengthByteArray, 0, dest.Length);
            int length = BitConverter.ToInt32(lengthByteArray, 0);

            //content  
            byte[] contentBytes = null;

            Item item = null;

            // Offset of the first content byte, or of the first child for a list.
            int next = startIndex + 1 + lengthByteCount;

            // Each scalar case copies length bytes and sets startIndex just past them; a format
            // code with no case leaves item null and startIndex unchanged.
            switch (format)
            {
                case (byte)DataFormat.I8:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateLongItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.I4:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateIntItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.I2:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateShortItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.F4:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateFloatItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.F8:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateDoubleItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.U4:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateUIntItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.Ascii:
                case (byte)DataFormat.JIS8:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateStringItem((int)format, contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.LocalString:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateUtf8Item(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.U8:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateULongItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.U2:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateUShortItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.Boolean:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateBooleanItem(contentBytes);
                    startIndex = next + length;
                    break;
                case (byte)DataFormat.List:
                    item = new ListItem();

                    // For a list, length counts child items rather than bytes, and each recursive
                    // Decode moves startIndex past one whole child.
                    startIndex = next;
                    for (int i = 0; i < length; i++)
                    {
                        // If the buffer runs out before all children are read, each remaining
                        // child is added through AddList instead of being decoded.
                        if (startIndex > bytes.Length - 1)
                        {
                            item.AddList();
                        }
                        else
                        {
                            var childItem = Decode(bytes, ref startIndex);
                            item.AddItem(childItem);
                        }
                    }
                    break;
                // Binary, I1 and U1 content all become a BinaryItem that holds the raw bytes.
                case (byte)DataFormat.Binary:
                case (byte)DataFormat.I1:
                case (byte)DataFormat.U1:
                    contentBytes = ReadContent(bytes, next, length);
                    item = CreateBinaryItem(contentBytes);
                    startIndex = next + length;
                    break;

            }
            return item;
        }

        private static byte[] ReadContent(byte[] bytes, int offset, int length)
        {
            // Rejects a negative length and content that runs past the end of the buffer;
            // comparing length with bytes.Length - offset avoids the overflow that offset + length
            // could hit.
            if (length < 0 || offset > bytes.Length || length > bytes.Length - offset)
            {
                throw new ArgumentException("Item length exceeds message size.");
            }

            byte[] content = new byte[length];
            Array.Copy(bytes, offset, content, 0, length);
            return content;
        }

        private static BooleanItem CreateBooleanItem(byte[] bytes)
        {
            return new BooleanItem(bytes);
        }

        private static Item CreateStringItem(int format, byte[] bytes)
        {
            // ASCII content is decoded with Encoding.ASCII and any other format passed here with
            // StringItem's JIS8 encoding; the original format is kept on the item.
            var str = format == (int)DataFormat.Ascii ? Encoding.ASCII.GetString(bytes) : StringItem.Jis8Encoding.GetString(bytes);
            return new StringItem((DataFormat)format, str);
        }

        private static Utf8Item CreateUtf8Item(byte[] bytes)
        {
            return new Utf8Item(bytes);
        }

        private static ULongItem CreateULongItem(byte[] bytes)
        {
            return new ULongItem(bytes);
        }

        private static UIntItem CreateUIntItem(byte[] bytes)
        {
            return new UIntItem(bytes);
        }

        private static UShortItem CreateUShortItem(byte[] bytes)
        {
            return new UShortItem(bytes);
        }

        private static DoubleItem CreateDoubleItem(byte[] bytes)
        {
            return new DoubleItem(bytes);
        }

        private static FloatItem CreateFloatItem(byte[] bytes)
        {
            return new FloatItem(bytes);
        }

        private static IntItem CreateIntItem(byte[] bytes)
        {
            return new IntItem(bytes);
        }

        private static LongItem CreateLongItem(byte[] bytes)
        {
            return new LongItem(bytes);
        }

        private static ShortItem CreateShortItem(byte[] bytes)
        {
            return new ShortItem(bytes);
        }

        private static BinaryItem CreateBinaryItem(byte[] bytes)
        {
            return new BinaryItem(bytes);
        }
    }
}
