/*
 * Accepts an S5F5 message whose body is a single integer item, once the shared header checks pass.
 * A missing body or a non-integer item returns IllegalData. Unlike SingleIntegerValidator, it does
 * not inspect the item's value any further.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class S5F5Validator : SecsMessageValidator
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

            // <U2/U4>
            if (!ItemUtil.IsInteger(data))
            {
                return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
