/*
 * Returns the current values of requested status variables. The list of ids is read the same way
 * as for S1F11, and an empty list means all variables. The reply is a flat list of values, one per
 * id and in the same order.
 */
using System.Collections.Generic;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    /// <summary>
    /// S1F3 <=> S1F4
    /// </summary>
    public class S1F3Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {

            ListItem listItem = secsMessage.Data as ListItem;
            // A body that is not a list is rejected with an Sx,F0 abort.
            if (listItem == null)
            {
                return SecsReplyMessageFactory.CreateSxF0Message(secsMessage.Header);
            }
            var statusVariableIds = new List<int>();
            if (listItem.Count() == 0)
            {
                statusVariableIds = SecsGemDataUtil.GetAllStatusVariableIds(moduleName);
            }
            else
            {
                for (int i = 0; i < listItem.Count(); i++)
                {
                    var ivid = listItem.DataItems[i];
                    int vid = -1;
                    // A non-numeric id leaves vid at 0 after TryParse.
                    int.TryParse(ivid.FirstValue(), out vid);
                    statusVariableIds.Add(vid);
                }
            }
            return createS1F4Message(moduleName, statusVariableIds, secsMessage.Header);
        }

        private SecsMessage createS1F4Message(string moduleName, List<int> statusVariableIds, SecsMessageHeader secsMessageHeader)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessageHeader);
            var replyItem = new ListItem();
            for (int i = 0; i < statusVariableIds.Count; i++)
            {
                var statusVariable = SecsGemDataUtil.GetStatusVariableById(moduleName,statusVariableIds[i]);
                if (statusVariable != null)
                {
                    // A known variable with no value yet is sent as an empty item of its declared
                    // type, so the host still sees the right format.
                    if (statusVariable.Value != null)
                    {
                        replyItem.AddItem(statusVariable.Value);
                    }
                    else
                    {
                        replyItem.AddItem(ItemUtil.GetEmptyItem(statusVariable.ValueType));
                    }
                }
                else
                {
                    // An unknown id is answered with an empty U1 item, which keeps the positions
                    // of the reply aligned with the request.
                    replyItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.U1));
                }
            }
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
