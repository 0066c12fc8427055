/*
 * Keeps per-module SECS/GEM runtime data in the process-wide Singleton<SecsGemModuleData>, whose
 * ModuleDataDic maps a module name to its SecsGemData, and offers static lookups and edits over
 * it. Init must register a module first; until then every getter returns null, an empty list,
 * false, 0 or ControlState.Unknown, and every setter does nothing. Alarms, data variables, status
 * variables, equipment constants and collection events are each indexed by id and by logical name
 * in two dictionaries, reports and trace reports by id only. Reports are also held in the
 * EquipmentVariables.Reports list, and collection events link to reports by holding a list of
 * report ids.
 */
using Aitex.Core.Util;
using SecsGem.Core.Constant;
using SecsGem.Core.EnumData;
using SecsGem.Core.Model;
using SecsGem.Core.Variables;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Secs data handle util
/// </summary>
namespace SecsGem.Core.Utility
{
    /// <summary>
    /// Secs gem data utility
    /// </summary>
    public class SecsGemDataUtil
    {
        /// <summary>
        /// Init Gem memory space and values
        /// </summary>
        public static void Init(string moduleName, SecsGemData data)
        {
            // Assigning through the indexer replaces any data already registered under the same
            // module name instead of failing, so calling Init twice keeps only the second data
            // object.
            Singleton<SecsGemModuleData>.Instance.ModuleDataDic[moduleName] = data;
        }

        /// <summary>
        /// Get system info
        /// </summary>
        public static SecsGemSystemInfo GetSystemInfo(string moduleName)
        {
            // An unregistered module yields null rather than an exception.
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }

            return data.EquipmentVariables.SystemInfo;
        }

        /// <summary>
        /// Get the equipment variables
        /// </summary>
        public static EquipmentVariables GetEquipmentVariables(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }

