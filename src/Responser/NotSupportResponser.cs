/*
 * Replies to any message that has no dedicated responder with a Sx,F0 abort reply built from the
 * incoming header.
 */
using SecsGem.Core.ItemModel;

namespace SecsGem.Core.Responser
{
    public class NotSupportResponser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage message)
        {
            return SecsReplyMessageFactory.CreateSxF0Message(message.Header);
        }
    }
}
