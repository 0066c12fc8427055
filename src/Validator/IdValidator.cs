/*
 * Accepts a message whose body is a list made up entirely of integer items, once the shared header
 * checks pass. A missing body, a scalar body or any non-integer element returns IllegalData.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class IdValidator : SecsMessageValidator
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

            // An empty list passes because the loop never runs. For example, L[0] is OK, while L[
            // U4 1, A 'x' ] fails at its second item.
            for (int i = 0; i < data.Count(); i++)
            {
                var item = data.DataItems[i];
                if (!ItemUtil.IsInteger(item))
                {
                    return ValidateType.IllegalData;
                }
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
