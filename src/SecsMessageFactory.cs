/*
 * Builds SecsMessage objects for collection event reports and report data, plus the data item for
 * an S16 acknowledgement. Reply messages get their header from SecsMessageHeaderBuilder, which
 * mirrors the sender's device id, stream and transaction id; primary messages use the header
 * passed in. BuildCollectEventItem adds a data id and the CEID, then one item per report via
 * BuildReportItem. BuildReportItem fills in variable values through BuildReportVariable and
 * BuildReportItemValue. Values come from SecsGemDataUtil lookups for the module name, optionally
 * overridden by caller-supplied dictionaries keyed by a data variable's LogicalName.
 */
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGem.Core.Variables;
using System;
using System.Collections.Generic;

namespace SecsGem.Core
{
    public class SecsMessageFactory
    {
        public static SecsMessage CreateEmptyCollectionEventMessage(SecsMessageHeader sender, int ceid)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);
            SecsGem.Core.ItemModel.Item list = new SecsGem.Core.ItemModel.ListItem();

            // A data id is drawn from IdGenerator for each message, while the CEID is taken
            // directly from the caller.
            var dataId = IdGenerator.GenerateDataId();
            SecsGem.Core.ItemModel.Item itemIntDataId = new SecsGem.Core.ItemModel.IntItem(new int[] { dataId });
            list.AddItem(itemIntDataId);
            SecsGem.Core.ItemModel.Item itemIntCeid = new SecsGem.Core.ItemModel.IntItem(new int[] { ceid });
            list.AddItem(itemIntCeid);
            // Nothing is added after AddList, which is what makes this the empty form of the
            // structure BuildCollectEventItem produces.
            list.AddList();

