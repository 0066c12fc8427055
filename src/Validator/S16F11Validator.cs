/*
 * Validates a seven-element list body field by field in fixed order: integer, string, integer type
 * code, material ID list, attribute list, boolean, and a list of single items. The type code in
 * the third element decides how CheckMtlIdList reads the fourth, so it is parsed before that call.
 * The two private helpers return ValidateType rather than bool, so their result can be handed back
 * directly. The first failing check ends validation.
 */
using SecsGem.Core.E40;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
namespace SecsGem.Core.Validator
{
    public class S16F11Validator : SecsMessageValidator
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
            if (I.Count() != 7)
            {
                return ValidateType.IllegalData;
            }
            Item X1 = I.DataItems[0];
            if (!ItemUtil.IsInteger(X1))
            {
                return ValidateType.IllegalData;
            }
            Item X2 = I.DataItems[1];
            if (!ItemUtil.IsString(X2))
            {
                return ValidateType.IllegalData;
            }
            Item X3 = I.DataItems[2];
            if (!ItemUtil.IsInteger(X3))
            {
                return ValidateType.IllegalData;
            }
            // Type code 14 selects wafer IDs and any other value, such as 13, selects carrier. A
            // failed parse leaves 0, which also counts as carrier.
            long result = -1;
            long.TryParse(X3.GetValue(), out result);
            MtlType mtlType = result == 14L ? MtlType.WAFER : MtlType.CARRIER;
            Item Y1 = I.DataItems[3];
            // The ID list is checked before the attribute list. The helper's result is returned as
            // is, and the helper itself returns only OK or IllegalData.
            ValidateType validateType = this.CheckMtlIdList(Y1, mtlType);
            if (validateType != ValidateType.OK)
            {
                return validateType;
            }
            Item Y2 = I.DataItems[4];
            validateType = this.CheckMtlAttrList(Y2);
            if (validateType != ValidateType.OK)
            {
                return validateType;
            }
            Item X4 = I.DataItems[5];
            // Format must be exactly Boolean; any other scalar or a list fails.
            if (X4.Format != DataFormat.Boolean)
            {
                return ValidateType.IllegalData;
            }
            Item X5 = I.DataItems[6];
            if (!X5.IsArray)
            {
                return ValidateType.IllegalData;
            }
            // An empty list passes. Each entry must be a single item of any format, so [1, "a"]
            // passes but [[1]] fails.
            for (int index = 0; index < X5.Count(); ++index)
            {
                Item X1X = X5.DataItems[index];
                if (X1X.IsArray)
                {
                    return ValidateType.IllegalData;
                }
            }
            return ValidateType.OK;
        }

        /// <summary>
        /// Checks the ID list against the chosen mode. In CARRIER mode every entry must be a
        /// two-element list of a single item followed by a list of integer items; in WAFER mode
        /// every entry must be a string item. The mode checks come first, so ["W1"] in CARRIER mode
        /// fails at the first test, before the string test is reached. An empty list passes in both
        /// modes.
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
                // After the two mode checks, a list entry can occur here only in CARRIER mode and
                // a scalar only in WAFER mode, so this branch splits by mode.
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
                    // The integer list may be empty, so ["C1", []] is accepted.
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
        /// Requires a three-element list: two single items of any format, then a list of
        /// two-element lists whose first element is a string item. The second element of each pair
        /// is not examined, and an empty third list passes.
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
