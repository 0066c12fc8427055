/*
 * Checks the body of an S3F17 carrier action: a five-item list of action type, carrier id, lot id,
 * accessor type and substrate list. The items are checked in that order, so the first bad item
 * decides the result. The substrate list may be empty, but each of its entries must be a two-item
 * list whose first item is a string.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System;
    using Core.EnumData;
    using ItemModel;
    using Utility;

    #endregion Using Directives

    public class S3F17Validator : SecsMessageValidator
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

            if (!data.IsArray)
            {
                return ValidateType.IllegalData;
            }

            // The count is exact, so a sixth trailing item rejects the message just as a missing
            // item does.
            if (data.Count() != 5)
            {
                return ValidateType.IllegalData;
            }

            // CARRIERACTIONTYPE of type Ui
            var actionType = data.DataItems[0];
            if (!ItemUtil.IsInteger(actionType))
            {
                return ValidateType.IllegalData;
            }

            // CARRIERID of type A
            var carrierId = data.DataItems[1];
            if (!ItemUtil.IsString(carrierId))
            {
                return ValidateType.IllegalData;
            }

            // LOTID of type A
            var lotId = data.DataItems[2];
            if (!ItemUtil.IsString(lotId))
            {
                return ValidateType.IllegalData;
            }

            // CARRIERACCESSORTYPE of type Ui
            var accessorType = data.DataItems[3];
            if (!ItemUtil.IsInteger(accessorType))
            {
                return ValidateType.IllegalData;
            }

            // SUBSTRATEIDLIST of type L
            var slotInfo = data.DataItems[4];
            // The substrate position must hold a list even when that list is empty; a scalar here
            // is rejected before the loop reads its children.
            if (!slotInfo.IsArray)
            {
                return ValidateType.IllegalData;
            }

            for (int i = 0; i < slotInfo.DataItems.Count; i++)
            {
                // SLOTINFO of type L
                var singleSlotInfo = slotInfo.DataItems[i];
                if (!singleSlotInfo.IsArray)
                {
                    return ValidateType.IllegalData;
                }

                // Only the first item of each slot pair is type-checked; the second item may be of
                // any type. For example, L[ A 'W1', U4 3 ] and L[ A 'W1', A 'x' ] both pass.
                if (singleSlotInfo.Count() != 2)
                {
                    return ValidateType.IllegalData;
                }

                // SUBSTRATEID of type A
                var slotVariable = singleSlotInfo.DataItems[0];
                if (!ItemUtil.IsString(slotVariable))
                {
                    return ValidateType.IllegalData;
                }
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
