/*
 * Checks the body of an S2F35 message after the shared base checks, walking a nested list and
 * returning IllegalData at the first element that does not fit, otherwise OK. The expected shape
 * is a list whose first element is an integer and whose second is a non-empty list of link
 * entries. Each link entry holds an integer and a list of integers.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S2F35.
    /// </summary>
    public class S2F35Validator : SecsMessageValidator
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

            // An empty body list ends validation with OK before any deeper checks, while a
            // one-element list goes on and fails the count check below.
            if (i.Count() == 0)
                return ValidateType.OK;

            if (li.Count() < 2)   // L:2
                return ValidateType.IllegalData;

            Item i_dataid = li.DataItems[0];   // DATAID U1/U2/U4
            if (!ItemUtil.IsInteger(i_dataid))
                return ValidateType.IllegalData;

            if (!li.DataItems[1].IsArray)   // L:n LINKEXP:n
                return ValidateType.IllegalData;

            ListItem li_linkexp = li.DataItems[1] as ListItem;

            // Unlike the RPTID lists further down, the outer link list may not be empty.
            if (li_linkexp.Count() == 0)    // n = 0
                return ValidateType.IllegalData;

            for (int k = 0; k < li_linkexp.Count(); k++)
            {
                if (!li_linkexp.DataItems[k].IsArray)   // L:2
                    return ValidateType.IllegalData;

                ListItem li_link = li_linkexp.DataItems[k] as ListItem;

                if (li_link.Count() < 2)
                    return ValidateType.IllegalData;

                Item i_ceid = li_link.DataItems[0];   // CEID U1/U2/U4
                if (!ItemUtil.IsInteger(i_ceid))
                    return ValidateType.IllegalData;

                Item i_rptids = li_link.DataItems[1];   // L:n 
                if (!i_rptids.IsArray)
                    return ValidateType.IllegalData;

                ListItem li_rptids = i_rptids as ListItem; // RPTID U1/U2/U4

                // An empty RPTID list passes because the loop does not run, so the link L:2 <U2
                // 100> L:0 is accepted.
                for (int j = 0; j < li_rptids.Count(); j++)
                {
                    Item i_rptid = li_rptids.DataItems[j];
                    if (!ItemUtil.IsInteger(i_rptid))
                        return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }
    }
}
