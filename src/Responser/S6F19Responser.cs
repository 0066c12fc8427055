/*
 * Parses the request body as a report id and builds the report reply with false. A body that is
 * not a number makes int.Parse throw.
 */
using SecsGem.Core.Utility;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Variables;
using Aitex.Core.Util;
namespace SecsGem.Core.Responser
{
    public class S6F19Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            var item = secsMessage.Data;
            var rptId = int.Parse(item.GetValue());
            return SecsMessageFactory.CreateReportMessage(moduleName, secsMessage.Header, rptId, false);
        }
    }
}
