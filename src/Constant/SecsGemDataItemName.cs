namespace SecsGem.Core.Constant
{
    /// <summary>
    /// Names of the operations raised by S2F43.
    /// </summary>
    public class SecsGemDataItemName
    {
        public const string RESET_SOFTWARE = "ResetSoftware";

        public const string RESET_SPOOLING = "ResetSpooling";
    }
}
