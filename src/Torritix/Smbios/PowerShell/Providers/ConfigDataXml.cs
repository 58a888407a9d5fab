/*
 * Turns an XML string into a ConfigData object with XmlSerializer.
 */
using System.Management.Automation;
using Torritix.Smbios.PowerShell.Dsmb;
using System.Xml.Serialization;
using System.IO;

namespace Torritix.Smbios.PowerShell.Providers
{
    public class ConfigDataXml
    {
        public static ConfigData DeserializeFromString(string xmlbuffer)
        {

            XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));
            TextReader reader = new StringReader(xmlbuffer);
            // XML that is malformed or does not match ConfigData throws here, and the exception
            // goes to the caller.
            ConfigData data = (ConfigData)serializer.Deserialize(reader);
            reader.Close();
            return data;
        }
    }

}
