/*
 * Checks the body of an S2F23 message: a five-item list whose members are validated by position in
 * a single loop. Positions 0, 2 and 3 must be integers, position 1 a string, and position 4 a list
 * of integers. Any mismatch returns IllegalData at once.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class S2F23Validator : SecsMessageValidator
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

            // <L:5 TRID DSNAME ETYPE ADDR <LH:n>>
            if (!data.IsArray)
            {
                return ValidateType.IllegalData;
            }

            // 列表必须为5项
            if (data.Count() != 5)
            {
                return ValidateType.IllegalData;
            }

            // TRID
            // DSNAME
            // ETYPE
            // ADDR
            // LH
            for (int i = 0; i < data.Count(); i++)
            {
                var item = data.DataItems[i];

                // The index tests are separate ifs rather than a switch, but each index matches
                // only one of them, so every item is checked once.
                if (i == 0 || i == 2 || i == 3)
                {
                    if (!ItemUtil.IsInteger(item))
                    {
                        return ValidateType.IllegalData;
                    }
                }

                if (i == 1 && !ItemUtil.IsString(item))
                {
                    return ValidateType.IllegalData;
                }

                if (i == 4)
                {
                    if (!item.IsArray)
                    {
                        return ValidateType.IllegalData;
                    }

                    // The inner list may be empty, which passes because no element is checked. L[
                    // U4 1, A 'x', U4 0, U4 5, L[ U4 3, A 'y' ] ] fails on its A 'y' element.
                    var singleVid = (ListItem)item;
                    for (int j = 0; j < singleVid.Count(); j++)
                    {
                        var variable = singleVid.DataItems[j];
                        if (!ItemUtil.IsInteger(variable))
                        {
                            return ValidateType.IllegalData;
                        }
                    }
                }
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
