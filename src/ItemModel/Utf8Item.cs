/*
 * Holds a LocalString item whose body is a marker byte of 2 followed by the UTF-8 bytes of the
 * text. One constructor builds that body from a string and the other checks and decodes a received
 * body. GetString and GetValue return the decoded text without the marker. List-building methods
 * and FirstValue throw NotImplementedException.
 */
using System;
using System.Text;

namespace SecsGem.Core.ItemModel
{
    public class Utf8Item : Item
    {
        private string value;
        public Utf8Item(string value)
            : base(DataFormat.LocalString)
        {
            this.value = value;
            // The static encoding field is initialized before any instance constructor runs, even
            // though it is declared below.
            byte[] bytes = encoding.GetBytes(this.value);
            memory = new byte[bytes.Length + 1];
            // The text "A" is stored as {2, 0x41}.
            memory[0] = 2;
            Array.Copy(bytes, 0, memory, 1, bytes.Length);
        }
        public Utf8Item(byte[] value)
            : base(DataFormat.LocalString)
        {
            // At least two bytes are required, the marker plus one byte of text, so null and
            // one-byte input are rejected.
            if (value == null || value.Length < 2)
            {
                throw new System.ArgumentException();
            }
            if (value[0] != 2)//必须为2  secs2第一个字节为2
            {
                throw new System.ArgumentException();
            }
            memory = new byte[value.Length];
            Array.Copy(value, 0, memory, 0, value.Length);
            // Only the bytes after the marker are decoded as text.
            byte[] bytesValue = new byte[memory.Length - 1];
            Array.Copy(memory, 1, bytesValue, 0, bytesValue.Length);
            this.value = encoding.GetString(bytesValue);
        }
        public static readonly Encoding encoding = Encoding.UTF8;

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

        public override int Count()
        {
            // The body's byte count: the marker byte and the UTF-8 bytes.
            return memory.Length;
        }

        public override string GetString()
        {
            return value;
        }

        public override void GetItemBuffer(ref byte[] byt)
        {
            // A new array is allocated on each call, so callers cannot alter the stored body.
            byt = new byte[this.memory.Length];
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
            return value;
        }
    }
}
