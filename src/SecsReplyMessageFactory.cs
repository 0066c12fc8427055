/*
 * Builds the reply messages an equipment side sends back to a host: HSMS select and linktest
 * responses, SxF0 aborts, S9 error reports, and acknowledgements for streams 2, 7, 10, 14 and 16.
 * Nearly every method first asks the shared SecsMessageHeaderBuilder singleton to derive a reply
 * header from the received header, then assembles a body of nested Item objects and wraps both in
 * a SecsMessage with false as its last argument. The select and linktest responses instead build a
 * fresh HSMS header and send no body. CreateSxF0Message changes the caller's header before
 * deriving the reply, so the order of those two steps matters there.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGem.Core.ItemModel;

using System;
using System.Collections.Generic;
using System.Text;

using Aitex.Core.Util;
using SecsGem.Core.Utility;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Variables;

namespace SecsGem.Core
{
    /// <summary>
    /// All members are static and the class keeps no state of its own; anything shared lives in the
    /// header builder singleton and in the header objects callers pass in.
    /// </summary>
    public class SecsReplyMessageFactory
    {
        #region 系统保留应答消息

        /// <summary>
        /// Select Response
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public static SecsMessage CreateSelectedReplyMessage(int transactionId)
        {
            // Stream and function 0 with SType SelectResponse mark this as an HSMS control message
            // rather than a data message; only the transaction id comes from the request, which
            // lets the peer pair this response with its select request.
            SecsHsmsMessageHeader header = new SecsHsmsMessageHeader
            {
                Stream = 0,
                Function = 0,
                SType = SType.SelectResponse,
                TransactionId = transactionId,
                ReplyFlag = false
            };

            // Control responses carry only the header, so the body is null.
            return new SecsMessage(header, null, false);
        }

        /// <summary>
        /// Linktest Response
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public static SecsMessage CreateLinkTestReplyMessage(int transactionId)
        {
            // Built the same way as the select response, differing only in SType, so the echoed
            // transaction id is what ties it to the linktest request.
            SecsHsmsMessageHeader header = new SecsHsmsMessageHeader
            {
                Stream = 0,
                Function = 0,
                SType = SType.LinkTestResponse,
                TransactionId = transactionId,
                ReplyFlag = false
            };

            return new SecsMessage(header, null, false);
        }

        /// <summary>
        /// SxF0消息
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static SecsMessage CreateSxF0Message(SecsMessageHeader sender)
        {
            // Sets Function to 0 on the received header itself before the builder derives the
            // reply from it, so the caller's header object also reads function 0 after this call.
            sender.Function = 0;
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            return new SecsMessage(replyHeader, null, false);
        }
        /// <summary>
        /// 错误消息
        /// </summary>
        /// <param name="validateType"></param>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static SecsMessage CreateErrorMessageReply(ValidateType validateType, SecsMessageHeader sender)
        {
            // Maps each validation failure to its S9 function: an illegal device id to 1, stream
            // to 3, function to 5 and data to 7. Any other ValidateType falls through to an SxF0
            // reply instead of an S9 message.
            switch (validateType)
            {
                case ValidateType.IllegalDeviceId:
                    return CreateUnrecognizeDeviceId(sender);
                case ValidateType.IllegalFunction:
                    return CreateUnrecognizeFunction(sender);
                case ValidateType.IllegalData:
                    return CreateIllegalData(sender);
                case ValidateType.IllegalStream:
                    return CreateUnrecognizeStream(sender);
                default:
                    return CreateSxF0Message(sender);
            }
        }
        /// <summary>
        /// 无效设备ID
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static SecsMessage CreateUnrecognizeDeviceId(SecsMessageHeader sender)
        {

            return CreateS9ErrorReply(sender, 1);
        }
        /// <summary>
        /// 无效流
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static SecsMessage CreateUnrecognizeStream(SecsMessageHeader sender)
        {

            return CreateS9ErrorReply(sender, 3);
        }
        /// <summary>
        /// 无效功能码
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static SecsMessage CreateUnrecognizeFunction(SecsMessageHeader sender)
        {

            return CreateS9ErrorReply(sender, 5);
        }
        /// <summary>
        /// 无效数据
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static SecsMessage CreateIllegalData(SecsMessageHeader sender)
        {

            return CreateS9ErrorReply(sender, 7);

        }

        /// <summary>
        /// Sends S9F9; no case in CreateErrorMessageReply leads here, so this reply is reached only
        /// by calling it directly.
        /// </summary>
        public static SecsMessage CreateDataTooLong(SecsMessageHeader sender)
        {

            return CreateS9ErrorReply(sender, 9);
        }

        /// <summary>
        /// The body of an S9 error is the rejected message's header encoded to bytes, sent back as
        /// one binary item so the host can see which message was rejected.
        /// </summary>
        private static SecsMessage CreateS9ErrorReply(SecsMessageHeader sender, byte function)
        {
            // Only stream and function of the derived header are replaced below; every other field
            // stays as the builder set it.
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            // An S9 error goes out on stream 9 with the given function, not the reply function.
            replyHeader.Stream = 9;
            replyHeader.Function = function;
            // The buffer starts null; EncodeTo receives it by reference, and the array it leaves
            // there becomes the single binary item of the body.
            byte[] buffer = null;
            sender.EncodeTo(ref buffer);
            Item item = new BinaryItem(buffer);

            return new SecsMessage(replyHeader, item, false);
        }

        #endregion

        #region S2Fy acknowledge

        /// <summary>
        /// S2F42(远程命令应答消息)
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static SecsMessage CreateS2F41AcknoledgeReply(SecsMessageHeader sender)
        {
            // S2F41 and S2F49 share the same two private reply builders, so a change to either
            // builder changes both streams' replies together.
            return CreateRemoteControlAcknowledgeReply(sender);
        }

        public static SecsMessage CreateS2F41ErrorReply(SecsMessageHeader sender, string reason)
        {
            return CreateRemoteControlErrorReply(sender, reason);
        }

        public static SecsMessage CreateS2F49AcknowledgeReply(SecsMessageHeader sender)
        {
            return CreateRemoteControlAcknowledgeReply(sender);
        }

        public static SecsMessage CreateS2F49ErrorReply(SecsMessageHeader sender,string reason)
        {
            return CreateRemoteControlErrorReply(sender, reason);
        }

        /// <summary>
        /// The acknowledge code is stored as a single-byte binary item whose value is the SecsHCACK
        /// enum cast to byte; AddList is then called on the same outer list before it is wrapped.
        /// </summary>
        private static SecsMessage CreateRemoteControlAcknowledgeReply(SecsMessageHeader sender)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            Item item = new ListItem();
            Item subItem = new BinaryItem(new byte[] { (byte)SecsHCACK.Acknowledge });

            item.AddItem(subItem);

            item.AddList();

            return new SecsMessage(replyHeader, item, false);
       }

        public static SecsMessage CreateRemoteControlErrorReply(SecsMessageHeader sender,string reason)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            Item item = new ListItem();
            // InvalidParameter (3) is always sent with the reason as ASCII text, in place of the
            // parameter error list.
            Item subItem = new BinaryItem(new byte[] { (byte)SecsHCACK.InvalidParameter });

            item.AddItem(subItem);
            subItem = new StringItem(DataFormat.Ascii, reason);
            item.AddItem(subItem);

            return new SecsMessage(replyHeader, item, false);
        }

        #endregion

        #region S14Fy acknowledge

        /// <summary>
        /// S14F10
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        /// <param name="OBJACK">0=ACK, 1=Object attributes cannot be written, 2=Error</param>
        /// <param name="reason"></param>
        /// <returns></returns>
        public static SecsMessage CreateS14F9ReplyMessage(SecsMessageHeader sender, Item data, SecsOBJACK OBJACK, string reason)
        {
            // The reply echoes the request's first and third data items, so data must hold at
            // least three items; the second request item is not carried into the reply.
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            Item replyItem = new ListItem();

            Item subItem = data.DataItems[0];
            replyItem.AddItem(subItem);

            subItem = data.DataItems[2];
            replyItem.AddItem(subItem);

            // rl holds the OBJACK code as a one-byte item, and AddList is called on it before any
            // error detail is added through rl[0].
            Item rl = new ListItem();
            ByteItem acknowledge = new ByteItem(new byte[] { (byte)OBJACK });
            rl.AddItem(acknowledge);
            rl.AddList();

            // Only the Error value adds detail: a list pairing a fixed code byte with the ASCII
            // reason text. For any other OBJACK value the reason argument is not used.
            if (OBJACK == SecsOBJACK.Error)
            {
                Item l = new ListItem();
                ByteItem b = new ByteItem(new byte[] { 10 });
                l.AddItem(b);
                StringItem s = new StringItem(DataFormat.Ascii, reason);
                l.AddItem(s);

                rl[0].AddItem(l);
            }

            replyItem.AddItem(rl);

            return new SecsMessage(replyHeader, replyItem, false);
        }
        #endregion
        #region S7Fy acknowledge

        public static SecsMessage CreateS7F3ReplyMessage(SecsMessageHeader sender, SecsACKC7 ACKC7)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            // The body is a single one-byte binary item holding the ACKC7 enum value cast to byte;
            // the S7F17 reply below builds the identical shape.
            Item item = new BinaryItem(new byte[] { (byte)ACKC7 });            
            return new SecsMessage(replyHeader, item, false);
        }

        public static SecsMessage CreateS7F17ReplyMessage(SecsMessageHeader sender, SecsACKC7 ACKC7)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            Item item = new BinaryItem(new byte[] { (byte)ACKC7 });

            return new SecsMessage(replyHeader, item, false);
        }

        public static SecsMessage CreateS7F5ReplyMessage(SecsMessageHeader sender, string ppid, byte[] ppbody)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            Item item = new ListItem();

            Item subItem1 = new StringItem(DataFormat.Ascii, ppid);
            item.AddItem(subItem1);

            // A null or zero-length body becomes an empty binary item, so the reply list always
            // has exactly two elements, the id followed by the body.
            if (ppbody == null || ppbody.Length == 0)
                item.AddItem(ItemUtil.GetEmptyItem(DataFormat.Binary));
            else
            {
                Item subItem2 = new BinaryItem(ppbody);
                item.AddItem(subItem2);
            }

            return new SecsMessage(replyHeader, item, false);
        }

        /// <summary>
        /// Same layout as the byte-array overload, but the body is ASCII text, and a null or empty
        /// text body gets an empty ASCII item instead of an empty binary one.
        /// </summary>
        public static SecsMessage CreateS7F5ReplyMessage(SecsMessageHeader sender, string ppid, string ppbody)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            Item item = new ListItem();

            Item subItem1 = new StringItem(DataFormat.Ascii, ppid);
            item.AddItem(subItem1);

            if (ppbody == null || ppbody.Length == 0)
                item.AddItem(ItemUtil.GetEmptyItem(DataFormat.Ascii));
            else
            {
                Item subItem2 = new StringItem(DataFormat.Ascii, ppbody);
                item.AddItem(subItem2);
            }

            return new SecsMessage(replyHeader, item, false);
        }


        public static SecsMessage CreateS7F19ReplyMessage(SecsMessageHeader sender, string[] ppids)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            Item item = new ListItem();
            // A null array yields an empty list rather than an error; otherwise each id becomes
            // its own ASCII item, kept in array order.
            if (ppids != null)
            {
                for (int i = 0; i < ppids.Length; ++i)
                {
                    Item subItem = new StringItem(DataFormat.Ascii, ppids[i]);
                    item.AddItem(subItem);
                }
            }

            return new SecsMessage(replyHeader, item, false);
        }

        public static SecsMessage CreateS7F25ReplyMessage(string moduleName,SecsMessageHeader sender, string ppid ,List<string> parameters)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            Item item = new ListItem();

            Item ppidItem = new StringItem(DataFormat.Ascii, ppid);
            item.AddItem(ppidItem);        
            // Equipment type and version come from the system info for moduleName; when none is
            // found, both are sent as empty strings rather than being left out.
            SecsGemSystemInfo systemInfo = SecsGemDataUtil.GetSystemInfo(moduleName);
            string equipmentType = systemInfo == null ? string.Empty : systemInfo.Name;
            string equipmentVersion = systemInfo == null ? string.Empty : systemInfo.Version;
            Item subItem = new StringItem(DataFormat.Ascii, equipmentType);
            item.AddItem(subItem);
            subItem = new StringItem(DataFormat.Ascii, equipmentVersion);
            item.AddItem(subItem);

            item.AddList();
            // Count is read directly, so parameters must not be null; an empty list sends no
            // parameter block at all. Otherwise a list starting with a fixed integer item is
            // built, each parameter string is added through subItem1[0] in order, and the block is
            // attached through item[0].
            if (parameters.Count > 0)
            {
                Item subItem1 = new ListItem();
                Item subItem2 = new IntItem(new int[] { 1 });
                subItem1.AddItem(subItem2);
                subItem1.AddList();
                for (int i = 0; i < parameters.Count; i++)
                {
                    Item subItem3 = new StringItem(DataFormat.Ascii, parameters[i]);
                    subItem1[0].AddItem(subItem3);
                }
                item[0].AddItem(subItem1);
            }
         
            return new SecsMessage(replyHeader, item, false);
        }

        #endregion

        #region S10Fy acknowledge

        public static SecsMessage CreateS10F3ReplyMessage(SecsMessageHeader sender, SecsACKC10 ACKC10)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            // Same one-byte binary acknowledge shape as the S7 replies, here carrying the ACKC10
            // code; the S10F5 reply below is identical.
            Item item = new BinaryItem(new byte[] { (byte)ACKC10 });
            return new SecsMessage(replyHeader, item, false);
        }

        public static SecsMessage CreateS10F5ReplyMessage(SecsMessageHeader sender, SecsACKC10 ACKC10)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            Item item = new BinaryItem(new byte[] { (byte)ACKC10 });
            return new SecsMessage(replyHeader, item, false);
        }

        #endregion

        #region S16Fy acknowledge

        public static SecsMessage CreateS16F5ReplyMessage(SecsMessageHeader sender,string projobId,bool result, string reason)
        {
            // The single job id is wrapped in a one-element list so the shared builder can serve
            // both single-job and multi-job replies.
            List<string> prjobIdList = new List<string>() { projobId };
            return ReplyPrjobResultWithAcknowledge(sender, result, prjobIdList, reason);
        }
        public static SecsMessage CreateS16F11ReplyMessage(SecsMessageHeader sender, string projobId, bool result, string reason)
        {
            List<string> prjobIdList = new List<string>() { projobId };
            return ReplyPrjobResultWithAcknowledge(sender, result, prjobIdList, reason);
        }

        public static SecsMessage CreateS16F15ReplyMessage(SecsMessageHeader sender, List<string> projobIds, bool result, string reason)
        {
            return ReplyPrjobResultWithAcknowledge(sender, result, projobIds, reason);
        }

        public static SecsMessage CreateS16F17ReplyMessage(SecsMessageHeader sender, bool result, List<string> jobids, string reason)
        {
            return ReplyPrjobResultWithAcknowledge(sender, result, jobids, reason);
        }

        private static SecsMessage ReplyPrjobResultWithAcknowledge(SecsMessageHeader sender, bool result, List<string> projobIds,string reason)
        {
            // The header is derived before the body, and the branch below reads Function from
            // sender, the received header, not from the reply header.
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            Item item = new ListItem();
            // The S16F5 and S16F11 replies carry their one id as a bare string; the multi-job
            // replies put the ids in a nested list, so an empty list gives an empty inner list.
            if (sender.Function == 5 || sender.Function == 11)
            {
                // This branch needs at least one id: indexing an empty List throws
                // ArgumentOutOfRangeException. The S16F5 and S16F11 wrappers always pass exactly
                // one id.
                StringItem stringItem1 = new StringItem(DataFormat.Ascii, projobIds[0]);
                item.AddItem(stringItem1);
            }
            else
            {
                Item rl = new ListItem();
                for (int i = 0; i < projobIds.Count; i++)
                {
                    StringItem stringItem1 = new StringItem(DataFormat.Ascii, projobIds[i]);
                    rl.AddItem(stringItem1);
                }
                item.AddItem(rl);
            }

            // The acknowledgement built by SecsMessageFactory.CreateS16Acknowledge from result and
            // reason is always the last element, after the id or the id list.
            Item acknowledgeItem = SecsMessageFactory.CreateS16Acknowledge(result, reason);
            item.AddItem(acknowledgeItem);
            
            return new SecsMessage(replyHeader, item, false);
        }

        public static SecsMessage CreateS16F27ReplyMessage(SecsMessageHeader sender, bool result, string reason)
        {
            SecsMessageHeader replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            // S16F27 carries no job ids, so the list holds only the acknowledgement built from
            // result and reason.
            Item item = new ListItem();

            Item subItem = SecsMessageFactory.CreateS16Acknowledge(result, reason);
            item.AddItem(subItem);

            return new SecsMessage(replyHeader, item, false);
        }

        #endregion
    }
}
