/*
 * Checks a five-element list body: a list of 20 integer items, a list of 4 integer items, an
 * integer item, a string item, and a fifth element that CheckListCount checks for 4 integer items.
 * CheckListCount does all the counted checks, and any non-OK result from it is turned into
 * IllegalData here.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S1F6Validator : SecsMessageValidator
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
            if (I.Count() != 5)
            {
                return ValidateType.IllegalData;
            }
            Item X1 = I.DataItems[0];
            if (!X1.IsArray)
            {
                return ValidateType.IllegalData;
            }
            // A first element with 19 or 21 children fails here even if every child is an integer.
            if (this.CheckListCount(X1, 20) != ValidateType.OK)
            {
                return ValidateType.IllegalData;
            }
            Item X2 = I.DataItems[1];
            if (!X2.IsArray)
            {
                return ValidateType.IllegalData;
            }
            if (this.CheckListCount(X2, 4) != ValidateType.OK)
            {
                return ValidateType.IllegalData;
            }
            Item X3 = I.DataItems[2];
            if (!ItemUtil.IsInteger(X3))
            {
                return ValidateType.IllegalData;
            }
            Item X4 = I.DataItems[3];
            if (!ItemUtil.IsString(X4))
            {
                return ValidateType.IllegalData;
            }
            Item X5 = I.DataItems[4];
            if (this.CheckListCount(X5, 4) != ValidateType.OK)
            {
                return ValidateType.IllegalData;
            }
            return ValidateType.OK;
        }

        /// <summary>
        /// Count is compared before the loop, so the loop indexes only 0 to count-1 and never past
        /// the end of the list. For count 4 and children [1, 2, "x", 4] it returns IllegalData at
        /// index 2.
        /// </summary>
        private ValidateType CheckListCount(Item list, int count)
        {
            if (list.Count() != count)
            {
                return ValidateType.IllegalData;
            }
            for (int index = 0; index < count; ++index)
            {
                Item Y = list.DataItems[index];
                if (!ItemUtil.IsInteger(Y))
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }
    }
}
