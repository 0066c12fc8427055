/*
 * Tests SecsGemDataUtil's per-module data, the process-wide registries kept in
 * GlobalData.EquipmentVariables, the XML round trip through EquipmentVariableUtil, and the
 * ItemUtil, EnumUtil and BinaryConvert helpers. The per-module tests rely on what Module
 * registers, as their assertions show: system name "Tool", status variable 1 "State", data
 * variable "LotId" with id 10, constant "T3" holding 45, event "Started" (200) linked to report 5,
 * and enabled alarm 1000. The registry test first replaces GlobalData.EquipmentVariables, because
 * that object is shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;
using Xunit;
using static SecsGem.Core.Tests.Host;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// Per-module data, the process-wide registries, the XML configuration and the item helpers.
    /// </summary>
    public class GemDataTests
    {
        private const string M = "GEM";

        [Fact]
        public void SecsGemDataUtil_KeepsEachModulesData()
        {
            Module(M);
            Module("GEM2");
            SecsGemDataUtil.SetControlState(M, ControlState.OnlineRemote);
            SecsGemDataUtil.InitAlarm(M, new AlarmVariable { Id = 1001, LogicalName = "Door", Enabled = false });
            SecsGemDataUtil.InitStatusVariable(M, new StatusVariable { Id = 1, LogicalName = "Other" });
            SecsGemDataUtil.AddReport(M, new Report { Id = 5 });
            SecsGemDataUtil.LinkReport(M, 5, 200);
            SecsGemDataUtil.LinkReport(M, 5, 200);
            SecsGemDataUtil.AddTraceReport(M, new TraceReport(M, 0, 4, 1, 60000, 1, new List<int> { 1 }));

            Assert.Equal(ControlState.OnlineRemote, SecsGemDataUtil.GetControlState(M));
            Assert.NotEqual(ControlState.OnlineRemote, SecsGemDataUtil.GetControlState("GEM2"));
            Assert.Equal("Tool", SecsGemDataUtil.GetSystemInfo(M).Name);
            Assert.Equal("yyyyMMddHHmmssff", SecsGemDataUtil.GetSystemTimeFormat(M));
            // Alarm 1001 was added with Enabled false, so only 1000 counts as enabled until
            // EnabledAllAlarm(M, true) runs.
            Assert.Equal(new[] { 1000 }, SecsGemDataUtil.GetAllEnabledAlramIds(M));
            SecsGemDataUtil.EnabledAllAlarm(M, true);
            // The ids are sorted before comparing because their order is not part of the contract
            // being tested.
            Assert.Equal(new[] { 1000, 1001 }, SecsGemDataUtil.GetAllAlarmIds(M).OrderBy(i => i));
            Assert.Equal(new[] { 1000, 1001 }, SecsGemDataUtil.GetAllEnabledAlramIds(M).OrderBy(i => i));
            // "Door" was added only to M, so the same name looked up in GEM2 gives null.
            Assert.True(SecsGemDataUtil.GetAlarmVariableByName("GEM2", "Door") == null);
            Assert.Equal("State", SecsGemDataUtil.GetStatusVariableById(M, 1).LogicalName);
            Assert.Equal(1, SecsGemDataUtil.GetStatusVariableByName(M, "Other").Id);
            Assert.Equal(10, SecsGemDataUtil.GetDataVariableByName(M, "LotId").Id);
            Assert.Equal("45", SecsGemDataUtil.GetEquipmentConstantByName(M, "T3").ItemValue.GetValue());
            Assert.Equal(new[] { 5 }, SecsGemDataUtil.GetCollectionEventByName(M, "Started").Reports);
            Assert.True(SecsGemDataUtil.IsContainLink(M, 200));
            // An event whose Reports list is null is added first, so RemoveAllCeidLinks must cope
            // with a null list.
            SecsGemDataUtil.InitCollectionEvent(M, new CollectionEvent { Id = 201, LogicalName = "Unlinked", Reports = null });
            SecsGemDataUtil.RemoveAllCeidLinks(M);
            Assert.False(SecsGemDataUtil.IsContainLink(M, 200));
            SecsGemDataUtil.LinkReport(M, 5, 200);
            Assert.Single(SecsGemDataUtil.GetEquipmentVariables(M).Reports);
            Assert.Equal(1, SecsGemDataUtil.GetTraceReportCount(M));

            // The report is removed first, then every event link to id 5, then trace 4; the three
            // assertions below check each of these steps.
            SecsGemDataUtil.RemoveReportById(M, 5);
            SecsGemDataUtil.RemoveCollectionEventLinkReportId(M, 5);
            SecsGemDataUtil.RemoveTraceReport(M, 4);
            Assert.Empty(SecsGemDataUtil.GetEquipmentVariables(M).Reports);
            Assert.False(SecsGemDataUtil.IsContainLink(M, 200));
            Assert.Equal(0, SecsGemDataUtil.GetTraceReportCount(M));
        }

        [Fact]
        public void SecsGemDataUtil_UnregisteredModuleFallsBack()
        {
            const string none = "NONE";

            // On a module that was never registered, adds and links are dropped without an
            // exception.
            SecsGemDataUtil.InitAlarm(none, new AlarmVariable { Id = 1 });
            SecsGemDataUtil.LinkReport(none, 1, 1);

            Assert.Null(SecsGemDataUtil.GetSystemInfo(none));
            // The fallback format is the same string as FormatCode.TIME_FORMAT_16.
            Assert.Equal("yyyyMMddHHmmssff", SecsGemDataUtil.GetSystemTimeFormat(none));
            Assert.False(SecsGemDataUtil.IsAlarmContained(none, 1));
            Assert.Empty(SecsGemDataUtil.GetAllCollectionEventIds(none));
            Assert.Equal(0, SecsGemDataUtil.GetTraceReportCount(none));
        }

        [Fact]
        public void GlobalRegistries_InitFindAndLink()
        {
            // A fresh object replaces GlobalData.EquipmentVariables so that entries left by other
            // tests cannot satisfy or break the checks below.
            GlobalData.EquipmentVariables = new EquipmentVariables();
            AlarmUtil.Init(new AlarmVariable { Id = 71, LogicalName = "G.Alarm", Enabled = true });
            AlarmUtil.Init(new AlarmVariable { Id = 72, LogicalName = "G.Alarm2" });
            CollectionEventUtil.Init(new CollectionEvent { Id = 73, LogicalName = "G.Event" });
            DataVariableUtil.Init(new DataVariable { Id = 74, LogicalName = "G.Data" });
            EquipmentConstantUtil.Init(new EquipmentConstant { Id = 75, LogicalName = "G.Const", ValueType = DataFormat.F4, Value = "1.5" });
            StatusVariableUtil.Init(new StatusVariable { Id = 76, LogicalName = "G.Status" });
            ReportUtil.Add(new Report { Id = 77 });
            ReportUtil.Add(new Report { Id = 77 });
            TraceReportUtil.Add(new TraceReport("GLOBAL", 0, 78, 1, 60000, 1, new List<int>()));

            // Same checks identity, so a lookup by id and a lookup by name must return the one
            // stored object, not a copy.
            Assert.Same(AlarmUtil.GetAlarm(71), AlarmUtil.GetAlarm("G.Alarm"));
            Assert.Contains(71, AlarmUtil.GetAllEnabledAlramIds());
            Assert.DoesNotContain(72, AlarmUtil.GetAllEnabledAlramIds());
            AlarmUtil.EnabledAllAlarm(true);
            Assert.Contains(72, AlarmUtil.GetAllEnabledAlramIds());
            Assert.Same(CollectionEventUtil.GetCollectionEvent(73), CollectionEventUtil.GetCollectionEvent("G.Event"));
            Assert.True(DataVariableUtil.IsContained(74));
            Assert.Equal(74, DataVariableUtil.GetDataVariable("G.Data").Id);
            Assert.Equal(DataFormat.F4, EquipmentConstantUtil.GetEquipmentConstant(75).ItemValue.Format);
            Assert.Same(StatusVariableUtil.GetStatusVariable(76), StatusVariableUtil.GetStatusVariable("G.Status"));
            Assert.Single(GlobalData.EquipmentVariables.Reports);
            Assert.True(TraceReportUtil.IsContained(78));

            CollectionEventUtil.LinkReport(77, 73);
            CollectionEventUtil.LinkReport(77, 73);
            Assert.Equal(new[] { 77 }, CollectionEventUtil.GetCollectionEvent(73).Reports);
            Assert.True(CollectionEventUtil.IsContainLink(73));
            // Removing a report id from the event links leaves event 73 with no link.
            CollectionEventUtil.RemoveReportId(77);
            Assert.False(CollectionEventUtil.IsContainLink(73));
            CollectionEventUtil.Link(73, new List<int> { 77 });
            CollectionEventUtil.RemoveLink(73);
            Assert.False(CollectionEventUtil.IsContainLink(73));
            CollectionEventUtil.EnableOrDisabledCollectEvent(73, true);
            Assert.True(CollectionEventUtil.GetCollectionEvent(73).Enabled);

            // The removal is visible in GlobalData.EquipmentVariables.Reports, so the registry
            // writes straight into that object.
            ReportUtil.Remove(77);
            Assert.False(ReportUtil.IsContained(77));
            Assert.Empty(GlobalData.EquipmentVariables.Reports);
            TraceReportUtil.Remove(78);
            Assert.False(TraceReportUtil.IsContained(78));
        }

        [Fact]
        public void EquipmentVariableUtil_SavesAndLoadsXml()
        {
            EquipmentVariables saved = new EquipmentVariables();
            saved.SystemInfo.Name = "Tool";
            saved.StatusVariables.Add(new StatusVariable { Id = 1, LogicalName = "State", ValueType = DataFormat.Ascii, Value = A("IDLE") });
            saved.EquipmentConstants.Add(new EquipmentConstant { Id = 100, LogicalName = "T3", ValueType = DataFormat.U4, Value = "45", Max = "120" });
            saved.CollectionEvents.Add(new CollectionEvent { Id = 200, LogicalName = "Started", Enabled = true, Reports = new List<int> { 5 } });
            saved.Reports.Add(new Report { Id = 5, Variables = new List<ReportVariable> { new ReportVariable { Id = 1, VariableType = ReportVariableType.StatusVariable } } });
            saved.SpoolingStreamFunctions.Add("S6F11");
            // A GUID file name in the temp folder keeps parallel runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

            EquipmentVariableUtil.SaveEquipmentVariables(saved, path);
            EquipmentVariables loaded = EquipmentVariableUtil.LoadEquipmentVariables(path);
            File.Delete(path);

            Assert.Equal("Tool", loaded.SystemInfo.Name);
            // ClockFormat was never set on the saved object, yet it loads as the 16-character
            // format.
            Assert.Equal("yyyyMMddHHmmssff", loaded.SystemInfo.ClockFormat);
            Assert.Equal(DataFormat.Ascii, loaded.StatusVariables[0].ValueType);
            // The status variable's type survives the round trip but its value does not: Value
            // loads as null.
            Assert.Null(loaded.StatusVariables[0].Value);
            Assert.Equal("120", loaded.EquipmentConstants[0].Max);
            Assert.Equal(new[] { 5 }, loaded.CollectionEvents[0].Reports);
            Assert.True(loaded.CollectionEvents[0].Enabled);
            Assert.Equal(ReportVariableType.StatusVariable, loaded.Reports[0].Variables[0].VariableType);
            Assert.Equal(new[] { "S6F11" }, loaded.SpoolingStreamFunctions);
            Assert.Null(EquipmentVariableUtil.LoadEquipmentVariables(path));
            // The path no longer exists as a file or a folder, so writing beneath it fails with an
            // IOException subtype such as DirectoryNotFoundException; ThrowsAny accepts subtypes.
            Assert.ThrowsAny<IOException>(() => EquipmentVariableUtil.SaveEquipmentVariables(saved, Path.Combine(path, "x.xml")));
        }

        /// <summary>
        /// The third column is the format the built item reports. U1 text becomes a Binary item,
        /// and every other format keeps its own. U4's value is the largest unsigned 32-bit number.
        /// </summary>
        [Theory]
        [InlineData(DataFormat.Ascii, "x", DataFormat.Ascii)]
        [InlineData(DataFormat.Boolean, "true", DataFormat.Boolean)]
        [InlineData(DataFormat.U4, "4294967295", DataFormat.U4)]
        [InlineData(DataFormat.I4, "-7", DataFormat.I4)]
        [InlineData(DataFormat.U2, "7", DataFormat.U2)]
        [InlineData(DataFormat.U8, "7", DataFormat.U8)]
        [InlineData(DataFormat.F8, "7.5", DataFormat.F8)]
        [InlineData(DataFormat.U1, "7", DataFormat.Binary)]
        public void ItemUtil_BuildsAnItemFromFormatAndValue(DataFormat format, string value, DataFormat itemFormat)
        {
            Item item = ItemUtil.GetItemByDataFormat(format, value);

            Assert.Equal(itemFormat, item.Format);
            // ignoreCase lets the Boolean row pass if the value reads back as "True".
            Assert.Equal(value, item.GetValue(), ignoreCase: true);
            Assert.Equal(itemFormat, ItemUtil.GetItem(format, value).Format);
            // An empty item of every listed format has no elements but keeps the same mapped
            // format, so U1 still gives Binary.
            Assert.Equal(0, ItemUtil.GetEmptyItem(format).Count());
            Assert.Equal(itemFormat, ItemUtil.GetEmptyItem(format).Format);
        }

        [Fact]
        public void ItemUtil_ReadsValuesBackAndRefusesBadText()
        {
            // With text that does not parse, GetItem returns null while GetItemByDataFormat throws
            // FormatException.
            Assert.Null(ItemUtil.GetItem(DataFormat.U4, "x"));
            Assert.Throws<FormatException>(() => ItemUtil.GetItemByDataFormat(DataFormat.U4, "x"));
            Assert.Equal(new List<string> { "a", "b" }, ItemUtil.GetStringListPropertyValue(ItemUtil.GetListItem(new List<object> { "a", "b" })));
            // An item that is not an integer, here A("x"), reads back as 0 in the integer list.
            Assert.Equal(new List<int> { 3, 0 }, ItemUtil.GetIntListPropertyValue(L(new IntItem(3), A("x"))));
            Assert.True(ItemUtil.GetBoolPropertyValue(new BooleanItem(true)));
            // 200 lies outside the sbyte range, so this checks that the binary value reads back as
            // an unsigned byte.
            Assert.Equal(200, ItemUtil.GetBytePropertyValue(new BinaryItem(200)));
            Assert.Equal(-4, ItemUtil.GetIntPropertyValue(new IntItem(-4)));
            Assert.Equal(2.5, ItemUtil.GetDoublePropertyValue(new DoubleItem(2.5)));
            Assert.Equal("s", ItemUtil.GetStringPropertyValue(A("s")));
            // Binary counts as an integer format; F4 is digital but not an integer, and JIS8
            // counts as a string format.
            Assert.True(ItemUtil.IsInteger(DataFormat.Binary));
            Assert.False(ItemUtil.IsInteger(DataFormat.F4));
            Assert.True(ItemUtil.IsDigital(DataFormat.F4));
            Assert.True(ItemUtil.IsString(DataFormat.JIS8));
        }

        [Fact]
        public void EnumUtilAndBinaryConvert()
        {
            // The first case returns the enum's description text, the second the bare member name,
            // and the undefined value 42 its number as text.
            Assert.Equal("Denied. At least one constant out of range", EnumUtil.GetEnumDescription(SecsGem.Core.SecsEnumData.SecsEAC.DeniedOutOfRange));
            Assert.Equal("HostOffline", EnumUtil.GetEnumDescription(ControlState.HostOffline));
            Assert.Equal("42", EnumUtil.GetEnumDescription((ControlState)42));
            // The expected bytes put the high byte first: 0x1234 becomes 0x12, 0x34.
            Assert.Equal(new byte[] { 0x12, 0x34 }, BinaryConvert.GetBytesLittleEndian((short)0x1234));
            Assert.Equal(new byte[] { 0xFF }, BinaryConvert.GetBytesLittleEndian((sbyte)-1));
            // Four bytes are read from offset 1, giving 01 02 03 04, which is 0x01020304 with the
            // high byte first.
            Assert.Equal(0x01020304, BinaryConvert.GetIntLittleEndian(new byte[] { 0, 1, 2, 3, 4 }, 1));
            Assert.Equal(-2.5, BinaryConvert.GetDoubleLittleEndian(BinaryConvert.GetBytesLittleEndian(-2.5), 0));
            // Both round trips must return the original value, including a negative double and a
            // ulong near its maximum.
            Assert.Equal(ulong.MaxValue - 1, BinaryConvert.GetULongLittleEndian(BinaryConvert.GetBytesLittleEndian(ulong.MaxValue - 1), 0));
        }
    }
}
