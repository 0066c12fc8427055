using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S4F102.
    /// </summary>
    public class S4F102Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S4F102.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>ValidateType.OK is s under check for S4F102:
        /// <Stack_CTRL_ACCEPT> := <L:5
        /// 1. <YEAR> ascii_1 or ascii_2
        /// 2. <MONTH> ascii_1 or ascii_2
        /// 3. <DAY> ascii_1 or ascii_2
        /// 4. <HOUR_MINUTE_SECOND> ascii_2
        /// 5. <STAGE_PROGRESS_TIME> L:12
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
            // Exactly 5 items: four integers followed by a list of exactly 12 entries.
            if (i.Count() != 5) return ValidateType.IllegalData;

            Item i1 = i.DataItems[0];
            // The first four fields must be integers, even though the summary above describes them
            // as text; this check is what takes effect.
            if (!ItemUtil.IsInteger(i1)) return ValidateType.IllegalData;

            Item i2 = i.DataItems[1];
            if (!ItemUtil.IsInteger(i2)) return ValidateType.IllegalData;

            Item i3 = i.DataItems[2];
            if (!ItemUtil.IsInteger(i3)) return ValidateType.IllegalData;

            Item i4 = i.DataItems[3];
            if (!ItemUtil.IsInteger(i4)) return ValidateType.IllegalData;

            Item i5 = i.DataItems[4];
            if (!i5.IsArray) return ValidateType.IllegalData;
            if (i5.Count() != 12) return ValidateType.IllegalData;
            for(int k = 0; k < i5.Count (); k++)
            {
                Item li5 = i5.DataItems[k];
                // Each of the 12 entries only needs to be a non-list, so any scalar format passes.
                if (li5.IsArray) return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }
    }
}
