/*
 * Defines reports from a host message whose second element lists report entries, each made of a
 * report id and a list of variable ids. An empty report list clears every report and unlinks them
 * from collection events. Otherwise every entry is validated first, and the first problem is
 * answered at once with its denial code, before anything is stored. Only when all entries pass
 * does DefineReports apply them: an entry with no variable ids deletes that report, any other
 * entry adds a new one. Every applied change ends with the module's "_Report" operation.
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
    public class S2F33Responser : SecsMessageResponser
    {
        public override SecsMessage Reply(string moduleName, SecsMessage secsMessage)
        {
            Item item = secsMessage.Data as ListItem;
            // Only the second element is used; the first is needed just for the count check.
            if (item == null || item.Count() < 2)
            {
                return ReplyAcknowledge(secsMessage.Header, SecsDRACK.DeniedInvalidFormat);
            }
            ListItem second = item.DataItems[1] as ListItem;
            if (second == null)
            {
                return ReplyAcknowledge(secsMessage.Header, SecsDRACK.DeniedInvalidFormat);
            }
            // drack starts as Accept and is only overwritten by checks that either return at once
            // or leave it at Accept. A reply that reaches the end is therefore always Accept.
            SecsDRACK drack = SecsDRACK.Accept;
            if (second.Count() == 0)
            {
                ClearReportLink(moduleName);
            }
            else
            {
                // Validated definitions are gathered here and written only after the whole message
                // has passed. A message that fails partway changes nothing.
                Dictionary<int, List<int>> reportDic = new Dictionary<int, List<int>>();
                for (int i = 0; i < second.Count(); i++)
                {
                    var rptItemLists = second.DataItems[i] as ListItem;
                    if (rptItemLists == null || rptItemLists.Count() < 2)
                    {
                        drack = SecsDRACK.DeniedInvalidFormat;
                        return ReplyAcknowledge(secsMessage.Header, drack);
                    }
                    var rptIdItem = rptItemLists.DataItems[0];
                    int rptId;
                    if (!int.TryParse(rptIdItem.GetValue(), out rptId))
                    {
                        return ReplyAcknowledge(secsMessage.Header, SecsDRACK.DeniedInvalidFormat);
                    }
                    List<int> vIds = null;
                    drack = CheckReportDefine(moduleName, rptId, rptItemLists, out vIds);
                    if (drack != SecsDRACK.Accept)
                    {
                        return ReplyAcknowledge(secsMessage.Header, drack);
                    }
                    // The same report id twice in one message is denied as already defined, even
                    // when both entries are deletions.
                    if (!reportDic.ContainsKey(rptId))
                    {
                        reportDic.Add(rptId, vIds);
                    }
                    else
                    {
                        return ReplyAcknowledge(secsMessage.Header, SecsDRACK.DeniedRpidDefined);
                    }
                }
                if (reportDic.Count != 0)
                {
                    DefineReports(moduleName, reportDic);
                }
            }
            return ReplyAcknowledge(secsMessage.Header, drack);
        }

        private void ClearReportLink(string moduleName)
        {
            // The ids are read before ClearReport runs, so each one can still be unlinked from
            // collection events afterwards. With no reports defined, nothing is cleared and no
            // operation is triggered.
            List<int> preReportIds = SecsGemDataUtil.GetAllReportIds(moduleName);
            if (preReportIds.Count != 0)
            {
                SecsGemDataUtil.ClearReport(moduleName);
                for (int i = 0; i < preReportIds.Count; i++)
                {
                    SecsGemDataUtil.RemoveCollectionEventLinkReportId(moduleName, preReportIds[i]);
                }
                InnerOperation.DoOperation(moduleName + "_Report");
            }
        }

        private void DefineReports(string moduleName, Dictionary<int, List<int>> reportDic)
        {
            // Keys are visited through ElementAt, one entry per report id in the dictionary.
            for (int i = 0; i < reportDic.Keys.Count; i++)
            {
                int rptId = reportDic.Keys.ElementAt(i);
                List<int> vIds = reportDic[rptId];
                // An empty variable list means "delete": the report and its collection event links
                // are removed.
                if (vIds.Count == 0)
                {
                    RemoveReport(moduleName, rptId);
                }
                else
                {
                    Report report = PrepareReport(moduleName, rptId, vIds);
                    if (report != null)
                        SecsGemDataUtil.AddReport(moduleName, report);
                }
            }
            InnerOperation.DoOperation(moduleName + "_Report");
        }

        /// <summary>
        /// Checks run in a fixed order: the shape of the variable list, each variable id parsing,
        /// then, only for a non-empty list, that the report is not yet defined and that every
        /// variable exists. A deletion entry therefore skips the existence checks, so deleting an
        /// undefined report id is accepted. An existing report must first be deleted with an empty
        /// list before it can be redefined.
        /// </summary>
        private SecsDRACK CheckReportDefine(string moduleName, int rptId, ListItem item, out List<int> vIds)
        {
            vIds = new List<int>();
            var vIdItems = item.DataItems[1] as ListItem;
            if (vIdItems == null)
            {
                return SecsDRACK.DeniedInvalidFormat;
            }
            for (int i = 0; i < vIdItems.Count(); i++)
            {
                var vIdItem = vIdItems.DataItems[i];
                int vId;
                if (!int.TryParse(vIdItem.GetValue(), out vId))
                {
                    return SecsDRACK.DeniedInvalidFormat;
                }
                vIds.Add(vId);
            }
            if (vIdItems.Count() != 0)
            {
                if (SecsGemDataUtil.IsReportContained(moduleName, rptId))
                {
                    return SecsDRACK.DeniedRpidDefined;
                }
                if (vIds.Count != 0)
                {
                    if (!CheckVariableIdAllExist(moduleName, vIds))
                        return SecsDRACK.DeniedVidNotExist;
                }
            }
            return SecsDRACK.Accept;
        }

        /// <summary>
        /// An id counts as existing if it is a status variable; only otherwise is the data variable
        /// set consulted. The first id found in neither set fails the whole list.
        /// </summary>
        private bool CheckVariableIdAllExist(string moduleName, List<int> vIds)
        {
            for (int i = 0; i < vIds.Count; i++)
            {
                if (SecsGemDataUtil.IsStatusVariableContained(moduleName, vIds[i]))
                {
                    continue;
                }
                if (!SecsGemDataUtil.IsDataVariableContained(moduleName, vIds[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private Report PrepareReport(string moduleName, int rptId, List<int> vIds)
        {
            Report report = new Report();
            // For example, report id 7 gets the logic name "Report_7".
            report.LogicName = "Report_" + rptId.ToString();
            report.Id = rptId;
            for (int i = 0; i < vIds.Count(); i++)
            {
                int vid = vIds[i];
                ReportVariable variable = new ReportVariable();
                variable.Id = vid;
                var statusVariable = SecsGemDataUtil.GetStatusVariableById(moduleName, vid);
                // A status variable wins when both kinds share the id. This matches the order used
                // by CheckVariableIdAllExist.
                if (statusVariable != null)
                {
                    variable.VariableType = ReportVariableType.StatusVariable;
                    variable.LogicalName = statusVariable.LogicalName;
                }
                else
                {
                    var dataVariable = SecsGemDataUtil.GetDataVariableById(moduleName, vid);
                    if (dataVariable != null)
                    {
                        variable.VariableType = ReportVariableType.DataVariable;
                        variable.LogicalName = dataVariable.LogicalName;
                    }
                }
                report.Variables.Add(variable);
            }
            return report;
        }

        private void RemoveReport(string moduleName, int rptId)
        {
            SecsGemDataUtil.RemoveReportById(moduleName, rptId);
            SecsGemDataUtil.RemoveCollectionEventLinkReportId(moduleName, rptId);
        }

        private SecsMessage ReplyAcknowledge(SecsMessageHeader header, SecsDRACK type)
        {
            var replyHeader = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(header);
            // The acknowledge carries the DRACK code as a single binary byte.
            Item replyItem = new BinaryItem(new byte[] { (byte)type });
            return new SecsMessage(replyHeader, replyItem, false);
        }
    }
}
