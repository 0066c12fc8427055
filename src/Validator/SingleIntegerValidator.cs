/*
 * Accepts a body that is one integer item whose value text is non-empty and contains no comma,
 * once the shared header checks pass. Any other body returns IllegalData.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class SingleIntegerValidator : SecsMessageValidator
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

            // <U4>
            if (!ItemUtil.IsInteger(data))
            {
                return ValidateType.IllegalData;
            }

            if (String.IsNullOrEmpty(data.GetValue()))
            {
                return ValidateType.IllegalData;
            }

            // L,n
            string[] datas = data.GetValue().Split(',');
            if (datas.Length > 1)
            {
                return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
