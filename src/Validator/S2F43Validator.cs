/*
 * Checks that a message body is a list of two-element entries, each an integer item followed by a
 * list of integer items. An empty body list and empty inner lists both pass, and the first failing
 * check returns IllegalData.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S2F43Validator : SecsMessageValidator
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
            // For [[1, [2, 3]], [4, []]] both entries pass; [[1, [2, "x"]]] fails in the inner
            // loop at index 1.
            for (int index = 0; index < I.Count(); ++index)
            {
                Item X = I.DataItems[index];
                // The count of the entry is checked before DataItems[0] and DataItems[1] are read,
                // so both reads stay in range.
                if (X.Count() != 2)
                {
                    return ValidateType.IllegalData;
                }
                Item Y1 = X.DataItems[0];
                if (!ItemUtil.IsInteger(Y1))
                {
                    return ValidateType.IllegalData;
                }
                Item Y2 = X.DataItems[1];
                if (!Y2.IsArray)
                {
                    return ValidateType.IllegalData;
                }
                for (int index1 = 0; index1 < Y2.Count(); ++index1)
                {
                    Item Z = Y2.DataItems[index1];
                    if (!ItemUtil.IsInteger(Z))
                    {
                        return ValidateType.IllegalData;
                    }
                }
            }
            return ValidateType.OK;
        }
    }
}
