using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S6F3.
    /// </summary>
    public class S6F3Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S6F3.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S6F3:
        /// <Stack_CTRL_ACCEPT> := <L:3
        /// 1. <MAXDSP:p> U1 or U2
        /// 2. <MAXLEN:q> U1 or U2 or U4
        /// 3. <TITLE:r> ASCII_n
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

            ListItem li = i as ListItem;
            // Accepts 2 or 3 items. The third item is never type-checked, so a list of 2 is as
            // valid as a list of 3.
            if (li.Count() > 3 || li.Count() < 2) return ValidateType.IllegalData;

            Item i_dataid = li.DataItems[0];   // MAXDSP U1/U2
            if (!ItemUtil.IsInteger(i_dataid))
                return ValidateType.IllegalData;

            Item i_rptid = li.DataItems[1];   // MAXLEN U1/U2/U4
            if (!ItemUtil.IsInteger(i_rptid))
                return ValidateType.IllegalData;

            return ValidateType.OK;
        }
    }
}
