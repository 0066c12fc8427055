using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S3F29.
    /// </summary>
    public class S3F29Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S3F29.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S3F29:
        /// <STACK_UPLOAD_SEND> := <L,4
        /// 1. <STACK_ID> ASCII_2
        /// 2. <CONTINUATION_TOKEN> ASCII_4
        /// 3. <<STACK_DATA>> ASCII_n
        /// 4. <PSDU_LEN> U1, U2, U4
        /// </STACK_UPLOAD_SEND>
        /// </returns>
        public override ValidateType Validate(SecsMessage message)
        {
            ValidateType vt = base.Validate(message);

            if (vt != ValidateType.OK)
                return vt;

            Item i = message.Data;
            if (i == null) return ValidateType.IllegalData;

            if (!i.IsArray) return ValidateType.IllegalData;
            // Exactly 4 items are required; the first three must be text and the last an integer.
            if (i.Count() != 4) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            if (!ItemUtil.IsString(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!ItemUtil.IsString(i2)) return ValidateType.IllegalData;

            Item i3 = i.DataItems[2];
            // Only the format is checked here, so text of any length, including empty, passes.
            if (!ItemUtil.IsString(i3)) return ValidateType.IllegalData;

            Item i4 = i.DataItems[3];
            if (!ItemUtil.IsInteger(i4)) return ValidateType.IllegalData;

            return ValidateType.OK;
        }
    }
}
