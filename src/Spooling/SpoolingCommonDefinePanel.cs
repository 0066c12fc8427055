/*
 * Holds the string constants of spooling: setting words, a manual-spooling event name and its
 * texts, composite format strings for log lines, and the formats of stream/function keys.
 */
namespace SecsGem.Core.Spooling
{
    /// <summary>
    /// Strings of spooling: setting values, event texts, log formats and stream/function keys.
    /// </summary>
    public class SpoolingCommonDefinePanel
    {
        public const string enableString = "Enable";
        public const string noneString = "None";
        /// <summary>
        /// Twelve characters with a two-digit year and no fractions of a second, shorter than
        /// FormatCode.TIME_FORMAT_16.
        /// </summary>
        public const string formatTimeYYMMDDHHMMSS = "yyMMddHHmmss";

        public const string eventManualSpooling = "ManualSpooling";
        public const string eventActiveComment = "Spooling activated";
        public const string eventInactiveComment = "Spooling deactivated";

        public const string logSpoolingCapablilitiesIsZero = "Spooling capability is 0, S{0}F{1} is not spooled";
        /// <summary>
        /// Takes stream, function, transaction id and spool count, in that order; the other
        /// S{0}F{1} texts take only stream and function.
        /// </summary>
        public const string logSpoolingMessageEnqueSuccess = "S{0}F{1} TransactionId:{2} spooled, count {3}";
        public const string logSpoolingMessageEnqueFail = "Spool is full and overwrite is off, message is not spooled";
        public const string logSpoolingStreamCanNeverSpool = "S{0}F{1} can never be spooled";
        public const string logSpoolingPrimaryMessage = "S{0}F{1} is not a primary message, it is not spooled";
        public const string logSpoolingDataMessageOnly = "Only data messages are spooled";
        public const string logSpoolingStreamFunctionNotAllowed = "S{0}F{1} is not in the spooling streams and functions";

        /// <summary>
        /// Keys of SpoolingStreamFunctions, as S2F43 stores them: one pair, or a whole stream.
        /// </summary>
        public const string secsStreamAndFunctionValue = "S{0}F{1}";
        /// <summary>
        /// {0} appears twice, so string.Format fills both from the stream argument: stream 6 gives
        /// "S6F6s".
        /// </summary>
        public const string secsStreamAllValue = "S{0}F{0}s";
    }
}
