/*
 * Builds outgoing SECS primary messages for a fixed set of stream and function pairs. Each builder
 * asks the shared SecsMessageHeaderBuilder instance for a primary header with its own stream and
 * function numbers, plus the caller's header type, rbit, ebit and block number. It then assembles
 * a tree of Item objects and wraps the header and body in a SecsMessage. The link test request
 * works differently: it fills an HSMS header directly, taking a transaction id from IdGenerator.
 * The collection-event builders hand their header to SecsMessageFactory, which builds the body.
 */
using System;
using System.Collections.Generic;
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core
{
    public class SecsSendMessageFactory
    {
        /// <summary>
        /// create s1f1
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS1F1Message(ushort deviceId, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            // S1F1 carries only a header; with a null body, SmlSerializationUtil writes no data
            // section for it.
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 1, 1, headerType, rbit, ebit, blockNo);
            return new SecsMessage(header, null);
        }

        /// <summary>
        /// create s1f3
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="svids"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS1F3Message(ushort deviceId, List<int> svids, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 1, 3, headerType, rbit, ebit, blockNo);

            // The body is a list holding one IntItem per status variable id, in the caller's
            // order. An empty id list still sends an empty list item, and a null id list throws
            // NullReferenceException at svids.Count.
            Item item = new ListItem();
            for (int i = 0; i < svids.Count; i++)
            {
                Item id = new IntItem(svids[i]);
                item.AddItem(id);
            }

            return new SecsMessage(header, item);
        }

        /// <summary>
        /// create s1f5
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="sfcd"></param> 
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS1F5Message(ushort deviceId, byte sfcd, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 1, 5, headerType, rbit, ebit, blockNo);

            // The single byte argument is the whole body, sent as a ByteItem with no enclosing
            // list.
            Item item = new ByteItem(sfcd);

            return new SecsMessage(header, item);
        }

        /// <summary>
        /// create s1f13
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="moduleName"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS1F13Message(ushort deviceId, string moduleName, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 1, 13, headerType, rbit, ebit, blockNo);

            // The body is a list that Add fills with the module's system name and version when
            // SecsGemDataUtil finds system info for moduleName; otherwise an empty list is sent.
            Item item = new ListItem();
            var systemInfo = SecsGemDataUtil.GetSystemInfo(moduleName);

            if (systemInfo != null)
            {
                item.Add(systemInfo.Name, systemInfo.Version);
            }

            return new SecsMessage(header, item, true);
        }

        /// <summary>
        /// create s2f15
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="equipmentConstants"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS2F15Message(ushort deviceId, List<EquipmentConstant> equipmentConstants,
            HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 2, 15, headerType, rbit, ebit, blockNo);

            // Each constant becomes a two-element list: its id as an IntItem, then the constant's
            // own ItemValue object. The value therefore keeps whatever format that item already
            // has, and a list of n constants yields n nested pairs.
            Item dataItemList = new ListItem();

            for (int i = 0; i < equipmentConstants.Count; i++)
            {
                Item item = new ListItem();
                item.AddItem(new IntItem(equipmentConstants[i].Id));
                item.AddItem(equipmentConstants[i].ItemValue);
                dataItemList.AddItem(item);
            }

            return new SecsMessage(header, dataItemList);
        }

        /// <summary>
        /// create s2f19
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="ric"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS2F19Message(ushort deviceId, byte ric, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 2, 19, headerType, rbit, ebit, blockNo);

            // As with S1F5, one ByteItem is the entire body.
            Item dataItem = new ByteItem(ric);

            return new SecsMessage(header, dataItem);
        }

        /// <summary>
        /// create s2f21
        /// /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="rcmd"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS2F21Message(ushort deviceId, byte rcmd,
            HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 2, 21, headerType, rbit, ebit, blockNo);

            // rcmd travels as a lone ByteItem, not wrapped in a list, so the receiver sees a
            // single byte value.
            Item dataItem = new ByteItem(rcmd);
            return new SecsMessage(header, dataItem);
        }

        /// <summary>
        /// create s2f25
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="abs"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS2F25Message(ushort deviceId, string abs, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 2, 25, headerType, rbit, ebit, blockNo);

            // abs is sent as one ASCII StringItem, and an empty string gives an empty ASCII item.
            Item dataItem = new StringItem(DataFormat.Ascii, abs);
            return new SecsMessage(header, dataItem);
        }

        /// <summary>
        /// create s3f27
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="lpId"></param>
        /// <param name="accessMode"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS3F27Message(ushort deviceId, byte lpId, byte accessMode, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 3, 27, headerType, rbit, ebit, blockNo);

            // The body layout is the accessMode byte followed by a nested list holding only the
            // lpId byte, that is L[ accessMode, L[ lpId ] ].
            Item dataItemList = new ListItem();

            Item item = new ByteItem(accessMode);
            dataItemList.AddItem(item);

            Item item2 = new ListItem();
            Item item3 = new ByteItem(lpId);
            item2.AddItem(item3);
            dataItemList.AddItem(item2);

            return new SecsMessage(header, dataItemList);
        }

        /// <summary>
        /// create s4f101
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="tagloc"></param>
        /// <param name="fmcode"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS4F101Message(ushort deviceId, byte tagloc, byte fmcode, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 4, 101, headerType, rbit, ebit, blockNo);

            // The device id appears again in the body as a UShortItem, ahead of tagloc and fmcode,
            // which are each sent as a ByteItem in that order.
            Item dataItemList = new ListItem();
            Item item = new UShortItem(deviceId);
            dataItemList.AddItem(item);
            Item item1 = new ByteItem(tagloc);
            dataItemList.AddItem(item1);
            Item item2 = new ByteItem(fmcode);
            dataItemList.AddItem(item2);

            return new SecsMessage(header, dataItemList);
        }

        /// <summary>
        /// create s4f103
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="tagloc"></param>
        /// <param name="fmcode"></param>
        /// <param name="lcdmess"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS4F103Message(ushort deviceId, byte tagloc, byte fmcode, List<string> lcdmess,
            HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 4, 103, headerType, rbit, ebit, blockNo);

            Item dataItemList = new ListItem();
            Item item = new UShortItem(deviceId);
            dataItemList.AddItem(item);
            Item item1 = new ByteItem(tagloc);
            dataItemList.AddItem(item1);
            Item item2 = new ByteItem(fmcode);
            dataItemList.AddItem(item2);
            // The lcdmess strings go into a nested list as ASCII items, one per string and in
            // order; an empty list still adds an empty nested list as the fourth element.
            Item item3 = new ListItem();
            for (int i = 0; i < lcdmess.Count; i++)
            {
                Item item4 = new StringItem(DataFormat.Ascii, lcdmess[i]);
                item3.AddItem(item4);
            }
            dataItemList.AddItem(item3);

            return new SecsMessage(header, dataItemList);
        }

        /// <summary>
        /// create linktestrequest
        /// </summary>
        /// <returns></returns>
        public static SecsMessage CreateLinkTestMessage()
        {
            // The header is built here rather than through the header builder. Stream and function
            // are 0, the transaction id comes from the shared IdGenerator counter that wraps after
            // 99999, ReplyFlag is set, and no device id is assigned.
            var header = new SecsHsmsMessageHeader
            {
                Stream = 0,
                Function = 0,
                SType = SType.LinkTestRequest,
                TransactionId = IdGenerator.GenerateTransactionId(),
                ReplyFlag = true
            };

            return new SecsMessage(header, null);
        }

        /// <summary>
        /// Set and clear differ only in the flag they pass to CreateS5F1AlarmMessage, which builds
        /// the same three-element body.
        /// </summary>
        public static SecsMessage CreateS5F1AlarmSetMessage(ushort deviceId, AlarmVariable alarmVariable,
           HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            return CreateS5F1AlarmMessage(deviceId, alarmVariable, true, headerType, rbit, ebit, blockNo);
        }

        public static SecsMessage CreateS5F1AlarmClearMessage(ushort deviceId, AlarmVariable alarmVariable,
            HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            return CreateS5F1AlarmMessage(deviceId, alarmVariable, false, headerType, rbit, ebit, blockNo);
        }

        private static SecsMessage CreateS5F1AlarmMessage(ushort deviceId, AlarmVariable alarmVariable, bool set,
            HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 5, 1, headerType, rbit, ebit, blockNo);

            var alarmInfo = new ListItem();
            // Bit 7 of the alarm code carries the set flag, and the lower bits take the alarm
            // level cast to a byte. A set alarm of level 3 gives 0x83; the same alarm cleared
            // gives 0x03.
            var alarmCode = (byte)((set ? 1 : 0) << 7 | (byte)alarmVariable.AlarmLevel);
            var item = new BinaryItem(alarmCode);
            alarmInfo.AddItem(item);

            // The alarm id follows as a LongItem and the description as an ASCII item, giving the
            // list code, id, text.
            var item1 = new LongItem(alarmVariable.Id);
            alarmInfo.AddItem(item1);

            var item2 = new StringItem(DataFormat.Ascii, alarmVariable.Description);
            alarmInfo.AddItem(item2);

            return new SecsMessage(header, alarmInfo);
        }

        /// <summary>
        /// create s5f3
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="enabled"></param>
        /// <param name="alarmVariable"></param>
        /// <param name="headerType"></param>
        /// <param name="rbit"></param>
        /// <param name="ebit"></param>
        /// <param name="blockNo"></param>
        /// <returns></returns>
        public static SecsMessage CreateS5F3AlarmSetMessage(ushort deviceId, bool enabled, AlarmVariable alarmVariable,
            HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0, byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 5, 3, headerType, rbit, ebit, blockNo);

            var dataItemList = new ListItem();
            // Only two codes are produced: 0x80 when enabled and 0x00 otherwise. The alarm id
            // follows as a LongItem in a two-element list.
            var alarmCode = (byte)(enabled ? 0x80 : 0x00);
            var item = new ByteItem(alarmCode);
            dataItemList.AddItem(item);

            var item2 = new LongItem(alarmVariable.Id);
            dataItemList.AddItem(item2);

            return new SecsMessage(header, dataItemList);
        }

        public static SecsMessage CreateS6F1TraceReportMessage(ushort deviceId, string moduleName, int traceId,
            int sampleCount, List<Item> statusVariableItems, HeaderType headerType = HeaderType.Hsms, byte rbit = 0x0,
            byte ebit = 0x0, ushort blockNo = 0x0)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 6, 1, headerType, rbit, ebit, blockNo);

            // The list opens with the trace id and the sample count as IntItems; TraceReport
            // passes its current record count as the sample count.
            var dataItemList = new ListItem();
            var item = new IntItem(traceId);
            dataItemList.AddItem(item);
            var item2 = new IntItem(sampleCount);
            dataItemList.AddItem(item2);
            // The timestamp is the local clock at the moment the message is built, formatted with
            // the module's configured time format from SecsGemDataUtil.
            var format = SecsGemDataUtil.GetSystemTimeFormat(moduleName);
            var item3 = new StringItem(DataFormat.Ascii, DateTime.Now.ToString(format));
            dataItemList.AddItem(item3);

            dataItemList.AddList();
            for (int i = 0; i < statusVariableItems.Count; i++)
            {
                dataItemList[0].AddItem(statusVariableItems[i]);
            }

            return new SecsMessage(header, dataItemList);
        }

        public static SecsMessage CreateS6F11EventMessage(string moduleName, ushort deviceId, CollectionEvent collectionEvent, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            // Unlike the other builders, the event builders take no header options: the header is
            // always HSMS with rbit, ebit and block number 0.
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 6, 11, HeaderType.Hsms, 0, 0, 0);
            // The dvid and objDvid dictionaries are passed on unchanged, along with false as the
            // flag that separates S6F11 from S6F13.
            return SecsMessageFactory.CreateCollectEventPrimaryMessage(moduleName, header, collectionEvent, false, dvid, objDvid);
        }

        public static SecsMessage CreateS6F13EventMessage(string moduleName, ushort deviceId, CollectionEvent collectionEvent)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, 6, 13, HeaderType.Hsms, 0, 0, 0);
            // S6F13 passes true as that flag and null for both data dictionaries.
            return SecsMessageFactory.CreateCollectEventPrimaryMessage(moduleName, header, collectionEvent, true, null, null);
        }
    }
}
