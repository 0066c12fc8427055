/*
 * Accepts a body that is a single integer or string item whose value text is non-empty and
 * contains no comma, once the shared header checks pass. The factory uses it for messages such as
 * S2F31, S2F24, S7F4 and S7F21.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class SingleValidator : SecsMessageValidator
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

            // <A/U4>
            if (!ItemUtil.IsInteger(data) && !ItemUtil.IsString(data))
            {
                return ValidateType.IllegalData;
            }

            if (String.IsNullOrEmpty(data.GetValue()))
            {
                return ValidateType.IllegalData;
            }

            // L,n

            string[] datas = data.GetValue().Split(',');

            // Strings are split the same way as integers, so a string value such as "A,B" gives
            // two parts and is rejected, while "AB" passes.
            if (datas.Length > 1)
            {
                return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
