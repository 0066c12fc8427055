/*
 * Registers collection events in GlobalData by CEID and by logical name and manages which report
 * ids each event is linked to through its Reports list. Link replaces an event's links, LinkReport
 * adds one, RemoveLink clears them and RemoveReportId takes one report out of every event. An
 * unknown CEID is ignored by every method that changes an existing event.
 */
using SecsGem.Core;
using SecsGem.Core.Variables;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SecsGem.Core.Utility
{
    public class CollectionEventUtil
    {
        /// <summary>
        /// The id and name dictionaries are checked separately; the first event registered under
        /// each key stays.
        /// </summary>
        public static void Init(CollectionEvent collectionEvent)
        {
            if (!GlobalData.DicIdCollectionEvent.ContainsKey(collectionEvent.Id))
            {
                GlobalData.DicIdCollectionEvent.TryAdd(collectionEvent.Id, collectionEvent);
            }
            if (!GlobalData.DicNameCollectionEvent.ContainsKey(collectionEvent.LogicalName))
            {
                GlobalData.DicNameCollectionEvent.TryAdd(collectionEvent.LogicalName, collectionEvent);
            }
        }

        public static CollectionEvent GetCollectionEvent(string name)
        {
            if (GlobalData.DicNameCollectionEvent.ContainsKey(name))
            {
                return GlobalData.DicNameCollectionEvent[name];
            }
            return null;
        }

        public static CollectionEvent GetCollectionEvent(int id)
        {
            if (GlobalData.DicIdCollectionEvent.ContainsKey(id))
            {
                return GlobalData.DicIdCollectionEvent[id];
            }
            return null;
        }

        /// <summary>
        /// 判断collectionevent id是否存在
        /// </summary>
        /// <param name="ceid"></param>
        /// <returns></returns>
        public static bool IsContained(int ceid)
        {
            return GlobalData.DicIdCollectionEvent.ContainsKey(ceid);
        }

        /// <summary>
        /// 判断Event是否已经连接Report
        /// </summary>
        public static bool IsContainLink(int ceid)
        {
            CollectionEvent entity = GetCollectionEvent(ceid);
            if (entity == null)
            {
                return false;
            }

            // A null list and an empty list both mean no link, which matches what RemoveLink
            // leaves behind.
            if (entity.Reports !=null && entity.Reports.Count != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 移除linked report
        /// </summary>
        public static void RemoveLink(int ceid )
        {
            CollectionEvent entity = GetCollectionEvent(ceid);
            if (entity != null && entity.Reports != null)
            {
                // The list object is kept and emptied, so Reports ends up empty rather than null.
                entity.Reports.Clear();
            }
        }

        /// <summary>
        /// linked reportids 到相应的collectionevent
        /// </summary>
        public static void Link(int ceid, List<int> rpids)
        {
            CollectionEvent entity = GetCollectionEvent(ceid);
            if (entity != null)
            {
                // A new list is built and rpids copied into it, so later changes to the caller's
                // list do not reach the event; duplicates in rpids are kept, and a null rpids
                // makes AddRange throw.
                entity.Reports = new List<int>();
                entity.Reports.AddRange(rpids);
            }
        }

        /// <summary>
        /// 移除report与ce的关系
        /// </summary>
        public static void RemoveReportId(int rpid)
        {            
            // Works on a copy of the keys and checks each key again, so an event removed meanwhile
            // is skipped.
            var keys = GlobalData.DicIdCollectionEvent.Keys.ToList();
            for (int i = 0; i < keys.Count; i++)
            {
                if (GlobalData.DicIdCollectionEvent.ContainsKey(keys[i]))
                {
                    CollectionEvent entity = GlobalData.DicIdCollectionEvent[keys[i]];
                    if (entity != null)
                    {
                        if (entity.Reports != null)
                        {
                            if (entity.Reports.Contains(rpid))
                            {
                                // List.Remove takes out only the first match; with Reports [5, 5],
                                // removing 5 leaves [5].
                                entity.Reports.Remove(rpid);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 为collectevent 连接上 report。
        /// </summary>
        public static void LinkReport(int rpid, int collectEventId)
        {
            if (GlobalData.DicIdCollectionEvent.ContainsKey(collectEventId))
            {
                CollectionEvent collectionEvent = GlobalData.DicIdCollectionEvent[collectEventId];
                if (collectionEvent !=null)
                {
                    // A null list is created on demand, and an rpid already present is not added
                    // again, so repeated calls leave a single entry.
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

        public static List<int> GetAllIds()
        {
            return GlobalData.DicIdCollectionEvent.Keys.ToList<int>();
        }

        public static void EnableOrDisabledCollectEvent(int ceid, bool enabled)
        {
            // An unknown CEID is ignored without error.
            CollectionEvent entity = GetCollectionEvent(ceid);
            if (entity != null)
            {
                entity.Enabled = enabled;
            }
        }
    }
}
