using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S7F17.
    /// </summary>
    public class S7F17Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S7F17.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S7F17:
        /// <Delete_CMD> := <L:n
        /// 1. <PPID> ASCII_n
        /// .
        /// .
        /// n. <PPID> ASCII_n
        /// >.
        /// </returns>
        public override ValidateType Validate(SecsMessage message)
        {
            ValidateType vt = base.Validate(message);

            if (vt != ValidateType.OK)
                return vt;

            Item i = message.Data;
            if (i == null) return ValidateType.IllegalData;

            // Every element must be text or an integer. An empty list passes, and nested lists are
            // rejected.
            if (!i.IsArray) return ValidateType.IllegalData;

            for(int j = 0; j < i.Count(); j++)
            {
                Item ppid = i.DataItems[j];
                if (!ItemUtil.IsInteger (ppid) && !ItemUtil.IsString(ppid))
                    return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }
    }
}
