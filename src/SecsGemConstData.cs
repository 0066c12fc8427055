namespace SecsGem.Core
{
    /// <summary>
    /// The string values are compared as keys, so changing one breaks any code matching on the old
    /// text. The value of EquipmentVariableSaveOperation is spelled differently from its constant's
    /// name and must be kept as it is.
    /// </summary>
    public class SecsGemConstData
    {
        //ControlState Changed Operation
        public const string ControlStateChangedOperation = "ControlStateChangedOperation";

        /// <summary>
        /// Send Message Operation
        /// </summary>
        public const string SendMessageOperation = "SendMessageOperation";


        //disable spool Operation
        /// <summary>
        /// Disable Spooling Operation
        /// </summary>
        public const string DisableSpoolingOperation = "DisableSpoolingOperation";

        //SaveEquipmentConstant Operation
        /// <summary>
        /// Save Equipment Constant
        /// </summary>
        public const string SaveEquipmentConstantOperation = "SaveEquipmentConstant";

        /// <summary>
        /// Save Equipment Variable
        /// </summary>
        public const string EquipmentVariableSaveOperation = "EquipmentVariableSaveOpertion";
         
    }
}
