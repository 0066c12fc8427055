/*
 * Pins the byte layout of HSMS frames, HSMS and serial headers and SECS-II items against fixed
 * hex. It also checks that encoding then decoding keeps every item class and nested list, and
 * checks SML text, header building and id generation. Hex lets expected bytes be written grouped
 * by field. The header builder singleton and the static IdGenerator keep their state between
 * tests, so those tests assert relations between values instead of fixed ids.
 */
using System;
using System.Linq;
using System.Text;
using Aitex.Core.Util;
using SecsGem.Core.Encoder;
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGem.Core.ItemModel;
using SecsGemSerial.Core;
using Xunit;
using static SecsGem.Core.Tests.Host;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// Messages on the wire: frames, headers, items, SML text.
    /// </summary>
    public class WireTests
    {
        /// <summary>
        /// The spaces only group fields for reading and are removed before parsing, so any grouping
        /// gives the same bytes.
        /// </summary>
        private static byte[] Hex(string hex)
        {
            return Convert.FromHexString(hex.Replace(" ", string.Empty));
        }

        [Fact]
        public void EncodeMessage_WritesLengthHeaderAndBody()
        {
            SecsMessageHeader header = new SecsHsmsMessageHeader { DeviceId = 1, Stream = 1, Function = 3, ReplyFlag = true, TransactionId = 7 };
            SecsMessage message = new SecsMessage(header, L(new IntItem(2)));

            byte[] frame = new SecsMessageEncoder().EncodeMessage(message);

            // The 4-byte big-endian length counts everything after itself, 18 here: 10 header
            // bytes plus 8 body bytes. The stream byte 0x81 is S1 with the reply bit set. The body
            // is a one-element list (01 01) around an I4 with four value bytes (71 04).
            Assert.Equal(Hex("00000012 0001 8103 0000 00000007 0101 7104 00000002"), frame);
        }

        [Fact]
        public void EncodeMessage_ControlMessageHasNoBodyAndFfSession()
        {
            byte[] frame = new SecsMessageEncoder().EncodeMessage(SecsSendMessageFactory.CreateLinkTestMessage());

            // Control messages use device id FFFF and have no body, so the length is the 10 header
            // bytes and the frame is 4 + 10 = 14 bytes.
            Assert.Equal(Hex("0000000A FFFF"), frame.Take(6).ToArray());
            // Index 9 is the session type byte: 4 length bytes, 2 device bytes, then the stream,
            // function and ptype bytes.
            Assert.Equal((byte)SType.LinkTestRequest, frame[9]);
            Assert.Equal(14, frame.Length);
        }

        [Fact]
        public void DecodeHsmsHeader_ReadsEveryField()
        {
            SecsHsmsMessageHeader header;
            // The header bytes in order: device 0x0102, stream byte C0, function 05, ptype and
            // stype 00, and transaction id 0x0001E240, which is 123456.
            new SecsMessageHeaderDecoder().DecodeHsmsHeader(Hex("0102 C005 0000 0001E240"), out header);

            Assert.Equal((ushort)0x0102, header.DeviceId);
            Assert.True(header.ReplyFlag);
            // Streams use 7 bits: 0xC0 is S64 with the reply bit.
            Assert.Equal(64, header.Stream);
            Assert.Equal(5, header.Function);
            Assert.Equal(SType.DataMessage, header.SType);
            Assert.Equal(123456, header.TransactionId);
        }

        /// <summary>
        /// Each case is a format byte whose low two bits say one length byte follows, then that
        /// length, then the value big-endian. The final assertion checks that index stops right
        /// after the item.
        /// </summary>
        [Theory]
        [InlineData("21 02 05FF", DataFormat.Binary, "5,255")]
        [InlineData("25 02 0100", DataFormat.Boolean, "True,False")]
        [InlineData("41 03 414243", DataFormat.Ascii, "ABC")]
        [InlineData("61 08 FFFFFFFFFFFFFFFF", DataFormat.I8, "-1")]
        [InlineData("65 01 FF", DataFormat.Binary, "255")]
        [InlineData("69 02 FFFE", DataFormat.I2, "-2")]
        [InlineData("71 04 FFFFFFFE", DataFormat.I4, "-2")]
        [InlineData("81 08 4004000000000000", DataFormat.F8, "2.5")]
        [InlineData("91 04 C0200000", DataFormat.F4, "-2.5")]
        [InlineData("A1 08 FFFFFFFFFFFFFFFF", DataFormat.U8, "18446744073709551615")]
        [InlineData("A5 01 07", DataFormat.Binary, "7")]
        [InlineData("A9 04 00010002", DataFormat.U2, "1,2")]
        [InlineData("B1 04 0000012C", DataFormat.U4, "300")]
        public void Decode_ReadsEveryListedFormat(string hex, DataFormat format, string value)
        {
            int index = 0;
            Item item = ItemDecoder.Decode(Hex(hex), ref index);

            Assert.Equal(format, item.Format);
            Assert.Equal(value, item.GetValue());
            Assert.Equal(Hex(hex).Length, index);
        }

        [Fact]
        public void EncodeThenDecode_KeepsNestedListsAndEveryItemClass()
        {
            // Holds one item of each class plus an empty list and a nested list. The expected SML
            // shows the decoded tags: ByteItem and SbyteItem both read back as B, with -1 as 255.
            Item body = L(
                new BinaryItem(1, 2), new BooleanItem(true), new ByteItem(9), new DoubleItem(1.5), new FloatItem(0.25f),
                new IntItem(70000), new LongItem(-5), new SbyteItem(-1), new ShortItem(-2), new UIntItem(8u),
                new ULongItem(9ul), new UShortItem(10), A("text"),
                L(L(), L(new IntItem(1, 2))));

            SecsMessage decoded = Wire(new SecsMessage(new SecsHsmsMessageHeader { Stream = 6, Function = 11 }, body));

            Assert.Equal(
                "S6F11 <L <B 1,2> <Boolean True> <B 9> <F8 1.5> <F4 0.25> <I4 70000> <I8 -5> <B 255> <I2 -2> <U4 8> <U8 9> <U2 10> <A \"text\"> <L <L > <L <I4 1,2> > > >.",
                Sml(decoded));
        }

        [Fact]
        public void Encode_TagsUnsignedAndSignedBytes()
        {
            // The same array variable is reused. The second assertion compares the whole array, so
            // Encode replaces its contents instead of appending to them.
            byte[] bytes = null;
            new ByteItem(200).Encode(ref bytes);
            Assert.Equal(Hex("A5 01 C8"), bytes);

            new SbyteItem(-1).Encode(ref bytes);
            Assert.Equal(Hex("65 01 FF"), bytes);
        }

        [Theory]
        [InlineData("abc")]
        [InlineData("é 中文")]
        public void Utf8Item_LengthIsTheBodyByteCount(string text)
        {
            // The length byte must count UTF-8 bytes, not characters. "é 中文" is 4 characters but 2
            // + 1 + 6 = 9 bytes, and index reaching bytes.Length shows the whole body was read.
            byte[] bytes = null;
            new Utf8Item(text).Encode(ref bytes);

            int index = 0;
            Item decoded = ItemDecoder.Decode(bytes, ref index);

            Assert.Equal(DataFormat.LocalString, decoded.Format);
            Assert.Equal(text, decoded.GetString());
            Assert.Equal(bytes.Length, index);
        }

        [Fact]
        public void StringItem_Jis8TextRoundTripsWithItsByteLength()
        {
            byte[] bytes = null;
            new StringItem(DataFormat.JIS8, "日本").Encode(ref bytes);

            int index = 0;
            Item decoded = ItemDecoder.Decode(bytes, ref index);

            // bytes[1] is the single length byte, and it equals the bytes after the two-byte item
            // header, so it is the encoded byte count.
            Assert.Equal(bytes.Length - 2, bytes[1]);
            Assert.Equal(DataFormat.JIS8, decoded.Format);
            Assert.Equal("日本", decoded.GetString());
        }

        [Fact]
        public void Encode_UsesTwoLengthBytesPastOne()
        {
            byte[] bytes = null;
            // 300 does not fit in one length byte, so the format byte's low bits become 2 (0x22)
            // and the length is written as 01 2C. That gives 3 + 300 = 303 bytes.
            new BinaryItem(new byte[300]).Encode(ref bytes);

            Assert.Equal(Hex("22 012C"), bytes.Take(3).ToArray());
            Assert.Equal(303, bytes.Length);
        }

        /// <summary>
        /// The first case is ASCII claiming 5 bytes with only 2 present; the second is a format
        /// byte asking for three length bytes when only one follows.
        /// </summary>
        [Theory]
        [InlineData("41 05 4142")]
        [InlineData("43 01")]
        public void Decode_RefusesLengthsPastTheMessage(string hex)
        {
            int index = 0;
            Assert.Throws<ArgumentException>(() => ItemDecoder.Decode(Hex(hex), ref index));
        }

        [Fact]
        public void SerialHeader_EncodesAndDecodesItsBits()
        {
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(0x0123, 100, 3, HeaderType.Serial);
            byte[] bytes = null;
            header.EncodeTo(ref bytes);

            // Byte 0 holds the R bit 0x80 with the device id's high byte 0x01. Byte 2 is the wait
            // bit with stream 100. Byte 4 has the E bit set.
            Assert.Equal(0x81, bytes[0]);
            Assert.Equal(0x23, bytes[1]);
            Assert.Equal(0x80 | 100, bytes[2]);
            Assert.Equal(0x80, bytes[4]);

            SecsSerialMessageHeader decoded;
            new SecsMessageHeaderDecoder().DecodeSerialHeader(bytes, out decoded);
            Assert.Equal(HeaderType.Serial, decoded.HeaderType);
            Assert.Equal(1, decoded.Rbit);
            Assert.Equal(1, decoded.Ebit);
            Assert.Equal((ushort)0x0123, decoded.DeviceId);
            Assert.Equal(100, decoded.Stream);
            Assert.Equal(3, decoded.Function);
            Assert.True(decoded.ReplyFlag);
            // Only the low 16 bits of the builder's transaction id fit in the serial header, so
            // the expected value is masked.
            Assert.Equal(header.TransactionId & 0xffff, decoded.TransactionId);
        }

        [Fact]
        public void SerializeItemToString_WritesSml()
        {
            SecsMessage message = new SecsMessage(new SecsHsmsMessageHeader { Stream = 1, Function = 4, TransactionId = 9 }, L(A("IDLE"), A(string.Empty), new IntItem(25)));

            // Carriage returns are stripped so the check holds with either line ending. Each
            // nesting level indents four spaces, and an empty string prints as <A >.
            Assert.Equal("S1F4 H>9.\n    <L \n        <A \"IDLE\">\n        <A >\n        <I4 25>\n    >.", SmlSerializationUtil.SerializeItemToString(message).Replace("\r", string.Empty));
            // With the reply flag set and no body, the text ends in " W." after the transaction
            // marker; Host.Sml strips that "H>9." marker.
            Assert.Equal("S1F1 H>9. W.", SmlSerializationUtil.SerializeItemToString(new SecsMessage(new SecsHsmsMessageHeader { Stream = 1, Function = 1, TransactionId = 9, ReplyFlag = true }, null)));
        }

        [Fact]
        public void Builder_PrimaryWaitsWithANewIdAndReplyAnswersIt()
        {
            SecsMessageHeaderBuilder builder = Singleton<SecsMessageHeaderBuilder>.Instance;
            // Two primaries built in a row from the shared builder must get distinct transaction
            // ids.
            SecsMessageHeader first = builder.BuilderPrimaryHeader(5, 2, 13);
            SecsMessageHeader second = builder.BuilderPrimaryHeader(5, 2, 13);

            // The reply keeps stream, device and transaction id, raises the function by one (13 to
            // 14) and clears the wait bit.
            SecsMessageHeader reply = builder.BuilderReplyHeader(first);

            Assert.True(first.ReplyFlag);
            Assert.NotEqual(first.TransactionId, second.TransactionId);
            Assert.Equal(HeaderType.Hsms, reply.HeaderType);
            Assert.Equal((ushort)5, reply.DeviceId);
            Assert.Equal(2, reply.Stream);
            Assert.Equal(14, reply.Function);
            Assert.False(reply.ReplyFlag);
            Assert.Equal(first.TransactionId, reply.TransactionId);
        }

        [Fact]
        public void Builder_SerialReplyKeepsDeviceAndType()
        {
            SecsMessageHeaderBuilder builder = Singleton<SecsMessageHeaderBuilder>.Instance;
            // A serial reply to S1F1 keeps its header type and device id, becomes function 2, and
            // reads Rbit 1.
            SecsMessageHeader reply = builder.BuilderReplyHeader(builder.BuilderPrimaryHeader(5, 1, 1, HeaderType.Serial));

            Assert.Equal(HeaderType.Serial, reply.HeaderType);
            Assert.Equal((ushort)5, reply.DeviceId);
            Assert.Equal(2, reply.Function);
            Assert.Equal(1, ((SecsSerialMessageHeader)reply).Rbit);
        }

        [Fact]
        public void IdGenerator_WrapsAfter99999()
        {
            // The generator's position is unknown because it is shared, so the loop calls it until
            // it returns 99999. A bound of 100000 calls covers a full cycle.
            int id = 0;
            for (int i = 0; i < 100000 && id != 99999; i++)
            {
                id = IdGenerator.GenerateDataId();
            }

            Assert.Equal(99999, id);
            // After 99999 the next id is 1, not 0.
            Assert.Equal(1, IdGenerator.GenerateDataId());

            int[] ids = new int[40000];
            int[] transactionIds = new int[40000];
            // 40000 concurrent calls to each generator must all differ. 40000 is below the 99999
            // cycle, so a wrap alone cannot cause a repeat.
            System.Threading.Tasks.Parallel.For(0, ids.Length, i => { ids[i] = IdGenerator.GenerateDataId(); transactionIds[i] = IdGenerator.GenerateTransactionId(); });
            Assert.Equal(ids.Length, ids.Distinct().Count());
            Assert.Equal(transactionIds.Length, transactionIds.Distinct().Count());
        }
    }
}
