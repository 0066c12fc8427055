/*
 * Holds a sequence of booleans as a boolean item, one byte per value, keeping both the encoded
 * bytes in memory and the decoded bool array. Either constructor fills both: one encodes each bool
 * through BinaryConvert, and the other copies received bytes and decodes them. Count and
 * GetItemBuffer supply Item.Encode with the byte length and a copy of the body, while FirstValue
 * and GetValue read the bool array.
 */
namespace SecsGem.Core.ItemModel
{
    public class BooleanItem : Item
    {
        private bool[] _booleanValues;

        /// <summary>
        /// Bytes per value; because it is 1, the offset i used in the copy below equals i * Size.
        /// </summary>
        private const int Size = 1;

        public BooleanItem(params bool[] value)
            : base(DataFormat.Boolean)
        {
            memory = new byte[value.Length];
            for (var i = 0; i < value.Length; i++)
            {
                BinaryConvert.GetBytesLittleEndian(value[i]).CopyTo(memory, i);
            }

            // Keeps the caller's own array, so later edits to it change FirstValue and GetValue
            // but not the encoded bytes.
            _booleanValues = value;
        }

        public BooleanItem(byte[] bytes)
            : base(DataFormat.Boolean)
        {
            // With Size 1 every length passes this check; an empty array gives an item with no
            // values.
            if ((bytes.Length % Size) != 0)
            {
                throw new System.ArgumentException();
            }

            memory = new byte[bytes.Length];
            System.Array.Copy(bytes, 0, memory, 0, bytes.Length);

            _booleanValues = new bool[bytes.Length / Size];
            for (var i = 0; i < bytes.Length; i += Size)
            {
                _booleanValues[i / Size] = BinaryConvert.GetBooleanLittleEndian(memory, i);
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
            return _booleanValues.Length > 0 ? _booleanValues[0].ToString() : "";
        }

        public override string GetValue()
        {
            // Values print with bool.ToString, so { true, false } gives "True,False".
            return string.Join(",", _booleanValues);
        }
    }
}
