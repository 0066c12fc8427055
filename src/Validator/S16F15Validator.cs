/*
 * Validates a two-element list body: an integer item followed by a non-empty list of entries, each
 * checked by CheckPJCreateReportLayout. An entry has the same layout as the S16F11 body without
 * its leading integer, and the two material helpers repeat the S16F11 rules. Checks run in order
 * and the result of the first failure is returned.
 */
using SecsGem.Core.E40;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S16F15Validator : SecsMessageValidator
    {
        public override ValidateType Validate(SecsMessage message)
        {
            ValidateType type = base.Validate(message);
            if (type != ValidateType.OK)
            {
                return type;
            }
            Item I = message.Data;
            if (I == null)
            {
                return ValidateType.IllegalData;
            }
            if (!I.IsArray)
            {
                return ValidateType.IllegalData;
            }
            if (I.Count() != 2)
            {
                return ValidateType.IllegalData;
            }
            Item X1 = I.DataItems[0];
            if (!ItemUtil.IsInteger(X1))
            {
                return ValidateType.IllegalData;
            }
            Item X2 = I.DataItems[1];
            if (!X2.IsArray)
            {
                return ValidateType.IllegalData;
            }
            // An empty entry list is rejected here, so [1, []] returns IllegalData.
            if (X2.Count() == 0)
            {
                return ValidateType.IllegalData;
            }
            for (int index = 0; index < X2.Count(); ++index)
            {
                Item Y = X2.DataItems[index];
                // A failing entry ends the loop and later entries are not checked, so the result
                // reflects the first bad entry.
                ValidateType validateType = this.CheckPJCreateReportLayout(Y);
                if (validateType != ValidateType.OK)
                {
                    return validateType;
                }
            }
            return ValidateType.OK;
        }

        /// <summary>
        /// Checks one entry as six elements in fixed order: string, integer type code, material ID
        /// list, attribute list, boolean, and a list of single items. The type code is parsed first
        /// because it selects the mode passed to CheckMtlIdList.
        /// </summary>
        private ValidateType CheckPJCreateReportLayout(Item root)
        {
            if (root.Count() != 6)
            {
                return ValidateType.IllegalData;
            }
            Item item1 = root.DataItems[0];
            if (!ItemUtil.IsString(item1))
            {
                return ValidateType.IllegalData;
            }
            Item X1 = root.DataItems[1];
            if (!ItemUtil.IsInteger(X1))
            {
                return ValidateType.IllegalData;
            }
            // The type code picks how the ID list is read: 14 means wafer IDs, any other value,
            // such as 13, means carrier IDs.
            long result = -1;
            long.TryParse(X1.GetValue(), out result);
            MtlType mtlType = result == 14L ? MtlType.WAFER : MtlType.CARRIER;
            Item Y1 = root.DataItems[2];
            // The mode from the type code decides whether CheckMtlIdList demands list entries or
            // string entries. For example, type code 14 with an ID list of ["W1", "W2"] passes,
            // while the same list with type code 13 fails at its first entry.
            ValidateType validateType = this.CheckMtlIdList(Y1, mtlType);
            if (validateType != ValidateType.OK)
            {
                return validateType;
            }
            Item Y2 = root.DataItems[3];
            validateType = this.CheckMtlAttrList(Y2);
            if (validateType != ValidateType.OK)
            {
                return validateType;
            }
            Item X2 = root.DataItems[4];
            // Only the Boolean format passes; an integer 0 or 1 here returns IllegalData.
            if (X2.Format != DataFormat.Boolean)
            {
                return ValidateType.IllegalData;
            }
            Item X3 = root.DataItems[5];
            if (!X3.IsArray)
            {
                return ValidateType.IllegalData;
            }
            // The last list may be empty; each of its entries must be a single item of any format.
            for (int index = 0; index < X3.Count(); ++index)
            {
                Item X1X = X3.DataItems[index];
                if (X1X.IsArray)
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }

        /// <summary>
        /// Uses the same rules as the S16F11 helper. In CARRIER mode, entries must be two-element
        /// lists of a single item followed by a list of integer items; in WAFER mode, entries must
        /// be string items. An empty list passes either way.
        /// </summary>
        private ValidateType CheckMtlIdList(Item root, MtlType type)
        {
            if (!root.IsArray)
            {
                return ValidateType.IllegalData;
            }
            for (int index = 0; index < root.Count(); ++index)
            {
                Item child = root.DataItems[index];
                if (type == MtlType.CARRIER && !child.IsArray)
                {
                    return ValidateType.IllegalData;
                }
                if (type == MtlType.WAFER && child.IsArray)
                {
                    return ValidateType.IllegalData;
                }
                // Past the two mode checks, list entries reach here only in CARRIER mode, and
                // scalar entries take the string check below only in WAFER mode.
                if (child.IsArray)
                {
                    if (child.Count() != 2)
                    {
                        return ValidateType.IllegalData;
                    }
                    Item Y1 = child.DataItems[0];
                    if (Y1.IsArray)
                    {
                        return ValidateType.IllegalData;
                    }
                    Item Y2 = child.DataItems[1];
                    if (!Y2.IsArray)
                    {
                        return ValidateType.IllegalData;
                    }
                    // An empty integer list is allowed, so ["C1", []] is accepted as a carrier
                    // entry.
                    for (int index1 = 0; index1 < Y2.Count(); ++index1)
                    {
                        Item Z = Y2.DataItems[index1];
                        if (!ItemUtil.IsInteger(Z))
                        {
                            return ValidateType.IllegalData;
                        }
                    }
                }
                else if (!ItemUtil.IsString(child))
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }

        /// <summary>
        /// Requires exactly three elements: two single items of any format and a list of pairs
        /// whose first element is a string item. The second element of each pair is left unchecked,
        /// and an empty pair list passes.
        /// </summary>
        private ValidateType CheckMtlAttrList(Item root)
        {
            if (!root.IsArray)
            {
                return ValidateType.IllegalData;
            }
            if (root.Count() != 3)
            {
                return ValidateType.IllegalData;
            }
            Item X1 = root.DataItems[0];
            if (X1.IsArray)
            {
                return ValidateType.IllegalData;
            }
            Item X2 = root.DataItems[1];
            if (X2.IsArray)
            {
                return ValidateType.IllegalData;
            }
            Item X3 = root.DataItems[2];
            if (!X3.IsArray)
            {
                return ValidateType.IllegalData;
            }
            for (int index = 0; index < X3.Count(); ++index)
            {
                Item Y1 = X3.DataItems[index];
                if (!Y1.IsArray)
                {
                    return ValidateType.IllegalData;
                }
                if (Y1.Count() != 2)
                {
                    return ValidateType.IllegalData;
                }
                Item Z = Y1.DataItems[0];
                if (!ItemUtil.IsString(Z))
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }
    }
}
