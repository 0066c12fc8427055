/*
 * Represents an array of doubles as an F8 item, eight bytes per value, holding the encoded bytes
 * and the values side by side. The params constructor encodes values for sending, and the byte
 * constructor decodes a received body; both set memory and _doubleValues together. Item.Encode
 * then reads Count, a byte count, and GetItemBuffer, a copy of memory.
 */
namespace SecsGem.Core.ItemModel
{
    public class DoubleItem : Item
    {
        private double[] _doubleValues;

        private const int Size = 8;

        /// <summary>
        /// Each value becomes Size bytes, written high byte first at offset i * Size; two values give
        /// a 16-byte buffer.
        /// </summary>
        public DoubleItem(params double[] value)
            : base(DataFormat.F8)
        {
            memory = new byte[value.Length * Size];
            for (var i = 0; i < value.Length; i++)
            {
                BinaryConvert.GetBytesLittleEndian(value[i]).CopyTo(memory, i * Size);
            }

            _doubleValues = value;
        }

        /// <summary>
        /// Rejects any body whose length is not a whole number of doubles: 16 bytes give two values
        /// read at offsets 0 and 8, while 12 bytes throw ArgumentException.
        /// </summary>
        public DoubleItem(byte[] bytes)
            : base(DataFormat.F8)
        {
            if ((bytes.Length % Size) != 0)
            {
                throw new System.ArgumentException();
            }

            memory = new byte[bytes.Length];
            System.Array.Copy(bytes, 0, memory, 0, bytes.Length);

            _doubleValues = new double[bytes.Length / Size];
            for (var i = 0; i < bytes.Length; i += Size)
            {
                _doubleValues[i / Size] = BinaryConvert.GetDoubleLittleEndian(memory, i);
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
            // Byte length rather than value count; three doubles report 24, which Encode writes as
            // the item length.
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
            return _doubleValues.Length > 0 ? _doubleValues[0].ToString() : "";
        }

        public override string GetValue()
        {
            // Each double is formatted with the current culture, so the decimal separator follows
            // the thread's culture settings.
            return string.Join(",", _doubleValues);
        }
    }
}
