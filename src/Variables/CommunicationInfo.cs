using System.Xml.Schema;
using System.Xml.Serialization;

namespace SecsGem.Core.Variables
{
    /// <summary>
    /// Read from XML attributes; each property keeps its default, such as port 5000, when its
    /// attribute is absent.
    /// </summary>
    public class CommunicationInfo
    {
        [XmlAttribute(AttributeName = "remoteIpAddress", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string RemoteIpAddress { get; set; } = "127.0.0.1";

        [XmlAttribute(AttributeName = "port", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int Port { get; set; } = 5000;

        [XmlAttribute(AttributeName = "supportHeartCheck", Form = XmlSchemaForm.Unqualified, DataType = "boolean")]
        public bool SupportHeartCheck { get; set; } = true;

        [XmlAttribute(AttributeName = "heartInterval", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int HeartInterval { get; set; } = 5;
    }
}
