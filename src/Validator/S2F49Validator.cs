/*
 * Checks an S2F49 body after the base checks and requires a list of at least four elements: two
 * non-list values, a string or integer command, and a list of parameter entries. Each parameter
 * entry must be a list of at least two elements whose first element is a string. The parameter
 * values themselves are not examined.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S2F49.
    /// </summary>
    public class S2F49Validator : SecsMessageValidator
    {
        /// <summary>
        /// Validate S2F49 item
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public override ValidateType Validate(SecsMessage message)
        {
            ValidateType vt = base.Validate(message);

            if (vt != ValidateType.OK)
                return vt;

            Item i = message.Data;
            if (i == null) return ValidateType.IllegalData;

            if (!i.IsArray) return ValidateType.IllegalData;

            ListItem li = i as ListItem;
            if (li.Count() < 4)   // minumum 4 items - DATAID, OBJSPEC, RCMD and PARAMS
                return ValidateType.IllegalData;

            Item i_dataid = li.DataItems[0];   // DATAID U1/U2/U4
            // For the first two elements only list versus scalar is tested, so a scalar of any
            // format passes here.
            if (i_dataid.IsArray)
                return ValidateType.IllegalData;

            Item i_objspec = li.DataItems[1];
            if (i_objspec.IsArray)
                return ValidateType.IllegalData;

            Item i_rcmd = li.DataItems[2];   // RCMD U1/U2/U4/A
            if (!ItemUtil.IsString(i_rcmd) && !ItemUtil.IsInteger(i_rcmd))
                return ValidateType.IllegalData;

            if (!li.DataItems[3].IsArray)   // L:n PARAMETER:n
                return ValidateType.IllegalData;

            ListItem li_param = li.DataItems[3] as ListItem;

            // An empty parameter list passes because the loop runs zero times, and top-level
            // elements beyond the fourth are not checked.
            for (int k = 0; k < li_param.Count(); k++)
            {
                Item i_paramk = li_param.DataItems[k];   // L:2
                if (!i_paramk.IsArray)
                    return ValidateType.IllegalData;

                if (i_paramk.Count() < 2)
                    return ValidateType.IllegalData;

                Item i_cpname = i_paramk.DataItems[0];   // CPNAME A
                if (!ItemUtil.IsString(i_cpname))
                    return ValidateType.IllegalData;
            }
            return ValidateType.OK;
        }
    }
}
