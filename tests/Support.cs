using System;
using System.Linq;
using System.Text.RegularExpressions;
using Aitex.Core.Util;
using SecsGem.Core;
using SecsGem.Core.Encoder;
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Model;
using SecsGem.Core.Responser;
using SecsGem.Core.Utility;
using SecsGem.Core.Validator;
using SecsGem.Core.Variables;
using Xunit;

// The library keeps process-wide singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// The caller's side of a link: builds host requests, puts them through the wire and answers
    /// them the way the equipment program does.
    /// </summary>
    internal static class Host
    {
        public static ListItem L(params Item[] items)
        {
            ListItem list = new ListItem();
            foreach (Item item in items)
            {
                list.AddItem(item);
            }
            return list;
        }

        public static StringItem A(string text)
        {
            return new StringItem(DataFormat.Ascii, text);
        }

        public static SecsMessage Request(byte stream, byte function, Item body, ushort deviceId = 0)
        {
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(deviceId, stream, function);
            return new SecsMessage(header, body);
        }

        /// <summary>
        /// Encodes a message into an HSMS frame and decodes it back, as the other side reads it.
        /// </summary>
        public static SecsMessage Wire(SecsMessage message)
        {
            byte[] frame = new SecsMessageEncoder().EncodeMessage(message);
            Assert.Equal(frame.Length - 4, BitConverter.ToInt32(frame.Take(4).Reverse().ToArray(), 0));
            SecsHsmsMessageHeader header;
            new SecsMessageHeaderDecoder().DecodeHsmsHeader(frame.Skip(4).Take(10).ToArray(), out header);
            Item body = null;
            if (frame.Length > 14)
            {
                int index = 0;
                body = ItemDecoder.Decode(frame.Skip(14).ToArray(), ref index);
                Assert.Equal(frame.Length - 14, index);
            }
            return new SecsMessage(header, body);
        }

        /// <summary>
        /// Sends a host request over the wire and answers it: a failed check gets the error reply,
        /// everything else the responder's reply, which goes back over the wire.
        /// </summary>
        public static SecsMessage Ask(string module, byte stream, byte function, Item body)
        {
            SecsMessage request = Wire(Request(stream, function, body));
            ValidateType result = ValidatorFactory.CreateValidator(request).Validate(request);
            SecsMessage reply = result != ValidateType.OK && result != ValidateType.NotSupportFunction
                ? SecsReplyMessageFactory.CreateErrorMessageReply(result, request.Header)
                : ResponserFactory.CreateResponser(request).Reply(module, request);
            Assert.Equal(request.Header.TransactionId, reply.Header.TransactionId);
            return Wire(reply);
        }

        /// <summary>
        /// The message's SML on one line, without the transaction id: S1F2 &lt;L &lt;A "Tool"&gt; &gt;.
        /// </summary>
        public static string Sml(SecsMessage message)
        {
            string sml = Regex.Replace(SmlSerializationUtil.SerializeItemToString(message), @" H>-?\d+\.", string.Empty);
            return Regex.Replace(sml, @"\s+", " ");
        }

        /// <summary>
        /// Registers a module with two status variables, a data variable, a constant, an alarm and
        /// a collection event.
        /// </summary>
        public static string Module(string name)
        {
            EquipmentVariables equipmentVariables = new EquipmentVariables();
            equipmentVariables.SystemInfo.Name = "Tool";
            equipmentVariables.SystemInfo.Version = "2.1";
            SecsGemDataUtil.Init(name, new SecsGemData { EquipmentVariables = equipmentVariables });
            SecsGemDataUtil.InitStatusVariable(name, new StatusVariable { Id = 1, LogicalName = "State", ValueType = DataFormat.Ascii, Value = A("IDLE") });
            SecsGemDataUtil.InitStatusVariable(name, new StatusVariable { Id = 2, LogicalName = "Temp", ValueType = DataFormat.U4, Value = new UIntItem(25) });
            SecsGemDataUtil.InitDataVariable(name, new DataVariable { Id = 10, LogicalName = "LotId", ValueType = DataFormat.Ascii });
            SecsGemDataUtil.InitEquipmentConstant(name, new EquipmentConstant { Id = 100, LogicalName = "T3", ValueType = DataFormat.U4, Value = "45", Min = "1", Max = "120", DefaultValue = "45" });
            SecsGemDataUtil.InitAlarm(name, new AlarmVariable { Id = 1000, LogicalName = "OverHeat", Description = "Too hot", Enabled = true });
            SecsGemDataUtil.InitCollectionEvent(name, new CollectionEvent { Id = 200, LogicalName = "Started", Enabled = true });
            return name;
        }
    }
}
