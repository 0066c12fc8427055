using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// 系统
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        ///  系统名称
        /// </summary> 
        [XmlAttribute(AttributeName="name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        public string Name { get; set; } = "WET_SECS";

        /// <summary>
        /// 系统版本
        /// </summary> 
        [XmlAttribute(AttributeName="version", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        public string Version { get; set; } = "1.0.0.0001";

        /// <summary>
        /// 时间格式
        /// </summary> 
        [XmlAttribute(AttributeName="clockFormat", Form= System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        public string ClockFormat = "YYYYMMDDHHmmsscc";

        /// <summary>
        /// 最大数据采样时长 单位是s
        /// </summary> 
        [XmlAttribute(AttributeName="traceSampleMax", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        public int TraceSampleMax = 20;

        /// <summary>
        /// 数据采样最大数量
        /// </summary> 
        [XmlAttribute(AttributeName="traceMaxCount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        public int TraceMaxCount = 5;

        /// <summary>
        /// 支持受限IP 地址
        /// </summary> 
        [XmlAttribute(AttributeName="supportValidIpRestrict", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="boolean")]
        public bool SupportValidIpRestrict = false;

        /// <summary>
        /// 受限IP
        /// </summary> 
        [XmlAttribute(AttributeName="validIps", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        public string ValidIps = "*";
    }
}
