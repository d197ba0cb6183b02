/*
 * Exercises the TALRETRA.Utilities helpers: parsing text into typed values with a fallback,
 * turning lists of objects into DataTables, reading a DataSet back from XML text, and string
 * encryption under a static secret. Each test builds its input in memory. The encryption test
 * first sets the static Secret that every later encryption call reads, so the order of its steps
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using TALRETRA.Utilities;
using Xunit;

namespace TinyTrader.Tests
{
    public class UtilitiesTests
    {
        /// <summary>
        /// Gives the table test two value-type properties, a nullable double and a list, so it can
        /// show which kinds of property become columns.
        /// </summary>
        private class EntityLike
        {
            public int ID { get; set; }
            public string Description { get; set; }
            public double? LastQuote { get; set; }
            public List<string> Details { get; set; }
        }

        [Fact]
        public void ParseValueGivesDefaultOnBlankOrBadTextAndKeepsTheDateKind()
        {
            Assert.Equal(0, GenericUtilities.ParseValue<int>(""));
            Assert.Equal(0, "x".ParseValue<int>());
            Assert.Equal(10, "10".ParseValue<int>());
            Assert.False(GenericUtilities.ParseValue<bool>(""));
            Assert.Equal(DateTime.Today, GenericUtilities.ParseValue(null, DateTime.Today));
            // Month 31 is invalid whichever order day and month are read in, so the given fallback
            // comes back instead of an exception.
            Assert.Equal(DateTime.Today, GenericUtilities.ParseValue("31/31/2020", DateTime.Today));

            // Round-trip format "O" writes an offset for a local time and a Z for a UTC one, so
            // the parse must restore both the instant and its Kind.
            foreach (DateTime date in new[] { new DateTime(2020, 3, 4, 5, 6, 7, DateTimeKind.Local), new DateTime(2020, 3, 4, 0, 0, 0, DateTimeKind.Utc) })
            {
                DateTime parsed = GenericUtilities.ParseValue(date.ToString("O"), DateTime.MinValue);
                Assert.Equal(date, parsed);
                Assert.Equal(date.Kind, parsed.Kind);
            }
        }

        [Fact]
        public void AsDataTableTakesSimplePropertiesOfEntitiesAndAnonymousTypes()
        {
            var items = new List<EntityLike>
            {
                new EntityLike { ID = 1, Description = "ENI", LastQuote = 12.5, Details = new List<string>() },
                new EntityLike { ID = 2, Description = "FIAT" }
            };
            // The List<string> property gets no column, the nullable double becomes a column of
            // plain double, and the null in the second row becomes DBNull.Value.
            DataTable table = items.AsDataTable("PortfolioDetails");

            Assert.Equal("PortfolioDetails", table.TableName);
            Assert.Equal(new[] { "ID", "Description", "LastQuote" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(double), table.Columns["LastQuote"].DataType);
            Assert.Equal(12.5, table.Rows[0]["LastQuote"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["LastQuote"]);

            // An anonymous type has only read-only properties, and it still yields one row whose
            // column names are the property names.
            DataTable names = new[] { new { SymbolLabel = "Symbol", PriceLabel = "Price" } }.AsDataTable("FieldNames");
            Assert.Equal(1, names.Rows.Count);
            Assert.Equal("Price", names.Rows[0]["PriceLabel"]);
        }

        [Fact]
        public void DeSerializeFromXmlReadsTheDataSetOfTheHelperAndGivesNullOnBadInput()
        {
            var ds = new DataSet();
            DataTable titoli = ds.Tables.Add("Titoli");
            titoli.Columns.Add("ID", typeof(string));
            titoli.Columns.Add("LastQuote", typeof(double));
            titoli.Columns.Add("LastDate", typeof(DateTime));
            titoli.Rows.Add("ENI.MI", 12.5, new DateTime(2020, 1, 2));
            titoli.Rows.Add("F.MI", DBNull.Value, DBNull.Value);
            // A second table with one column and no rows checks that an empty table also comes
            // back.
            ds.Tables.Add("Portafogli").Columns.Add("ID", typeof(int));
            // As TinyTrader.ViewModel32 writes it: XmlSerializer into a StringWriter.
            var sb = new StringBuilder();
            using (var writer = new StringWriter(sb))
                new XmlSerializer(typeof(DataSet)).Serialize(writer, ds);
            // A StringWriter reports UTF-16, so the XML declaration names that encoding even
            // though the text is handed over as a .NET string.
            Assert.Contains("utf-16", sb.ToString());

            using (DataSet read = sb.ToString().DeSerializeFromXml<DataSet>())
            {
                Assert.Equal(2, read.Tables["Titoli"].Rows.Count);
                Assert.Equal(12.5, read.Tables["Titoli"].Rows[0]["LastQuote"]);
                Assert.Equal(new DateTime(2020, 1, 2), read.Tables["Titoli"].Rows[0]["LastDate"]);
                Assert.Equal(DBNull.Value, read.Tables["Titoli"].Rows[1]["LastQuote"]);
                Assert.NotNull(read.Tables["Portafogli"]);
            }
            // Both an empty string and text that is not XML give null instead of throwing.
            Assert.Null(StringUtilities.DeSerializeFromXml<DataSet>(""));
            Assert.Null("not xml".DeSerializeFromXml<DataSet>());
        }

        [Fact]
        public void EncryptionIsDeterministicPerSecretAndRoundTrips()
        {
            // Secret is static, so it stays set for any later code in the same process, and the
            // cipher depends on it, as the last assert shows.
            EncryptionUtilities.Secret = "the test's own secret";
            string cipher = EncryptionUtilities.EncryptStringAES("stored text");

            Assert.NotEqual("stored text", cipher);
            // The same text under the same secret encrypts to the same cipher each time.
            Assert.Equal(cipher, EncryptionUtilities.EncryptStringAES("stored text"));
            Assert.Equal("stored text", EncryptionUtilities.DecryptStringAES(cipher));
            // Empty text maps to empty in both directions instead of to a cipher of nothing.
            Assert.Equal("", EncryptionUtilities.EncryptStringAES(""));
            Assert.Equal("", EncryptionUtilities.DecryptStringAES(""));

            EncryptionUtilities.Secret = "another";
            Assert.NotEqual(cipher, EncryptionUtilities.EncryptStringAES("stored text"));
        }
    }
}
