/*
 * Replies with a collection event's data for the CEID in the request, passing false to the reply
 * factory. An unknown CEID gets an empty collection event reply. A body that is not a number makes
 * int.Parse throw.
 */
using SecsGem.Core.Utility;
namespace SecsGem.Core.Responser
{
    public class S6F15Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var item = secsMessage.Data;
            var ceId = int.Parse(item.GetValue());
            Variables.CollectionEvent collectionEvent = SecsGemDataUtil.GetCollectionEventById(moduleName,ceId);
            if (collectionEvent != null)
            {
                return SecsMessageFactory.CreateCollectEventReplyMessage(moduleName,secsMessage.Header, collectionEvent, false, null, null);
            }
            else
            {
                return SecsMessageFactory.CreateEmptyCollectionEventMessage(secsMessage.Header, ceId);
            }
        }
    }
}
