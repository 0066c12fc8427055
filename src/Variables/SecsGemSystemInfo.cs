/*
 * Holds equipment-wide settings with defaults in field initializers; XmlSerializer writes each as
 * an unqualified attribute, and any attribute missing on load keeps its default.
 */
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;
using SecsGem.Core.Constant;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// Default settings of the equipment device , please edit correspondingly
    /// </summary>
    public class SecsGemSystemInfo
    {
        /// <summary>
        /// Name and Version start with set defaults that stay until a configuration overrides them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name = "DemoEquipment";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Version = "v1.0";

        [XmlAttribute(AttributeName = "name", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        [XmlAttribute(AttributeName = "version", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
            }
        }

        /// <summary>
        /// The remaining settings are public fields, which XmlSerializer handles like the
        /// properties above; ClockFormat defaults to a FormatCode constant.
        /// </summary>
        [XmlAttribute(AttributeName = "clockFormat", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string ClockFormat = FormatCode.TIME_FORMAT_16;

        /// <summary>
        /// TraceSampleMax defaults to 20 and TraceMaxCount to 5; neither is range-checked here, so
        /// zero or negative values load unchanged.
        /// </summary>
        [XmlAttribute(AttributeName = "traceSampleMax", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int TraceSampleMax = 20;

        [XmlAttribute(AttributeName = "traceMaxCount", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int TraceMaxCount = 5;

        /// <summary>
        /// SupportValidIpRestrict and ValidIps are stored independently; nothing here parses
        /// ValidIps or ties it to the flag.
        /// </summary>
        [XmlAttribute(AttributeName = "supportValidIpRestrict", Form = XmlSchemaForm.Unqualified, DataType = "boolean")]
        public bool SupportValidIpRestrict = false;

        [XmlAttribute(AttributeName = "validIps", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string ValidIps = string.Empty;
    }
}
