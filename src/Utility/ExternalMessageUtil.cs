/*
 * Decides, from a message's stream and function numbers alone, whether the equipment side must
 * handle it as a triggered operation. The checks are independent and the first match returns true.
 * A whole-stream rule such as S7 accepts every function in that stream, while S1, S2, S6 and S14
 * match only the functions listed.
 */
namespace SecsGem.Core.Utility
{
    public class ExternalMessageUtil
    {
        /// <summary>
        /// 用于Equipment处理业务流程
        /// </summary>
        public static bool IsTriggerEventHandle(byte stream, byte function)
        {
            // S1F5
            if (stream == 1 && function == 5)
            {
                return true;
            }

            // S2F41 S2F49
            if (stream == 2 && (function == 41 || function == 49))
            {
                return true;
            }

            // S6F23
            if (stream == 6 && function == 23)
            {
                return true;
            }

            // S7Fx
            if (stream == 7)
            {
                return true;
            }

            // S10Fx
            if (stream == 10)
            {
                return true;
            }

            // S14F9
            if (stream == 14 && function == 9)
            {
                return true;
            }

            // S16Fx
            if (stream == 16)
            {
                return true;
            }

            // S3Fx
            if (stream == 3)
            {
                return true;
            }

            // S4Fx
            if (stream == 4)
            {
                return true;
            }

            // Any other pair, for example S1F1 or S6F11, falls through to false.
            return false;
        }
    }
}
