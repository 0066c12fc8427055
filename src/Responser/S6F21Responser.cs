/*
 * Same as the S6F19 responder, but builds the report reply with true. A non-numeric body makes
 * int.Parse throw.
 */
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
namespace SecsGem.Core.Responser
{
    public class S6F21Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var item = secsMessage.Data;
            var rptId = int.Parse(item.GetValue());
            return SecsMessageFactory.CreateReportMessage(moduleName, secsMessage.Header, rptId, true);
        }
    }
}
