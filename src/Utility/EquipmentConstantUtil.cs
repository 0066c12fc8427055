/*
 * Registers equipment constants in GlobalData by ECID and by logical name, looks them up by either
 * key and lists all ECIDs.
 */
using SecsGem.Core;
using SecsGem.Core.Variables;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SecsGem.Core.Utility
{
    public class EquipmentConstantUtil
    {
        public static void Init(EquipmentConstant equipmentConstant)
        {
            // ItemValue is built from ValueType and Value before the duplicate checks, so it is
            // set on the passed object even when its id and name are already registered.
            equipmentConstant.ItemValue = ItemUtil.GetItem(equipmentConstant.ValueType, equipmentConstant.Value);
            if (!GlobalData.DicIdEquipmentConstant.ContainsKey(equipmentConstant.Id))
            {
                GlobalData.DicIdEquipmentConstant.Add(equipmentConstant.Id, equipmentConstant);
            }
            // The name is checked apart from the id, so a constant with a new name but a used id
            // is still added by name.
            if (!GlobalData.DicNameEquipmentConstant.ContainsKey(equipmentConstant.LogicalName))
            {
                GlobalData.DicNameEquipmentConstant.Add(equipmentConstant.LogicalName, equipmentConstant);
            }
        }

        public static EquipmentConstant GetEquipmentConstant(string name)
        {
            if (GlobalData.DicNameEquipmentConstant.ContainsKey(name))
            {
                return GlobalData.DicNameEquipmentConstant[name];
            }
            return null;
        }

        public static EquipmentConstant GetEquipmentConstant(int id)
        {
            if (GlobalData.DicIdEquipmentConstant.ContainsKey(id))
            {
                return GlobalData.DicIdEquipmentConstant[id];
            }
            return null;
        }

        public static List<int> GetAllIds()
        {
            return GlobalData.DicIdEquipmentConstant.Keys.ToList<int>();
        }
    }
}
