/*
 * Checks a four-element list body: an integer item, two string items, and a list that CheckPJList
 * walks. The list form of the fourth element is tested here, so CheckPJList can assume a list and
 * inspect only its entries. Validation stops at the first failure.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S16F5Validator : SecsMessageValidator
    {
        public override ValidateType Validate(SecsMessage message)
        {
            ValidateType type = base.Validate(message);
            if (type != ValidateType.OK)
            {
                return type;
            }
            Item I = message.Data;
            if (I == null)
            {
                return ValidateType.IllegalData;
            }
            if (!I.IsArray)
            {
                return ValidateType.IllegalData;
            }
            if (I.Count() != 4)
            {
                return ValidateType.IllegalData;
            }
            Item X1 = I.DataItems[0];
            if (!ItemUtil.IsInteger(X1))
            {
                return ValidateType.IllegalData;
            }
            Item X2 = I.DataItems[1];
            if (!ItemUtil.IsString(X2))
            {
                return ValidateType.IllegalData;
            }
            Item X3 = I.DataItems[2];
            if (!ItemUtil.IsString(X3))
            {
                return ValidateType.IllegalData;
            }
            Item X4 = I.DataItems[3];
            if (!X4.IsArray)
            {
                return ValidateType.IllegalData;
            }
            // CheckPJList returns only OK or IllegalData, and its result is passed back unchanged.
            ValidateType type1 = this.CheckPJList(X4);
            if (type1 != ValidateType.OK)
            {
                return type1;
            }
            return ValidateType.OK;
        }

        /// <summary>
        /// Each entry must be a two-element list whose first element is a string item; its second
        /// element is not examined. An empty list has no entries and passes, so [1, "a", "b", []]
        /// is accepted.
        /// </summary>
        private ValidateType CheckPJList(Item root)
        {
            for (int index = 0; index < root.Count(); ++index)
            {
                Item X = root.DataItems[index];
                if (!X.IsArray)
                {
                    return ValidateType.IllegalData;
                }
                if (X.Count() != 2)
                {
                    return ValidateType.IllegalData;
                }
                Item Y = X.DataItems[0];
                if (!ItemUtil.IsString(Y))
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }
    }
}
