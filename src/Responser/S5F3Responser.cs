/*
 * Enables or disables alarms from a message of an alarm enable code and an alarm id. Bit 7 of the
 * code decides the state. An empty id applies the state to every alarm, and any other id sets it
 * on that one alarm. Each successful change ends with the module's "_Report" operation.
 */
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S5F3Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            //套接Item
            Item item = secsMessage.Data as ListItem;
            var ack = SecsACKC5.Accepted;
            if (item == null || item.Count() < 2)
            {
                return ReplyCommand(secsMessage.Header, SecsACKC5.Error);
            }
            Item firstItem = item.DataItems[0];
            byte alarmEnableCode;
            if (!byte.TryParse(firstItem.GetValue(), out alarmEnableCode))
            {
                return ReplyCommand(secsMessage.Header, SecsACKC5.Error);
            }
            // A byte shifted right by 7 is only 0 or 1, so any code of 128 or more enables and
            // anything below disables. For example, 128 enables and 127 disables.
            bool enabled = alarmEnableCode >> 7 == 1;
            Item secondItem = item.DataItems[1];
            var alidText = secondItem.GetValue();
            int alid = -1;
            // Text that does not parse leaves alid at 0, which skips the existence check that
            // follows.
            int.TryParse(alidText, out alid);
            if (alid != 0 &&
                !SecsGemDataUtil.IsAlarmContained(moduleName, alid))
            {
                ack = SecsACKC5.Error;
            }
            else
            {
                // Only empty id text means "all alarms". A literal "0", or text that failed to
                // parse, goes on to a single-alarm lookup instead. That lookup answers Error when
                // it finds nothing.
                if (string.IsNullOrEmpty(alidText))
                {
                    SecsGemDataUtil.EnabledAllAlarm(moduleName, enabled);
                }
                else
                {
                    AlarmVariable alarmVariable = SecsGemDataUtil.GetAlarmVariableById(moduleName, alid);
                    if (alarmVariable == null)
                    {
                        return ReplyCommand(secsMessage.Header, SecsACKC5.Error);
                    }
                    alarmVariable.Enabled = enabled;
                }
                InnerOperation.DoOperation(moduleName + "_Report");
            }
            return ReplyCommand(secsMessage.Header, ack);
        }

        private SecsMessage ReplyCommand(SecsMessageHeader header, SecsACKC5 type)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            Item replyItem = new BinaryItem(new byte[] { (byte)type });
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
