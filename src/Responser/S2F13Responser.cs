/*
 * Returns the current values of requested equipment constants. An empty request list selects all
 * constants of the module. The reply list keeps request order and puts a placeholder in place of
 * each missing value.
 */
using System.Collections.Generic;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S2F13Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            ListItem listItem = secsMessage.Data as ListItem;
            if (listItem == null)
            {
                // A body that is not a list is rejected with an Sx,F0 abort.
                return SecsReplyMessageFactory.CreateSxF0Message(secsMessage.Header);
            }
            var ecids = new List<int>();
            if (listItem.Count() == 0)
            {
                ecids = SecsGemDataUtil.GetAllEquipmentConstantIds(moduleName);
            }
            else
            {
                for (int i = 0; i < listItem.Count(); i++)
                {
                    var iecid = listItem.DataItems[i];
                   
                    int ecid = -1;
                    // When the id is not numeric, TryParse leaves ecid at 0.
                    int.TryParse(iecid.FirstValue(), out ecid);
                    ecids.Add(ecid);
                }
            }
            return createS2F14Message(moduleName,ecids, secsMessage.Header);
        }

        private SecsMessage createS2F14Message(string moduleName, List<int> ecids, SecsMessageHeader secsMessageHeader)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessageHeader);
            Item replyItem = new ListItem();
            for (int i = 0; i < ecids.Count; i++)
            {
                var equipmentConstant = SecsGemDataUtil.GetEquipmentConstantById(moduleName,ecids[i]);
                if (equipmentConstant != null)
                {
                    // The reply uses ItemValue, the stored item form, rather than Value. An empty
                    // item of the constant's declared type is sent when either of the two is null.
                    if (equipmentConstant.Value != null)
                    {
                        if (equipmentConstant.ItemValue != null)
                        {
                            replyItem.AddItem(equipmentConstant.ItemValue);
                        }
                        else
                        {
                            replyItem.AddItem(ItemUtil.GetEmptyItem(equipmentConstant.ValueType));
                        }
                    }
                    else
                    {
                        replyItem.AddItem(ItemUtil.GetEmptyItem(equipmentConstant.ValueType));
                    }
                }
                else
                {
                    // An unknown ecid is answered with an empty U1 item so positions stay aligned.
                    replyItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.U1));
                }
            }
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
