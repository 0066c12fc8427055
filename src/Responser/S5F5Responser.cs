/*
 * Answers an alarm list request. It reads the alarm ids from the request body, or takes all of the
 * module's alarms when the body is blank, and replies with one three-item entry per id. Each entry
 * holds the alarm code, the id and the description text.
 */
using System.Collections.Generic;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S5F5Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            Item item = secsMessage.Data;
            string alarmIdsText = item.GetValue();
            // A body "3, 7," splits into "3", " 7" and "", which gives ids 3 and 7; a piece that
            // is not a number makes int.Parse throw.
            var alarmIdTexts = alarmIdsText.Split(',');

            List<int> alarmIds = new List<int>();

            // A blank body selects every alarm known for the module.
            if (string.IsNullOrEmpty(alarmIdsText.Trim()))
            {
                alarmIds = SecsGemDataUtil.GetAllAlarmIds(moduleName);
            }
            else
            {
                for (int i = 0; i < alarmIdTexts.Length; i++)
                {
                    if (!string.IsNullOrEmpty(alarmIdTexts[i].Trim()))
                    {
                        alarmIds.Add(int.Parse(alarmIdTexts[i].Trim()));
                    }
                }
            }
            return BuildS5F6(moduleName, secsMessage.Header, alarmIds);
        }
        private SecsMessage BuildS5F6(string moduleName, SecsMessageHeader header, List<int> alarmIds)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            Item item = new ListItem();
            for (int i = 0; i < alarmIds.Count; i++)
            {
                // AddList comes before item[i] is used, and item[i] then receives the three fields
                // for this alarm.
                item.AddList();
                Item alcdValueItem;
                int alarmId = alarmIds[i];
                AlarmVariable alarmVariable = SecsGemDataUtil.GetAlarmVariableById(moduleName, alarmId);
                if (alarmVariable != null)
                {
                    // Code byte 0x80 for an enabled alarm and 0x00 for a disabled one.
                    alcdValueItem = new BinaryItem((byte)(alarmVariable.Enabled ? 0x80 : 0x00));
                    item[i].AddItem(alcdValueItem);
                }
                else
                {
                    // An unknown id still gets an entry, with an empty code and empty text but
                    // with its id filled in.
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
