/*
 * Represents 16-bit signed integers as an I2 item with two bytes per value. Encoded bytes live in
 * memory and the numbers in _sValues; the params constructor derives the bytes from the numbers,
 * and the byte constructor does the reverse. Item.Encode consumes Count and GetItemBuffer, while
 * FirstValue and GetValue read only _sValues.
 */
namespace SecsGem.Core.ItemModel
{
    public class ShortItem : Item
    {
        private short[] _sValues;

        private const int Size = 2;

        /// <summary>
        /// Each value takes 2 bytes at offset i * Size, high byte first; three values give 6 bytes.
        /// </summary>
        public ShortItem(params short[] value)
            : base(DataFormat.I2)
        {
            memory = new byte[value.Length * Size];
            for (var i = 0; i < value.Length; i++)
            {
                BinaryConvert.GetBytesLittleEndian(value[i]).CopyTo(memory, i * Size);
            }

            _sValues = value;
        }

        public ShortItem(byte[] bytes)
            : base(DataFormat.I2)
        {
            // Odd lengths are refused: 6 bytes become three shorts read at offsets 0, 2 and 4,
            // while 5 bytes throw ArgumentException.
            if ((bytes.Length % Size) != 0)
            {
                throw new System.ArgumentException();
            }

            // Copying the input first means the decoded values and the body both come from this
            // private buffer, not the caller's array.
            memory = new byte[bytes.Length];
            System.Array.Copy(bytes, 0, memory, 0, bytes.Length);

            _sValues = new short[bytes.Length / Size];
            for (var i = 0; i < bytes.Length; i += Size)
            {
                _sValues[i / Size] = BinaryConvert.GetShortLittleEndian(memory, i);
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
            // Byte count, so ShortItem(1, 2) gives 4.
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
            // ShortItem(-5, 9) returns "-5"; an empty item returns an empty string.
            return _sValues.Length > 0 ? _sValues[0].ToString() : "";
        }

        public override string GetValue()
        {
            return string.Join(",", _sValues);
        }
    }
}
