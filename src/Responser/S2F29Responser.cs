/*
 * Answers a host request for equipment constant descriptions. Reply collects the requested
 * constant ids from the incoming list, or every known id when that list is empty.
 * PrepareReplyS2F30 then builds one six-item entry per id, in request order: id, name, minimum,
 * maximum, default value and units. An id that matches no constant still gets an entry: the id
 * followed by five empty ASCII items. The host therefore always receives exactly one entry per
 * requested id.
 */
using System;
using System.Collections.Generic;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S2F29Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            Item item = secsMessage.Data as ListItem;
            List<int> ids = new List<int>();
            // An empty request list is the "all constants" case, so the reply covers every
            // constant defined for the module.
            if (item.Count() == 0)
            {
                ids = SecsGemDataUtil.GetAllEquipmentConstantIds(moduleName);
            }
            else
            {
                for (int i = 0; i < item.Count(); i++)
                {
                    var idItem = item.DataItems[i];
                    var id = -1;
                    // When the text does not parse, int.TryParse sets id to 0, so the -1 start
                    // value is not kept. That 0 is still added and looked up like any other id.
                    int.TryParse(idItem.FirstValue(), out id);
                    ids.Add(id);
                }
            }
            return PrepareReplyS2F30(moduleName, ids, secsMessage.Header);
        }

        private SecsMessage PrepareReplyS2F30(string moduleName, List<int> constantIds, SecsMessageHeader header)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            Item item = new ListItem();
            for (int i = 0; i < constantIds.Count; i++)
            {
                // A null result means the id is unknown, and the else branch builds the
                // placeholder entry for it.
                var equConstant = SecsGemDataUtil.GetEquipmentConstantById(moduleName, constantIds[i]);
                if (equConstant != null)
                {
                    ListItem conItem = new ListItem();
                    IntItem idItem = new IntItem(equConstant.Id);
                    conItem.AddItem(idItem);
                    StringItem nameItem = new StringItem(DataFormat.Ascii, equConstant.LogicalName);
                    conItem.AddItem(nameItem);
                    // Minimum, maximum and default follow the same rule. Empty text, or text that
                    // ItemUtil.GetItem turns into null, becomes an empty item of the constant's
                    // own value type. This keeps every entry at six items even when a value cannot
                    // be encoded.
                    if (string.IsNullOrEmpty(equConstant.Min))
                    {
                        conItem.AddItem(ItemUtil.GetEmptyItem(equConstant.ValueType));
                    }
                    else
                    {
                        var valueItem = ItemUtil.GetItem(equConstant.ValueType, equConstant.Min);
                        if (valueItem != null)
                            conItem.AddItem(valueItem);
                        else
                            conItem.AddItem(ItemUtil.GetEmptyItem(equConstant.ValueType));
                    }
                    if (string.IsNullOrEmpty(equConstant.Max))
                    {
                        conItem.AddItem(ItemUtil.GetEmptyItem(equConstant.ValueType));
                    }
                    else
                    {
                        var valueItem = ItemUtil.GetItem(equConstant.ValueType, equConstant.Max);
                        if (valueItem != null)
                            conItem.AddItem(valueItem);
                        else
                            conItem.AddItem(ItemUtil.GetEmptyItem(equConstant.ValueType));
                    }
                    if (string.IsNullOrEmpty(equConstant.DefaultValue))
                    {
                        conItem.AddItem(ItemUtil.GetEmptyItem(equConstant.ValueType));
                    }
                    else
                    {
                        var valueItem = ItemUtil.GetItem(equConstant.ValueType, equConstant.DefaultValue);
                        if (valueItem != null)
                            conItem.AddItem(valueItem);
                        else
                            conItem.AddItem(ItemUtil.GetEmptyItem(equConstant.ValueType));
                    }
                    if (string.IsNullOrEmpty(equConstant.Units))
                    {
                        // Units are always encoded as ASCII, whatever the constant's value type
                        // is.
                        conItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                    }
                    else
                    {
                        var valueItem = ItemUtil.GetItem(DataFormat.Ascii, equConstant.Units);
                        if (valueItem != null)
                            conItem.AddItem(valueItem);
                        else
                            conItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                    }
                    item.AddItem(conItem);
                }
                else
                {
                    // The placeholder keeps the requested id and fills the other five slots with
                    // empty ASCII items. This matches the six-item shape of a known constant.
                    ListItem listItem = new ListItem();
                    listItem.AddItem(new IntItem(constantIds[i]));
                    listItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                    listItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                    listItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                    listItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                    listItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
                    item.AddItem(listItem);
                }
            }
            return new SecsMessage(replyHeader, item, false);
        }
    }
}
