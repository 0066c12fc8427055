/*
 * Stores unsigned 32-bit integers as a U4 item of four bytes per value. The value constructor
 * encodes into memory and retains the uint array; the byte constructor copies a received body,
 * checks that it splits into four-byte chunks and decodes each. Item.Encode reads the byte length
 * from Count and a copy of the body from GetItemBuffer.
 */
namespace SecsGem.Core.ItemModel
{
    public class UIntItem : Item
    {
        private const int Size = 4;

        private uint[] _uiValues;

        /// <summary>
        /// Each value takes 4 bytes at offset i * Size, high byte first; two values give 8 bytes.
        /// </summary>
        public UIntItem(params uint[] value)
            : base(DataFormat.U4)
        {
            memory = new byte[value.Length * Size];
            for (var i = 0; i < value.Length; i++)
            {
                BinaryConvert.GetBytesLittleEndian(value[i]).CopyTo(memory, i * Size);
            }

            // Holds a reference to the caller's array rather than a copy.
            _uiValues = value;
        }

        public UIntItem(byte[] bytes)
            : base(DataFormat.U4)
        {
            // A body of 8 bytes yields two values at offsets 0 and 4; 9 bytes throw
            // ArgumentException.
            if ((bytes.Length % Size) != 0)
            {
                throw new System.ArgumentException();
            }

            memory = new byte[bytes.Length];
            System.Array.Copy(bytes, 0, memory, 0, bytes.Length);

            _uiValues = new uint[bytes.Length / Size];
            for (var i = 0; i < bytes.Length; i += Size)
            {
                _uiValues[i / Size] = BinaryConvert.GetUIntLittleEndian(memory, i);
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
            // Two uints give 8, the number written into the encoded length field.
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
            return _uiValues.Length > 0 ? _uiValues[0].ToString() : "";
        }

        public override string GetValue()
        {
            // Values print as unsigned decimals, so uint.MaxValue appears as 4294967295.
            return string.Join(",", _uiValues);
        }
    }
}
