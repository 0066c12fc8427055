/*
 * Checks an S3F25 body after the base checks and requires exactly three elements: a string, an
 * integer and a list of entries. Each entry must be a two-element list whose first element is a
 * string. The second element of each entry is not inspected.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S3F25.
    /// </summary>
    public class S3F25Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S3F25.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S3F25:
        /// <STACK_UPLOAD_REQUEST> := <L,3
        /// 1. <STACK_ID> ASCII_2
        /// 2. <SIZE_LIMIT> U_8
        /// 3. <<STACK_ID_DESIRED>> L,m
        /// 1. <L,2 <STACK_ID> ASCII_2 ...>
        /// .
        /// .
        /// m. <L,2 <STACK_ID> ASCII_2 ...>
        /// </STACK_UPLOAD_REQUEST>
        /// </returns>
        public override ValidateType Validate(SecsMessage message)
        {
            // A base result other than OK is returned unchanged, so the checks on the body below
            // run only for messages the base accepts.
            ValidateType vt = base.Validate(message);

            if (vt != ValidateType.OK)
                return vt;

            Item i = message.Data;
            if (i == null) return ValidateType.IllegalData;

            if (!i.IsArray) return ValidateType.IllegalData;
            // The counts here must match exactly, so a four-element body fails even if its first
            // three elements fit.
            if (i.Count() != 3) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            if (!ItemUtil.IsString(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!ItemUtil.IsInteger(i2)) return ValidateType.IllegalData;

            Item i3 = i.DataItems[2];
            if (!i3.IsArray) return ValidateType.IllegalData;

            // An empty third list is accepted because the loop never runs.
            for (int t = 0; t < i3.DataItems.Count; t++)
            {
                Item desired = i3.DataItems[t];
                if (!desired.IsArray) return ValidateType.IllegalData;
                if (desired.Count() != 2) return ValidateType.IllegalData;

                Item stackId = desired.DataItems[0];
                if (!ItemUtil.IsString(stackId)) return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }
    }
}
