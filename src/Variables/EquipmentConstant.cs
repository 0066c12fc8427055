/*
 * Describes one equipment constant. Its id, value format and logical name, plus its value, limits,
 * units, default and event trigger as strings, are unqualified XML attributes, while ItemValue
 * holds an Item kept only in memory. The string fields and ItemValue are separate: setting one
 * does not change the other, and nothing here parses Value, Min, Max or DefaultValue against
 * ValueType or checks Value against the limits.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// When you need any new equipment constant, you can add them here in EquipmentConstant class
    /// </summary>
    public class EquipmentConstant
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataFormat _ValueType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LogicalName;

        /// <summary>
        /// Null until a caller assigns it, including after loading from XML.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Item _ItemValue;

        /// <summary>
        /// The string fields from here down start as empty strings, so any of these attributes
        /// missing from the XML reads as "" rather than null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Value = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Min = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Max = string.Empty;

        /// <summary>
        /// Units follows no format rule here; any string is stored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Units = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _DefaultValue = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _EventTrigger = string.Empty;

        /// <summary>
        /// An absent id attribute leaves Id at 0.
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
        /// No DataType is given, so XmlSerializer writes the DataFormat member by name.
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

        /// <summary>
        /// XmlIgnore keeps ItemValue out of saved XML; only the string Value survives a save and
        /// reload.
        /// </summary>
        [XmlIgnore]
        public Item ItemValue
        {
            get
            {
                return _ItemValue;
            }
            set
            {
                _ItemValue = value;
            }
        }

        /// <summary>
        /// Value is free text; for example "10" and "abc" are stored alike, whatever ValueType
        /// says.
        /// </summary>
        [XmlAttribute(AttributeName = "value", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Value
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

        /// <summary>
        /// Min and Max are not compared with anything here, so a Min larger than Max is stored
        /// unchanged.
        /// </summary>
        [XmlAttribute(AttributeName = "min", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Min
        {
            get
            {
                return _Min;
            }
            set
            {
                _Min = value;
            }
        }

        [XmlAttribute(AttributeName = "max", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Max
        {
            get
            {
                return _Max;
            }
            set
            {
                _Max = value;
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

        /// <summary>
        /// DefaultValue is not copied into Value by this class; the two are read and written
        /// independently.
        /// </summary>
        [XmlAttribute(AttributeName = "defaultValue", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                _DefaultValue = value;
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
    }
}
