/*
 * Checks a three-element list body: a string item, an integer item, and a non-empty list whose
 * first element is a string item. The base checks run first, and each later check returns
 * IllegalData on failure.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S16F27Validator : SecsMessageValidator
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
            if (I.Count() != 3)
            {
                return ValidateType.IllegalData;
            }
            Item X1 = I.DataItems[0];
            if (!ItemUtil.IsString(X1))
            {
                return ValidateType.IllegalData;
            }
            Item X2 = I.DataItems[1];
            // Element order matters: a body of [1, "A", ["B"]] fails at the first element, before
            // the integer check is reached.
            if (!ItemUtil.IsInteger(X2))
            {
                return ValidateType.IllegalData;
            }
            Item X3 = I.DataItems[2];
            // The || short-circuits, so Count is read only once the item is known to be a list;
            // ["A", 1, []] fails here.
            if (!X3.IsArray || X3.Count() == 0)
            {
                return ValidateType.IllegalData;
            }
            // An empty list is IllegalData; only the first child is checked.
            Item Y = X3.DataItems[0];
            if (!ItemUtil.IsString(Y))
            {
                return ValidateType.IllegalData;
            }
            return ValidateType.OK;
        }
    }
}
