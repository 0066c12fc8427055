/*
 * Answers by sending the received data straight back to the host.
 */
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Responser
{
    public class S2F25Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessage.Header);
            // The reply reuses the received data item object itself, so its contents match the
            // request exactly.
            Item replyItem = secsMessage.Data;
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
