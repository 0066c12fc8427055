/*
 * Builds a list item whose body is the concatenated encodings of its children, in insertion order.
 * DataItems holds every child and is what gets encoded, while _listItems holds only the nested
 * lists, which the base indexer exposes. Children come in through Add, AddList or AddItem.
 */
using System;
using System.Collections.Generic;

namespace SecsGem.Core.ItemModel
{
    public class ListItem : Item
    {
        public ListItem() : base(DataFormat.List)
        {
            if (DataItems == null)
            {
                DataItems = new List<Item>();
            }
            if (_listItems == null)
            {
                _listItems = new List<Item>();
            }
            // Marks this item as a list, so AddItem on a parent also records it in the parent's
            // nested-list collection.
            IsArray = true;
        }

        public override void Add(params string[] values)
        {
            foreach (var value in values)
            {
                DataItems.Add(new StringItem(DataFormat.Ascii, value));
            }
        }

        public override void Add(string name, params int[] values)
        {
            foreach (var value in values)
            {
                // Each int becomes its own one-value IntItem, so Add("x", 1, 2) adds two children.
                DataItems.Add(new IntItem(value));
            }
        }

        public override void AddList()
        {
            Item childList = new ListItem();
            DataItems.Add(childList);
            _listItems.Add(childList);
            childList.HasParentList = true;
        }

        public override int Count()
        {
            // Number of children rather than bytes; Encode writes this as the length of a list.
            return DataItems.Count;
        }

        public override string GetString()
        {
            throw new NotImplementedException();
        }

        public override void GetItemBuffer(ref byte[] byt)
        {
            List<byte[]> buffers = new List<byte[]>();

            int bytelength = 0;
            foreach (Item item in DataItems)
            {
                byte[] bSingle = null;
                // Each child encodes itself with its own header, so nested lists recurse down the
                // tree.
                item.Encode(ref bSingle);
                buffers.Add(bSingle);

                bytelength += bSingle.Length;
            }

            byt = new byte[bytelength];
            int byteplus = 0;
            foreach (byte[] buff in buffers)
            {
                Array.Copy(buff, 0, byt, byteplus, buff.Length);
                byteplus += buff.Length;
            }
        }

        public override void AddItem(Item item)
        {
            DataItems.Add(item);
            if (item.IsArray)
            {
                _listItems.Add(item);
            }
        }

        public override string FirstValue()
        {
            throw new NotImplementedException();
        }

        public override string GetValue()
        {
            throw new NotImplementedException();
        }
    }
}
