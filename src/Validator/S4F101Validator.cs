using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S4F101.
    /// </summary>
    public class S4F101Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S4F101.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S4F101:
        /// <Stack_CTRL_ACCEPT> := <L:3
        /// 1. <START_ID> ASCII_2
        /// 2. <AUTHORIZATION_CODE> ASCII_9
        /// 3. <RUN_FLAG> U1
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
            // Exactly 3 items are required, and all three must be integers.
            if (i.Count() != 3) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            if (!ItemUtil.IsInteger(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!ItemUtil.IsInteger(i2)) return ValidateType.IllegalData;

            Item i3 = i.DataItems[2];
            if (!ItemUtil.IsInteger(i3)) return ValidateType.IllegalData;

            return ValidateType.OK;
        }
    }
}
