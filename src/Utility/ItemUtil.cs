/*
 * Builds SECS item objects from a data format and a loosely typed value, sorts formats into
 * integer, floating and string groups, and reads item values back as typed values or lists. Every
 * conversion goes through text: values are turned into strings with ToString and parsed, and items
 * are read back with GetValue or GetString before parsing. GetItemByDataFormat lets parse errors
 * escape, GetItem turns any error into null, and the Get...PropertyValue readers turn parse
 * failures into the type's default value.
 */
using SecsGem.Core.Constant;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Variables;
using System.Collections.Generic;

/// <summary>
/// Secs data handle util
/// </summary>
namespace SecsGem.Core.Utility
{
    /// <summary>
    /// Item data format constant defined
    /// </summary>
    public class ItemUtil
    {
        /// <summary>
        /// Create the item by data format
        /// </summary>
        public static SecsGem.Core.ItemModel.Item GetItemByDataFormat(DataFormat dataFormat, object value)
        {
            // The value is always rendered with ToString and parsed for the target width, so a
            // null value throws NullReferenceException and out-of-range text throws; for I2,
            // "40000" overflows short and throws OverflowException.
            switch (dataFormat)
            {
                case DataFormat.Ascii:
                case DataFormat.JIS8:
                    // Both string formats share one item type; the format is passed through so the
                    // item keeps which of the two it is.
                    return new StringItem(dataFormat, value.ToString());

                case DataFormat.Boolean:
                    return new BooleanItem(bool.Parse(value.ToString()));

                case DataFormat.I8:
                    return new LongItem(long.Parse(value.ToString()));

                case DataFormat.I4:
                    return new IntItem(int.Parse(value.ToString()));

                case DataFormat.I2:
                    return new ShortItem(short.Parse(value.ToString()));

                case DataFormat.U8:
                    return new ULongItem(ulong.Parse(value.ToString()));

                case DataFormat.U4:
                    return new UIntItem(uint.Parse(value.ToString()));

                case DataFormat.U2:
                    return new UShortItem(ushort.Parse(value.ToString()));

                case DataFormat.F4:
                    return new FloatItem(float.Parse(value.ToString()));

                case DataFormat.F8:
                    return new DoubleItem(double.Parse(value.ToString()));

                // Any format not matched above, such as Binary, I1 or U1, lands here and becomes a
                // BinaryItem holding one byte parsed from the text, so "255" works and "256"
                // throws.
                default:
                    return new SecsGem.Core.ItemModel.BinaryItem(byte.Parse(value.ToString()));
            }
        }

        /// <summary>
        /// Create the List item
        /// </summary>
        public static SecsGem.Core.ItemModel.Item GetListItem(List<object> values)
        {
            // Each element is flattened to its string form, so the number 12 and the text "12" end
            // up the same; a null element throws at ToString, and a null list throws at the
            // foreach.
            SecsGem.Core.ItemModel.Item item = new ListItem();

            List<string> temp = new List<string>();
            foreach (object val in values)
            {
                temp.Add(val.ToString());
            }

            // All strings are handed to the list item in a single Add call, as one array.
            item.Add(temp.ToArray());

            return item;
        }

        /// <summary>
        /// create item by data format
        /// </summary>
        public static SecsGem.Core.ItemModel.Item GetEmptyItem(DataFormat dataFormat)
        {
            // Covers the same formats as GetItemByDataFormat but builds each item with no value,
            // and also handles List explicitly; unmatched formats get an empty BinaryItem.
            switch (dataFormat)
            {
                case DataFormat.Ascii:
                case DataFormat.JIS8:
                    return new StringItem(dataFormat, string.Empty);

                case DataFormat.Boolean:
                    return new BooleanItem();

                case DataFormat.I8:
                    return new LongItem();

                case DataFormat.I4:
                    return new IntItem();

                case DataFormat.I2:
                    return new ShortItem();

                case DataFormat.U8:
                    return new ULongItem();

                case DataFormat.U4:
                    return new UIntItem();

                case DataFormat.U2:
                    return new UShortItem();

                case DataFormat.F4:
                    return new FloatItem();

                case DataFormat.F8:
                    return new DoubleItem();

                case DataFormat.List:
                    return new ListItem();

                default:
                    return new SecsGem.Core.ItemModel.BinaryItem();
            }
        }

        /// <summary>
        /// Create the item by data format
        /// </summary>
        public static SecsGem.Core.ItemModel.Item GetItem(DataFormat dataFormat, object value)
        {
            // Same mapping as GetItemByDataFormat, except that List is handled and its value
            // ignored; the try block means a null value or unparsable text, such as "abc" for I4,
            // yields null instead of an exception, so callers must check the result.
            try
            {
                switch (dataFormat)
                {
                    case DataFormat.Ascii:
                    case DataFormat.JIS8:
                        return new StringItem(dataFormat, value.ToString());

                    case DataFormat.Boolean:
                        return new BooleanItem(bool.Parse(value.ToString()));

                    case DataFormat.I8:
                        return new LongItem(long.Parse(value.ToString()));

                    case DataFormat.I4:
                        return new IntItem(int.Parse(value.ToString()));

                    case DataFormat.I2:
                        return new ShortItem(short.Parse(value.ToString()));

                    case DataFormat.U8:
                        return new ULongItem(ulong.Parse(value.ToString()));

                    case DataFormat.U4:
                        return new UIntItem(uint.Parse(value.ToString()));

                    case DataFormat.U2:
                        return new UShortItem(ushort.Parse(value.ToString()));

                    case DataFormat.F4:
                        return new FloatItem(float.Parse(value.ToString()));

                    case DataFormat.F8:
                        return new DoubleItem(double.Parse(value.ToString()));

                    case DataFormat.List:
                        return new ListItem();

                    default:
                        return new SecsGem.Core.ItemModel.BinaryItem(byte.Parse(value.ToString()));
                }
            }
            catch
            {
                // Every exception type is caught, overflow included, so null is the only sign that
                // the conversion failed.
                return null;
            }
        }

