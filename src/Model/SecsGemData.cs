/*
 * Holds one module's GEM data: collection events, reports, data variables, equipment constants,
 * status variables, alarms and trace reports, together with device id, control state and equipment
 * variables. Most kinds are indexed twice, by numeric id and by name, in separate dictionaries.
 * Nothing here keeps a pair in step, so code that adds or removes an entry must update both.
 * SecsGemModuleData maps module names to these per-module stores.
 */
using System.Collections.Concurrent;
using Aitex.Core.Util;
using SecsGem.Core.EnumData;
using SecsGem.Core.Variables;
using System.Collections.Generic;

namespace SecsGem.Core.Model
{
    public class SecsGemData
    {
        /// <summary>
        /// Collection events, reports and trace reports use ConcurrentDictionary; the other maps
        /// are plain Dictionary objects and do not support writing from several threads at once.
        /// </summary>
        private ConcurrentDictionary<int, CollectionEvent> dicIdCollectionEvent = new ConcurrentDictionary<int, CollectionEvent>();
        private ConcurrentDictionary<string, CollectionEvent> dicNameCollectionEvent = new ConcurrentDictionary<string, CollectionEvent>();
        private ConcurrentDictionary<int, Report> dicReport = new ConcurrentDictionary<int, Report>();
        /// <summary>
        /// Data variables by id; the name map below must hold the same objects for lookups by
        /// either key to agree.
        /// </summary>
        private Dictionary<int, DataVariable> dicIdDataVariable = new Dictionary<int, DataVariable>();
        private Dictionary<string, DataVariable> dicNameDataVariable = new Dictionary<string, DataVariable>();

        private Dictionary<int, EquipmentConstant> dicIdEquipmentConstant = new Dictionary<int, EquipmentConstant>();
        private Dictionary<string, EquipmentConstant> dicNameEquipmentConstant = new Dictionary<string, EquipmentConstant>();
        private Dictionary<int, StatusVariable> dicIdStatusVariable = new Dictionary<int, StatusVariable>();
        private Dictionary<string, StatusVariable> dicNameStatusVariable = new Dictionary<string, StatusVariable>();

        /// <summary>
        /// Alarms by id and by name.
        /// </summary>
        private Dictionary<int, AlarmVariable> dicIdAlarm = new Dictionary<int, AlarmVariable>();
        private Dictionary<string, AlarmVariable> dicNameAlarm = new Dictionary<string, AlarmVariable>();

        /// <summary>
        /// Trace reports, indexed by id only.
        /// </summary>
        private ConcurrentDictionary<int, TraceReport> dicTraceReport = new ConcurrentDictionary<int, TraceReport>();


        public ushort DeviceId { get; set; }

        public ControlState ControlState { get; set; }


        public EquipmentVariables EquipmentVariables { get; set; }

        /// <summary>
        /// Each setter replaces the whole map, so references taken earlier keep pointing to the old
        /// one.
        /// </summary>
        public ConcurrentDictionary<int, CollectionEvent> DicIdCollectionEvent
        {
            get { return dicIdCollectionEvent; }
            set { dicIdCollectionEvent = value; }
        }

        public ConcurrentDictionary<string, CollectionEvent> DicNameCollectionEvent
        {
            get { return dicNameCollectionEvent; }
            set { dicNameCollectionEvent = value; }
        }

        public ConcurrentDictionary<int, Report> DicReport
        {
            get { return dicReport; }
            set { dicReport = value; }
        }

        public Dictionary<int, DataVariable> DicIdDataVariable
        {
            get { return dicIdDataVariable; }
            set { dicIdDataVariable = value; }
        }

        public Dictionary<string, DataVariable> DicNameDataVariable
        {
            get { return dicNameDataVariable; }
            set { dicNameDataVariable = value; }
        }

        public Dictionary<int, EquipmentConstant> DicIdEquipmentConstant
        {
            get { return dicIdEquipmentConstant; }
            set { dicIdEquipmentConstant = value; }
        }

        public Dictionary<string, EquipmentConstant> DicNameEquipmentConstant
        {
            get { return dicNameEquipmentConstant; }
            set { dicNameEquipmentConstant = value; }
        }

        public Dictionary<int, StatusVariable> DicIdStatusVariable
        {
            get { return dicIdStatusVariable; }
            set { dicIdStatusVariable = value; }
        }

        public Dictionary<string, StatusVariable> DicNameStatusVariable
        {
            get { return dicNameStatusVariable; }
            set { dicNameStatusVariable = value; }
        }

        public Dictionary<int, AlarmVariable> DicIdAlarm
        {
            get { return dicIdAlarm; }
            set { dicIdAlarm = value; }
        }

        public Dictionary<string, AlarmVariable> DicNameAlarm
        {
            get { return dicNameAlarm; }
            set { dicNameAlarm = value; }
        }

        public ConcurrentDictionary<int, TraceReport> DicTraceReport
        {
            get { return dicTraceReport; }
            set { dicTraceReport = value; }
        }

    }

    /// <summary>
    /// Maps module names to their SecsGemData.
    /// </summary>
    public class SecsGemModuleData:Singleton<SecsGemModuleData>
    {
        /// <summary>
        /// A plain Dictionary, so adding modules from several threads at once needs outside
        /// locking.
        /// </summary>
        public Dictionary<string, SecsGemData> ModuleDataDic = new Dictionary<string, SecsGemData>();
    }
}
