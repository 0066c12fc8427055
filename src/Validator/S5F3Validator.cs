/*
 * Checks the body of an S5F3 alarm enable message: a list whose first two items, the alarm code
 * and the enable state, must both be integers.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class S5F3Validator : SecsMessageValidator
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

            // L,n
            if (!data.IsArray)
            {
                return ValidateType.IllegalData;
            }

            var dataItems = (ListItem)data;
            // At least two items are required before indexing. Extra items are allowed and not
            // inspected, so L[ U4 1, U4 100, A 'x' ] passes while L[ U4 1 ] fails.
            if (dataItems.Count() < 2)
            {
                return ValidateType.IllegalData;
            }

            var alarmCode = dataItems.DataItems[0];
            if (!ItemUtil.IsInteger(alarmCode))
            {
                return ValidateType.IllegalData;
            }

            // Only the integer type is checked, not the value, so any integer enable state is
            // accepted.
            var enableState = dataItems.DataItems[1];
            if (!ItemUtil.IsInteger(enableState))
            {
                return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
