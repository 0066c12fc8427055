/*
 * Checks the replies a registered module gives to host requests sent through Ask, by comparing
 * their SML text from Sml. It also checks the named operations those replies raise. xUnit builds a
 * new instance per test, so the constructor registers module "RSP" again, re-initializes the
 * InnerOperationManager and subscribes Record for each test, and raised starts empty each time.
 * The expected values, such as status variable 2 reading 25 or constant 100 reading 45, follow
 * what the module starts with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Aitex.Core.Util;
using SecsGem.Core.Constant;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.Spooling;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;
using Xunit;
using static SecsGem.Core.Tests.Host;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// Host requests answered through ResponserFactory for a registered module, and the
    /// operations the answers raise.
    /// </summary>
    public class ResponderTests
    {
        /// <summary>
        /// Module name. The operations the responder raises for this module carry it as a prefix,
        /// as the subscriptions assume.
        /// </summary>
        private const string M = "RSP";

        /// <summary>
        /// Each raised operation as one string, in the order raised.
        /// </summary>
        private readonly List<string> raised = new List<string>();

        public ResponderTests()
        {
            Module(M);
            Singleton<InnerOperationManager>.Instance.Initialize();
            // Module operations are subscribed as M plus the name, e.g.
            // "RSPControlStateChangedOperation", while reset spooling is subscribed unprefixed.
            foreach (string name in new[] { SecsGemConstData.ControlStateChangedOperation, SecsGemConstData.SaveEquipmentConstantOperation, "_Report", SecsGemDataItemName.RESET_SOFTWARE })
            {
                InnerOperation.Subscribe(M + name, Record);
            }
            InnerOperation.Subscribe(SecsGemDataItemName.RESET_SPOOLING, Record);
        }

        private bool Record(string name, object[] args)
        {
            // Joins the name and its arguments with spaces: name "RSPControlStateChangedOperation"
            // with args {AttemptOnline} becomes "RSPControlStateChangedOperation AttemptOnline".
            raised.Add(string.Join(" ", new[] { name }.Concat(args.Select(a => a.ToString()))));
            return true;
        }

        /// <summary>
        /// Wraps ids and values as U4 items, the form the host requests here use.
        /// </summary>
        private static Item U(int value)
        {
            return new UIntItem((uint)value);
        }

        /// <summary>
        /// Sends one request to module M and returns the reply as SML, e.g. "S1F16 &lt;B 0&gt;.".
        /// </summary>
        private static string Answer(byte stream, byte function, Item body)
        {
            return Sml(Ask(M, stream, function, body));
        }

        private void DefineReport5()
        {
            // Defines report 5 over variable 2 and variable 10 under data id 1. The body is
            // L(DATAID, L(L(RPTID, L(VID...)))), and the expected reply is DRACK 0.
            Assert.Equal("S2F34 <B 0>.", Answer(2, 33, L(U(1), L(L(U(5), L(U(2), U(10)))))));
        }

        [Fact]
        public void S1F1_AreYouThere_AnswersModelAndRaisesAttemptOnline()
        {
            Assert.Equal("S1F2 <L <A \"Tool\"> <A \"2.1\"> >.", Answer(1, 1, null));
            Assert.Equal(new[] { M + "ControlStateChangedOperation AttemptOnline" }, raised);

            // Once the state is OnlineRemote, another S1F1 raises nothing, so raised keeps its
            // single AttemptOnline entry.
            SecsGemDataUtil.SetControlState(M, ControlState.OnlineRemote);
            Answer(1, 1, null);
            Assert.Single(raised);
        }

        [Fact]
        public void S1F3_SelectedStatus_AnswersValuesInRequestOrder()
        {
            // Values come back in the order asked, 2 then 1. Unknown id 9 answers an empty binary
            // item.
            Assert.Equal("S1F4 <L <U4 25> <A \"IDLE\"> <B > >.", Answer(1, 3, L(U(2), U(1), U(9))));
            // An empty list asks for every status variable, answered here as 1 then 2.
            Assert.Equal("S1F4 <L <A \"IDLE\"> <U4 25> >.", Answer(1, 3, L()));
        }

        [Fact]
        public void S1F11_StatusNamelist_AnswersIdNameAndUnits()
        {
            // Unknown id 9 keeps its id, with an empty name and empty units.
            Assert.Equal("S1F12 <L <L <I4 1> <A \"State\"> <A > > <L <I4 9> <A > <A > > >.", Answer(1, 11, L(U(1), U(9))));
        }

        [Fact]
        public void S1F13_EstablishCommunication_AcknowledgesWithModel()
        {
            // COMMACK 0 followed by the model and version pair that S1F1 also returns.
            Assert.Equal("S1F14 <L <B 0> <L <A \"Tool\"> <A \"2.1\"> > >.", Answer(1, 13, L()));
        }

        [Fact]
        public void S1F15_OffLine_RaisesHostOfflineUnlessEquipmentOffline()
        {
            Assert.Equal("S1F16 <B 0>.", Answer(1, 15, null));
            SecsGemDataUtil.SetControlState(M, ControlState.EquipmentOffline);
            // When already EquipmentOffline, the request is still acknowledged with 0 but raises
            // nothing, so raised holds only the first HostOffline.
            Assert.Equal("S1F16 <B 0>.", Answer(1, 15, null));

            Assert.Equal(new[] { M + "ControlStateChangedOperation HostOffline" }, raised);
        }

        [Theory]
        [InlineData(ControlState.HostOffline, 0)]
        [InlineData(ControlState.OnlineRemote, 2)]
        [InlineData(ControlState.EquipmentOffline, 1)]
        public void S1F17_OnLine_AnswersByControlState(ControlState state, int onlack)
        {
            SecsGemDataUtil.SetControlState(M, state);

            // ONLACK 0 accepts, 2 means already online, and 1 refuses while equipment off-line.
            // Only 0 raises the state change, hence a count of 1 for 0 and of 0 otherwise.
            Assert.Equal("S1F18 <B " + onlack + ">.", Answer(1, 17, null));
            Assert.Equal(onlack == 0 ? 1 : 0, raised.Count);
        }

        [Fact]
        public void S2F13_ConstantsRequest_AnswersValues()
        {
            // Constant 100 reads 45, and unknown 7 answers an empty binary item.
            Assert.Equal("S2F14 <L <U4 45> <B > >.", Answer(2, 13, L(U(100), U(7))));
        }

        [Fact]
        public void S2F15_ConstantsSend_StoresInRangeValueAndRaisesSave()
        {
            // The body is L(L(ECID, ECV)). 60 lies inside constant 100's limits of 1 to 120, so
            // EAC 0, the value is stored, and the save operation is raised with the constant name
            // T3 and the new value.
            Assert.Equal("S2F16 <B 0>.", Answer(2, 15, L(L(U(100), U(60)))));

            Assert.Equal("60", SecsGemDataUtil.GetEquipmentConstantById(M, 100).Value);
            Assert.Equal(new[] { M + "SaveEquipmentConstant T3 60" }, raised);
            Assert.Equal("S2F14 <L <U4 60> >.", Answer(2, 13, L(U(100))));
        }

        [Theory]
        [InlineData(100, 150, 3)]
        [InlineData(100, 0, 3)]
        [InlineData(7, 1, 1)]
        public void S2F15_ConstantsSend_RefusesOutOfRangeAndUnknown(int ecid, int value, int eac)
        {
            // 150 and 0 fall outside 1..120 and give EAC 3, while unknown id 7 gives EAC 1. In
            // every case the stored 45 stays and nothing is raised.
            Assert.Equal("S2F16 <B " + eac + ">.", Answer(2, 15, L(L(U(ecid), U(value)))));
            Assert.Equal("45", SecsGemDataUtil.GetEquipmentConstantById(M, 100).Value);
            Assert.Empty(raised);
        }

        [Fact]
        public void S2F15_ConstantsSend_RefusesAnotherFormat()
        {
            // ASCII or floating-point values for this U4 constant answer EAC 4, even though both
            // read as 60.
            Assert.Equal("S2F16 <B 4>.", Answer(2, 15, L(L(U(100), A("60")))));
            Assert.Equal("S2F16 <B 4>.", Answer(2, 15, L(L(U(100), new DoubleItem(60)))));
        }

        [Fact]
        public void S2F17_DateAndTime_AnswersTheClockFormat()
        {
            SecsMessage reply = Ask(M, 2, 17, null);

            Assert.Equal(18, reply.Header.Function);
            // The clock comes back as one ASCII string whose length matches TIME_FORMAT_16. It
            // must parse in that format to a time later than a minute ago.
            Assert.Equal(FormatCode.TIME_FORMAT_16.Length, reply.Data.GetString().Length);
            Assert.True(DateTime.ParseExact(reply.Data.GetString(), FormatCode.TIME_FORMAT_16, null) > DateTime.Now.AddMinutes(-1));
        }

        [Theory]
        [InlineData(19)]
        [InlineData(21)]
        public void S2F19AndS2F21_Acknowledge(int function)
        {
            // Any binary body is acknowledged with 0: function 19 answers 20, and 21 answers 22.
            Assert.Equal("S2F" + (function + 1) + " <B 0>.", Answer(2, (byte)function, new BinaryItem(1)));
        }

        [Fact]
        public void S2F23_TraceInitialize_AddsAndReplacesTheTrace()
        {
            // The body is L(TRID, DSPER, TOTSMP, REPGSZ, L(SVID...)). Trace 31 samples variable 2.
            Assert.Equal("S2F24 <B 0>.", Answer(2, 23, L(U(31), A("000100"), U(1), U(1), L(U(2)))));
            Assert.True(SecsGemDataUtil.IsTraceReportContained(M, 31));
            // With room for a single trace, defining 31 again still succeeds, because the trace
            // with the same id is replaced rather than counted twice.
            SecsGemDataUtil.GetSystemInfo(M).TraceMaxCount = 1;
            Assert.Equal("S2F24 <B 0>.", Answer(2, 23, L(U(31), A("000100"), U(1), U(1), L(U(2)))));
            Assert.Equal(1, SecsGemDataUtil.GetTraceReportCount(M));
        }

        [Theory]
        [InlineData("0001", 1, 3)]
        [InlineData("00001x", 1, 3)]
        [InlineData("000001", 9, 4)]
        public void S2F23_TraceInitialize_RefusesBadPeriodAndUnknownVariable(string period, int svid, int tiack)
        {
            // Period "0001" (four characters) and "00001x" (a non-digit) answer 3. A well-formed
            // period with unknown variable 9 answers 4. Nothing is stored in any of these cases.
            Assert.Equal("S2F24 <B " + tiack + ">.", Answer(2, 23, L(U(32), A(period), U(1), U(1), L(U(svid)))));
            Assert.Equal(0, SecsGemDataUtil.GetTraceReportCount(M));
        }

        [Fact]
        public void S2F23_TraceInitialize_RefusesTooManyVariablesAndTraces()
        {
            SecsGemSystemInfo info = SecsGemDataUtil.GetSystemInfo(M);
            info.TraceSampleMax = 1;
            // Two variables against a sample limit of one answer 1.
            Assert.Equal("S2F24 <B 1>.", Answer(2, 23, L(U(33), A("000100"), U(1), U(1), L(U(1), U(2)))));

            info.TraceMaxCount = 0;
            // With no trace allowed, even a single variable answers 2.
            Assert.Equal("S2F24 <B 2>.", Answer(2, 23, L(U(33), A("000100"), U(1), U(1), L(U(1)))));
        }

        [Fact]
        public void S2F25_Loopback_EchoesTheBody()
        {
            Assert.Equal("S2F26 <B 1,2,3>.", Answer(2, 25, new BinaryItem(1, 2, 3)));
        }

        [Fact]
        public void S2F29_ConstantsNamelist_AnswersLimitsAndDefault()
        {
            SecsGemDataUtil.GetEquipmentConstantById(M, 100).Units = "s";
            // Constant 100 answers id, name, minimum 1, maximum 120, default 45 and units. Unknown
            // 7 answers empty ASCII items.
            Assert.Equal(
                "S2F30 <L <L <I4 100> <A \"T3\"> <U4 1> <U4 120> <U4 45> <A \"s\"> > <L <I4 7> <A > <A > <A > <A > <A > > >.",
                Answer(2, 29, L(U(100), U(7))));
        }

        /// <summary>
        /// libc descriptor calls, used to point standard error (descriptor 2) at a file for one
        /// request.
        /// </summary>
        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int oldFd, int newFd);

        [Fact]
        public void S2F31_DateAndTimeSet_SetsAWellFormedTime()
        {
            // The clock stand-in writes the UTC time it is given to standard error.
            string path = Path.GetTempFileName();
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                // Keeps a copy of descriptor 2 so it can be put back.
                int saved = dup(2);
                // From here on, writes to descriptor 2 land in the temp file.
                dup2((int)file.SafeFileHandle.DangerousGetHandle(), 2);
                try
                {
                    Assert.Equal("S2F32 <B 0>.", Answer(2, 31, A("2026121408000000")));
                }
                finally
                {
                    // Standard error is restored even if the assertion throws, so later output
                    // does not go into the file.
                    dup2(saved, 2);
                }
            }
            // The time sent is read as local time, converted to UTC and written with a ".000 UTC"
            // suffix, which is looked for in the captured output.
            Assert.Contains(new DateTime(2026, 12, 14, 8, 0, 0).ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss") + ".000 UTC", File.ReadAllText(path));
            // A 14-character value and a 16-character value that does not form a valid time are
            // both refused with 1.
            Assert.Equal("S2F32 <B 1>.", Answer(2, 31, A("20261214080000")));
            Assert.Equal("S2F32 <B 1>.", Answer(2, 31, A("2026131408000000")));
        }

        [Fact]
        public void S2F33_DefineReport_AddsAndDeletesReports()
        {
            DefineReport5();
            Report report = SecsGemDataUtil.GetReportById(M, 5);
            // Variable 2 is a status variable and 10 a data variable, and they are kept in
            // definition order.
            Assert.Equal(new[] { ReportVariableType.StatusVariable, ReportVariableType.DataVariable }, report.Variables.Select(v => v.VariableType));

            // Defining report 5 again with an empty variable list deletes it.
            Assert.Equal("S2F34 <B 0>.", Answer(2, 33, L(U(1), L(L(U(5), L())))));
            Assert.False(SecsGemDataUtil.IsReportContained(M, 5));
            // The define and the delete each raise one report operation.
            Assert.Equal(new[] { M + "_Report", M + "_Report" }, raised);
        }

        [Fact]
        public void S2F33_DefineReport_RefusesDefinedReportAndUnknownVariable()
        {
            DefineReport5();

            // A report that is already defined answers DRACK 3.
            Assert.Equal("S2F34 <B 3>.", Answer(2, 33, L(U(1), L(L(U(5), L(U(1)))))));
            // The same id twice in one request also answers 3, and neither copy of report 6 is
            // kept.
            Assert.Equal("S2F34 <B 3>.", Answer(2, 33, L(U(1), L(L(U(6), L(U(1))), L(U(6), L(U(2)))))));
            // An unknown variable answers 4.
            Assert.Equal("S2F34 <B 4>.", Answer(2, 33, L(U(1), L(L(U(7), L(U(99)))))));
            // Only report 5 survives the refused requests.
            Assert.Equal(new[] { 5 }, SecsGemDataUtil.GetAllReportIds(M));
        }

        [Fact]
        public void S2F35_LinkEventReport_LinksAndRefuses()
        {
            DefineReport5();

            // LRACK 4 for unknown event 299 and 5 for undefined report 6. The link succeeds with 0
            // once both exist, and linking report 5 to event 200 a second time answers 3.
            Assert.Equal("S2F36 <B 4>.", Answer(2, 35, L(U(1), L(L(U(299), L(U(5)))))));
            Assert.Equal("S2F36 <B 5>.", Answer(2, 35, L(U(1), L(L(U(200), L(U(6)))))));
            Assert.Equal("S2F36 <B 0>.", Answer(2, 35, L(U(1), L(L(U(200), L(U(5)))))));
            Assert.Equal(new[] { 5 }, SecsGemDataUtil.GetCollectionEventById(M, 200).Reports);
            Assert.Equal("S2F36 <B 3>.", Answer(2, 35, L(U(1), L(L(U(200), L(U(5)))))));
        }

        [Fact]
        public void S2F37_EnableEvents_SwitchesEventsAndRefusesUnknown()
        {
            // CEED false with event 200 disables it.
            Assert.Equal("S2F38 <B 0>.", Answer(2, 37, L(new BooleanItem(false), L(U(200)))));
            Assert.False(SecsGemDataUtil.GetCollectionEventById(M, 200).Enabled);

            // Unknown event 299 answers ERACK 1, and event 200 is left disabled.
            Assert.Equal("S2F38 <B 1>.", Answer(2, 37, L(new BooleanItem(true), L(U(299)))));
            Assert.False(SecsGemDataUtil.GetCollectionEventById(M, 200).Enabled);
        }

        [Fact]
        public void S2F43_ResetSpooling_StoresTheStreamsAndFunctions()
        {
            // Stream 6 with function 11 is stored as "S6F11", and stream 5 with an empty function
            // list as "S5F5s". The reset spooling operation is raised without the module prefix.
            Assert.Equal("S2F44 <L <B 0> <L > >.", Answer(2, 43, L(L(U(6), L(U(11))), L(U(5), L()))));

            Assert.Equal(new[] { "S6F11", "S5F5s" }, SecsGemDataUtil.GetEquipmentVariables(M).SpoolingStreamFunctions);
            Assert.Equal(new[] { "ResetSpooling" }, raised);
        }

        [Theory]
        [InlineData(1, 3, "S2F44 <L <B 1> <L <U4 1> <B 1> <L > > >.")]
        [InlineData(6, 12, "S2F44 <L <B 1> <L <U4 6> <B 4> <L <U4 12> > > >.")]
        [InlineData(6, 200, "S2F44 <L <B 1> <L <U4 6> <B 3> <L <U4 200> > > >.")]
        public void S2F43_ResetSpooling_RefusesStreamOneAndReplies(int stream, int function, string reply)
        {
            // Stream 1 answers RSPACK 1 with STRACK 1. For stream 6, function 12 answers STRACK 4
            // and function 200 answers STRACK 3. Each reply lists the refused functions, and
            // nothing is stored.
            Assert.Equal(reply, Answer(2, 43, L(L(U(stream), L(U(function))))));
            Assert.Empty(SecsGemDataUtil.GetEquipmentVariables(M).SpoolingStreamFunctions);
        }

        [Fact]
        public void S2F43_EmptyList_RaisesResetSoftware()
        {
            // An empty list answers 0 and raises reset software instead of storing anything.
            Assert.Equal("S2F44 <L <B 0> <L > >.", Answer(2, 43, L()));
            Assert.Equal(new[] { M + "ResetSoftware" }, raised);
        }

        [Theory]
        [InlineData(5, 1)]
        [InlineData(6, 3)]
        public void S5F1AndS6F3_Acknowledge(int stream, int function)
        {
            // S5F1 gets an alarm report body and S6F3 a short list. Both are acknowledged with 0.
            Item body = stream == 5 ? L(new BinaryItem(0x80), U(1000), A("Too hot")) : L(U(1), U(2));

            Assert.Equal("S" + stream + "F" + (function + 1) + " <B 0>.", Answer((byte)stream, (byte)function, body));
        }

        [Fact]
        public void S5F3_EnableAlarm_SwitchesOneAlarmOrRefusesUnknown()
        {
            // ALED 0 disables alarm 1000, and 0x80 enables it again.
            Assert.Equal("S5F4 <B 0>.", Answer(5, 3, L(new BinaryItem(0), U(1000))));
            Assert.False(SecsGemDataUtil.GetAlarmVariableById(M, 1000).Enabled);
            Assert.Equal("S5F4 <B 0>.", Answer(5, 3, L(new BinaryItem(0x80), U(1000))));
            Assert.True(SecsGemDataUtil.GetAlarmVariableById(M, 1000).Enabled);

            // Unknown alarm 1001 answers 1. Only the two accepted switches raised a report
            // operation.
            Assert.Equal("S5F4 <B 1>.", Answer(5, 3, L(new BinaryItem(0x80), U(1001))));
            Assert.Equal(new[] { M + "_Report", M + "_Report" }, raised);
        }

        [Fact]
        public void S5F5_ListAlarms_AnswersCodeIdAndText()
        {
            // Alarm 1000 answers code 128, its id and its text. Unknown 1001 keeps its id, with an
            // empty code and empty text.
            Assert.Equal("S5F6 <L <L <B 128> <I4 1000> <A \"Too hot\"> > <L <B > <I4 1001> <A > > >.", Answer(5, 5, new IntItem(1000, 1001)));
        }

        [Fact]
        public void S5F7_ListEnabledAlarms_LeavesOutDisabled()
        {
            // Alarm 1001 is now defined but disabled, so S5F7 leaves it out.
            SecsGemDataUtil.InitAlarm(M, new AlarmVariable { Id = 1001, LogicalName = "Door", Description = "Door open", Enabled = false });

            Assert.Equal("S5F8 <L <L <B 128> <I4 1000> <A \"Too hot\"> > >.", Answer(5, 7, null));
        }

        [Fact]
        public void S6F15AndS6F17_EventReportRequest_AnswersLinkedReports()
        {
            DefineReport5();
            // Links report 5 under event 200 directly, without going through S2F35.
            SecsGemDataUtil.LinkReportUnderCollectionEvemt(M, 200, new List<int> { 5 });
            SecsGemDataUtil.GetDataVariableById(M, 10).Value = A("LOT1");

            // The data id is matched as any number. S6F16 lists values, S6F18 lists id-value
            // pairs, and unknown event 299 answers an empty report list.
            Assert.Matches("^S6F16 <L <I4 \\d+> <I4 200> <L <L <I4 5> <L <U4 25> <A \"LOT1\"> > > > >.$", Answer(6, 15, U(200)));
            Assert.Matches("^S6F18 <L <I4 \\d+> <I4 200> <L <L <I4 5> <L <L <I4 2> <U4 25> > <L <I4 10> <A \"LOT1\"> > > > > >.$", Answer(6, 17, U(200)));
            Assert.Matches("^S6F16 <L <I4 \\d+> <I4 299> <L > >.$", Answer(6, 15, U(299)));
        }

        [Fact]
        public void S6F19AndS6F21_IndividualReportRequest_AnswersTheReport()
        {
            DefineReport5();

            Assert.Equal("S6F20 <L <I4 5> <L <U4 25> <A > > >.", Answer(6, 19, U(5)));
            Assert.Equal("S6F22 <L <I4 5> <L <L <I4 2> <U4 25> > <L <I4 10> <A > > > >.", Answer(6, 21, U(5)));
            // Unknown report 6 answers an empty U2 id and an empty list.
            Assert.Equal("S6F20 <L <U2 > <L > >.", Answer(6, 19, U(6)));
        }

        [Fact]
        public void S6F23_SpooledData_PurgesOrRefusesAnEmptySpool()
        {
            // Initializes the spool so that S6F23 finds it empty.
            Singleton<SpoolingManager>.Instance.Initialiize();

            // RSDC 1, purge, is acknowledged even with nothing spooled.
            Assert.Equal("S6F24 <B 0>.", Answer(6, 23, new BinaryItem(1)));
            // RSDC 0, transmit, answers 2 when the spool is empty.
            Assert.Equal("S6F24 <B 2>.", Answer(6, 23, new BinaryItem(0)));
        }

        [Fact]
        public void UnknownPair_IsAnsweredWithFunctionZero()
        {
            // An unknown pair is answered with the same stream, function 0 and no body.
            Assert.Equal("S64F0.", Answer(64, 1, null));
        }
    }
}
