/*
 * Answers the host's request to go off-line. It always acknowledges the request. Unless the
 * equipment itself is off-line, it asks the control state operation to move the module to
 * HostOffline.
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
    /// S1F15 <=> S1F16 Request OFF-line
    /// </summary>
    public class S1F15Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            SecsMessageHeader replyHeader =
                Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessage.Header);
            Item replyItem = new ByteItem(new byte[] { (byte)SecsOFLACK.Acknowledge });
            ControlState controlstate =  SecsGemDataUtil.GetControlState(moduleName);
            // When the state is EquipmentOffline the request is still acknowledged, but the state
            // is left unchanged.
            if (controlstate != ControlState.EquipmentOffline)
            {
               // The operation name is the module name followed by the shared
               // control-state-changed suffix, so each module has its own handler.
               InnerOperation.DoOperation(moduleName + SecsGemConstData.ControlStateChangedOperation, new object[] { ControlState.HostOffline });
               
            }
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
