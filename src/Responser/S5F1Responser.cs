/*
 * Acknowledges an alarm report with Accepted, without reading the message data.
 */
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.SecsEnumData;

namespace SecsGem.Core.Responser
{
    public class S5F1Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessage.Header);
            var ack = SecsACKC5.Accepted;
            // The acknowledge code is sent as a single binary byte.
            Item replyItem = new BinaryItem(new byte[] { (byte)ack });
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
