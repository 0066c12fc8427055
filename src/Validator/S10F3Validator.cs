/*
 * Checks that a message body is a two-element list whose first element is an integer item and
 * whose second is a string item, returning IllegalData at the first mismatch.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S10F3Validator : SecsMessageValidator
    {
        public override ValidateType Validate(SecsMessage message)
        {
            // The base checks run first and any non-OK result is passed back unchanged, so the
            // body checks never run on a message the base rejects.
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
            if (!ItemUtil.IsString(X2))
            {
                return ValidateType.IllegalData;
            }
            return ValidateType.OK;
        }
    }
}
