using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S4F103.
    /// </summary>
    public class S4F103Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S4F103.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S4F103:
        /// <Stack_CTRL_ACCEPT> := <L:4
        /// 1. <RECORD_NUM> ASCII_10
        /// 2. <BATCH_LOT_ID> ASCII_16
        /// 3. <MACHINE_ID> ASCII_2
        /// 4. <CHAMBER_PROC_TIME> L:12
        /// 1. <0100> U4, unit Minutes 
        /// 2. <0200> U4 unit Minutes 
        /// 3. <0300> U4 unit Minutes 
        /// 4. <0400> U4 unit Minutes 
        /// 5. <0500> U4 unit Minutes 
        /// 6. <0600> U4 unit Minutes 
        /// 7. <0700> U4 unit Minutes 
        /// 8. <0800> U4 unit Minutes 
        /// 9. <0900> U4 unit Minutes 
        /// 10. <1000> U4 unit Minutes 
        /// 11. <1100> U4 unit Minutes 
        /// 12. <1200> U4 unit Minutes 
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
            // Exactly 4 items: three integers followed by a list of exactly 12 entries.
            if (i.Count() != 4) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            // Integer format is enforced here, even though the summary above lists these fields as
            // text.
            if (!ItemUtil.IsInteger(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!ItemUtil.IsInteger(i2)) return ValidateType.IllegalData;

            Item i3 = i.DataItems[2];
            if (!ItemUtil.IsInteger(i3)) return ValidateType.IllegalData;

            Item i4 = i.DataItems[3];
            if (!i4.IsArray) return ValidateType.IllegalData;
            if (i4.Count() != 12) return ValidateType.IllegalData;
            for (int k = 0; k < i4.Count(); k++)
            {
                Item li4 = i4.DataItems[k];
                // Each entry only needs to be a non-list; its format is not otherwise checked.
                if (li4.IsArray) return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }
    }
}
