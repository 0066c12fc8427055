/*
 * Describes one data variable: its id, value format, logical name and event trigger persist as
 * unqualified XML attributes, while its current value is an Item that lives only in memory.
 * Properties store what they are given, without checks.
 */
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// New data variable need to add then add here in DataVariable class
    /// </summary>
    public class DataVariable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataFormat _ValueType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LogicalName;

        /// <summary>
        /// Value is null after construction or loading until some caller assigns an Item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Item _Value;

        /// <summary>
        /// Initialized to the empty string so a missing eventTrigger attribute reads as "" rather
        /// than null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _EventTrigger = string.Empty;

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
        /// Written as the DataFormat member name because no DataType is given.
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
        /// XmlIgnore keeps the Item out of the XML, so saving and reloading drops any value set at
        /// run time.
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
