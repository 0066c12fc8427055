using SecsGem.Core.Variables;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Secs data handle util
/// </summary>
namespace SecsGem.Core.Utility
{
    /// <summary>
    /// Euqipment variable util class
    /// </summary>
    public class EquipmentVariableUtil
    {
        /// <summary>
        /// Save the equipment variable into file with the xml format
        /// </summary>
        public static void SaveEquipmentVariables(EquipmentVariables equipmentVariables, string xmlPath)
        {
            // Any failure, such as an I/O or serialization error, is passed on to the caller.
            // FileMode.Create overwrites an existing file.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(EquipmentVariables));
                using (System.IO.FileStream stream = new System.IO.FileStream(xmlPath, System.IO.FileMode.Create))
                {
                    serializer.Serialize(stream, equipmentVariables);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Load the equipment variable from the xml file
        /// </summary>
        public static EquipmentVariables LoadEquipmentVariables(string xmlPath)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(EquipmentVariables));
                // DTD processing is prohibited and no external resolver is used, so the XML file
                // cannot pull in outside entities.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (System.IO.FileStream stream = new System.IO.FileStream(xmlPath, System.IO.FileMode.Open))
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    return (EquipmentVariables)serializer.Deserialize(reader);
                }
            }
            catch
            {
                // A missing file or invalid XML returns null instead of throwing.
                return null;
            }
        }
    }
}
