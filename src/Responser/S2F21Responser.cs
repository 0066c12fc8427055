/*
 * Replies with a CMDA value of Done to every request. The message body is never read and no
 * operation is started.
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
    public class S2F21Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessage.Header);
            var replyItem = new ByteItem(new byte[] { (byte)SecsCMDA.Done });
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