            return new SecsMessage(header, list);
        }

        /// <summary>
        /// This differs from CreateCollectEventPrimaryMessage only in its header: it derives a
        /// reply header from sender, while the primary variant uses the given header unchanged.
        /// </summary>
        public static SecsMessage CreateCollectEventReplyMessage(string moduleName, SecsMessageHeader sender, CollectionEvent collectionEvent, bool isAnnotated, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            var dataItem = BuildCollectEventItem(moduleName, collectionEvent, isAnnotated, dvid,objDvid);
             
            return new SecsMessage(header, dataItem);
        }

        public static SecsMessage CreateCollectEventPrimaryMessage(string moduleName, SecsMessageHeader header, CollectionEvent collectionEvent, bool isAnnotated, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            var dataItem = BuildCollectEventItem(moduleName, collectionEvent, isAnnotated, dvid, objDvid);
            return new SecsMessage(header, dataItem);
        }

        public static SecsMessage CreateReportMessage(string moduleName, SecsMessageHeader sender, int rpid, bool isAnnotated)
        {
            var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(sender);

            // If the lookup returns null, BuildReportItem emits an empty U2 item where the report
            // id would go.
            var report = SecsGemDataUtil.GetReportById(moduleName, rpid);
            // With null for both dictionaries, BuildReportItemValue skips both override steps and
            // both missing-key tests. It then uses the data variable's stored Value, or an empty
            // item of its ValueType when Value is null.
            var reportItem = BuildReportItem(moduleName, report, isAnnotated, null, null);
            return new SecsMessage(header, reportItem);
        }

        private static ItemModel.Item BuildCollectEventItem(string moduleName, CollectionEvent collectionEvent, bool isAnnotated, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            ItemModel.Item list = new ItemModel.ListItem();
            var dataId = IdGenerator.GenerateDataId();
           ItemModel.Item itemIntDataId = new ItemModel.IntItem(new int[] { dataId });
            list.AddItem(itemIntDataId);
            ItemModel.Item itemIntCeid = new ItemModel.IntItem(new int[] { collectionEvent.Id });
            list.AddItem(itemIntCeid);
            list.AddList();

            // Reports are emitted in the order of collectionEvent.Reports, which holds report ids;
            // each id is resolved against the same module.
            for (int i = 0; i < collectionEvent.Reports.Count; i++)
            {
                int rpid = collectionEvent.Reports[i];

                var report = SecsGemDataUtil.GetReportById(moduleName, rpid);
                var reportItem = BuildReportItem(moduleName, report, isAnnotated, dvid, objDvid);
                // Each report item is added through list[0] rather than to list itself.
                list[0].AddItem(reportItem);
            }
            return list;
        }

        private static ItemModel.Item BuildReportItem(string moduleName, Report report, bool isAnnotated, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            int reportId = report == null ? 0 : report.Id;
           ItemModel.Item reportItem = new ItemModel.ListItem();
            // A null report still gets an entry: an empty U2 item in the id position followed by
            // AddList, so the receiver sees a slot for it.
            if (report == null)
            {
                reportItem.AddItem(ItemUtil.GetEmptyItem(DataFormat.U2));
                reportItem.AddList();
            }
            else
            {
                ItemModel.Item itemReport = new ItemModel.IntItem(new int[] { reportId });
                reportItem.AddItem(itemReport);
                // The variable list follows the report id, so a found report is encoded as the id
                // first, then its values.
                ItemModel.Item itemVariable = BuildReportVariable(moduleName,report, isAnnotated, dvid, objDvid);
                reportItem.AddItem(itemVariable);
            }
            return reportItem;
        }

        private static ItemModel.Item BuildReportVariable(string moduleName, Report report, bool isAnnotated, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            ItemModel.ListItem itemResult = new ItemModel.ListItem();
            if (report == null)
            {
                return itemResult;
            }
            for (int i = 0; i < report.Variables.Count; i++)
            {
                ReportVariable reportVariable = report.Variables[i];
                // The annotated form wraps each value in its own list with the variable id first,
                // e.g. [[10, v10], [11, v11]]. The plain form appends the values directly, e.g.
                // [v10, v11].
                if (isAnnotated)
                {
                    ItemModel.ListItem itemAnnotated = new ItemModel.ListItem();
                   ItemModel.Item itemId = new ItemModel.IntItem(new int[] { reportVariable.Id });
                    itemAnnotated.AddItem(itemId);
                    BuildReportItemValue(moduleName, itemAnnotated, reportVariable, dvid, objDvid);
                    itemResult.AddItem(itemAnnotated);
                }
                else
                {
                    BuildReportItemValue(moduleName, itemResult, reportVariable, dvid,objDvid);
                }
            }
            return itemResult;
        }

        private static void BuildReportItemValue(string moduleName, ItemModel.Item itemResult, ReportVariable reportVariable, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            // Every branch adds exactly one item, so the value list has one entry per report
            // variable even when a lookup fails.
            if (reportVariable.VariableType == ReportVariableType.StatusVariable)
            {
                StatusVariable statusVariable = SecsGemDataUtil.GetStatusVariableById(moduleName, reportVariable.Id);
                if (statusVariable != null)
                {
                    if (statusVariable.Value != null)
                    {
                        itemResult.AddItem(statusVariable.Value);
                    }
                    else
                    {
                        itemResult.AddItem(ItemUtil.GetEmptyItem(statusVariable.ValueType));
                    }
                }
                else
                {
                    // An unknown status variable id yields an empty U2 item as its placeholder.
                    itemResult.AddItem(ItemUtil.GetEmptyItem(DataFormat.U2));
                }
            }
            else if (reportVariable.VariableType == ReportVariableType.DataVariable)
            {
                DataVariable dataVariable = SecsGemDataUtil.GetDataVariableById(moduleName, reportVariable.Id);
                if (dataVariable != null)
                {
                    if (dvid != null)
                    {
                        if (dvid.ContainsKey(dataVariable.LogicalName))
                        {
                            // The string from dvid is converted to the variable's ValueType and
                            // stored on dataVariable.Value. When objDvid also holds the name, the
                            // assignment below replaces it.
                            dataVariable.Value = SecsGem.Core.Utility.ItemUtil.GetItem(dataVariable.ValueType, dvid[dataVariable.LogicalName]);
                        }
                    }
                    if(objDvid != null)
                    {
                        if (objDvid.ContainsKey(dataVariable.LogicalName))
                        {
                            dataVariable.Value = SecsGem.Core.Utility.ItemUtil.GetItem(dataVariable.ValueType, objDvid[dataVariable.LogicalName]);
                        }
                    }
                    // The checks run in this order: a supplied dvid lacking the name gives an
                    // empty item, then the same test is made on objDvid, then the stored Value is
                    // used, and finally an empty item is added when Value is null.
                    if (dvid != null && !dvid.ContainsKey(dataVariable.LogicalName))
                    {
                        itemResult.AddItem(ItemUtil.GetEmptyItem(dataVariable.ValueType));
                    }
                    else if (objDvid != null && !objDvid.ContainsKey(dataVariable.LogicalName))
                    {
                        itemResult.AddItem(ItemUtil.GetEmptyItem(dataVariable.ValueType));
                    }
                    else if (dataVariable.Value != null)
                    {
                        itemResult.AddItem(dataVariable.Value);
                    }
                    else
                    {
                        itemResult.AddItem(ItemUtil.GetEmptyItem(dataVariable.ValueType));
                    }
                }
                else
                {
                    itemResult.AddItem(ItemUtil.GetEmptyItem(DataFormat.U2));
                }
            }
            else
            {
                // Variable types other than status and data variables get an empty U2 placeholder.
                itemResult.AddItem(ItemUtil.GetEmptyItem(DataFormat.U2));
            }
        }

        /// <summary>
        /// Returns only the data item, not a SecsMessage, so the caller supplies the header. A true
        /// result gives the Boolean item and AddList with nothing more added. A false result also
        /// adds, through itemResult[0], a list holding the integer 10 and the reason as an ASCII
        /// string.
        /// </summary>
        public static ItemModel.Item CreateS16Acknowledge(bool result, string reason)
        {
           ItemModel.ListItem itemResult = new ItemModel.ListItem();
           ItemModel.BooleanItem itemBool = new ItemModel.BooleanItem(new bool[] { result });
            itemResult.AddItem(itemBool);
            itemResult.AddList();
            if (!result)
            {
               ItemModel.Item itemList = new ItemModel.ListItem();
               ItemModel.Item itemInt = new ItemModel.IntItem(new int[] { 10 });
                itemList.AddItem(itemInt);
                ItemModel.StringItem itemError = new ItemModel.StringItem(DataFormat.Ascii, reason);
                itemList.AddItem(itemError);
                itemResult[0].AddItem(itemList);
            }
            return itemResult;
        }
    }
}
