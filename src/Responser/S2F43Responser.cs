/*
 * Answers a spooling reset request whose items each pair a stream with a list of functions. An
 * empty request resets spooling through the RESET_SOFTWARE operation. Otherwise every stream entry
 * is checked, and all failing entries are collected rather than stopping at the first one. Any
 * failure gives a reply of 0x01 followed by the error entries. On success, the spooling keys from
 * all streams are appended to the module's spooling list and RESET_SPOOLING is triggered, with a
 * reply of 0x00 and an empty list.
 */
using Aitex.Core.Util;
using SecsGem.Core.Constant;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Spooling;
using SecsGem.Core.Utility;
using System.Collections.Generic;
using System.Linq;

namespace SecsGem.Core.Responser
{
    public class S2F43Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessage.Header);
            Item item = new ListItem();
            Item request = secsMessage.Data;
            if (request.Count() == 0)
            {
                //清空 Reset
                InnerOperation.DoOperation(moduleName + SecsGemDataItemName.RESET_SOFTWARE);
                return ReplyAcknowledge(replyHeader);
            }
            else
            {
                List<Item> errorItems = new List<Item>();
                List<string> functions = new List<string>();
                for (int i = 0; i < request.Count(); i++)
                {
                    // A stream that fails adds no keys to functions, because keys are appended
                    // only at the end of a fully passing check.
                    Item errorItem = CheckSpoolingStreamFunctions(request.DataItems[i], ref functions);
                    if (errorItem != null)
                    {
                        errorItems.Add(errorItem);
                    }
                }

                if (errorItems.Count != 0)
                {
                    // The leading byte is 0x01 for a refusal and 0x00 for acceptance in
                    // ReplyAcknowledge.
                    item.AddItem(new ByteItem(new byte[] { 0x01 }));
                    for (int i = 0; i < errorItems.Count(); i++)
                        item.AddItem(errorItems[i]);
                    return new SecsMessage(replyHeader, item, false);
                }
                else
                {
                    var equipmentVariables = SecsGemDataUtil.GetEquipmentVariables(moduleName);
                    if (equipmentVariables != null)
                    {
                        // New keys are added to the existing list, which is not cleared first.
                        // Without equipment variables, nothing is stored, yet the reply is still
                        // an acceptance.
                        equipmentVariables.SpoolingStreamFunctions.AddRange(functions);
                        InnerOperation.DoOperation(SecsGemDataItemName.RESET_SPOOLING);
                    }
                    return ReplyAcknowledge(replyHeader);
                }
            }
        }

        public SecsMessage ReplyAcknowledge(SecsMessageHeader header)
        {
            Item replyItem = new ListItem();
            replyItem.AddItem(new ByteItem(new byte[] { 0x00 }));
            replyItem.AddList();
            return new SecsMessage(header, replyItem, false);
        }

        /// <summary>
        /// Checks one stream and its functions for spooling: returns the error entry for the
        /// stream, or null after adding its spooling keys to functions.
        /// </summary>
        /// <param name="streamEntry"></param>
        /// <param name="functions"></param>
        /// <returns></returns>
        private Item CheckSpoolingStreamFunctions(Item streamEntry, ref List<string> functions)
        {
            // An error entry is built as the stream item, a STRACK code byte, and a list item.
            Item res = new ListItem();
            Item streamItem = streamEntry.DataItems[0];
            Item funcItem = streamEntry.DataItems[1];
            var stream = ItemUtil.GetBytePropertyValue(streamItem);
            // Stream 1 is refused as NotAllowed before the stream is checked against the known
            // streams.
            if (stream == 1)
            {
                res.AddItem(streamItem);
                res.AddItem(new ByteItem(new byte[] { (byte)SecsSTRACK.NotAllowed }));
                res.AddList();
                return res;
            }

            if (!StreamFunctionUtil.CheckStream(stream))
            {
                res.AddItem(streamItem);
                res.AddItem(new ByteItem(new byte[] { (byte)SecsSTRACK.StreamUnknown }));
                res.AddList();
                return res;
            }
            List<string> tempFunction = new List<string>();
            // The first bad function ends the check for this stream. Keys gathered for earlier
            // functions of the same stream are dropped.
            for (int i = 0; i < funcItem.Count(); i++)
            {
                Item funcValue = funcItem.DataItems[i];
                var func = ItemUtil.GetBytePropertyValue(funcValue);
                if (!StreamFunctionUtil.CheckFunction(func))
                {
                    res.AddItem(streamItem);
                    res.AddItem(new ByteItem(new byte[] { (byte)SecsSTRACK.FunctionUnkownForStream }));
                    res.AddList();
                    res[0].AddItem(funcValue);
                    return res;
                }

                // Even function numbers are secondary messages and cannot be spooled. For example,
                // function 2 is refused as SecondaryFunction, while function 1 passes on to a key.
                if (func % 2 == 0)
                {
                    res.AddItem(streamItem);
                    res.AddItem(new ByteItem(new byte[] { (byte)SecsSTRACK.SecondaryFunction }));
                    res.AddList();
                    res[0].AddItem(funcValue);
                    return res;
                }
                tempFunction.Add(string.Format(SpoolingCommonDefinePanel.secsStreamAndFunctionValue, stream, func));
            }
            // An empty function list selects the whole stream, so one stream-wide key is added
            // instead of per-function keys.
            if (funcItem.Count() == 0)
            {
                functions.Add(string.Format(SpoolingCommonDefinePanel.secsStreamAllValue, stream));
            }
            else
            {
                functions.AddRange(tempFunction);
            }
            return null;
        }


    }
}
