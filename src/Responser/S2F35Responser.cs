/*
 * Links collection events to reports from a host message whose second element lists entries, each
 * a collection event id and a list of report ids. An empty entry list removes every event link.
 * Otherwise all entries are validated before any change is made, and the first failing entry is
 * answered with its denial code. DefineCollectionEvents then unlinks events whose report list is
 * empty and links the given reports to the others. It finishes with the module's "_Report"
 * operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;

namespace SecsGem.Core.Responser
{
    public class S2F35Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            Item item = secsMessage.Data as ListItem;
            if (item == null || item.Count() < 2)
            {
                return ReplyAcknowledge(secsMessage.Header, SecsLRACK.DeniedInvalidFormat);
            }
            ListItem second = item.DataItems[1] as ListItem;
            if (second == null)
            {
                return ReplyAcknowledge(secsMessage.Header, SecsLRACK.DeniedInvalidFormat);
            }
            SecsLRACK lrack = SecsLRACK.Accept;
            if (second.Count() != 0)
            {
                // Entries collected here are applied only after every entry has passed, so a
                // failed message leaves all links as they were.
                Dictionary<int, List<int>> ceidRptids = new Dictionary<int, List<int>>();
                for (int i = 0; i < second.Count(); i++)
                {
                    var ceidRptItemLists = second.DataItems[i] as ListItem;
                    if (ceidRptItemLists == null || ceidRptItemLists.Count() < 2)
                    {
                        lrack = SecsLRACK.DeniedInvalidFormat;
                        return ReplyAcknowledge(secsMessage.Header, lrack);
                    }
                    var ceidItem = ceidRptItemLists.DataItems[0];
                    int ceidId;
                    if (!int.TryParse(ceidItem.GetValue(), out ceidId))
                    {
                        return ReplyAcknowledge(secsMessage.Header, SecsLRACK.DeniedInvalidFormat);
                    }
                    List<int> rptIds = null;
                    lrack = CheckCollectEventDefine(moduleName, ceidId, ceidRptItemLists, out rptIds);
                    if (lrack != SecsLRACK.Accept)
                    {
                        return ReplyAcknowledge(secsMessage.Header, lrack);
                    }
                    // The same event id twice in one message is denied as already defined.
                    if (!ceidRptids.ContainsKey(ceidId))
                    {
                        ceidRptids.Add(ceidId, rptIds);
                    }
                    else
                    {
                        return ReplyAcknowledge(secsMessage.Header, SecsLRACK.DeniedCeidDefined);
                    }
                }
                if (ceidRptids.Count != 0)
                {
                    DefineCollectionEvents(moduleName, ceidRptids);
                }
            }
            else
            {
                // Clearing all links still triggers the "_Report" operation, so the change is
                // handled the same way as a partial update.
                SecsGemDataUtil.RemoveAllCeidLinks(moduleName);
                InnerOperation.DoOperation(moduleName + "_Report");
            }
            return ReplyAcknowledge(secsMessage.Header, lrack);
        }

        private void DefineCollectionEvents(string moduleName, Dictionary<int, List<int>> ceidRptids)
        {
            for (int i = 0; i < ceidRptids.Keys.Count; i++)
            {
                int ceidId = ceidRptids.Keys.ElementAt(i);
                List<int> rptIds = ceidRptids[ceidId];
                // An empty report list unlinks that event instead of linking nothing.
                if (rptIds.Count == 0)
                {
                    SecsGemDataUtil.RemoveCollectionEventLink(moduleName, ceidId);
                }
                else
                {
                    SecsGemDataUtil.LinkReportUnderCollectionEvemt(moduleName, ceidId, rptIds);
                }
            }
            InnerOperation.DoOperation(moduleName + "_Report");
        }

        /// <summary>
        /// The event id must exist even for an unlink entry. This differs from report deletion in
        /// S2F33, which skips existence checks. A non-empty report list is also denied when the
        /// event already has links, and when any listed report is undefined.
        /// </summary>
        private SecsLRACK CheckCollectEventDefine(string moduleName, int ceid, ListItem item, out List<int> rptids)
        {
            rptids = new List<int>();
            var rptIdItems = item.DataItems[1] as ListItem;
            if (rptIdItems == null)
            {
                return SecsLRACK.DeniedInvalidFormat;
            }
            for (int i = 0; i < rptIdItems.Count(); i++)
            {
                var rptIdItem = rptIdItems.DataItems[i];
                int rptid;
                if (!int.TryParse(rptIdItem.GetValue(), out rptid))
                {
                    return SecsLRACK.DeniedInvalidFormat;
                }
                rptids.Add(rptid);
            }
            if (!SecsGemDataUtil.IsCollectionEventContained(moduleName, ceid))
            {
                return SecsLRACK.DeniedCeidNotExist;
            }
            else
            {
                if (rptIdItems.Count() != 0)
                {
                    if (SecsGemDataUtil.IsContainLink(moduleName, ceid))
                    {
                        return SecsLRACK.DeniedCeidDefined;
                    }
                    if (rptids.Count != 0)
                    {
                        if (!CheckReportIdAllExist(moduleName, rptids))
                            return SecsLRACK.DeniedRpidNotExist;
                    }
                }
            }
            return SecsLRACK.Accept;
        }

        /// <summary>
        /// Only checks that each id is a defined report; repeated ids in the list are not looked
        /// at.
        /// </summary>
        private bool CheckReportIdAllExist(string moduleName, List<int> rptids)
        {
            for (int i = 0; i < rptids.Count; i++)
            {
                if (!SecsGemDataUtil.IsReportContained(moduleName, rptids[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private SecsMessage ReplyAcknowledge(SecsMessageHeader header, SecsLRACK type)
        {
            // The acknowledge carries the LRACK code as a single binary byte.
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            Item replyItem = new BinaryItem(new byte[] { (byte)type });
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
