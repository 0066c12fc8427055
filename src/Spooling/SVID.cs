namespace SecsGem.Core.Spooling
{
    /// <summary>
    /// Spooling settings read from SC and the data names published through DATA.
    /// </summary>
    public class SVID
    {
        public const string FA_SpoolOverWrite = "FA.SpoolOverWrite";
        public const string FA_SpoolEnable = "FA.SpoolEnable";
        public const string FA_SpoolStreamAndFunction = "FA.SpoolStreamAndFunction";

        public const string SpoolCountActual = "SpoolCountActual";
        public const string SpoolCountTotal = "SpoolCountTotal";
        public const string SpoolState = "SpoolState";
        public const string SpoolStartTime = "SpoolStartTime";
        public const string SpoolStopTime = "SpoolStopTime";
        public const string SpoolEnable = "SpoolEnable";
    }
}
