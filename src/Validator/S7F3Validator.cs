/*
 * Runs the shared header checks first and returns any failure from them unchanged. It then
 * requires a body that is a list of exactly two items, and returns IllegalData for a missing body,
 * a scalar body or any other count.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    /// <summary>
    /// Checks a two-item list where each item may be either a string or an integer; the factory
    /// registers it under S7F3.
    /// </summary>
    public class S7F3Validator : SecsMessageValidator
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

            // PPID CARRIERID
            if (data.Count() != 2)
            {
                // A three-item list is rejected even when its first two items are valid.
                return ValidateType.IllegalData;
            }

            var ppid = data.DataItems[0];
            // Either type is accepted at each position and no value is examined, so L[ U4 5, A
            // 'C1' ] passes just as L[ A 'P1', A 'C1' ] does.
            if (!ItemUtil.IsString(ppid) && !ItemUtil.IsInteger(ppid))
            {
                return ValidateType.IllegalData;
            }

            var carrier = data.DataItems[1];
            if (!ItemUtil.IsInteger(carrier)
                && !ItemUtil.IsString(carrier))
            {
                return ValidateType.IllegalData;
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
