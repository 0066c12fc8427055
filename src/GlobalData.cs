using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using SecsGem.Core.Variables;

namespace SecsGem.Core
{
    /// <summary>
    /// Process-wide registries that the *Util classes fill and read. The Concurrent dictionaries
    /// allow access from several threads. The plain Dictionary ones are filled by the Init methods
    /// and are not synchronized.
    /// </summary>
    public class GlobalData
    {
        /// <summary>
        /// 设备ID
        /// </summary> 
        public static ushort DeviceId = 0;

        /// <summary>
        /// 配置文件所在的路径、默认是当前程序的同级目录
        /// </summary>
        public static string XmlPath = Environment.CurrentDirectory + "\\";

        /// <summary>
        /// collectionEvent 建和对象ceid
        /// </summary>
        public static ConcurrentDictionary<int, CollectionEvent> DicIdCollectionEvent = new ConcurrentDictionary<int, CollectionEvent>();

        /// <summary>
        /// collectionEvent 名称和对象
        /// </summary>
        public static ConcurrentDictionary<string, CollectionEvent>  DicNameCollectionEvent = new ConcurrentDictionary<string, CollectionEvent>();

        /// <summary>
        /// Report 建和RID 对象
        /// </summary>
        public static ConcurrentDictionary<int, Report> DicReport = new ConcurrentDictionary<int, Report>();

        /// <summary>
        /// DataVariable 建和DVID 对象
        /// </summary>
        public static Dictionary<int, DataVariable> DicIdDataVariable = new Dictionary<int, DataVariable>();

        /// <summary>
        /// DataVariable 建和datavariableName 对象
        /// </summary>
        public static Dictionary<string, DataVariable> DicNameDataVariable = new Dictionary<string, DataVariable>();

        /// <summary>
        /// EquipmentConstant 建和ECID 对象
        /// </summary>
        public static Dictionary<int, EquipmentConstant> DicIdEquipmentConstant = new Dictionary<int, EquipmentConstant>();

        /// <summary>
        /// EquipmentConstant 建和名称 对象
        /// </summary>
        public static Dictionary<string, EquipmentConstant> DicNameEquipmentConstant = new Dictionary<string, EquipmentConstant>();

        /// <summary>
        /// StatusVariable 建和SVID 对象
        /// </summary>
        public static Dictionary<int, StatusVariable> DicIdStatusVariable = new Dictionary<int, StatusVariable>();
        
        /// <summary>
        /// StatusVariable 建和svName 对象
        /// </summary>
        public static Dictionary<string, StatusVariable> DicNameStatusVariable = new Dictionary<string, StatusVariable>();

        /// <summary>
        /// AlarmVariable 建和ALID 对象
        /// </summary>
        public static Dictionary<int, AlarmVariable> DicIdAlarm = new Dictionary<int, AlarmVariable>();

        /// <summary>
        /// AlarmVariable 建和alName 对象
        /// </summary>
        public static Dictionary<string, AlarmVariable> DicNameAlarm = new Dictionary<string, AlarmVariable>();

        /// <summary>
        /// Must be set before ReportUtil.Add, Remove or Clear is called, since those use it
        /// directly.
        /// </summary>
        public static EquipmentVariables EquipmentVariables;

        /// <summary>
        /// TraceReport对象
        /// </summary>
        public static ConcurrentDictionary<int, TraceReport> DicTraceReport = new ConcurrentDictionary<int, TraceReport>();

        /// <summary>
        /// 发送数据的线程
        /// </summary>
        public static  NetClientSender NetSender;
    }
}
