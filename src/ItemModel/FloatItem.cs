/*
 * Stores float values as an F4 item of four bytes each, keeping the encoded body in memory and the
 * float values in _floatValues. Building from floats encodes each one into its slot, and building
 * from bytes copies and decodes them. Item.Encode uses Count for the length field and
 * GetItemBuffer for the body, and the string methods read only the float array.
 */
namespace SecsGem.Core.ItemModel
{
    public class FloatItem : Item
    {
        private float[] _floatValues;

        private const int Size = 4;

        /// <summary>
        /// Each value takes 4 bytes at offset i * Size, high byte first; three values give 12 bytes.
        /// </summary>
        public FloatItem(params float[] value)
            : base(DataFormat.F4)
        {
            memory = new byte[value.Length * Size];
            for (var i = 0; i < value.Length; i++)
            {
                BinaryConvert.GetBytesLittleEndian(value[i]).CopyTo(memory, i * Size);
            }

            // The caller's array is kept by reference, not copied, unlike the byte constructor's
            // input.
            _floatValues = value;
        }

        public FloatItem(byte[] bytes)
            : base(DataFormat.F4)
        {
            // A body of 8 bytes yields two floats at offsets 0 and 4; 6 bytes leave a remainder of
            // 2 and throw ArgumentException.
            if ((bytes.Length % Size) != 0)
            {
                throw new System.ArgumentException();
            }

            memory = new byte[bytes.Length];
            System.Array.Copy(bytes, 0, memory, 0, bytes.Length);

            _floatValues = new float[bytes.Length / Size];
            for (var i = 0; i < bytes.Length; i += Size)
            {
                _floatValues[i / Size] = BinaryConvert.GetFloatLittleEndian(memory, i);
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
            // An empty item returns an empty string instead of throwing.
            return _floatValues.Length > 0 ? _floatValues[0].ToString() : "";
        }

        public override string GetValue()
        {
            return string.Join(",", _floatValues);
        }
    }
}
