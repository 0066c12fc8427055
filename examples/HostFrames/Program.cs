/*
 * Reads host HSMS frames as hex text from standard input, one frame per line, decodes each into a
 * SecsMessage and prints it as SML, then prints the reply as SML and as the hex of its encoded
 * frame. Before the loop, RegisterModule builds one EquipmentVariables object and hands it both to
 * module "EQ1" and to GlobalData, then adds a few variables, a constant, an alarm and an event to
 * that module. A request that fails validation with anything other than OK or NotSupportFunction
 * gets an error reply built from its header; every other request is answered by the responser
 * chosen for it, under the same module name.
 */
using System;
using Aitex.Core.Util;
using SecsGem.Core;
using SecsGem.Core.Encoder;
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Model;
using SecsGem.Core.Responser;
using SecsGem.Core.Spooling;
using SecsGem.Core.Utility;
using SecsGem.Core.Validator;
using SecsGem.Core.Variables;

namespace HostFrames
{
    /// <summary>
    /// The caller's part: registers one module, then answers host HSMS frames read as hex, one per
    /// line, from standard input.
    /// </summary>
    public class Program
    {
        private const string ModuleName = "EQ1";

        public static void Main(string[] args)
        {
            RegisterModule();

            SecsMessageEncoder encoder = new SecsMessageEncoder();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Removing spaces lets a frame be written as byte pairs such as "00 00 00 0A";
                // Trim also drops a trailing carriage return.
                line = line.Replace(" ", string.Empty).Trim();
                if (line.Length == 0)
                {
                    continue;
                }

                // The frame is a 4-byte length, the 10-byte header and the body.
                byte[] frame = Convert.FromHexString(line);
                SecsHsmsMessageHeader header;
                // Only bytes 4 to 13 are read as the header; the 4-byte length prefix is skipped
                // and never compared with the line's length. A line with an odd digit count or a
                // non-hex character makes FromHexString throw, and a frame shorter than 14 bytes
                // makes the range throw; neither is caught, so either ends the program.
                new SecsMessageHeaderDecoder().DecodeHsmsHeader(frame[4..14], out header);
                Item body = null;
                // A 14-byte frame, such as a header-only S1F1, leaves the body null.
                if (frame.Length > 14)
                {
                    int index = 0;
                    body = ItemDecoder.Decode(frame[14..], ref index);
                }
                SecsMessage request = new SecsMessage(header, body);
                Console.WriteLine(SmlSerializationUtil.SerializeItemToString(request));

                SecsMessage reply;
                // NotSupportFunction is let through to the responser factory, so only the other
                // failures are answered with an error reply.
                ValidateType result = ValidatorFactory.CreateValidator(request).Validate(request);
                if (result != ValidateType.OK && result != ValidateType.NotSupportFunction)
                {
                    reply = SecsReplyMessageFactory.CreateErrorMessageReply(result, request.Header);
                }
                else
                {
                    // The module name links the reply to the data that RegisterModule stored under
                    // ModuleName.
                    reply = ResponserFactory.CreateResponser(request).Reply(ModuleName, request);
                }

                Console.WriteLine(SmlSerializationUtil.SerializeItemToString(reply));
                // Each request therefore produces three output lines: request SML, reply SML and
                // the reply frame as uppercase hex. The encoder from before the loop is reused for
                // every reply.
                Console.WriteLine(Convert.ToHexString(encoder.EncodeMessage(reply)));
            }
        }

        private static void RegisterModule()
        {
            EquipmentVariables equipmentVariables = new EquipmentVariables();
            equipmentVariables.SystemInfo.Name = "HostFrames";
            equipmentVariables.SystemInfo.Version = "1.0";
            // Init must come before the Init* calls below, because the fallback test shows that an
            // alarm added to a module that was never registered is dropped.
            SecsGemDataUtil.Init(ModuleName, new SecsGemData { EquipmentVariables = equipmentVariables });

            // Spooling: the stream/function filter and the spool that S6F23 purges or transmits.
            GlobalData.EquipmentVariables = equipmentVariables;
            Singleton<SpoolingManager>.Instance.Initialiize();

            // The clock value has 16 characters, the length of the yyyyMMddHHmmssff format.
            SecsGemDataUtil.InitStatusVariable(ModuleName, new StatusVariable { Id = 1, LogicalName = "Clock", ValueType = DataFormat.Ascii, Value = new StringItem(DataFormat.Ascii, "2026121408000000") });
            SecsGemDataUtil.InitStatusVariable(ModuleName, new StatusVariable { Id = 2, LogicalName = "Temperature", ValueType = DataFormat.U4, Value = new UIntItem(25) });
            // Value and limits are given as text; 45 lies within the range 1 to 120.
            SecsGemDataUtil.InitEquipmentConstant(ModuleName, new EquipmentConstant { Id = 100, LogicalName = "T3", ValueType = DataFormat.U4, Value = "45", Min = "1", Max = "120" });
            SecsGemDataUtil.InitAlarm(ModuleName, new AlarmVariable { Id = 1000, LogicalName = "OverHeat", Description = "Temperature too high", Enabled = true });
            SecsGemDataUtil.InitCollectionEvent(ModuleName, new CollectionEvent { Id = 200, LogicalName = "ProcessStarted", Enabled = true });
        }
    }
}
