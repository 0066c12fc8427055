/*
 * Holds a text item encoded either as ASCII or with code page 50222 from
 * CodePagesEncodingProvider, chosen by the format passed in. The constructor keeps the original
 * string for GetString and GetValue and stores the encoded bytes in memory, which Count and
 * GetItemBuffer hand to Item.Encode.
 */
using System;
using System.Text;

namespace SecsGem.Core.ItemModel
{
    public class StringItem : Item
    {
        private readonly string _info;

        /// <summary>
        /// Shared by all JIS8 items and created once, when the class is first used.
        /// </summary>
        public readonly static Encoding Jis8Encoding = CodePagesEncodingProvider.Instance.GetEncoding(50222);
        /// <summary>
        /// SecsString
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public StringItem(DataFormat format, string value)
            : base(format)
        {
            _info = value;
            if (format == DataFormat.Ascii)
            {
                // Encoding.ASCII replaces characters outside ASCII with '?', so the bytes may not
                // round-trip to _info.
                memory = Encoding.ASCII.GetBytes(_info);
            }
            else if (format == DataFormat.JIS8)
            {
                memory = Jis8Encoding.GetBytes(value);
            }
            else
            {
                // Any format other than Ascii or JIS8 is refused here.
                throw new NotSupportedException();
            }
        }

        public override void Add(params string[] values)
        {
            throw new NotImplementedException();
        }

        public override void Add(string name, params int[] values)
        {
            throw new NotImplementedException();
        }

        public override void AddList()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the encoded byte count, the length of the item's body.
        /// </summary>
        public override int Count()
        {
            return memory.Length;
        }

        public override string GetString()
        {
            return _info;
        }

        public override void GetItemBuffer(ref byte[] byt)
        {
            byt = new byte[memory.Length];
            Array.Copy(memory, 0, byt, 0, memory.Length);
        }

        public override void AddItem(Item item)
        {
            throw new NotImplementedException();
        }

        public override string FirstValue()
        {
            throw new NotImplementedException();
        }

        public override string GetValue()
        {
            // Returns the text as given, not decoded from memory.
            return _info;
        }
    }
}