            return data.EquipmentVariables;
        }

        /// <summary>
        /// Every public method goes through this lookup, so an unknown module name is what sends
        /// them to their empty results; the key is checked first and read second, two lookups per
        /// call.
        /// </summary>
        private static SecsGemData GetModuleData(string moduleName)
        {
            return Singleton<SecsGemModuleData>.Instance.ModuleDataDic.ContainsKey(moduleName)
                           ? Singleton<SecsGemModuleData>.Instance.ModuleDataDic[moduleName] : null;
        }


        /// <summary>
        /// Get the Gem time format
        /// </summary>
        public static string GetSystemTimeFormat(string moduleName)
        {
            // The default constant is used only when the module is unknown; a registered module
            // returns its ClockFormat exactly as stored, even when that is null.
            SecsGemSystemInfo info = GetSystemInfo(moduleName);
            if (info != null)
            {
                return info.ClockFormat;
            }

            return EMIDConstDefault.CLOCK_FULLTIME;
        }

        /// <summary>
        /// Get the control state
        /// </summary>
        public static ControlState GetControlState(string moduleName)
        {
            // Unknown here means the module is not registered, not a state the module is in.
            SecsGemData data = GetModuleData(moduleName);
            if (data != null)
            {
                return data.ControlState;
            }
            else
            {
                return ControlState.Unknown;
            }
        }

        /// <summary>
        /// Set the control state
        /// </summary>
        public static void SetControlState(string moduleName, ControlState controlState)
        {
            // For an unregistered module the new state is dropped without any signal to the
            // caller.
            SecsGemData data = GetModuleData(moduleName);
            if (data != null)
            {
                data.ControlState = controlState;
            }
        }

        #region

        /// <summary>
        /// Get the Equipment alarm by Id
        /// </summary>
        public static AlarmVariable GetAlarmVariableById(string moduleName, int id)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }
            // A missing id gives null, the same as a missing module, so callers cannot tell the
            // two cases apart.
            return data.DicIdAlarm.ContainsKey(id) ? data.DicIdAlarm[id] : null;
        }


        /// <summary>
        /// get alarm by name
        /// </summary>
        public static AlarmVariable GetAlarmVariableByName(string moduleName, string name)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }

            return data.DicNameAlarm.ContainsKey(name) ? data.DicNameAlarm[name] : null;
        }

        /// <summary>
        /// Init the alarm variable
        /// </summary>
        public static void InitAlarm(string moduleName, AlarmVariable alarmVariable)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }

            // The id and name checks are independent: registering alarm A with id 5 and name "X",
            // then alarm B with id 5 and name "Y", leaves DicIdAlarm[5] as A and DicNameAlarm["Y"]
            // as B, so the two maps can hold different objects and the first entry for each key
            // wins.
            if (!data.DicIdAlarm.ContainsKey(alarmVariable.Id))
            {
                data.DicIdAlarm.Add(alarmVariable.Id, alarmVariable);
            }

            if (!data.DicNameAlarm.ContainsKey(alarmVariable.LogicalName))
            {
                data.DicNameAlarm.Add(alarmVariable.LogicalName, alarmVariable);
            }
        }

        /// <summary>
        /// Enabled all alarms
        /// </summary>
        public static void EnabledAllAlarm(string moduleName, bool enabled)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }
            // Keys are copied to a list first so the loop does not enumerate the dictionary it
            // reads from; each alarm is then fetched again through GetAlarmVariableById, which
            // repeats the module lookup.
            List<int> alarmIds = data.DicIdAlarm.Keys.ToList();

            foreach (int id in alarmIds)
            {
                var alarm = GetAlarmVariableById(moduleName, id);
                if (alarm != null)
                {
                    // Only alarms reachable by id are switched; an alarm held only in the name
                    // map, like B in the InitAlarm example, keeps its old Enabled value.
                    alarm.Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Whether contain the alarm
        /// </summary>
        public static bool IsAlarmContained(string moduleName, int id)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return false;
            }
            return data.DicIdAlarm.ContainsKey(id);
        }

        /// <summary>
        /// Get all alarm ids
        /// </summary>
        public static List<int> GetAllAlarmIds(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                // An unregistered module gives a new empty list, never null, so callers can
                // iterate the result directly.
                return new List<int>();
            }
            return data.DicIdAlarm.Keys.ToList<int>();
        }

        /// <summary>
        /// Get all enabled alarm Ids
        /// </summary>
        public static List<int> GetAllEnabledAlramIds(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return new List<int>();
            }
            List<int> alarms = new List<int>();
            // The result follows the key enumeration order of DicIdAlarm rather than sorted ids.
            List<int> alarmIds = data.DicIdAlarm.Keys.ToList();

            for (int i = 0; i < alarmIds.Count; i++)
            {
                int id = alarmIds[i];
                // Each id is looked up again, so an entry that is gone by then, or an alarm that
                // is disabled, is skipped rather than added.
                AlarmVariable alarm = GetAlarmVariableById(moduleName, id);
                if (alarm != null && alarm.Enabled)
                {
                    alarms.Add(id);
                }
            }

            return alarms;
        }

        #endregion

        #region

        /// <summary>
        /// Get the data variable
        /// </summary>
        public static DataVariable GetDataVariableById(string moduleName, int dataId)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }

            return data.DicIdDataVariable.ContainsKey(dataId) ? data.DicIdDataVariable[dataId] : null;
        }

        /// <summary>
        /// Get the data variable by name
        /// </summary>
        public static DataVariable GetDataVariableByName(string moduleName, string name)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }

            return data.DicNameDataVariable.ContainsKey(name) ? data.DicNameDataVariable[name] : null;
        }

        /// <summary>
        /// Is the dataVariable contained
        /// </summary>
        public static bool IsDataVariableContained(string moduleName, int dvid)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return false;
            }
            return data.DicIdDataVariable.ContainsKey(dvid);
        }

        /// <summary>
        /// Init the data variable
        /// </summary>
        public static void InitDataVariable(string moduleName, DataVariable dataVariable)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }
            // Same first-entry-wins rule per key as InitAlarm; a repeated id or name is ignored
            // silently and does not replace the earlier variable, so the id and name maps can
            // disagree.
            if (!data.DicIdDataVariable.ContainsKey(dataVariable.Id))
            {
                data.DicIdDataVariable.Add(dataVariable.Id, dataVariable);
            }

            if (!data.DicNameDataVariable.ContainsKey(dataVariable.LogicalName))
            {
                data.DicNameDataVariable.Add(dataVariable.LogicalName, dataVariable);
            }
        }
        #endregion

        #region

        /// <summary>
        /// Get the status variable
        /// </summary>
        public static StatusVariable GetStatusVariableById(string moduleName, int svId)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }
            return data.DicIdStatusVariable.ContainsKey(svId) ? data.DicIdStatusVariable[svId] : null;
        }

        /// <summary>
        /// Get the status variable by name
        /// </summary>
        public static StatusVariable GetStatusVariableByName(string moduleName, string name)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }
            return data.DicNameStatusVariable.ContainsKey(name) ? data.DicNameStatusVariable[name] : null;
        }

        /// <summary>
        /// Get all svids
        /// </summary>
        public static List<int> GetAllStatusVariableIds(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return new List<int>();
            }
            return data.DicIdStatusVariable.Keys.ToList<int>();
        }

        /// <summary>
        /// Is the status variable contained
        /// </summary>
        public static bool IsStatusVariableContained(string moduleName, int svid)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return false;
            }
            return data.DicIdStatusVariable.ContainsKey(svid);
        }

        /// <summary>
        /// Init the status variable
        /// </summary>
        public static void InitStatusVariable(string moduleName, StatusVariable statusVariable)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }

            // Same independent id and name checks as InitAlarm, so a status variable with a known
            // id but a new name is reachable only by name.
            if (!data.DicIdStatusVariable.ContainsKey(statusVariable.Id))
            {
                data.DicIdStatusVariable.Add(statusVariable.Id, statusVariable);
            }

            if (!data.DicNameStatusVariable.ContainsKey(statusVariable.LogicalName))
            {
                data.DicNameStatusVariable.Add(statusVariable.LogicalName, statusVariable);
            }
        }
        #endregion

        #region

        /// <summary>
        /// Get the equipment constant
        /// </summary>
        public static EquipmentConstant GetEquipmentConstantById(string moduleName, int ecId)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }
            return data.DicIdEquipmentConstant.ContainsKey(ecId) ? data.DicIdEquipmentConstant[ecId] : null;
        }

        /// <summary>
        /// Get the equipment constant
        /// </summary>
        public static EquipmentConstant GetEquipmentConstantByName(string moduleName, string ecName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }

            return data.DicNameEquipmentConstant.ContainsKey(ecName) ? data.DicNameEquipmentConstant[ecName] : null;
        }

        /// <summary>
        /// Get all ecids
        /// </summary>
        public static List<int> GetAllEquipmentConstantIds(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return new List<int>();
            }

            return data.DicIdEquipmentConstant.Keys.ToList<int>();
        }

        /// <summary>
        /// Init the equipment constant value
        /// </summary>
        public static void InitEquipmentConstant(string moduleName, EquipmentConstant equipmentConstant)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }

            // ItemValue is rebuilt before the duplicate checks, so even a constant whose id and
            // name are already registered gets it set; GetItem returns null when Value does not
            // parse for ValueType, such as "abc" with I4, and that null is stored.
            equipmentConstant.ItemValue = ItemUtil.GetItem(equipmentConstant.ValueType, equipmentConstant.Value);
            if (!data.DicIdEquipmentConstant.ContainsKey(equipmentConstant.Id))
            {
                data.DicIdEquipmentConstant.Add(equipmentConstant.Id, equipmentConstant);
            }
            if (!data.DicNameEquipmentConstant.ContainsKey(equipmentConstant.LogicalName))
            {
                data.DicNameEquipmentConstant.Add(equipmentConstant.LogicalName, equipmentConstant);
            }
        }
        #endregion

        #region

        /// <summary>
        /// Get the report variable
        /// </summary>
        public static Report GetReportById(string moduleName, int reportId)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }
            return data.DicReport.ContainsKey(reportId) ? data.DicReport[reportId] : null;
        }

        /// <summary>
        /// Get all report ids
        /// </summary>
        public static List<int> GetAllReportIds(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return new List<int>();
            }
            return data.DicReport.Keys.ToList<int>();
        }

        /// <summary>
        /// Is the report  contained
        /// </summary>
        public static bool IsReportContained(string moduleName, int rpid)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return false;
            }

            return data.DicReport.ContainsKey(rpid);
        }

        /// <summary>
        /// Init the report
        /// </summary>
        public static void InitReport(string moduleName, Report report)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }
            // InitReport fills only DicReport and leaves EquipmentVariables.Reports untouched,
            // unlike AddReport; TryAdd leaves an existing entry in place, so a report with a known
            // id is never replaced.
            if (!data.DicReport.ContainsKey(report.Id))
            {
                data.DicReport.TryAdd(report.Id, report);
            }
        }

        /// <summary>
        /// Remove the report
        /// </summary>
        public static void RemoveReportById(string moduleName, int rpid)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }

            // The report is taken out of DicReport and the same object is removed from the
            // EquipmentVariables.Reports list, keeping both in step; collection events that link
            // this id keep it, and RemoveCollectionEventLinkReportId is what drops those links.
            if (data.DicReport.ContainsKey(rpid))
            {
                Report report;
                data.DicReport.TryRemove(rpid, out report);

                data.EquipmentVariables.Reports.Remove(report);
            }
        }

        /// <summary>
        /// Add the report
        /// </summary>
        public static void AddReport(string moduleName, Report report)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }
            if (!data.DicReport.ContainsKey(report.Id))
            {
                // The list is appended only when the id was new to the dictionary, so repeated
                // AddReport calls with one id add the report to the list once.
                data.DicReport.TryAdd(report.Id, report);

                data.EquipmentVariables.Reports.Add(report);
            }
        }

        /// <summary>
        /// Clear report
        /// </summary>
        public static void ClearReport(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }

            // Empties both report stores; links from collection events to the old report ids stay
            // in place.
            data.DicReport.Clear();
            data.EquipmentVariables.Reports.Clear();
        }
        #endregion

        #region

        /// <summary>
        /// Init the collection event
        /// </summary>
        public static void InitCollectionEvent(string moduleName, CollectionEvent collectionEvent)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }

            // Same independent id and name rule as InitAlarm, using TryAdd, which keeps the
            // existing entry for a key already present.
            if (!data.DicIdCollectionEvent.ContainsKey(collectionEvent.Id))
            {
                data.DicIdCollectionEvent.TryAdd(collectionEvent.Id, collectionEvent);
            }

            if (!data.DicNameCollectionEvent.ContainsKey(collectionEvent.LogicalName))
            {
                data.DicNameCollectionEvent.TryAdd(collectionEvent.LogicalName, collectionEvent);
            }
        }

        /// <summary>
        /// Get the collection event by name
        /// </summary>
        public static CollectionEvent GetCollectionEventByName(string moduleName, string name)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }

            return data.DicNameCollectionEvent.ContainsKey(name) ? data.DicNameCollectionEvent[name] : null;
        }

        /// <summary>
        /// Get the collection event by id
        /// </summary>
        public static CollectionEvent GetCollectionEventById(string moduleName, int id)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return null;
            }

            return data.DicIdCollectionEvent.ContainsKey(id) ? data.DicIdCollectionEvent[id] : null;
        }

        /// <summary>
        /// Is the collection event contianed
        /// </summary>
        public static bool IsCollectionEventContained(string moduleName, int ceid)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return false;
            }

            return data.DicIdCollectionEvent.ContainsKey(ceid);
        }

        /// <summary>
        /// is the collection event has the link? 
        /// no link return false else return true
        /// </summary>
        public static bool IsContainLink(string moduleName, int ceid)
        {
            // An unknown module or event id returns false, the same answer as an event with no
            // linked reports.
            CollectionEvent collectionEvent = GetCollectionEventById(moduleName, ceid);
            if (collectionEvent == null)
            {
                return false;
            }

            // A null Reports list and an empty one both count as no link.
            if (collectionEvent.Reports != null && collectionEvent.Reports.Count != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Remove the collection event link
        /// </summary>
        public static void RemoveCollectionEventLink(string moduleName, int ceid)
        {
            CollectionEvent collectionEvent = GetCollectionEventById(moduleName, ceid);
            if (collectionEvent != null && collectionEvent.Reports != null)
            {
                // Clears the existing list in place rather than replacing it, so any other holder
                // of the same list sees it empty; a null list stays null.
                collectionEvent.Reports.Clear();
            }
        }

        /// <summary>
        /// Remove all ceidLinks
        /// </summary>
        public static void RemoveAllCeidLinks(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data != null)
            {
                // Ids are copied before the loop, and each event is cleared through
                // RemoveCollectionEventLink, which looks the module and event up again.
                List<int> ceids = data.DicIdCollectionEvent.Keys.ToList<int>();

                foreach (int ceid in ceids)
                {
                    RemoveCollectionEventLink(moduleName, ceid);
                }
            }
        }

        /// <summary>
        /// Link report under the collecton event
        /// </summary>
        public static void LinkReportUnderCollectionEvemt(string moduleName, int ceid, List<int> rpids)
        {
            CollectionEvent collectionEvent = GetCollectionEventById(moduleName, ceid);
            if (collectionEvent != null)
            {
                // Earlier links are replaced, not merged: a new list is assigned and filled from
                // rpids as given, so duplicates are kept, such as [3, 3], and ids are not checked
                // against DicReport; a null rpids throws ArgumentNullException from AddRange, and
                // an unknown ceid changes nothing.
                collectionEvent.Reports = new List<int>();
                collectionEvent.Reports.AddRange(rpids);
            }
        }

        /// <summary>
        /// Unlink release the ceid and rpid
        /// </summary>
        public static void RemoveCollectionEventLinkReportId(string moduleName, int rpid)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }

            // Event ids are copied first so the loop reads a fixed list while the events' report
            // lists are changed.
            List<int> cids = data.DicIdCollectionEvent.Keys.ToList();
            for (int i = 0; i < cids.Count; i++)
            {
                // The ContainsKey check guards against an id that is no longer present when it is
                // read, since the ids were copied before the loop.
                if (data.DicIdCollectionEvent.ContainsKey(cids[i]))
                {
                    CollectionEvent collectionEvent = data.DicIdCollectionEvent[cids[i]];
                    if (collectionEvent != null && collectionEvent.Reports != null
                        && collectionEvent.Reports.Contains(rpid))
                    {
                        // List.Remove drops only the first match, so a list holding [3, 3] becomes
                        // [3] after one call for report 3.
                        collectionEvent.Reports.Remove(rpid);
                    }
                }
            }
        }

        /// <summary>
        /// Link report
        /// </summary>
        public static void LinkReport(string moduleName, int rpid, int collectEventId)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }
            if (data.DicIdCollectionEvent.ContainsKey(collectEventId))
            {
                CollectionEvent collectionEvent = data.DicIdCollectionEvent[collectEventId];
                if (collectionEvent != null)
                {
                    // A missing list is created on demand, and the Contains check means repeated
                    // calls with the same pair add the report id once; an unknown event id does
                    // nothing, and rpid is not checked against DicReport.
                    if (collectionEvent.Reports == null)
                    {
                        collectionEvent.Reports = new List<int>();
                    }

                    if (!collectionEvent.Reports.Contains(rpid))
                    {
                        collectionEvent.Reports.Add(rpid);
                    }
                }
            }
        }

        /// <summary>
        /// Get all collection event ids
        /// </summary>
        public static List<int> GetAllCollectionEventIds(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return new List<int>();
            }

            return data.DicIdCollectionEvent.Keys.ToList<int>();
        }

        /// <summary>
        /// Enabled or Disabled collect event
        /// </summary>
        public static void EnableOrDisabledCollectEvent(string moduleName, int ceid, bool enabled)
        {
            // An unknown module or event id leaves everything unchanged, with no signal to the
            // caller.
            CollectionEvent collectionEvent = GetCollectionEventById(moduleName, ceid);
            if (collectionEvent != null)
            {
                collectionEvent.Enabled = enabled;
            }
        }

        #endregion


        #region

        /// <summary>
        /// Add trace report
        /// </summary>
        public static void AddTraceReport(string moduleName, TraceReport traceReport)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }

            // The first trace report registered for a TraceId stays; a later one with the same id
            // is ignored, and this method neither starts nor stops either of them.
            if (!data.DicTraceReport.ContainsKey(traceReport.TraceId))
            {
                data.DicTraceReport.TryAdd(traceReport.TraceId, traceReport);
            }
        }

        /// <summary>
        /// Is the trace report contained
        /// </summary>
        public static bool IsTraceReportContained(string moduleName, int traceId)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return false;
            }
            return data.DicTraceReport.ContainsKey(traceId);
        }

        /// <summary>
        /// Get the trace report count
        /// </summary>
        public static int GetTraceReportCount(string moduleName)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return 0;
            }
            // An unknown module gives 0, the same as a registered module with no trace reports.
            return data.DicTraceReport.Count;
        }

        /// <summary>
        /// Remove the trace report
        /// </summary>
        public static void RemoveTraceReport(string moduleName, int traceId)
        {
            SecsGemData data = GetModuleData(moduleName);
            if (data == null)
            {
                return;
            }
            TraceReport report;
            // Removing an id that is not present has no effect; a removed trace stops sampling.
            if (data.DicTraceReport.TryRemove(traceId, out report))
            {
                report.Stop();
            }
        }
        #endregion
    }
}
