/*
 * Checks an S2F41 body after the base checks: a list of at least two elements, the first a string
 * or integer command and the second a list of parameter pairs. Each pair must be a list of two or
 * more elements that starts with a string name. A scalar value is accepted as it is. A list value
 * must be non-empty, must not have a list as its first element, and every element must share the
 * format of that first element.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Validator
{
    /// <summary>
    /// Validator for S2F41.
    /// </summary>
    public class S2F41Validator : SecsMessageValidator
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

            Item i_rcmd = li.DataItems[0];   // RCMD U1/U2/U4/A
            if (!ItemUtil.IsString(i_rcmd) && !ItemUtil.IsInteger(i_rcmd))
                return ValidateType.IllegalData;

            if (!li.DataItems[1].IsArray)   // L:n PARAMETER:n
                return ValidateType.IllegalData;

            ListItem li_param = li.DataItems[1] as ListItem;


            // An empty parameter list passes, and for each pair only the first two elements are
            // checked.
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

                Item i_cpval = i_paramk.DataItems[1];
                if (i_cpval.IsArray)    // CPVAL is array
                {
                    if (i_cpval.Count() == 0)    // n = 0
                        return ValidateType.IllegalData;

                    // The first value element's format is the reference that every later element
                    // is compared against, so <U4 1> <U4 2> passes while <U4 1> <U2 2> fails at t
                    // = 1.
                    DataFormat ft = i_cpval.DataItems[0].Format;
                    if (ft == DataFormat.List)
                        return ValidateType.IllegalData;

                    for (int t = 1; t < i_cpval.Count(); t++)
                    {
                        if (i_cpval.DataItems[t].Format != ft)
                            return ValidateType.IllegalData;
                    }
                }
            }
            return ValidateType.OK;
        }
    }
}
