/*
 * Holds one collection event definition: its id, names and enabled flag map to unqualified XML
 * attributes, while its list of report ids serializes as a child element. Properties store values
 * as given, with no checks.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// When you need any new event for reporting the equipment state then add new collection event here with ID and description
    /// </summary>
    public class CollectionEvent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LogicalName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Description;

        /// <summary>
        /// Starts as an empty list, so a new event, or one loaded without a Reports element, still
        /// has a non-null list to enumerate or add to.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> _Reports = new List<int>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Enabled;

        [XmlAttribute(AttributeName = "id", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        [XmlAttribute(AttributeName = "logicalName", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string LogicalName
        {
            get
            {
                return _LogicalName;
            }
            set
            {
                _LogicalName = value;
            }
        }

        [XmlAttribute(AttributeName = "description", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        /// <summary>
        /// Without an XmlAttribute, XmlSerializer writes this as a Reports element holding one int
        /// element per entry; duplicates are kept, and the setter stores any list it gets,
        /// including null.
        /// </summary>
        public List<int> Reports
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

        /// <summary>
        /// Absent from the XML, Enabled stays false, so the event is disabled unless the attribute
        /// says true.
        /// </summary>
        [XmlAttribute(AttributeName = "enabled", Form = XmlSchemaForm.Unqualified, DataType = "boolean")]
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
    }
}
