/*
 * Tests SysDataService against the schema in the test output folder, writing data files into a
 * fresh GUID-named temporary folder that TearDown deletes. One test saves a row and reads it back,
 * checking that the stored bytes hold no plain XML; the other reads with no data file present.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using NUnit.Framework;
using WelreLix.Interface;

namespace WelreLix.BaseForm.Tests
{
    [TestFixture]
    public class SysDataServiceTest
    {
        private string _DataPath;

        public static readonly string SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema");
        /// <summary>
        /// Shared with OrderFormTest, which points the program's schema folder at SchemaPath.
        /// </summary>
        public static readonly string SchemaFile = SchemaPath + @"\Order.xml";

        [SetUp]
        public void SetUp()
        {
            this._DataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(this._DataPath);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(this._DataPath, true);
        }

        [Test]
        public void SavedDataReadsBackAndIsStoredEncrypted()
        {
            string dataFile = Path.Combine(this._DataPath, "Order.xml");
            DataSet dataSet = ServiceProvider.GetSysDataService().GetXmlEncryptData(SchemaFile, dataFile);
            dataSet.Tables["Order"].Rows.Add("A001", "张三", new DateTime(2026, 1, 2));
            ServiceProvider.GetSysDataService().SaveXmlData(dataSet, dataFile);

            string stored = Encoding.UTF8.GetString(File.ReadAllBytes(dataFile));
            // Neither the order number nor the element tag may appear in the raw bytes read as
            // UTF-8, which shows the file is not stored as plain XML.
            Assert.IsFalse(stored.Contains("A001") || stored.Contains("<Order>"));
            DataTable table = ServiceProvider.GetSysDataService().GetXmlEncryptData(SchemaFile, dataFile).Tables["Order"];
            Assert.AreEqual(1, table.Rows.Count);
            Assert.AreEqual("张三", table.Rows[0]["Customer"]);
            // The value comes back as a DateTime because the DataSet is typed by the schema file
            // and the data is read with its own schema ignored.
            Assert.AreEqual(new DateTime(2026, 1, 2), table.Rows[0]["OrderDate"]);
        }

        [Test]
        public void NoDataFileGivesEmptyOrderTable()
        {
            DataSet dataSet = ServiceProvider.GetSysDataService().GetXmlEncryptData(SchemaFile, Path.Combine(this._DataPath, "Order.xml"));
            Assert.AreEqual(0, dataSet.Tables["Order"].Rows.Count);
        }
    }
}
