/*
 * Answers the host's request to go on-line. It returns a single ONLACK byte chosen from the
 * current control state. The state change is requested only when the answer is Accepted.
 */
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Responser
{
    /// <summary>
    /// S1F17 <=> S1F18 Request On-line
    /// </summary>
    public class S1F17Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessage.Header);
            ControlState controlState = SecsGemDataUtil.GetControlState(moduleName);
            // Accepted is the default, so any state other than the three tested below, such as
            // HostOffline or AttemptOnline, is accepted.
            var controlStateEstablishRel = SecsONLACK.Accepted;
            if (controlState == ControlState.OnlineLocal || controlState == ControlState.OnlineRemote)
            {
                controlStateEstablishRel = SecsONLACK.AlreadyOnLine;
            }
            else if (controlState == ControlState.EquipmentOffline)
            {
                controlStateEstablishRel = SecsONLACK.NotAllowed;
            }
            var optionCode = new ByteItem(new[] { (byte)(controlStateEstablishRel) });       
            if (controlStateEstablishRel == SecsONLACK.Accepted)
            {
                // The state moves to AttemptOnline rather than straight to on-line. The reply is
                // built regardless of what the operation does.
                InnerOperation.DoOperation(moduleName + SecsGemConstData.ControlStateChangedOperation, new object[] { ControlState.AttemptOnline });
            }
            return new SecsMessage(replyHeader, optionCode, false);
        }


    }
}
