/*
 * Applies new equipment constant values sent by the host and replies with a single EAC byte. Each
 * pair is checked for format and range, then stored. Changed scalar values are also passed to the
 * module's save operation. Processing stops at the first failing pair.
 */
using System;
using System.Linq;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S2F15Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            ListItem listItem = secsMessage.Data as ListItem;
            if (listItem == null)
            {
                return SecsReplyMessageFactory.CreateSxF0Message(secsMessage.Header);
            }
            // An empty list leaves this at Acknowledge, so the host gets a success reply when
            // nothing was changed.
            SecsEAC secsEAC = SecsEAC.Acknowledge;
            // Pairs before a failing one have already been applied and stay applied; the reply
            // only reports the first failure.
            for (int i = 0; i < listItem.Count();i++)
            {
                ListItem li = listItem.DataItems[i] as ListItem;
                // Each entry must be a list holding at least an id and a value; anything else
                // gives Other.
                if (li == null || li.Count() < 2 || li.DataItems[0] == null || li.DataItems[1] == null)
                {
                    secsEAC = SecsEAC.Other;
                    break;
                }
                var itemECID = li.DataItems[0];
                int ecid = -1;
                // A non-numeric id becomes 0 through TryParse and is then looked up as id 0.
                int.TryParse(itemECID.FirstValue(), out ecid);
                Item item = li.DataItems[1];               
                secsEAC = setEquipmentConstant(moduleName,ecid,item); 
                if (secsEAC != SecsEAC.Acknowledge)
                {
                    break;
                }
            }
            return createS2F16Message(secsMessage.Header, secsEAC);
        }
       

        private SecsMessage createS2F16Message(SecsMessageHeader secsMessageHeader,SecsEAC eac)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessageHeader);
            // The EAC code is sent as a one-byte binary item.
            Item replyItem = new BinaryItem(new []{(byte)eac});
            return new SecsMessage(replyHeader, replyItem, false);
        }

        /// <summary>
        /// Returns Acknowledge only after the constant has been updated. Unknown ids give
        /// DenyiedNotExist, a wrong format gives Other, and a value outside Min/Max or text that
        /// fails to parse gives DeniedOutOfRange.
        /// </summary>
        private SecsEAC setEquipmentConstant(string moduleName, int ecid, Item item)
        {
            var equipmentConstant = SecsGemDataUtil.GetEquipmentConstantById(moduleName, ecid);
            if (equipmentConstant == null)
            {
                return SecsEAC.DenyiedNotExist;
            }
            if (!compareItemType(equipmentConstant.ValueType, item.Format))
            {
                return SecsEAC.Other;
            }
            // ASCII and JIS8 constants are stored as text with no range check. ItemValue is
            // rebuilt as a string item of the constant's own format.
            if (equipmentConstant.ValueType == DataFormat.Ascii || equipmentConstant.ValueType == DataFormat.JIS8)
            {
                equipmentConstant.Value = item.GetValue();
                equipmentConstant.ItemValue = new StringItem(equipmentConstant.ValueType,item.GetValue());
                return SecsEAC.Acknowledge;
            }
            try
            {
                // The range test runs only when both Max and Min are set. For example, with Min
                // "0" and Max "100", a value of "150" returns DeniedOutOfRange and nothing is
                // stored.
                if (ItemUtil.IsDigital(equipmentConstant.ValueType))
                {
                    if (!string.IsNullOrEmpty(equipmentConstant.Max) && !string.IsNullOrEmpty(equipmentConstant.Min))
                    {
                        double max = double.Parse(equipmentConstant.Max);
                        double min = double.Parse(equipmentConstant.Min);
                        double value = double.Parse(item.GetValue());
                        if (value > max || value < min)
                        {
                            return SecsEAC.DeniedOutOfRange;
                        }
                    }
                }
                else if (ItemUtil.IsInteger(equipmentConstant.ValueType))
                {
                    if (!string.IsNullOrEmpty(equipmentConstant.Max) && !string.IsNullOrEmpty(equipmentConstant.Min))
                    {
                        long max = long.Parse(equipmentConstant.Max);
                        long min = long.Parse(equipmentConstant.Min);
                        long value = long.Parse(item.GetValue());
                        if (value > max || value < min)
                        {
                            return SecsEAC.DeniedOutOfRange;
                        }
                    }
                }
                // The new item is kept even for arrays. Only a non-array value updates Value and
                // goes to the module's save operation, which receives the logical name and the
                // value text.
                equipmentConstant.ItemValue = item;
                if (!item.IsArray)
                {
                    equipmentConstant.Value = item.GetValue();
                    InnerOperation.DoOperation(moduleName + SecsGemConstData.SaveEquipmentConstantOperation, new object[] { equipmentConstant.LogicalName ,item.GetValue() });
                }
                return SecsEAC.Acknowledge;
            }
            catch
            {
                return SecsEAC.DeniedOutOfRange;
            }
        }

        /// <summary>
        /// Allows an incoming value whose format is the same as, or narrower than, the constant's
        /// format. For example, a U4 constant accepts U2 or U1, while I2 sent to a U4 constant is
        /// refused.
        /// </summary>
        private bool compareItemType(DataFormat constantFormat, DataFormat dataFormat)
        {
            if (constantFormat == dataFormat)
            {
                return true;
            }
            // Both formats must count as integer here, except for an F8 constant, which the F8
            // branch below checks.
            if ((ItemUtil.IsInteger(constantFormat) && ItemUtil.IsInteger(dataFormat)) || constantFormat == DataFormat.F8)
            {
                // Binary is accepted here only when ItemUtil.IsInteger counts it as an integer,
                // because the outer test must pass first.
                if (constantFormat == DataFormat.U8)
                {
                    if (dataFormat == DataFormat.U4 || dataFormat == DataFormat.U2 || dataFormat == DataFormat.U1 || dataFormat == DataFormat.Binary)
                    {
                        return true;
                    }
                }
                else if (constantFormat == DataFormat.U4)
                {
                    if (dataFormat == DataFormat.U2 || dataFormat == DataFormat.U1 || dataFormat == DataFormat.Binary)
                    {
                        return true;
                    }
                }
                else if (constantFormat == DataFormat.U2)
                {
                    if (dataFormat == DataFormat.U1 || dataFormat == DataFormat.Binary)
                    {
                        return true;
                    }
                }
                else if (constantFormat == DataFormat.I8)
                {
                    if (dataFormat == DataFormat.I4 || dataFormat == DataFormat.I2 || dataFormat == DataFormat.I1 || dataFormat == DataFormat.Binary)
                    {
                        return true;
                    }
                }
                else if (constantFormat == DataFormat.I4)
                {
                    if (dataFormat == DataFormat.I2 || dataFormat == DataFormat.I1 || dataFormat == DataFormat.Binary)
                    {
                        return true;
                    }
                }
                else if (constantFormat == DataFormat.I2)
                {
                    if (dataFormat == DataFormat.I1 || dataFormat == DataFormat.Binary)
                    {
                        return true;
                    }
                }
                else if (constantFormat == DataFormat.F8)
                {
                    // An F8 constant accepts only F4 besides F8 itself, so integer formats sent to
                    // it return false.
                    if (dataFormat == DataFormat.F4)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
