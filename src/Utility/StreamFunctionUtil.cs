/// <summary>
/// Secs Utility
/// </summary>
namespace SecsGem.Core.Utility
{
    /// <summary>
    /// Secs Stream and functioin combiantion
    /// </summary>
    public class StreamFunctionUtil
    {
        /// <summary>
        /// Both limits are 127 because the header encoding puts the reply flag in the top bit of
        /// the stream byte; see EncodeTo.
        /// </summary>
        private const int MAX_STREAM = 127;  //The stream value max value was 7f 

        private const int MAX_FUNCTION = 127;//The function  value max value was 7f 

        /// <summary>
        /// Check the stream of message
        /// </summary>
        public static bool CheckStream(byte stream)
        {
            // Stream 0 is rejected, while function 0 is accepted by CheckFunction.
            if (stream > MAX_STREAM || stream == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check the function of message
        /// </summary>
        public static bool CheckFunction(byte function)
        {
            if (function > MAX_FUNCTION)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check the message whether contain the bakc to spooling
        /// </summary>
        public static bool CheckNeedBackToSpooling(SecsMessage message)
        {
            //is not data message
            if (message.Header.SType != EnumData.SType.DataMessage)
            {
                return false;
            }

            //is the reply message
            if (message.Header.Function % 2 == 0)
            {
                return false;
            }

            // s1
            if (message.Header.Stream == 1)
            {
                return false;
            }

            return true;
        }
    }
}
