/*
 * Holds a U1 item as its own copy of the bytes passed in, so later changes to the caller's array
 * do not reach it. List-building and string methods throw NotImplementedException; the bytes come
 * back as a fresh copy, a count, the first value or a space-separated list.
 */
using System;
namespace SecsGem.Core.ItemModel
{
    public class ByteItem : Item
    {
        public ByteItem(params byte[] datas)
            : base(DataFormat.U1)
        {
            memory = new byte[datas.Length];
            Array.Copy(datas, 0, memory, 0, datas.Length);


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

        public override int Count()
        {
            return memory.Length;
        }

        public override string GetString()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A new array is allocated on each call, so callers cannot alter the item's bytes through
        /// the result.
        /// </summary>
        public override void GetItemBuffer(ref byte[] byt)
        {
            byt = new byte[this.memory.Length];
            Array.Copy(memory, 0, byt, 0, memory.Length);
        }

        public override void AddItem(Item item)
        {
            throw new NotImplementedException();
        }

        public override string FirstValue()
        {
            // An empty item reports "0" instead of failing on index 0.
            if (memory.Length == 0)
                return "0";

            return memory[0].ToString();
        }

        public override string GetValue()
        {
            // Bytes {1, 255} give "1 255".
            return string.Join(" ", memory);
        }
    }
}
