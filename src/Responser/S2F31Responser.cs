/*
 * Sets the local clock from a time string sent by the host, then acknowledges with a one-byte
 * code. The string must have exactly the length of the module's configured ClockFormat and must
 * parse with that format. Any failure on the way, including an exception while setting the time,
 * produces the Error code instead of OK.
 */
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
            var timeText = secsMessage.Data.GetString();
            var systemInfo = SecsGemDataUtil.GetSystemInfo(moduleName);
            if (systemInfo == null)
                return PrepareReplyS2F32(secsMessage.Header, SecsTIACK.Error);
            // The length check refuses mismatched text before any parsing is tried. For example,
            // with a 14-character format, a 12-character string is answered with Error at once.
            if (timeText.Length != systemInfo.ClockFormat.Length)
                return PrepareReplyS2F32(secsMessage.Header, SecsTIACK.Error);
            try
            {
                var time = DateTime.ParseExact(timeText, systemInfo.ClockFormat, CultureInfo.CurrentCulture);
                LocalTimeUtil.SetLocalTime(time);
                return PrepareReplyS2F32(secsMessage.Header, SecsTIACK.OK);
            }
            catch
            {
                // Reached when ParseExact rejects the text or when SetLocalTime throws. The clock
                // is left unchanged in the parse case.
                return PrepareReplyS2F32(secsMessage.Header, SecsTIACK.Error);
            }
        }

        private SecsMessage PrepareReplyS2F32(SecsMessageHeader header, SecsTIACK type)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            Item replyItem = new ByteItem(new byte[] { (byte)type });
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
