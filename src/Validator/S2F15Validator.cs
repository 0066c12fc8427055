/*
 * Checks the body of an S2F15 message. Once the shared header checks pass, the body must be a
 * non-empty list, and every element must itself be a list of exactly two items.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class S2F15Validator : SecsMessageValidator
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

            // 列表不能为空
            if (data.Count() == 0)
            {
                return ValidateType.IllegalData;
            }

            for (int i = 0; i < data.Count(); i++)
            {
                var item = data.DataItems[i];

                // L,2
                if (!item.IsArray)
                {
                    return ValidateType.IllegalData;
                }

                // Only the pair shape is checked, not the types of the two items inside. For
                // example, L[ L[ U4 1, A 'x' ] ] passes, but L[ L[ U4 1 ] ] is rejected.
                if (item.Count() != 2)
                {
                    return ValidateType.IllegalData;
                }
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
