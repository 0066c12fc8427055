/*
 * Validates the body of a message once the base validator accepts it: the body must be a list that
 * is either empty or holds exactly two string items, and any other shape returns IllegalData.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    public class S1F13Validator : SecsMessageValidator
    {
        public override ValidateType Validate(SecsMessage message)
        {
            ValidateType result = base.Validate(message);
            // Any failure from the base checks is returned unchanged, so the body rules below run
            // only on messages the base accepts.
            if (result != ValidateType.OK)
            {
                return result;
            }
            Item data = message.Data;
            if (data == null)
            {
                return ValidateType.IllegalData;
            }
            if (!data.IsArray)
            {
                return ValidateType.IllegalData;
            }
            // An empty list is accepted on its own, before the count and type checks.
            if (data.Count() == 0)
            {
                return ValidateType.OK;
            }
            // A list of one item or three items, for example, fails here.
            if (data.Count() != 2)
            {
                return ValidateType.IllegalData;
            }
            Item item = data.DataItems[0];
            if (!ItemUtil.IsString(item))
            {
                return ValidateType.IllegalData;
            }
            Item item2 = data.DataItems[1];
            if (!ItemUtil.IsString(item2))
            {
                return ValidateType.IllegalData;
            }
            return ValidateType.OK;
        }
    }
}
