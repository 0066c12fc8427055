using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S4F104.
    /// </summary>
    public class S4F104Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S4F104.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S4F104:
        /// <Stack_CTRL_ACCEPT> := <L:4
        /// 1. <YEAR> ascii_1 or ascii_2
        /// 2. <MONTH> ascii_1 or ascii_2
        /// 3. <DAY> ascii_1 or ascii_2
        /// 4. <HOUR_MINUTE_SECOND> ascii_2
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
            // Exactly 4 items are required, and all must be integers, even though the summary
            // above lists them as text.
            if (i.Count() != 4) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            if (!ItemUtil.IsInteger(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!ItemUtil.IsInteger(i2)) return ValidateType.IllegalData;

            Item i3 = i.DataItems[2];
            if (!ItemUtil.IsInteger(i3)) return ValidateType.IllegalData;

            Item i4 = i.DataItems[3];
            if (!ItemUtil.IsInteger(i4)) return ValidateType.IllegalData;

            return ValidateType.OK;
        }
    }
}
