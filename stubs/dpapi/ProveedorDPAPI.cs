using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace DorleDor.Stubs
{
    /// <summary>
    /// Stand-in for Windows' DataProtectionConfigurationProvider, which Mono lacks (its own throws
    /// NotSupportedException). It protects a configuration section with ProtectedData, which Mono
    /// implements. stubs/iniciar.sh maps the provider name to this type in a copy of /etc/mono
    /// pointed to by MONO_CFG_DIR; the program's App.config stays as it is on Windows.
    /// </summary>
    public class ProveedorDPAPI : ProtectedConfigurationProvider
    {
        public override XmlNode Encrypt(XmlNode node)
        {
            byte[] cifrado = ProtectedData.Protect(Encoding.UTF8.GetBytes(node.OuterXml), null, DataProtectionScope.LocalMachine);
            return Cargar("<EncryptedData><CipherData><CipherValue>" + Convert.ToBase64String(cifrado) + "</CipherValue></CipherData></EncryptedData>");
        }

        public override XmlNode Decrypt(XmlNode encryptedNode)
        {
            XmlNodeList valor = encryptedNode is XmlDocument doc ? doc.GetElementsByTagName("CipherValue") : ((XmlElement)encryptedNode).GetElementsByTagName("CipherValue");
            byte[] cifrado = Convert.FromBase64String(valor[0].InnerText);
            return Cargar(Encoding.UTF8.GetString(ProtectedData.Unprotect(cifrado, null, DataProtectionScope.LocalMachine)));
        }

        private static XmlNode Cargar(string xml)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }
    }
}
