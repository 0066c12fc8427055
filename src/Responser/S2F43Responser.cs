using Aitex.Core.Util;
using SecsGem.Core.Constant;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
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
                List<Item> deviceItems = new List<Item>();
                List<string> functions = new List<string>();
                for (int i = 0; i < request.Count(); i++)
                {
                    Item function = ContentFunctionAndCreatDevice(request.DataItems[i], ref functions);
                    if (function != null)
                    {
                        deviceItems.Add(function);
                    }
                }

                if (deviceItems.Count != 0)
                {
                    item.AddItem(new ByteItem(new byte[] { 0x01 }));
                    for (int i = 0; i < deviceItems.Count(); i++)
                        item.AddItem(deviceItems[i]);
                    SecsMessage s2f44 = new SecsMessage(replyHeader, item, false);
                    return s2f44;
                }
                else
                {
                    var equStatus = SecsGemDataUtil.GetEquipmentVariables(moduleName);
                    if (equStatus != null)
                    {
                        equStatus.SpoolingStreamFunctions.AddRange(functions);
                        InnerOperation.DoOperation(SecsGemDataItemName.RESET_SPOOLING);
                    }
                    return ReplyAcknowledge(replyHeader);
                }
            }
        }

        public SecsMessage ReplyAcknowledge(SecsMessageHeader header)
        {
            Item replyItem1 = new ListItem();
            replyItem1.AddItem(new ByteItem(new byte[] { 0x00 }));
            replyItem1.AddList();
            SecsMessage replyRecipe2 = new SecsMessage(header, replyItem1, false);
            return replyRecipe2;
        }

        /// <summary>
        /// identifies the stream and function numbers of the stream and function and create Spooling device
        /// </summary>
        /// <param name="device"></param>
        /// <param name="functions"></param>
        /// <returns></returns>
        private Item ContentFunctionAndCreatDevice(Item device, ref List<string> functions)
        {
            Item res = new ListItem();
            Item streamItem = device.DataItems[0];
            Item funcItem = device.DataItems[1];
            var stream = ItemUtil.GetBytePropertyValue(streamItem);
            if (stream == 1)
            {
                res.AddItem(streamItem);
                res.AddItem(new ByteItem(new byte[] { 0x01 }));
                res.AddList();
                return res;
            }

            if (!StreamFunctionUtil.CheckStream(stream))
            {
                res.AddItem(streamItem);
                res.AddItem(new ByteItem(new byte[] { 0x02 }));
                res.AddList();
                return res;
            }
            List<string> tempFunction = new List<string>();
            for (int i = 0; i < funcItem.Count(); i++)
            {
                Item funcValue = funcItem.DataItems[i];
                var func = ItemUtil.GetBytePropertyValue(funcValue);
                if (!StreamFunctionUtil.CheckFunction(func))
                {
                    res.AddItem(streamItem);
                    res.AddItem(new ByteItem(new byte[] { 0x03 }));
                    res.AddList();
                    res[0].AddItem(funcValue);
                    return res;
                }

                if (func % 2 == 0)
                {
                    res.AddItem(streamItem);
                    res.AddItem(new ByteItem(new byte[] { 0x04 }));
                    res.AddList();
                    res[0].AddItem(funcValue);
                    return res;
                }
                tempFunction.Add(string.Format("S{0}F{1}", stream, func));
            }
            if (funcItem.Count() == 0)
            {
                functions.Add(string.Format("S{0}F{0}s", stream));
            }
            else
            {
                functions.AddRange(tempFunction);
            }
            return null;
        }


    }
}
