using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S3F31.
    /// </summary>
    public class S3F31Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S3F31.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S3F31:
        /// <Stack_CTRL_ACCEPT> := <L:5
        /// 1. <RCLOCH> ASCII_n
        /// 2. <RCLADR> ASCII_n
        /// 3. <RCLSPC> ASCII_n
        /// 4. <MAXLEN_ALLOWED> U4
        /// 5. <COMPRESS_TYPE> ASCII_n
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
            // Exactly 5 items are required, with an integer in the fourth position and text
            // everywhere else.
            if (i.Count() != 5) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            if (!ItemUtil.IsString(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!ItemUtil.IsString(i2)) return ValidateType.IllegalData;

            Item i3 = i.DataItems[2];
            if (!ItemUtil.IsString(i3)) return ValidateType.IllegalData;

            Item i4 = i.DataItems[3];
            if (!ItemUtil.IsInteger(i4)) return ValidateType.IllegalData;

            Item i5 = i.DataItems[4];
            if (!ItemUtil.IsString(i5)) return ValidateType.IllegalData;

            return ValidateType.OK;
        }
    }
}
