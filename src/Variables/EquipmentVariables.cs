/*
 * Gathers the whole equipment configuration in one object: system info, communication settings,
 * and lists of status variables, equipment constants, data variables, alarms, reports and
 * collection events, plus a list of stream-function strings. Every field starts as a new instance
 * or empty list, so a fresh object, or one loaded from XML that lacks a section, can be walked
 * without null checks. Getters return the stored object itself, so callers that add to a list
 * change this configuration directly.
 */
using SecsGem.Core.EnumData;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    ///1.This file contains all the variables which SECS/GEM is storing and reporting.
    ///2.When you need any new variable to report/alarm type please edit this file to add new variable here with proper property 
    /// </summary>
    public class EquipmentVariables
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SecsGemSystemInfo _SystemInfo = new SecsGemSystemInfo();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommunicationInfo _CommunicationInfo = new CommunicationInfo();

        /// <summary>
        /// The lists accept duplicates; nothing here stops two entries from sharing an Id.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<StatusVariable> _StatusVariables = new List<StatusVariable>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<EquipmentConstant> _EquipmentConstants = new List<EquipmentConstant>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<DataVariable> _DataVariables = new List<DataVariable>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<AlarmVariable> _AlarmVariables = new List<AlarmVariable>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Report> _Reports = new List<Report>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<CollectionEvent> _CollectionEvents = new List<CollectionEvent>();

        /// <summary>
        /// Properties without XML attributes serialize as child elements named after the property.
        /// </summary>
        public SecsGemSystemInfo SystemInfo
        {
            get
            {
                return _SystemInfo;
            }
            // A setter stores any value it is given, including null, which replaces the default
            // instance.
            set
            {
                _SystemInfo = value;
            }
        }

        public CommunicationInfo CommunicationInfo
        {
            get
            {
                return _CommunicationInfo;
            }
            set
            {
                _CommunicationInfo = value;
            }
        }

        /// <summary>
        /// For a list, XmlSerializer writes one child element per entry inside a StatusVariables
        /// element; the other lists follow the same pattern.
        /// </summary>
        public List<StatusVariable> StatusVariables
        {
            get
            {
                return _StatusVariables;
            }
            set
            {
                _StatusVariables = value;
            }
        }

        public List<EquipmentConstant> EquipmentConstants
        {
            get
            {
                return _EquipmentConstants;
            }
            set
            {
                _EquipmentConstants = value;
            }
        }

        public List<DataVariable> DataVariables
        {
            get
            {
                return _DataVariables;
            }
            set
            {
                _DataVariables = value;
            }
        }

        public List<AlarmVariable> AlarmVariables
        {
            get
            {
                return _AlarmVariables;
            }
            set
            {
                _AlarmVariables = value;
            }
        }

        public List<Report> Reports
        {
            get
            {
                return _Reports;
            }
            set
            {
                _Reports = value;
            }
        }

        public List<CollectionEvent> CollectionEvents
        {
            get
            {
                return _CollectionEvents;
            }
            set
            {
                _CollectionEvents = value;
            }
        }

        /// <summary>
        /// This is a public field rather than a property, yet XmlSerializer still serializes it as
        /// a child element; it starts empty.
        /// </summary>
        public List<string> SpoolingStreamFunctions = new List<string>();
    }
}
