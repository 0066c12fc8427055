namespace SecsGem.Core.Constant
{
    /// <summary>
    /// Keys of the host requests that ResponserFactory answers; SxFy is the format that builds a key
    /// from a stream and a function, so it must give the same strings.
    /// </summary>
    public class CodeUtil
    {
        public const string SxFy = "S{0}F{1}";

        public const string S1F1 = "S1F1";
        public const string S1F3 = "S1F3";
        public const string S1F11 = "S1F11";
        public const string S1F13 = "S1F13";
        public const string S1F15 = "S1F15";
        public const string S1F17 = "S1F17";
        public const string S2F13 = "S2F13";
        public const string S2F15 = "S2F15";
        public const string S2F17 = "S2F17";
        public const string S2F19 = "S2F19";
        public const string S2F21 = "S2F21";
        public const string S2F23 = "S2F23";
        public const string S2F25 = "S2F25";
        public const string S2F29 = "S2F29";
        public const string S2F31 = "S2F31";
        public const string S2F33 = "S2F33";
        public const string S2F35 = "S2F35";
        public const string S2F37 = "S2F37";
        public const string S2F43 = "S2F43";
        public const string S5F1 = "S5F1";
        public const string S5F3 = "S5F3";
        public const string S5F5 = "S5F5";
        public const string S5F7 = "S5F7";
        public const string S6F3 = "S6F3";
        public const string S6F15 = "S6F15";
        public const string S6F17 = "S6F17";
        public const string S6F19 = "S6F19";
        public const string S6F21 = "S6F21";
        public const string S6F23 = "S6F23";
    }
}
