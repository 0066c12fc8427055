using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S5F1.
    /// </summary>
    public class S5F1Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S5F1.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S5F1:
        /// <Stack_CTRL_ACCEPT> := <L:3
        /// 1. <ALCD> U1
        /// 2. <ALID> U4
        /// 3. <ALTX> A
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
            // Exactly 3 items: two integers followed by text. Integer width and value range are
            // not checked.
            if (i.Count() != 3) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            if (!ItemUtil.IsInteger(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!ItemUtil.IsInteger(i2)) return ValidateType.IllegalData;

            Item i3 = i.DataItems[2];
            if (!ItemUtil.IsString(i3)) return ValidateType.IllegalData;

            return ValidateType.OK;
        }
    }
}
