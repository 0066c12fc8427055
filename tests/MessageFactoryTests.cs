/*
 * Checks what the message factories build by comparing SML text, usually after a round trip
 * through Wire: SecsSendMessageFactory for equipment primaries, SecsMessageFactory for event
 * reports, SecsReplyMessageFactory for replies, and RemoteControlUtil for parsing S2F41 and S2F49.
 * xUnit creates a new instance for each test, so the constructor registers module "MSG" before
 * every test. Some tests then change the registered objects in place, for example an alarm's
 * level, a constant's id or an event's report list. Expected values such as "Tool", "2.1", alarm
 * text "Too hot" and data variable 10 "LotId" come from that registration.
 */
using System.Collections.Generic;
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Model;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;
using Xunit;
using static SecsGem.Core.Tests.Host;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// Equipment-initiated messages, replies to what the equipment handles itself, and remote
    /// commands.
    /// </summary>
    public class MessageFactoryTests
    {
        private const string M = "MSG";

        public MessageFactoryTests()
        {
            Module(M);
        }

        /// <summary>
        /// Every primary checked here is built for device 3 and must have the W bit set.
        /// </summary>
        private static void Sent(string sml, SecsMessage message)
        {
            Assert.True(message.Header.ReplyFlag);
            Assert.Equal((ushort)3, message.Header.DeviceId);
            Assert.Equal(sml, Sml(Wire(message)));
        }

        [Fact]
        public void SendMessageFactory_BuildsEachPrimary()
        {
            AlarmVariable alarm = SecsGemDataUtil.GetAlarmVariableById(M, 1000);
            alarm.AlarmLevel = (AlarmLevel)4;
            EquipmentConstant constant = SecsGemDataUtil.GetEquipmentConstantById(M, 100);
            constant.Id = 300;

            Sent("S1F1 W.", SecsSendMessageFactory.CreateS1F1Message(3));
            Sent("S1F3 W <L <I4 1> <I4 2> >.", SecsSendMessageFactory.CreateS1F3Message(3, new List<int> { 1, 2 }));
            Sent("S1F5 W <B 4>.", SecsSendMessageFactory.CreateS1F5Message(3, 4));
            // S1F13 carries the module's system name and version.
            Sent("S1F13 W <L <A \"Tool\"> <A \"2.1\"> >.", SecsSendMessageFactory.CreateS1F13Message(3, M));
            Sent("S2F15 W <L <L <I4 300> <U4 45> > >.", SecsSendMessageFactory.CreateS2F15Message(3, new List<EquipmentConstant> { constant }));
            Sent("S2F19 W <B 1>.", SecsSendMessageFactory.CreateS2F19Message(3, 1));
            Sent("S2F21 W <B 2>.", SecsSendMessageFactory.CreateS2F21Message(3, 2));
            Sent("S2F25 W <A \"ping\">.", SecsSendMessageFactory.CreateS2F25Message(3, "ping"));
            // The arguments 2 and 1 come out in the opposite order: <B 1> first, then the list
            // holding <B 2>.
            Sent("S3F27 W <L <B 1> <L <B 2> > >.", SecsSendMessageFactory.CreateS3F27Message(3, 2, 1));
            Sent("S4F101 W <L <U2 3> <B 1> <B 2> >.", SecsSendMessageFactory.CreateS4F101Message(3, 1, 2));
            Sent("S4F103 W <L <U2 3> <B 1> <B 2> <L <A \"a\"> > >.", SecsSendMessageFactory.CreateS4F103Message(3, 1, 2, new List<string> { "a" }));
            Sent("S5F1 W <L <B 132> <I8 1000> <A \"Too hot\"> >.", SecsSendMessageFactory.CreateS5F1AlarmSetMessage(3, alarm));
            Sent("S5F1 W <L <B 4> <I8 1000> <A \"Too hot\"> >.", SecsSendMessageFactory.CreateS5F1AlarmClearMessage(3, alarm));
            // The enable flag true is sent as ALED 128.
            Sent("S5F3 W <L <B 128> <I8 1000> >.", SecsSendMessageFactory.CreateS5F3AlarmSetMessage(3, true, alarm));
            // S1F13 is the only message here checked for TimeoutDisconnect.
            Assert.True(SecsSendMessageFactory.CreateS1F13Message(3, M).TimeoutDisconnect);
        }

        [Fact]
        public void SendMessageFactory_TraceDataAndEventReports()
        {
            SecsMessage trace = SecsSendMessageFactory.CreateS6F1TraceReportMessage(3, M, 31, 2, new List<Item> { new IntItem(25), A("IDLE") });
            // The third element must be 16 digits, the length of the module's clock format,
            // followed by the sampled items in the order given.
            Assert.Matches("^S6F1 W <L <I4 31> <I4 2> <A \"\\d{16}\"> <L <I4 25> <A \"IDLE\"> > >.$", Sml(Wire(trace)));

            SecsGemDataUtil.AddReport(M, new Report { Id = 5, Variables = new List<ReportVariable> { new ReportVariable { Id = 10, VariableType = ReportVariableType.DataVariable } } });
            CollectionEvent started = SecsGemDataUtil.GetCollectionEventById(M, 200);
            started.Reports = new List<int> { 5, 6 };

            // The value for data variable 10 is found in the dictionary by its logical name
            // "LotId".
            SecsMessage s6f11 = SecsSendMessageFactory.CreateS6F11EventMessage(M, 3, started, new Dictionary<string, string> { { "LotId", "LOT7" } }, null);
            Assert.Matches("^S6F11 W <L <I4 \\d+> <I4 200> <L <L <I4 5> <L <A \"LOT7\"> > > <L <U2 > <L > > > >.$", Sml(Wire(s6f11)));
            // S6F13 pairs each variable id with its value. LOT7 is expected although no values are
            // passed here, so this check relies on the S6F11 call above having run first.
            Assert.Matches("^S6F13 W <L <I4 \\d+> <I4 200> <L <L <I4 5> <L <L <I4 10> <A \"LOT7\"> > > > <L <U2 > <L > > > >.$", Sml(Wire(SecsSendMessageFactory.CreateS6F13EventMessage(M, 3, started))));
            // The first data item, the data id, must differ between two consecutive event
            // messages.
            Assert.NotEqual(s6f11.Data.DataItems[0].GetValue(), SecsSendMessageFactory.CreateS6F11EventMessage(M, 3, started, null, null).Data.DataItems[0].GetValue());
        }

        [Fact]
        public void MessageFactory_DataVariableValuesComeFromTheDictionaries()
        {
            SecsGemDataUtil.AddReport(M, new Report { Id = 5, Variables = new List<ReportVariable> { new ReportVariable { Id = 10, VariableType = ReportVariableType.DataVariable } } });
            CollectionEvent started = SecsGemDataUtil.GetCollectionEventById(M, 200);
            started.Reports = new List<int> { 5 };
            SecsMessageHeader header = new SecsHsmsMessageHeader { Stream = 6, Function = 11 };

            // The values can also come from the object dictionary, the last argument.
            Assert.Contains("<L <A \"LOT8\"> >", Sml(SecsMessageFactory.CreateCollectEventPrimaryMessage(M, header, started, false, null, new Dictionary<string, object> { { "LotId", "LOT8" } })));
            // A string dictionary with no "LotId" entry gives an empty ASCII item, not a missing
            // one.
            Assert.Contains("<L <A > >", Sml(SecsMessageFactory.CreateCollectEventPrimaryMessage(M, header, started, false, new Dictionary<string, string>(), null)));
        }

        [Fact]
        public void ReplyFactory_ControlReplies()
        {
            byte[] select = null;
            // The 10-byte header is session id 0xFFFF, two zero bytes, the SType in byte 5, then
            // the system bytes with the high byte first, so 8 ends the array.
            SecsReplyMessageFactory.CreateSelectedReplyMessage(8).Header.EncodeTo(ref select);
            byte[] linkTest = null;
            SecsReplyMessageFactory.CreateLinkTestReplyMessage(9).Header.EncodeTo(ref linkTest);

            Assert.Equal(new byte[] { 0xff, 0xff, 0, 0, 0, (byte)SType.SelectResponse, 0, 0, 0, 8 }, select);
            Assert.Equal(new byte[] { 0xff, 0xff, 0, 0, 0, (byte)SType.LinkTestResponse, 0, 0, 0, 9 }, linkTest);
        }

        [Fact]
        public void ReplyFactory_AnswersMessagesTheEquipmentHandles()
        {
            // Each stream and function used below must be one that ExternalMessageUtil reports as
            // event-handled; the request header is built for device 3.
            SecsMessageHeader h(byte stream, byte function)
            {
                Assert.True(ExternalMessageUtil.IsTriggerEventHandle(stream, function));
                return Request(stream, function, null, 3).Header;
            }

            // Each reply takes the request function plus one. An acknowledge carries code 0 with
            // an empty list; an error carries code 3 with the text.
            Assert.Equal("S2F42 <L <B 0> <L > >.", Sml(SecsReplyMessageFactory.CreateS2F41AcknoledgeReply(h(2, 41))));
            Assert.Equal("S2F42 <L <B 3> <A \"busy\"> >.", Sml(SecsReplyMessageFactory.CreateS2F41ErrorReply(h(2, 41), "busy")));
            Assert.Equal("S2F50 <L <B 0> <L > >.", Sml(SecsReplyMessageFactory.CreateS2F49AcknowledgeReply(h(2, 49))));
            Assert.Equal("S2F50 <L <B 3> <A \"busy\"> >.", Sml(SecsReplyMessageFactory.CreateS2F49ErrorReply(h(2, 49), "busy")));
            Assert.Equal("S7F4 <B 0>.", Sml(SecsReplyMessageFactory.CreateS7F3ReplyMessage(h(7, 3), SecsACKC7.Accepted)));
            Assert.Equal("S7F6 <L <A \"PP\"> <B 1,2> >.", Sml(SecsReplyMessageFactory.CreateS7F5ReplyMessage(h(7, 5), "PP", new byte[] { 1, 2 })));
            // Passing the body as bytes gives a <B> item, while an empty string gives an empty <A>
            // item.
            Assert.Equal("S7F6 <L <A \"PP\"> <A > >.", Sml(SecsReplyMessageFactory.CreateS7F5ReplyMessage(h(7, 5), "PP", string.Empty)));
            Assert.Equal("S7F18 <B 4>.", Sml(SecsReplyMessageFactory.CreateS7F17ReplyMessage(h(7, 17), SecsACKC7.PPIDNotExist)));
            Assert.Equal("S7F20 <L <A \"P1\"> <A \"P2\"> >.", Sml(SecsReplyMessageFactory.CreateS7F19ReplyMessage(h(7, 19), new[] { "P1", "P2" })));
            Assert.Equal("S7F26 <L <A \"PP\"> <A \"Tool\"> <A \"2.1\"> <L <L <I4 1> <L <A \"a=1\"> > > > >.", Sml(SecsReplyMessageFactory.CreateS7F25ReplyMessage(M, h(7, 25), "PP", new List<string> { "a=1" })));
            Assert.Equal("S10F4 <B 0>.", Sml(SecsReplyMessageFactory.CreateS10F3ReplyMessage(h(10, 3), SecsACKC10.Accepted)));
            Assert.Equal("S10F6 <B 1>.", Sml(SecsReplyMessageFactory.CreateS10F5ReplyMessage(h(10, 5), SecsACKC10.MessageNotDisplay)));
            // The error reply echoes the first element of the request, "E", and reports OBJACK 1
            // with error code 10 and the text.
            Assert.Equal("S14F10 <L <A \"E\"> <L > <L <U1 1> <L <L <U1 10> <A \"no\"> > > > >.", Sml(SecsReplyMessageFactory.CreateS14F9ReplyMessage(h(14, 9), L(A("E"), A("C"), L()), SecsOBJACK.Error, "no")));
            Assert.Equal("S16F6 <L <A \"PJ\"> <L <Boolean True> <L > > >.", Sml(SecsReplyMessageFactory.CreateS16F5ReplyMessage(h(16, 5), "PJ", true, null)));
            Assert.Equal("S16F12 <L <A \"PJ\"> <L <Boolean False> <L <L <I4 10> <A \"no\"> > > > >.", Sml(SecsReplyMessageFactory.CreateS16F11ReplyMessage(h(16, 11), "PJ", false, "no")));
            Assert.Equal("S16F16 <L <L <A \"A\"> <A \"B\"> > <L <Boolean True> <L > > >.", Sml(SecsReplyMessageFactory.CreateS16F15ReplyMessage(h(16, 15), new List<string> { "A", "B" }, true, null)));
            // Whether one name or two are passed, the same layout comes back.
            Assert.Equal("S16F16 <L <L <A \"A\"> > <L <Boolean True> <L > > >.", Sml(SecsReplyMessageFactory.CreateS16F15ReplyMessage(h(16, 15), new List<string> { "A" }, true, null)));
            Assert.Equal("S16F18 <L <L > <L <Boolean True> <L > > >.", Sml(SecsReplyMessageFactory.CreateS16F17ReplyMessage(h(16, 17), true, new List<string>(), null)));
            Assert.Equal("S16F28 <L <L <Boolean True> <L > > >.", Sml(SecsReplyMessageFactory.CreateS16F27ReplyMessage(h(16, 27), true, null)));
            // S1F3 is not one of the event-handled messages.
            Assert.False(ExternalMessageUtil.IsTriggerEventHandle(1, 3));
        }

        [Fact]
        public void AnalyseRemoteCommand_ReadsS2F41AndS2F49()
        {
            // In S2F41 the command name comes first, then name/value pairs. A value given as a
            // list becomes an array parameter: an integer element becomes its text ("1") and a
            // nested list becomes a string array.
            RemoteCommand start = RemoteControlUtil.AnalyseRemoteCommand(Wire(Request(2, 41, L(A("START"), L(L(A("PPID"), A("R1")), L(A("SLOTS"), L(new IntItem(1), L(A("a"), A("b")))))))));
            // In S2F49 the third element, an integer (7), is the command code, and CommandName
            // stays null.
            RemoteCommand coded = RemoteControlUtil.AnalyseRemoteCommand(Wire(Request(2, 49, L(new IntItem(1), A("OBJ"), new IntItem(7), L()))));

            Assert.Equal("START", start.CommandName);
            Assert.Equal(new[] { "PPID", "SLOTS" }, start.Parameters.ConvertAll(p => p.Name));
            Assert.False(start.Parameters[0].IsArray);
            Assert.Equal("R1", start.Parameters[0].Value);
            Assert.True(start.Parameters[1].IsArray);
            Assert.Equal("1", start.Parameters[1].Values[0]);
            Assert.Equal(new[] { "a", "b" }, (string[])start.Parameters[1].Values[1]);
            Assert.Null(coded.CommandName);
            Assert.Equal(7, coded.CommandCode);
            Assert.Empty(coded.Parameters);
        }

        [Fact]
        public void AnalyseRemoteCommand_RefusesOtherLayouts()
        {
            // Each layout below gives null: a missing parameter list, a text command code in
            // S2F49, a pair without a value, a non-ASCII command name, and a function other than
            // 41 or 49.
            Assert.Null(RemoteControlUtil.AnalyseRemoteCommand(Request(2, 41, L(A("START")))));
            Assert.Null(RemoteControlUtil.AnalyseRemoteCommand(Request(2, 49, L(new IntItem(1), A("OBJ"), A("START")))));
            Assert.Null(RemoteControlUtil.AnalyseRemoteCommand(Request(2, 41, L(A("START"), L(L(A("PPID")))))));
            Assert.Null(RemoteControlUtil.AnalyseRemoteCommand(Request(2, 41, L(L(), L()))));
            Assert.Null(RemoteControlUtil.AnalyseRemoteCommand(Request(2, 43, L(A("START"), L()))));
        }
    }
}
