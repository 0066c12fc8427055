/*
 * Picks the object that builds the reply to an incoming SECS message. A static table maps
 * stream/function key strings to one shared responder instance per message type. Each responder's
 * Reply takes the module name and the received message and returns the reply. Any message whose
 * key is not in the table gets the shared not-supported responder, which answers with an Sx,F0
 * abort.
 */
using System.Collections.Generic;
using Aitex.Core.Util;
using SecsGem.Core.Constant;

namespace SecsGem.Core.Responser
{
    public class ResponserFactory
    {
        /// <summary>
        /// Keys must be produced in the same text form that CreateResponser builds with
        /// CodeUtil.SxFy. Each value is one shared Singleton instance reused for every message of
        /// that type and every module, so responders must not keep per-message state in fields.
        /// </summary>
        static Dictionary<string, SecsMessageResponser> _factory = new Dictionary<string, SecsMessageResponser>()
        {
            {CodeUtil.S1F1, Singleton<S1F1Responser>.Instance},
            {CodeUtil.S1F3, Singleton<S1F3Responser>.Instance},
            {CodeUtil.S1F11, Singleton<S1F11Responser>.Instance},
            {CodeUtil.S1F13, Singleton<S1F13Responser>.Instance},
            {CodeUtil.S1F15, Singleton<S1F15Responser>.Instance},
            {CodeUtil.S1F17, Singleton<S1F17Responser>.Instance},
            {CodeUtil.S2F13, Singleton<S2F13Responser>.Instance},
            {CodeUtil.S2F15, Singleton<S2F15Responser>.Instance},
            {CodeUtil.S2F17, Singleton<S2F17Responser>.Instance},
            {CodeUtil.S2F19, Singleton<S2F19Responser>.Instance},
            {CodeUtil.S2F21, Singleton<S2F21Responser>.Instance},
            {CodeUtil.S2F23, Singleton<S2F23Responser>.Instance},
            {CodeUtil.S2F25, Singleton<S2F25Responser>.Instance},
            {CodeUtil.S2F29, Singleton<S2F29Responser>.Instance},
            {CodeUtil.S2F31, Singleton<S2F31Responser>.Instance},
            {CodeUtil.S2F33, Singleton<S2F33Responser>.Instance},
            {CodeUtil.S2F35, Singleton<S2F35Responser>.Instance},
            {CodeUtil.S2F37, Singleton<S2F37Responser>.Instance},
            {CodeUtil.S2F43, Singleton<S2F43Responser>.Instance},
            {CodeUtil.S5F1, Singleton<S5F1Responser>.Instance},
            {CodeUtil.S5F3, Singleton<S5F3Responser>.Instance},
            {CodeUtil.S5F5, Singleton<S5F5Responser>.Instance},
            {CodeUtil.S5F7, Singleton<S5F7Responser>.Instance},
            {CodeUtil.S6F3, Singleton<S6F3Responser>.Instance},
            {CodeUtil.S6F15, Singleton<S6F15Responser>.Instance},
            {CodeUtil.S6F17, Singleton<S6F17Responser>.Instance},
            {CodeUtil.S6F19, Singleton<S6F19Responser>.Instance},
            {CodeUtil.S6F21, Singleton<S6F21Responser>.Instance},
            {CodeUtil.S6F23, Singleton<S6F23Responser>.Instance},
        };

        public static SecsMessageResponser CreateResponser(SecsMessage secsMessage)
        {
            // The key is the CodeUtil.SxFy format filled with the header's stream and function.
            // Lookup is an exact string match against the table keys.
            var key = string.Format(CodeUtil.SxFy,secsMessage.Header.Stream,secsMessage.Header.Function);
            SecsMessageResponser messageResponser = null;
            if (_factory.ContainsKey(key))
            {
                messageResponser = _factory[key];
            }
            else
            {
                // A missing key falls back to the shared not-supported responder, so the result is
                // never null.
                messageResponser = _notSupportResponser;
            }
            return messageResponser;
        }

        /// <summary>
        /// Shared by every unknown message type; it holds no state.
        /// </summary>
        private static NotSupportResponser _notSupportResponser = new NotSupportResponser();
    }
}
