/*
 * Base class holding the checks that every message shares: the message and header must be present,
 * the device id must equal DeviceId, and StreamFunctionUtil must accept the stream and function
 * numbers. Subclasses that check a body call this first and return its result unless it is OK.
 */
namespace SecsGem.Core.Validator
{
    #region Using Directives

    using Core.EnumData;
    using Utility;

    #endregion Using Directives

    public abstract class SecsMessageValidator
    {
        #region Public Properties

        public ushort DeviceId { get; set; }

        #endregion Properties

        #region Public Methods and Operators

        public virtual ValidateType Validate(SecsMessage message)
        {
            if (message == null)
            {
                return ValidateType.IllegalData;
            }

            if (message.Header == null)
            {
                return ValidateType.IllegalData;
            }

            // The checks run in order, so a message with both a wrong device id and a bad stream
            // reports IllegalDeviceId.
            if (message.Header.DeviceId != DeviceId)
            {
                return ValidateType.IllegalDeviceId;
            }

            if (!StreamFunctionUtil.CheckStream(message.Header.Stream))
            {
                return ValidateType.IllegalStream;
            }

            if (!StreamFunctionUtil.CheckFunction(message.Header.Function))
            {
                return ValidateType.IllegalFunction;
            }

            return ValidateType.OK;
        }

        #endregion Methods
    }
}
