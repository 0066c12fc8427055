/*
 * Checks that the validator picked for each stream and function pair accepts one body layout with
 * OK and refuses another with IllegalData. It also checks that header fields are checked on their
 * own, that an unknown pair yields NotSupportFunction, and which error reply each failed result
 * produces. Each message goes through Host.Wire before it is checked, so the validator sees
 * decoded items rather than the objects the test built. The error-reply cases also check that the
 * reply reuses the request's transaction id and echoes the rejected header bytes.
 */
using System.Collections.Generic;
using System.Linq;
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Validator;
using Xunit;
using static SecsGem.Core.Tests.Host;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// Host messages checked by ValidatorFactory, and the error replies to a failed check.
    /// </summary>
    public class ValidatorTests
    {
        /// <summary>
        /// Every numeric field in the table is written as U4, so the int is cast to uint here to
        /// keep the rows short.
        /// </summary>
        private static Item U(int value)
        {
            return new UIntItem((uint)value);
        }

        /// <summary>
        /// Used where a layout fixes a list's length, so the two bodies in a row can differ by a
        /// single element. The S1F6 row uses 20 against 19, and the S4F102 row uses 12 against 11.
        /// </summary>
        private static Item Many(int count, Item item)
        {
            return L(Enumerable.Repeat(item, count).ToArray());
        }

        /// <summary>
        /// Stream, function, a body the validator accepts and one it refuses.
        /// </summary>
        public static IEnumerable<object[]> Bodies()
        {
            // A process job body that the S16F15 row nests in a list. Its second element, U(13),
            // is the same value the S16F11 row accepts; that row refuses U(14) in the same place.
            Item job = L(A("PJ"), U(13), L(L(A("C1"), L(U(1)))), L(U(1), A("R"), L()), new BooleanItem(true), L());
            // Each row holds a stream, a function, an accepted body and a refused body. S1F1
            // accepts a message with no body but refuses an empty list, so a body that is present
            // but empty counts differently from a missing one.
            yield return new object[] { 1, 1, null, L() };
            yield return new object[] { 1, 2, L(A("Tool"), A("2.1")), L(A("Tool")) };
            yield return new object[] { 1, 3, L(U(1)), L(A("1")) };
            yield return new object[] { 1, 5, U(1), new IntItem(1, 2) };
            yield return new object[] { 1, 6, L(Many(20, U(0)), Many(4, U(0)), U(0), A("C"), Many(4, U(0))), L(Many(19, U(0)), Many(4, U(0)), U(0), A("C"), Many(4, U(0))) };
            yield return new object[] { 1, 13, L(), L(A("Tool")) };
            yield return new object[] { 2, 15, L(L(U(100), U(1))), L() };
            // The two S2F23 rows refuse in different ways: the first puts a number where text
            // belongs, and the second cuts the list short after two elements.
            yield return new object[] { 2, 23, L(U(1), A("000010"), U(5), U(1), L(U(1))), L(U(1), U(10), U(5), U(1), L(U(1))) };
            yield return new object[] { 2, 23, L(U(1), A("000010"), U(5), U(1), L(U(1))), L(U(1), A("000010")) };
            yield return new object[] { 2, 24, A("ok"), A(string.Empty) };
            yield return new object[] { 2, 29, L(U(100)), L(A("T3")) };
            yield return new object[] { 2, 31, A("2026121408000000"), L(A("2026121408000000")) };
            yield return new object[] { 2, 33, L(U(1), L(L(U(5), L(U(1))))), L(U(1), L(L(U(5)))) };
            // The refused body has the right shape but an empty link list, so that list must hold
            // at least one entry.
            yield return new object[] { 2, 35, L(U(1), L(L(U(200), L(U(5))))), L(U(1), L()) };
            yield return new object[] { 2, 37, L(new BooleanItem(true), L(U(200))), L(U(1), L(U(200))) };
            yield return new object[] { 2, 41, L(A("START"), L(L(A("P"), U(1)))), L(A("START"), L(L(A("P"), L()))) };
            yield return new object[] { 2, 43, L(L(U(6), L(U(11)))), L(L(U(6), U(11))) };
            yield return new object[] { 2, 49, L(U(1), A("OBJ"), A("START"), L()), L(U(1), L(), A("START"), L()) };
            yield return new object[] { 3, 17, L(U(1), A("C1"), A("LOT"), U(0), L(L(A("1"), A("W1")))), L(U(1), A("C1"), A("LOT"), U(0), L(L(U(1), A("W1")))) };
            yield return new object[] { 3, 25, L(A("P"), U(1), L(L(A("S"), U(1)))), L(A("P"), U(1), U(2)) };
            yield return new object[] { 3, 27, L(U(1), L(U(1))), L(U(1), L(A("x"))) };
            yield return new object[] { 3, 29, L(A("a"), A("b"), A("c"), U(1)), L(A("a"), A("b"), A("c"), A("d")) };
            yield return new object[] { 3, 31, L(A("a"), A("b"), A("c"), U(1), A("e")), L(A("a"), A("b"), A("c"), U(1), U(2)) };
            yield return new object[] { 4, 101, L(U(1), U(2), U(3)), L(U(1), U(2)) };
            yield return new object[] { 4, 102, L(U(1), U(2), U(3), U(4), Many(12, A("x"))), L(U(1), U(2), U(3), U(4), Many(11, A("x"))) };
            yield return new object[] { 4, 103, L(U(1), U(2), U(3), Many(12, A("x"))), L(U(1), U(2), U(3), Many(12, L())) };
            yield return new object[] { 4, 104, L(U(1), U(2), U(3), U(4)), L(U(1), U(2), U(3), A("x")) };
            yield return new object[] { 5, 1, L(new BinaryItem(0x80), U(1000), A("Too hot")), L(new BinaryItem(0x80), U(1000), U(1)) };
            yield return new object[] { 5, 3, L(new BinaryItem(0x80), U(1000)), L(new BinaryItem(0x80), A("1000")) };
            yield return new object[] { 5, 5, U(1000), A("1000") };
            yield return new object[] { 6, 3, L(U(1), U(2)), L(U(1)) };
            yield return new object[] { 7, 3, L(A("PP"), new BinaryItem(1, 2)), L(A("PP")) };
            yield return new object[] { 7, 17, L(A("PP")), L(L()) };
            yield return new object[] { 10, 3, L(new BinaryItem(0), A("msg")), L(new BinaryItem(0), U(1)) };
            yield return new object[] { 10, 5, L(new BinaryItem(0), L(A("msg"))), L(new BinaryItem(0), L()) };
            yield return new object[] { 14, 9, L(A("E"), A("C"), L(L(A("k"), A("v")))), L(A("E"), A("C"), L(L(L(), A("v")))) };
            yield return new object[] { 16, 5, L(U(1), A("PJ"), A("START"), L(L(A("p"), A("v")))), L(U(1), A("PJ"), A("START"), L(A("p"))) };
            yield return new object[] { 16, 11, L(U(1), A("PJ"), U(13), L(L(A("C1"), L(U(1)))), L(U(1), A("R"), L()), new BooleanItem(true), L()), L(U(1), A("PJ"), U(14), L(L(A("C1"), L(U(1)))), L(U(1), A("R"), L()), new BooleanItem(true), L()) };
            yield return new object[] { 16, 15, L(U(1), L(job)), L(U(1), L()) };
            // S16F17 and S16F23 both refuse an empty list where a one-element list is expected.
            yield return new object[] { 16, 17, L(A("PJ")), L() };
            yield return new object[] { 16, 23, L(A("PJ")), L() };
            // The two S16F27 rows refuse a parameter list holding a number instead of text, and a
            // parameter list that is empty.
            yield return new object[] { 16, 27, L(A("CJ"), U(1), L(A("x"))), L(A("CJ"), U(1), L(U(1))) };
            yield return new object[] { 16, 27, L(A("CJ"), U(1), L(A("x"))), L(A("CJ"), U(1), L()) };
        }

        [Theory]
        [MemberData(nameof(Bodies))]
        public void Validate_AcceptsTheLayoutAndRefusesAnother(int stream, int function, Item accepted, Item refused)
        {
            SecsMessage good = Wire(Request((byte)stream, (byte)function, accepted));
            SecsMessage bad = Wire(Request((byte)stream, (byte)function, refused));

            // The good message must get exactly OK, not NotSupportFunction, which shows the
            // factory has a validator for the pair. The bad one must get IllegalData and no other
            // error.
            Assert.Equal(ValidateType.OK, ValidatorFactory.CreateValidator(good).Validate(good));
            Assert.Equal(ValidateType.IllegalData, ValidatorFactory.CreateValidator(bad).Validate(bad));
        }

        [Fact]
        public void Validate_ChecksTheHeaderFirst()
        {
            // This validator reads only the header. That is why a body of L() with device id 5
            // still fails, on the device id.
            SecsMessageValidator validator = Singleton<HeaderOnlyValidator>.Instance;

            Assert.Equal(ValidateType.IllegalDeviceId, validator.Validate(Request(1, 1, L(), 5)));
            // These cases pin the ranges: stream 0 and function 128 are refused, while stream 127
            // with function 127 passes.
            Assert.Equal(ValidateType.IllegalStream, validator.Validate(Request(0, 1, null)));
            Assert.Equal(ValidateType.IllegalFunction, validator.Validate(Request(1, 128, null)));
            Assert.Equal(ValidateType.OK, validator.Validate(Request(127, 127, null)));
            // A message with no header, or no message at all, yields IllegalData rather than an
            // exception.
            Assert.Equal(ValidateType.IllegalData, validator.Validate(new SecsMessage(null, null)));
            Assert.Equal(ValidateType.IllegalData, validator.Validate(null));
        }

        [Fact]
        public void CreateValidator_UnknownPairIsNotSupported()
        {
            // Device id 5 fails the header check in the test above, yet the validator for this
            // unknown stream answers NotSupportFunction.
            SecsMessage message = Request(99, 1, null, 5);

            Assert.Equal(ValidateType.NotSupportFunction, ValidatorFactory.CreateValidator(message).Validate(message));
        }

        /// <summary>
        /// Each check failure maps to an S9 error reply, and the two remaining results map to S2F0.
        /// </summary>
        [Theory]
        [InlineData(ValidateType.IllegalDeviceId, 9, 1)]
        [InlineData(ValidateType.IllegalStream, 9, 3)]
        [InlineData(ValidateType.IllegalFunction, 9, 5)]
        [InlineData(ValidateType.IllegalData, 9, 7)]
        [InlineData(ValidateType.NotSupportFunction, 2, 0)]
        [InlineData(ValidateType.Other, 2, 0)]
        public void CreateErrorMessageReply_AnswersEachResult(ValidateType result, int stream, int function)
        {
            SecsMessage request = Request(2, 41, L(), 0);
            byte[] rejected = null;
            // The request header is encoded before the reply is built, so these bytes are exactly
            // what an S9 reply must carry as its binary body.
            request.Header.EncodeTo(ref rejected);

            SecsMessage reply = Wire(SecsReplyMessageFactory.CreateErrorMessageReply(result, request.Header));

            Assert.Equal(stream, reply.Header.Stream);
            Assert.Equal(function, reply.Header.Function);
            // Error replies are secondary messages: they set no wait bit and keep the request's
            // transaction id so the host can match them.
            Assert.False(reply.Header.ReplyFlag);
            Assert.Equal(request.Header.TransactionId, reply.Header.TransactionId);
            if (stream == 9)
            {
                // Only S9 replies carry data; the S2F0 replies checked below have no body.
                Assert.Equal(rejected, ((BinaryItem)reply.Data).GetMemory());
            }
            else
            {
                Assert.Null(reply.Data);
            }
        }

        [Fact]
        public void CreateDataTooLong_GoesOutAsS9F9()
        {
            // The S9F9 body is the offending header's 10 bytes. In order they are device id 0,0,
            // then stream 7, function 3, two type bytes, and a 4-byte transaction id ending in 4.
            SecsMessage reply = SecsReplyMessageFactory.CreateDataTooLong(new SecsHsmsMessageHeader { Stream = 7, Function = 3, TransactionId = 4 });

            Assert.Equal("S9F9 <B 0,0,7,3,0,0,0,0,0,4>.", Sml(reply));
        }
    }
}
