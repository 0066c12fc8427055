namespace SecsGem.Core.Constant
{
    /// <summary>
    /// Clock formats.
    /// </summary>
    public class FormatCode
    {
        /// <summary>
        /// 16 characters: year, month, day, hour, minute, second and hundredths of a second.
        /// </summary>
        public const string TIME_FORMAT_16 = "yyyyMMddHHmmssff";
    }
}
