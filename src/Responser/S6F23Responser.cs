/*
 * Answers a spooled-data request: a request byte of 1 purges the spool, any other value starts
 * sending the spool in the background, and the reply carries one byte holding the resulting
 * acknowledge code.
 */
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Spooling;
using SecsGem.Core.Utility;

namespace SecsGem.Core.Responser
{
    public class S6F23Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            SecsMessageHeader response = Singleton< SecsMessageHeaderBuilder> .Instance
                .BuilderReplyHeader(secsMessage.Header);

            SecsRSDA secsRSDA = SecsRSDA.OK;

            Item body = secsMessage.Data;
            byte bytePropertyValue = ItemUtil.GetBytePropertyValue(body);
            // A purge always replies OK; only the transmit path can return a denial code.
            if (bytePropertyValue == 1)
            {
                Singleton<SpoolingManager>.Instance.Purge();
            }
            else
            {
                secsRSDA = Singleton<SpoolingManager>.Instance.StartTransmit();
            }

            Item responseBody = new ByteItem(new byte[] { (byte)secsRSDA });
            return new SecsMessage(response, responseBody, false);
        }
    }
}
