/*
 * Answers the host's establish-communication request, S1F13, by the class name. The reply is a
 * two-item list. The first item is a COMMACK byte that always says Accepted. The second is a list
 * holding the module's name and software version.
 */
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Responser
{
    /// <summary>
    /// S1F13 <=> S1F14 MdlnNameCode  swRevCode
    /// </summary>
    public class S1F13Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            return createS1F14Message(moduleName, secsMessage.Header);
        }

        private SecsMessage createS1F14Message(string moduleName, SecsMessageHeader secsMessageHeader)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(secsMessageHeader);
            Item replyItem = new ListItem();
            // Communication is accepted unconditionally; the control state is neither read nor
            // changed here.
            Item comm = new ByteItem(new byte[] { (byte)SecsCOMMACK.Accepted });
            replyItem.AddItem(comm);
            var listItem = new ListItem();
            var systemInfo = SecsGemDataUtil.GetSystemInfo(moduleName);
            // Without system info the inner list is sent empty, and the reply still reports
            // Accepted.
            if (systemInfo != null)
            {
                var item1 = new StringItem(DataFormat.Ascii, systemInfo.Name);
                listItem.AddItem(item1);
                var item2 = new StringItem(DataFormat.Ascii, systemInfo.Version);
                listItem.AddItem(item2);
            }
            replyItem.AddItem(listItem);
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
