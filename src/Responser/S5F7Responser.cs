/*
 * Answers an enabled-alarm list request. It builds the same three-item entries as the S5F5 reply,
 * but for the module's enabled alarm ids only. The request body is not read.
 */
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;
using System.Collections.Generic;

namespace SecsGem.Core.Responser
{
    public class S5F7Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            List<int> alarmIds = SecsGemDataUtil.GetAllEnabledAlramIds(moduleName);
            return BuildS5F8(moduleName, secsMessage.Header, alarmIds);
        }
        private SecsMessage BuildS5F8(string moduleName, SecsMessageHeader header, List<int> alarmIds)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            Item item = new ListItem();
            // Entries follow the order of the returned id list.
            for (int i = 0; i < alarmIds.Count; i++)
            {
                item.AddList();
                Item alcdValueItem;
                int alarmId = alarmIds[i];
                AlarmVariable alarmVariable = SecsGemDataUtil.GetAlarmVariableById(moduleName, alarmId);
                if (alarmVariable != null)
                {
                    // 0x80 marks an enabled alarm and 0x00 a disabled one.
                    alcdValueItem = new BinaryItem((byte)(alarmVariable.Enabled ? 0x80 : 0x00));
                    item[i].AddItem(alcdValueItem);
                }
                else
                {
                    // If an id has no alarm variable, its code and text are empty items and the id
                    // itself is still sent.
                    item[i].AddItem(ItemUtil.GetEmptyItem(DataFormat.U1));
                }
                var alidValueItem = new IntItem(alarmId);
                item[i].AddItem(alidValueItem);
                if (alarmVariable != null)
                {
                    item[i].AddItem(new StringItem(DataFormat.Ascii, alarmVariable.Description));
                }
                else
                {
                    item[i].AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                }
            }
            return new SecsMessage(replyHeader, item, false);
        }

    }
}
