/*
 * Enables or disables collection event reporting from a message of a boolean flag and a list of
 * event ids. Every format problem is answered with DeniedCeidNotExist, the only denial code used
 * here. An empty id list applies the flag to every defined event. Otherwise each id must parse and
 * name a defined event before any event is changed. The changes end with the module's "_Report"
 * operation.
 */
using System.Collections.Generic;
using System.Linq;
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Responser
{
    public class S2F37Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            Item item = secsMessage.Data as ListItem;
            SecsERACK ack = SecsERACK.Accepted;
            if (item == null || item.Count() < 2)
            {
                return PrepareReplyS2F38(secsMessage.Header, SecsERACK.DeniedCeidNotExist);
            }
            BooleanItem first = item.DataItems[0] as BooleanItem;
            bool enable;
            // The flag comes from the BooleanItem's text through bool.TryParse, which accepts
            // "True" or "False" in any letter case.
            if (first == null || !bool.TryParse(first.GetValue(), out enable))
            {
                return PrepareReplyS2F38(secsMessage.Header, SecsERACK.DeniedCeidNotExist);
            }
            List<int> ceidList = new List<int>();
            ListItem second = item.DataItems[1] as ListItem;
            if (second == null)
            {
                return PrepareReplyS2F38(secsMessage.Header, SecsERACK.DeniedCeidNotExist);
            }
            if (second.Count() == 0)
            {
                ceidList = SecsGemDataUtil.GetAllCollectionEventIds(moduleName);
            }
            else
            {
                // Ids are checked one by one, and the first bad one ends the request. Events
                // listed before it are not changed, because changes happen only after the loop.
                for (int i = 0; i < second.Count(); i++)
                {
                    Item cEvent = second.DataItems[i];
                    int ceid;
                    if (!int.TryParse(cEvent.GetValue(), out ceid) ||
                        !SecsGemDataUtil.IsCollectionEventContained(moduleName, ceid))
                    {
                        ack = SecsERACK.DeniedCeidNotExist;
                        return PrepareReplyS2F38(secsMessage.Header, ack);
                    }
                    ceidList.Add(ceid);
                }
            }
            // With no events to change, for example an empty list on a module with no events, the
            // reply is Accepted and no operation is triggered.
            if (ceidList.Count != 0)
            {
                EnableDisableCeids(moduleName, enable, ceidList);
            }
            return PrepareReplyS2F38(secsMessage.Header, ack);
        }

        private void EnableDisableCeids(string moduleName, bool enabled, List<int> ceidList)
        {
            for (int i = 0; i < ceidList.Count(); i++)
            {
                SecsGemDataUtil.EnableOrDisabledCollectEvent(moduleName, ceidList[i], enabled);
            }
            // The operation runs once after all events are toggled, not once per event.
            InnerOperation.DoOperation(moduleName + "_Report");
        }

        private SecsMessage PrepareReplyS2F38(SecsMessageHeader header, SecsERACK type)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            Item replyItem = new BinaryItem(new byte[] { (byte)type });
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
