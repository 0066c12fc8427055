/*
 * Answers the host's time request with the current local time as an ASCII string. The time is
 * formatted with the module's configured clock format.
 */
using System;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S2F17Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            return createS2F18Message(moduleName,secsMessage.Header);
        }

        private SecsMessage createS2F18Message(string moduleName,SecsMessageHeader secsMessageHeader)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessageHeader);
            var systemInfo = SecsGemDataUtil.GetSystemInfo(moduleName);
            Item item = null;
            if (systemInfo != null)
            {
                var clockFormat = systemInfo.ClockFormat;
                // DateTime.Now gives local time, and the format string from system info sets the
                // layout of the text.
                var timestr = DateTime.Now.ToString(clockFormat);
                item = new StringItem(DataFormat.Ascii, timestr);
            }
            else
            {
                // Without system info the reply is an empty ASCII item.
                item = ItemUtil.GetEmptyItem(DataFormat.Ascii);
            }           
            return new SecsMessage(replyHeader, item, false);
        }
    }
}
