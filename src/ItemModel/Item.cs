/*
 * Forms the base of an item tree, where each item has a format and encodes itself as a header plus
 * a body. Encode gets the body from the subclass through Count and GetItemBuffer; since a list's
 * body is its children's encodings, encoding a list recurses through the tree.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace SecsGem.Core.ItemModel
{
    public abstract class Item
    {
        public readonly DataFormat Format;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public List<Item> DataItems;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected List<Item> _listItems;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isArray = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool hasParentList = false;

        public bool IsArray { get => isArray; set => isArray = value; }

        public bool HasParentList { get => hasParentList; set => hasParentList = value; }

        protected byte[] memory;

        public abstract string GetString();
        public abstract int Count();
        public abstract void GetItemBuffer(ref byte[] byt);
        public abstract void AddList();
        public abstract void AddItem(Item item);
        public abstract void Add(params string[] values);
        public abstract void Add(string name, params int[] values);
        public abstract string FirstValue();
        public abstract string GetValue();

        public Item(DataFormat format)
        {
            Format = format;
        }

        public void Encode(ref byte[] bytes)
        {
            int count = this.Count();
            byte formatByte = (byte)Format;

            // Width of the length field: counts up to 254 take 1 byte, up to 65534 take 2, and
            // larger ones take 3; a count of 300 needs 2.
            byte lengthByteCount =
                (byte)(count < 255 ? 1 :
                count < 65535 ? 2 : 3);

            byte[] itembuff = null;
            this.GetItemBuffer(ref itembuff);

            bytes = new byte[itembuff.Length + 1 + lengthByteCount];

            int index = 0;
            // The format goes in the upper six bits and the length-field width in the lower two.
            bytes[index] = (byte)((formatByte << 2) | lengthByteCount);
            index++;

            // Writes the length most significant byte first: for count 300 with width 2, bytes[1]
            // = 300 >> 8 = 1 and bytes[2] = 300 & 0xff = 44.
            for (var i = index; i <= lengthByteCount; i++)
            {
                bytes[i] = (byte)((count >> (8 * (lengthByteCount - i))) & 0xff);
                index++;
            }

            Array.Copy(itembuff, 0, bytes, index, itembuff.Length);
        }

        [IndexerName("SubItem")]
        public Item this[int index]
        {
            get
            {
                if (_listItems != null)
                {
                    // Indexes only nested lists, not every child, and returns null when the index
                    // is past the end or the item has no such collection.
                    return _listItems.Count > index ? _listItems[index] : null;
                }
                else
                {
                    return null;
                }
            }
        }

        public byte[] GetMemory()
        {
            // Returns the internal array itself, unlike GetItemBuffer's copy; it is null for a
            // ListItem, which never sets memory.
            return memory;
        }

    }
}
