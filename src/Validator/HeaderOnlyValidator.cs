/*
 * Accepts a message only if it passes the shared header checks and carries no body at all; any
 * data item returns IllegalData. The factory uses it for header-only messages such as S1F1, S1F14
 * and S2F17.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using Core.EnumData;
    using ItemModel;

    #endregion Using Directives

    public class HeaderOnlyValidator : SecsMessageValidator
    {
        #region Public Methods and Operators

        public override ValidateType Validate(SecsMessage message)
        {
            // Header Only
            var validateResult = base.Validate(message);
            if (validateResult != ValidateType.OK)
            {
                return validateResult;
            }

            var data = message.Data;
            if (data != null)
            {
                return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
