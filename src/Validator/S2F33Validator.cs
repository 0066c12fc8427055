/*
 * Checks the body of an S2F33 message as a report id followed by a list of entries. Each entry
 * must be a list whose first item is an integer and whose second item is a list of integers; any
 * mismatch returns IllegalData. Items past the second, at either level, are not examined.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class S2F33Validator : SecsMessageValidator
    {
        #region Public Methods and Operators

        public override ValidateType Validate(SecsMessage message)
        {
            var validateResult = base.Validate(message);
            if (validateResult != ValidateType.OK)
            {
                return validateResult;
            }

            var data = message.Data;
            if (data == null)
            {
                return ValidateType.IllegalData;
            }

            // <L:3 <L:2.... >> >
            if (!data.IsArray)
            {
                return ValidateType.IllegalData;
            }

            var dataItems = (ListItem)data;

            // 至少要有[unsigned int][list]两个元素
            if (data.Count() < 2)
            {
                return ValidateType.IllegalData;
            }

            // RPTID <L:2>
            var reportIdItem = dataItems.DataItems[0];
            if (!ItemUtil.IsInteger(reportIdItem))
            {
                return ValidateType.IllegalData;
            }

            // VID list
            var vidArray = dataItems.DataItems[1];

            if (!vidArray.IsArray)
            {
                return ValidateType.IllegalData;
            }

            var vids = (ListItem)vidArray;
            // An empty entry list passes, so L[ U4 1, L[0] ] is accepted.
            for (int i = 0; i < vids.Count(); i++)
            {
                // <VID list 里的每个vid
                var vidItem = vids.DataItems[i];
                if (!vidItem.IsArray)
                {
                    return ValidateType.IllegalData;
                }

                var singleVid = (ListItem)vidItem;
                // Each entry needs at least two items so that both indexes below are valid. For
                // example, L[ U4 10 ] is rejected before its missing second item is read.
                if (singleVid.Count() < 2)
                {
                    return ValidateType.IllegalData;
                }

                // VID
                var vid = singleVid.DataItems[0];
                if (!ItemUtil.IsInteger(vid))
                {
                    return ValidateType.IllegalData;
                }

                // VID中的VARIABLE
                var variableArray = singleVid.DataItems[1];
                if (!variableArray.IsArray)
                {
                    return ValidateType.IllegalData;
                }

                // An empty variable list is accepted, while a list such as L[ U4 7, A 'x' ] fails
                // on its second element.
                var variables = (ListItem)variableArray;

                // VALUE
                for (int j = 0; j < variables.Count(); j++)
                {
                    var variable = variables.DataItems[j];
                    if (!ItemUtil.IsInteger(variable))
                    {
                        return ValidateType.IllegalData;
                    }
                }
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
