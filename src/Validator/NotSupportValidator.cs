/*
 * Rejects every message with NotSupportFunction without inspecting it; the factory falls back to
 * it for stream and function pairs it has no entry for.
 */
namespace SecsGem.Core.Validator
{
    using Core.EnumData;

    public class NotSupportValidator : SecsMessageValidator
    {
        #region Public Methods and Operators

        public override ValidateType Validate(SecsMessage message)
        {
            return ValidateType.NotSupportFunction;
        }

        #endregion Methods
    }
}
