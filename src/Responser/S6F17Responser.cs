/*
 * Handles the request the same way as the S6F15 responder, except that it passes true to the reply
 * factory. An unknown CEID gets an empty reply, and a non-numeric body makes int.Parse throw.
 */
using SecsGem.Core.Utility;
namespace SecsGem.Core.Responser
{
    public class S6F17Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var item = secsMessage.Data;
            var ceId = int.Parse(item.GetValue());
            Variables.CollectionEvent collectionEvent = SecsGemDataUtil.GetCollectionEventById(moduleName, ceId);
            if (collectionEvent != null)
            {
                return SecsMessageFactory.CreateCollectEventReplyMessage(moduleName,secsMessage.Header, collectionEvent, true, null, null);
            }
            else
            {
                return SecsMessageFactory.CreateEmptyCollectionEventMessage(secsMessage.Header, ceId);
            }
        }
    }
}
