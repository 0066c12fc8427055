/*
 * Checks that a message body is a non-empty list in which every element is a string item. The
 * first non-string element, or an empty or missing body, yields IllegalData.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S16F17Validator : SecsMessageValidator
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
            // An empty list fails here, so a body of [] is rejected even though the loop would
            // accept it.
            if (I.Count() == 0)
            {
                return ValidateType.IllegalData;
            }
            // For ["A", "B", 3] the loop passes indices 0 and 1 and returns IllegalData at index
            // 2.
            for (int index = 0; index < I.Count(); ++index)
            {
                Item X = I.DataItems[index];
                if (!ItemUtil.IsString(X))
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }
    }
}
