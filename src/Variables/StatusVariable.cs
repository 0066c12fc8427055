/*
 * Describes one status variable: its id, value format, logical name, event trigger and units
 * persist as unqualified XML attributes, while its current value is an Item kept only in memory.
 * Setters store values as given, without checks.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// When you need any new equipment status variables, add them here in StatusVariable class
    /// </summary>
    public class StatusVariable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataFormat _ValueType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LogicalName;

        /// <summary>
        /// EventTrigger starts empty, so a missing eventTrigger attribute reads as "".
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _EventTrigger = string.Empty;

        /// <summary>
        /// Null until a caller assigns it, also after loading.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Item _Value;

        /// <summary>
        /// Unlike EventTrigger, Units has no initializer, so it stays null when the units attribute
        /// is absent, and XmlSerializer leaves out a null attribute on save.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Units;

        /// <summary>
        /// A missing id attribute leaves Id at 0.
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

        /// <summary>
        /// Written by DataFormat member name, since no DataType is given.
        /// </summary>
        [XmlAttribute(AttributeName = "valueType", Form = XmlSchemaForm.Unqualified)]
        public DataFormat ValueType
        {
            get
            {
                return _ValueType;
            }
            set
            {
                _ValueType = value;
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

        [XmlAttribute(AttributeName = "eventTrigger", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string EventTrigger
        {
            get
            {
                return _EventTrigger;
            }
            set
            {
                _EventTrigger = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the Item out of saved XML, so a value set at run time is lost after a
        /// save and reload.
        /// </summary>
        [XmlIgnore]
        public Item Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }

        [XmlAttribute(AttributeName = "units", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Units
        {
            get
            {
                return _Units;
            }
            set
            {
                _Units = value;
            }
        }
    }
}
