/*
 * Maps a message's stream and function to the validator that checks its body. It builds a key such
 * as S2F41 from the header and looks it up in a static table. Several keys share one validator
 * type; for example, the header-only messages use HeaderOnlyValidator. Keys missing from the table
 * get the shared NotSupportValidator, so a lookup miss still returns a validator.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using System.Collections.Generic;
    using Aitex.Core.Util;
    using Constant;

    #endregion Using Directives

    public class ValidatorFactory
    {
        #region Constants and Fields
        
        /// <summary>
        /// Shared fallback for unknown keys; it rejects every message without reading it, so one
        /// instance serves all callers.
        /// </summary>
        private static NotSupportValidator notSupportValidator = new NotSupportValidator();

        #endregion Fields

        #region Public Methods and Operators

        /// <summary>
        /// Precondition: secsMessage and its Header must be set, because the key is built from them
        /// before any validation runs.
        /// </summary>
        public static SecsMessageValidator CreateValidator(SecsMessage secsMessage)
        {
            string key = string.Format(CodeUtil.SxFy, secsMessage.Header.Stream, secsMessage.Header.Function);

            SecsMessageValidator validator = null;
            // For example, S1F3 finds IdValidator, while S1F4 has no entry and gets the fallback,
            // whose Validate returns NotSupportFunction.
            if (validatorDic.ContainsKey(key))
            {
                validator = validatorDic[key];
            }
            else
            {
                validator = notSupportValidator;
            }

            return validator;
        }

        #endregion Methods

        /// <summary>
        /// Keys must match the text that CodeUtil.SxFy produces, or lookups will miss and fall back
        /// to NotSupportValidator. Static initialisers all run before CreateValidator is first
        /// called, so this table and the fallback field are both ready by then. Both requests and
        /// replies appear here, such as S1F1 and S1F2, and several keys reuse one type: S1F3,
        /// S1F11, S1F21, S2F26 and S2F29 all map to IdValidator.
        /// </summary>
        private static Dictionary<string, SecsMessageValidator> validatorDic = new Dictionary<string, SecsMessageValidator>
        {
             {"S1F1", Singleton<HeaderOnlyValidator>.Instance}
            ,{"S1F2", Singleton<S1F2Validator>.Instance}
            ,{"S1F3", Singleton<IdValidator>.Instance}
            ,{"S1F5", Singleton<SingleIntegerValidator>.Instance}
            ,{"S1F6", Singleton<S1F6Validator>.Instance}
            ,{"S1F11", Singleton<IdValidator>.Instance}
            ,{"S1F13", Singleton<S1F13Validator>.Instance}
            ,{"S1F14", Singleton<HeaderOnlyValidator>.Instance}
            ,{"S1F15", Singleton<HeaderOnlyValidator>.Instance}
            ,{"S1F21", Singleton<IdValidator>.Instance}
            ,{"S2F15", Singleton<S2F15Validator>.Instance}
            ,{"S2F17", Singleton<HeaderOnlyValidator>.Instance}
            ,{"S2F31", Singleton<SingleValidator>.Instance}
            ,{"S2F23", Singleton<S2F23Validator>.Instance}
            ,{"S2F24", Singleton<SingleValidator>.Instance}
            ,{"S2F26", Singleton<IdValidator>.Instance}
            ,{"S2F29", Singleton<IdValidator>.Instance}
            ,{"S2F33", Singleton<S2F33Validator>.Instance}
            ,{"S2F35", Singleton<S2F35Validator>.Instance}
            ,{"S2F37", Singleton<S2F37Validator>.Instance}
            ,{"S2F41", Singleton<S2F41Validator>.Instance}
            ,{"S2F43", Singleton<S2F43Validator>.Instance}
            ,{"S2F49", Singleton<S2F49Validator>.Instance}
            ,{"S3F17", Singleton<S3F17Validator>.Instance}
            ,{"S3F25", Singleton<S3F25Validator>.Instance}
            ,{"S3F27", Singleton<S3F27Validator>.Instance}
            ,{"S3F29", Singleton<S3F29Validator>.Instance}
            ,{"S3F31", Singleton<S3F31Validator>.Instance}
            ,{"S4F101", Singleton<S4F101Validator>.Instance}
            ,{"S4F102", Singleton<S4F102Validator>.Instance}
            ,{"S4F103", Singleton<S4F103Validator>.Instance}
            ,{"S4F104", Singleton<S4F104Validator>.Instance}
            ,{"S5F1", Singleton<S5F1Validator>.Instance}
            ,{"S5F3", Singleton<S5F3Validator>.Instance}
            ,{"S5F5", Singleton<S5F5Validator>.Instance}
            ,{"S5F7", Singleton<HeaderOnlyValidator>.Instance}
            ,{"S6F3", Singleton<S6F3Validator>.Instance}
            ,{"S6F17", Singleton<SingleIntegerValidator>.Instance}
            ,{"S6F19", Singleton<SingleIntegerValidator>.Instance}
            ,{"S6F21", Singleton<SingleIntegerValidator>.Instance}
            ,{"S6F23", Singleton<SingleIntegerValidator>.Instance}
            ,{"S6F25", Singleton<SingleIntegerValidator>.Instance}
            ,{"S7F3", Singleton<S7F3Validator>.Instance}
            ,{"S7F4", Singleton<SingleValidator>.Instance}
            ,{"S7F17", Singleton<S7F17Validator>.Instance}
            ,{"S7F19", Singleton<HeaderOnlyValidator>.Instance}
            ,{"S7F21", Singleton<SingleValidator>.Instance}
            ,{"S10F3", Singleton<S10F3Validator>.Instance}
            ,{"S10F5", Singleton<S10F5Validator>.Instance}
            ,{"S14F9", Singleton<S14F9Validator>.Instance}
            ,{"S16F5", Singleton<S16F5Validator>.Instance}
            ,{"S16F11", Singleton<S16F11Validator>.Instance}
            ,{"S16F15", Singleton<S16F15Validator>.Instance}
            ,{"S16F17", Singleton<S16F17Validator>.Instance}
            ,{"S16F19", Singleton<HeaderOnlyValidator>.Instance}
            ,{"S16F23", Singleton<S16F23Validator>.Instance}
            ,{"S16F27", Singleton<S16F27Validator>.Instance}
        };
    }
}
