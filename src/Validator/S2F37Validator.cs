/*
 * Checks an S2F37 body after the base checks. It must be a list of at least two elements: the
 * first Boolean, and the second a list whose every element is an integer. Any mismatch yields
 * IllegalData.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S2F37.
    /// </summary>
    public class S2F37Validator : SecsMessageValidator
    {
        public override ValidateType Validate(SecsMessage message)
        {
            ValidateType vt = base.Validate(message);

            if (vt != ValidateType.OK)
                return vt;

            Item i = message.Data;
            if (i == null) return ValidateType.IllegalData;

            if (!i.IsArray) return ValidateType.IllegalData;

            ListItem li = i as ListItem;

            if (li.Count() < 2)   // L:2
                return ValidateType.IllegalData;

            Item i_ceed = li.DataItems[0];   // CEED BOOLEAN
            if (i_ceed.Format != DataFormat.Boolean)
                return ValidateType.IllegalData;

            if (!li.DataItems[1].IsArray)   // L:n CEID:n
                return ValidateType.IllegalData;

            ListItem li_ceid = li.DataItems[1] as ListItem;


            // The CEID list may be empty, so L:2 <BOOLEAN true> L:0 passes, and top-level elements
            // past the second are not examined.
            for (int k = 0; k < li_ceid.Count(); k++)
            {
                Item i_ceid = li_ceid.DataItems[k];   // CEID U1/U2/U4
                if (!ItemUtil.IsInteger(i_ceid))
                    return ValidateType.IllegalData;
            }
            return ValidateType.OK;
        }
    }
}