        /// <summary>
        /// Judge the item is an integer value or not
        /// </summary>
        public static bool IsInteger(SecsGem.Core.ItemModel.Item item)
        {
            // Reads the item's Format, so a null item throws NullReferenceException; the same
            // holds for the IsDigital and IsString item overloads.
            return IsInteger(item.Format);
        }

        /// <summary>
        /// Judge the item is an integer value or not
        /// </summary>
        public static bool IsInteger(DataFormat dataFormat)
        {
            // Binary counts as an integer format here; the two floating formats do not and are
            // reported by IsDigital instead.
            switch (dataFormat)
            {
                case DataFormat.Binary:
                case DataFormat.I8:
                case DataFormat.I1:
                case DataFormat.I2:
                case DataFormat.I4:
                case DataFormat.U8:
                case DataFormat.U1:
                case DataFormat.U2:
                case DataFormat.U4:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Judge the item is a digital value or not
        /// </summary>
        public static bool IsDigital(SecsGem.Core.ItemModel.Item item)
        {
            return IsDigital(item.Format);
        }

        /// <summary>
        /// Judge the item is a digital value or not
        /// </summary>
        public static bool IsDigital(DataFormat dataFormat)
        {
            // Only F4 and F8 count, so IsInteger and IsDigital never both return true for one
            // format.
            switch (dataFormat)
            {
                case DataFormat.F4:
                case DataFormat.F8:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Judge the item is a string value or not
        /// </summary>
        public static bool IsString(SecsGem.Core.ItemModel.Item item)
        {
            return IsString(item.Format);
        }

        /// <summary>
        /// Judge the item is a string value or not
        /// </summary>
        public static bool IsString(DataFormat dataFormat)
        {
            switch (dataFormat)
            {
                case DataFormat.Ascii:
                case DataFormat.JIS8:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Get the item string value
        /// </summary>
        public static string GetStringPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            return item.GetString();
        }

        /// <summary>
        /// Get the bool value
        /// </summary>
        public static bool GetBoolPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            // A failed parse leaves the out value at false, so text such as "yes" reads as false
            // and cannot be told apart from a real false.
            string value = item.GetValue();

            bool b;
            bool.TryParse(value, out b);

            return b;
        }

        /// <summary>
        /// Get the byte value
        /// </summary>
        public static byte GetBytePropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            string value = item.GetValue();

            byte b;
            // Text outside 0 to 255, such as "300", fails TryParse and the method returns 0, the
            // same as a stored 0.
            byte.TryParse(value, out b);

            return b;
        }

        /// <summary>
        /// Get the int value
        /// </summary>
        public static int GetIntPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            string value = item.GetValue();

            int b;
            // Unparsable or out-of-range text gives 0; the uint, long and ulong readers below
            // follow the same rule.
            int.TryParse(value, out b);

            return b;
        }

        /// <summary>
        /// Get the uint value
        /// </summary>
        public static uint GetUIntPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            string value = item.GetValue();

            uint b;
            uint.TryParse(value, out b);

            return b;
        }

        /// <summary>
        /// Get the long value
        /// </summary>
        public static long GetLongPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            string value = item.GetValue();

            long b;
            long.TryParse(value, out b);

            return b;
        }

        /// <summary>
        /// Get the ulong value
        /// </summary>
        public static ulong GetULongPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            string value = item.GetValue();

            ulong b;
            ulong.TryParse(value, out b);

            return b;
        }

        /// <summary>
        /// Get the float value 
        /// </summary>
        public static float GetFloatPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            string value = item.GetValue();

            float b;
            // float.TryParse without a culture argument uses the current culture, so the decimal
            // separator in the stored text must match it; failure gives 0, as in the double
            // reader.
            float.TryParse(value, out b);

            return b;
        }

        /// <summary>
        /// Get the double value 
        /// </summary>
        public static double GetDoublePropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            string value = item.GetValue();

            double b;
            double.TryParse(value, out b);

            return b;
        }

        /// <summary>
        /// Get the string list property value
        /// </summary>
        public static List<string> GetStringListPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            List<string> temp = new List<string>();

            // Walks Count() children by index into DataItems, so Count() must not exceed the
            // length of DataItems; each child's text is added unparsed.
            for (int i = 0; i < item.Count(); i++)
            {
                SecsGem.Core.ItemModel.Item item1 = item.DataItems[i];

                string value = item1.GetValue();

                temp.Add(value);
            }

            return temp;
        }

        /// <summary>
        /// Get the int list property value
        /// </summary>
        public static List<int> GetIntListPropertyValue(SecsGem.Core.ItemModel.Item item)
        {
            List<int> temp = new List<int>();

            for (int i = 0; i < item.Count(); i++)
            {
                SecsGem.Core.ItemModel.Item item1 = item.DataItems[i];

                // The -1 start value never survives: TryParse sets the out value to 0 on failure,
                // so children "4" and "x" give [4, 0].
                int value = -1;
                int.TryParse(item1.GetValue(), out value);

                temp.Add(value);
            }

            return temp;
        }
    }
}
