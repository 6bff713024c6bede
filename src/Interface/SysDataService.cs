using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelreLix.Interface
{
    /// <summary>
    /// Reads and writes the user's data files, stored encrypted, over the XML schema of their DataSet.
    /// Files are opened as streams, so that MONO_IOMAP maps their paths.
    /// </summary>
    public class SysDataService
    {
        private static readonly byte[] _Key = Encoding.ASCII.GetBytes("WelreLixBaseForm");
        private static readonly byte[] _IV = Encoding.ASCII.GetBytes("DataServiceXml10");

        /// <summary>
        /// A DataSet made from the schema file and filled from the data file; with no data file yet, its
        /// tables are empty.
        /// </summary>
        public DataSet GetXmlEncryptData(string ASchemaFile, string AXmlFile)
        {
            DataSet dataSet = new DataSet();
            using (FileStream schemaStream = new FileStream(ASchemaFile, FileMode.Open, FileAccess.Read))
            {
                dataSet.ReadXmlSchema(schemaStream);
            }
            FileStream dataStream;
            try
            {
                dataStream = new FileStream(AXmlFile, FileMode.Open, FileAccess.Read);
            }
            catch (FileNotFoundException)
            {
                return dataSet;
            }
            using (Rijndael rijndael = Rijndael.Create())
            using (CryptoStream cryptoStream = new CryptoStream(dataStream, rijndael.CreateDecryptor(_Key, _IV), CryptoStreamMode.Read))
            {
                dataSet.ReadXml(cryptoStream, XmlReadMode.IgnoreSchema);
            }
            return dataSet;
        }

        /// <summary>
        /// Writes the whole DataSet to the data file, encrypted as GetXmlEncryptData reads it.
        /// </summary>
        public void SaveXmlData(DataSet ADataSet, string AXmlFile)
        {
            using (Rijndael rijndael = Rijndael.Create())
            using (CryptoStream cryptoStream = new CryptoStream(new FileStream(AXmlFile, FileMode.Create, FileAccess.Write), rijndael.CreateEncryptor(_Key, _IV), CryptoStreamMode.Write))
            {
                ADataSet.WriteXml(cryptoStream, XmlWriteMode.IgnoreSchema);
            }
        }
    }
}
