/*
 * Carries 64-bit signed integers as an I8 item, eight bytes per value. The value constructor
 * encodes each long into memory at its slot and keeps the array; the byte constructor copies a
 * received body and decodes it chunk by chunk. Count and GetItemBuffer give Item.Encode the body
 * length in bytes and a copy of the body.
 */
namespace SecsGem.Core.ItemModel
{
    public class LongItem : Item
    {
        private const int Size = 8;

        private long[] _lValues;

        /// <summary>
        /// Each value takes 8 bytes at offset i * Size, high byte first; two values give 16 bytes.
        /// </summary>
        public LongItem(params long[] value) : base(DataFormat.I8)
        {
            memory = new byte[value.Length * Size];
            for (var i = 0; i < value.Length; i++)
            {
                BinaryConvert.GetBytesLittleEndian(value[i]).CopyTo(memory, i * Size);
            }

            // The stored array is the caller's own, so memory stays fixed while the decoded values
            // can change under it.
            _lValues = value;
        }

        public LongItem(byte[] bytes) : base(DataFormat.I8)
        {
            // 24 bytes decode to three longs at offsets 0, 8 and 16; 20 bytes leave 4 over and
            // throw ArgumentException.
            if ((bytes.Length % Size) != 0)
            {
                throw new System.ArgumentException();
            }

            memory = new byte[bytes.Length];
            System.Array.Copy(bytes, 0, memory, 0, bytes.Length);

            _lValues = new long[bytes.Length / Size];
            for (var i = 0; i < bytes.Length; i += Size)
            {
                _lValues[i / Size] = BinaryConvert.GetLongLittleEndian(memory, i);
            }
        }

        public override void Add(params string[] values)
        {
            throw new System.NotImplementedException();
        }

        public override void Add(string name, params int[] values)
        {
            throw new System.NotImplementedException();
        }

        public override void AddList()
        {
            throw new System.NotImplementedException();
        }

        public override int Count()
        {
            // Three longs report 24 bytes here, which lets Encode use a one-byte length field.
            return memory.Length;
        }

        public override string GetString()
        {
            throw new System.NotImplementedException();
        }

        public override void GetItemBuffer(ref byte[] byt)
        {
            byt = new byte[memory.Length];
            System.Array.Copy(memory, 0, byt, 0, memory.Length);
        }

        public override void AddItem(Item item)
        {
            throw new System.NotImplementedException();
        }

        public override string FirstValue()
        {
            return _lValues.Length > 0 ? _lValues[0].ToString() : "";
        }

        public override string GetValue()
        {
            return string.Join(",", _lValues);
        }
    }
}
