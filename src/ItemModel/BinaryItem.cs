/*
 * Wraps a raw byte array as a binary item whose body is those bytes unchanged. The constructor
 * takes a private copy. Count and GetItemBuffer feed Item.Encode with the byte length and a fresh
 * copy, and FirstValue and GetValue render the bytes as decimal text.
 */
namespace SecsGem.Core.ItemModel
{
    public class BinaryItem : Item
    {
        public BinaryItem(params byte[] datas)
            : base(DataFormat.Binary)
        {
            // Copying means later changes to the caller's array do not reach the encoded item; an
            // empty call gives an empty body.
            memory = new byte[datas.Length];
            System.Array.Copy(datas, 0, memory, 0, datas.Length);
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
            return memory.Length > 0 ? memory[0].ToString() : "";
        }

        public override string GetValue()
        {
            // Bytes print as decimal numbers, so { 0x01, 0xFF } gives "1,255".
            return string.Join(",", memory);
        }
    }
}
