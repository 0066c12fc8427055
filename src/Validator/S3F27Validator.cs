using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S3F27.
    /// </summary>
    public class S3F27Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S3F27.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S3F27:
        /// <Stack_CTRL_ACCEPT> := <L:2
        /// 1. <STAACK_ID> U1 or U2
        /// 2. <PSDU_LENS:l> L:k
        /// 1. <PSDU_LEN> U4
        /// .
        /// .
        /// k. <PSDU_LEN> U4
        /// >.
        /// </returns>
        public override ValidateType Validate(SecsMessage message)
        {
            ValidateType vt = base.Validate(message);

            if (vt != ValidateType.OK)
                return vt;

            Item i = message.Data;
            if (i == null) return ValidateType.IllegalData;

            if (!i.IsArray) return ValidateType.IllegalData;
            // Exactly 2 items are required: an integer followed by a list.
            if (i.Count() != 2) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            if (!ItemUtil.IsInteger(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!i2.IsArray) return ValidateType.IllegalData;

            // Every list element must be an integer, and an empty list passes.
            for (int t = 0; t < i2.DataItems.Count; t++)
            {
                Item psduLen = i2.DataItems[t];
                if (!ItemUtil.IsInteger(psduLen)) return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }
    }
}
