/*
 * Names one variable inside a report by id, variable type and logical name, all unqualified XML
 * attributes with no checks on their values. KnownType registers the class with
 * DataContractSerializer, and XmlType fixes its XML type name as ReportVariable for XmlSerializer.
 */
using SecsGem.Core.EnumData;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// You should add the variables used in the report in the ReportVariable class
    /// </summary>
    [DefaultMember("Item")]
    [KnownType(typeof(ReportVariable))]
    [XmlType(TypeName = "ReportVariable")]
    public class ReportVariable
    {
        /// <summary>
        /// Backing fields are hidden from the debugger display, leaving only the properties
        /// visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReportVariableType _VariableType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LogicalName;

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
        /// Written as the ReportVariableType member name because no DataType is given; an unknown
        /// name fails deserialization.
        /// </summary>
        [XmlAttribute(AttributeName = "variableType", Form = XmlSchemaForm.Unqualified)]
        public ReportVariableType VariableType
        {
            get
            {
                return _VariableType;
            }
            set
            {
                _VariableType = value;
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
    }
}
