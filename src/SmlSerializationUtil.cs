/*
 * Renders a SecsMessage as SML-style text: a header line with stream, function and transaction id,
 * plus a W mark when a reply is expected, followed by the body item tree with one item per line,
 * indented by depth. SerializeItemToString writes the header and calls WriteData. WriteData
 * recurses through list items and takes each item's code from GetItemFormatCode.
 */
using System.IO;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core
{
    public class SmlSerializationUtil
    {
        public static string SerializeItemToString(SecsMessage secsMessage)
        {
            StringWriter stringWriter = new StringWriter();

            // For example, stream 1, function 3, transaction id 12 with ReplyFlag set and no data
            // gives "S1F3 H>12. W."
            stringWriter.Write("S");
            stringWriter.Write(secsMessage.Header.Stream);
            stringWriter.Write("F");
            stringWriter.Write(secsMessage.Header.Function);
            stringWriter.Write(" ");
            stringWriter.Write("H>");
            stringWriter.Write(secsMessage.Header.TransactionId);
            stringWriter.Write(".");

            if (secsMessage.Header.ReplyFlag)
            {
                stringWriter.Write(" ");
                stringWriter.Write("W");
            }

            if (secsMessage.Data != null)
            {
                stringWriter.WriteLine();
                // The top-level item starts at LevelIndent, four spaces in.
                WriteData(stringWriter, secsMessage.Data, LevelIndent);
            }

            stringWriter.Write(".");
            stringWriter.Flush();

            string str = stringWriter.ToString();

            stringWriter.Dispose();

            return str;
        }

        private static void WriteData(StringWriter sw, Item item, int level)
        {
            // Each nesting level adds LevelIndent spaces, so a child of the top list sits eight
            // spaces in.
            string str = new string(' ', level);
            sw.Write(str);
            sw.Write("<");
            sw.Write(GetItemFormatCode(item.Format));
            sw.Write(" ");

            switch (item.Format)
            {
                case DataFormat.List:
                    {
                        foreach (var dataItem in item.DataItems)
                        {
                            sw.WriteLine();
                            WriteData(sw, dataItem, level + LevelIndent);
                        }

                        // A non-empty list puts its closing > on its own line at the list's own
                        // indentation, while an empty list closes on the same line as "<L ".
                        if (item.Count() != 0)
                        {
                            sw.WriteLine();
                            sw.Write(str);
                        }

                        sw.Write(">");
                        break;
                    }
                case DataFormat.JIS8:
                case DataFormat.Ascii:
                    {
                        var value = item.GetString();
                        // A null or empty string prints no quotes, so an empty ASCII item shows as
                        // "<A >".
                        if (!string.IsNullOrEmpty(value))
                        {
                            sw.Write('"');
                            sw.Write(item.GetString());
                            sw.Write('"');
                        }
                        sw.Write(">");
                        break;
                    }
                default:
                    {
                        // Every other format prints the text of GetValue directly.
                        sw.Write(item.GetValue());
                        sw.Write(">");
                        break;
                    }
            }
        }

        private static string GetItemFormatCode(DataFormat format)
        {
            switch (format)
            {
                case DataFormat.List:
                    return "L";
                case DataFormat.Binary:
                    return "B";
                case DataFormat.JIS8:
                    return "J";
                case DataFormat.Ascii:
                    return "A";
                case DataFormat.Boolean:
                case DataFormat.I8:
                case DataFormat.I1:
                case DataFormat.I2:
                case DataFormat.I4:
                case DataFormat.F8:
                case DataFormat.F4:
                case DataFormat.U8:
                case DataFormat.U1:
                case DataFormat.U2:
                case DataFormat.U4:
                    // Numeric and Boolean formats print their enum names, and any format without a
                    // case prints U4.
                    return format.ToString();
                default:
                    return "U4";
            }
        }

        /// <summary>
        /// Static initializers run before any static method of the class is used, so this field
        /// already holds 4 at the first call even though it is declared last.
        /// </summary>
        private static int LevelIndent = 4;
    }
}
