using System;
using System.Globalization;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Responser
{
    public class S2F31Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var item = secsMessage.Data.GetString();
            var systemInfo = SecsGemDataUtil.GetSystemInfo(moduleName);
            if (systemInfo == null)
                return PrepareReplyS2F32(secsMessage.Header, SecsTIACK.Error);
            if (item.Length != systemInfo.ClockFormat.Length)
                return PrepareReplyS2F32(secsMessage.Header, SecsTIACK.Error);
            try
            {
                var time = DateTime.ParseExact(item, systemInfo.ClockFormat, CultureInfo.CurrentCulture);
                LocalTimeUtil.SetLocalTime(time);
                return PrepareReplyS2F32(secsMessage.Header, SecsTIACK.OK);
            }
            catch
            {
                return PrepareReplyS2F32(secsMessage.Header, SecsTIACK.Error);
            }
        }

        private SecsMessage PrepareReplyS2F32(SecsMessageHeader header, SecsTIACK type)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            Item replyItem = new ByteItem(new byte[] { (byte)type });
            SecsMessage replyRecipe2 = new SecsMessage(replyHeader, replyItem, false);
            return replyRecipe2;
        }
    }
}
