/*
 * Holds an I1 item as raw bytes in memory and keeps the signed values alongside in data. Values
 * can come from signed numbers or from raw bytes, and both constructors copy into new arrays.
 * List-building and string methods throw NotImplementedException. Count, the buffer copy,
 * FirstValue and GetValue all read memory, not data.
 */
using System;
namespace SecsGem.Core.ItemModel
{
    public class SbyteItem:Item
    {
        private SByte[] data;

        public SbyteItem(params SByte[] value)
            : base(DataFormat.I1)
        {
            memory = new byte[value.Length];
            for (int i = 0; i < value.Length;i++ )
            {
                // In an unchecked context the cast keeps the bit pattern, so -1 is stored as 255.
                memory[i] = (byte)value[i];
            }
            data = value;

        }

        public SbyteItem(byte[] bytes)
            : base(DataFormat.I1)
        {
            memory = new byte[bytes.Length];
            // The raw bytes are copied first, and the signed values are then converted from that
            // copy one index at a time.
            Array.Copy(bytes, 0, memory, 0, bytes.Length);
            data = new sbyte[bytes.Length];
            for (int i = 0; i < bytes.Length;i++ )
            {
                data[i] = BinaryConvert.GetSbyteLittleEndian(memory,i);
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

        public override int Count()
        {
            return memory.Length;
        }

        public override string GetString()
        {
            throw new NotImplementedException();
        }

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
            if (memory .Length==0)
                return "0";

            // This reads the unsigned byte, so a stored -1 is returned as "255".
            return memory[0].ToString();
        }

        public override string GetValue()
        {
            // Also unsigned: the values {-1, 2} give "255 2".
            return string.Join(" ", memory);
        }
    }
}
