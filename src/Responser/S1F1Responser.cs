/*
 * Answers the host's are-you-there request with the model name and software version. Answering can
 * also move the control state toward on-line.
 */
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Responser
{
    /// <summary>
    /// S1F1 <=> S1F2即机型名称及软版本请求
    /// </summary>
    public class S1F1Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            SecsMessageHeader replyHeader =Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessage.Header);           
            var systemInfo = SecsGemDataUtil.GetSystemInfo(moduleName);
            // Without system info the reply is an empty list.
            Item replyItem = new ListItem();
            if (systemInfo != null)
            {
                Item item1 = new StringItem(DataFormat.Ascii, systemInfo.Name);
                replyItem.AddItem(item1);
                Item item2 = new StringItem(DataFormat.Ascii, systemInfo.Version);
                replyItem.AddItem(item2);
            }
  
            //deal with control state model; an established on-line or off-line state is kept
            ControlState controlState = SecsGemDataUtil.GetControlState(moduleName);
            // The AttemptOnline operation is raised again when the state is already AttemptOnline.
            // The reply does not depend on the outcome of that operation.
            if (controlState == ControlState.Unknown || controlState == ControlState.AttemptOnline)
            {
                InnerOperation.DoOperation(moduleName + SecsGemConstData.ControlStateChangedOperation, new object[] { ControlState.AttemptOnline });
            }
            return new SecsMessage(replyHeader, replyItem,false);
        }
  
    }
}
