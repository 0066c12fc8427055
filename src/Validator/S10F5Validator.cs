/*
 * Checks that a message body is a two-element list holding an integer item and then a non-empty
 * list of string items. Checks run top-down and the first failure returns IllegalData.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S10F5Validator : SecsMessageValidator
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
            if (I.Count() != 2)
            {
                return ValidateType.IllegalData;
            }
            Item X1 = I.DataItems[0];
            if (!ItemUtil.IsInteger(X1))
            {
                return ValidateType.IllegalData;
            }
            Item X2 = I.DataItems[1];
            if (!X2.IsArray)
            {
                return ValidateType.IllegalData;
            }
            // An empty inner list is rejected here, so a body like [1, []] fails even though the
            // loop below would pass it.
            if (X2.Count() == 0)
            {
                return ValidateType.IllegalData;
            }
            // Every inner element must be a string item; for [1, ["a", 2]] the loop stops at index
            // 1 and returns IllegalData.
            for (int index = 0; index < X2.Count(); ++index)
            {
                if (!ItemUtil.IsString(X2.DataItems[index]))
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }
    }
}
