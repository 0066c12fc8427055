/*
 * Answers the host's request for status variable names, which is S1F11 by the class name. The
 * incoming list gives the variable ids. An empty list means every status variable of the module.
 * The reply has one entry per requested id, in request order.
 */
using System.Collections.Generic;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S1F11Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var listItem = secsMessage.Data as ListItem;
            // A body that is not a list gets an Sx,F0 abort instead of a reply.
            if (listItem == null)
            {
                return SecsReplyMessageFactory.CreateSxF0Message(secsMessage.Header);
            }
            var statusVariableIds = new List<int>();
            // Zero ids selects all status variables of the module, fetched from SecsGemDataUtil.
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
                    // TryParse stores 0 in vid when the value is not a number, so such an entry is
                    // looked up as id 0.
                    int.TryParse(ivid.FirstValue(), out vid);
                    statusVariableIds.Add(vid);
                }
            }
            return createS1F12Message(moduleName,statusVariableIds, secsMessage.Header);
        }

        /// <summary>
        /// Each reply entry is a three-item list: the id as an integer item, the variable's
        /// LogicalName as ASCII, and an empty ASCII item. An unknown id still gets an entry, with
        /// an empty ASCII item in place of the name, so the reply keeps one entry per request.
        /// </summary>
        private SecsMessage createS1F12Message(string moduleName,List<int> statusVariableIds,SecsMessageHeader secsMessageHeader)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessageHeader);
            Item replyItem = new ListItem();
            for (int i = 0; i < statusVariableIds.Count; i++)
            {
                Item infoItem = new ListItem();
                var item = new IntItem(statusVariableIds[i]);
                infoItem.AddItem(item);
                var statusVariable = SecsGemDataUtil.GetStatusVariableById(moduleName,statusVariableIds[i]);
                if (statusVariable != null)
                {
                    var valueItem = new StringItem(DataFormat.Ascii, statusVariable.LogicalName);
                    infoItem.AddItem(valueItem);
                }
                else
                {
                    infoItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                }
                infoItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                replyItem.AddItem(infoItem);
            }
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
