/*
 * Checks a three-element list body: two string items, then a list of two-element lists whose first
 * element must be a single item, not a list. The second element of each pair is not inspected, so
 * it may be any item, including a nested list.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S14F9Validator : SecsMessageValidator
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
            if (!ItemUtil.IsString(X2))
            {
                return ValidateType.IllegalData;
            }
            Item X3 = I.DataItems[2];
            if (!X3.IsArray)
            {
                return ValidateType.IllegalData;
            }
            // The outer list may be empty, which passes. Each entry is tested for list form and
            // exactly two children before its first child is read, so DataItems[0] is reached only
            // on a two-child list.
            for (int index = 0; index < X3.Count(); ++index)
            {
                Item Y = X3.DataItems[index];
                if (!Y.IsArray)
                {
                    return ValidateType.IllegalData;
                }
                if (Y.Count() != 2)
                {
                    return ValidateType.IllegalData;
                }
                Item Z = Y.DataItems[0];
                if (Z.IsArray)
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }
    }
}
