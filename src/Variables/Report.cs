/*
 * Defines one report: an id and a logical name as unqualified XML attributes, and an ordered list
 * of the variables it carries as a child element.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// When you need a report with the defined varialbe, add the reprot here with the Reprot ID, logical description
    /// </summary>
    public class Report
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LogicalName;

        /// <summary>
        /// Starts empty so a report without a Variables element still has a list; entries keep the
        /// order in which they were added or read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ReportVariable> _Variables = new List<ReportVariable>();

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
        /// The property is named LogicName but maps to the logicalName attribute, so the XML uses
        /// the same attribute name as the other variable types.
        /// </summary>
        [XmlAttribute(AttributeName = "logicalName", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string LogicName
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

        public List<ReportVariable> Variables
        {
            get
            {
                return _Variables;
            }
            set
            {
                _Variables = value;
            }
        }
    }
}
