/*
 * Holds one alarm definition as plain get/set properties over private fields, with each property
 * mapped to an unqualified XML attribute so XmlSerializer can read and write an alarm as the
 * attributes of one element. No property checks its value or reads another, so any combination,
 * including a null LogicalName or Description, is stored as given.
 */
using SecsGem.Core.EnumData;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// When you need to add any new alarm then use this AlarmVariable class, add here the alarm description, ID
    /// </summary>
    public class AlarmVariable
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so watch windows show only the public
        /// properties that wrap them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LogicalName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AlarmLevel _AlarmLevel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Enabled;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _EventSet;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _EventClear;

        /// <summary>
        /// An id attribute missing from the XML leaves Id at 0, since the field has no initializer.
        /// </summary>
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
        /// No DataType is given, so XmlSerializer writes the AlarmLevel enum member by name, and a
        /// name it does not know fails deserialization.
        /// </summary>
        [XmlAttribute(AttributeName = "alarmLevel", Form = XmlSchemaForm.Unqualified)]
        public AlarmLevel AlarmLevel
        {
            get
            {
                return _AlarmLevel;
            }
            set
            {
                _AlarmLevel = value;
            }
        }

        /// <summary>
        /// The xs:boolean type means the attribute is written as true or false; when it is absent,
        /// Enabled stays false.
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

        /// <summary>
        /// EventSet and EventClear are plain ints; nothing in this class checks that they match any
        /// other id, and absent attributes leave both at 0.
        /// </summary>
        [XmlAttribute(AttributeName = "eventSet", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int EventSet
        {
            get
            {
                return _EventSet;
            }
            set
            {
                _EventSet = value;
            }
        }

        [XmlAttribute(AttributeName = "eventClear", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int EventClear
        {
            get
            {
                return _EventClear;
            }
            set
            {
                _EventClear = value;
            }
        }
    }
}
