/*
 * Tests the model assembly without a database. The entity metadata embedded there must map each
 * entity set and the navigations the view model follows. Portfolio and PortfolioDetail totals must
 * add up, AsDataSet must match the embedded report definition, and Alert flags must follow the
 * alert's target. The static constructor installs the EfSchemas fallback before any test reads
 * metadata, and Metadata rewrites the provider so SqlClient can load the store schema. Entities
 * are built in memory through Detail, which attaches a Symbol so LastQuote is available.
 */
using System;
using System.Data;
using System.Data.EntityClient;
using System.Data.Mapping;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using TinyTrader.Model;
using Xunit;

namespace TinyTrader.Tests
{
    public class ModelTests
    {
        static ModelTests()
        {
            // ResourceResolve fires only when a resource lookup fails. Names outside
            // System.Data.Resources get null, so those lookups still fail as usual.
            AppDomain.CurrentDomain.ResourceResolve += (sender, e) => e.Name.StartsWith("System.Data.Resources.") ? new EfSchemas() : null;
        }

        private static XmlReader Metadata(string name)
        {
            // A resource name that is not embedded in the Portfolio assembly gives a null stream,
            // and the StreamReader constructor throws at once.
            string text = new StreamReader(typeof(Portfolio).Assembly.GetManifestResourceStream(name)).ReadToEnd();
            // The SQL Server Compact provider is not registered here; SqlClient reads the same column types.
            text = text.Replace("Provider=\"System.Data.SqlServerCe.3.5\" ProviderManifestToken=\"3.5\"", "Provider=\"System.Data.SqlClient\" ProviderManifestToken=\"2008\"");
            return XmlReader.Create(new StringReader(text));
        }

        private static PortfolioDetail Detail(string symbol, double quantity, double price, double? lastQuote, DateTime purchaseDate)
        {
            return new PortfolioDetail { SymbolID = symbol, Quantity = quantity, Price = price, PurchaseDate = purchaseDate,
                                         Symbol = new Symbol { ID = symbol, LastQuote = lastQuote } };
        }

        [Fact]
        public void EveryEntitySetOfTheContextResolvesThroughTheEmbeddedMetadata()
        {
            // The metadata files must be registered in this order. The mapping collection is built
            // from the EDM and store collections, so both must exist first.
            var edm = new EdmItemCollection(new[] { Metadata("TinyTrader.csdl") });
            var store = new StoreItemCollection(new[] { Metadata("TinyTrader.ssdl") });
            var workspace = new MetadataWorkspace();
            workspace.RegisterItemCollection(edm);
            workspace.RegisterItemCollection(store);
            workspace.RegisterItemCollection(new StorageMappingItemCollection(edm, store, new[] { Metadata("TinyTrader.msl") }));
            workspace.RegisterItemCollection(new ObjectItemCollection());

            // The test never opens this connection. ToTraceString only produces SQL text, so an
            // empty SqlConnection is enough.
            using (var context = new TinyTraderContext(new EntityConnection(workspace, new SqlConnection())))
            {
                Assert.Contains("[WatchList]", context.WatchLists.ToTraceString());
                Assert.Contains("[Symbol]", context.Symbols.ToTraceString());
                Assert.Contains("[Portfolio]", context.Portfolios.ToTraceString());
                // The PortfolioDetails query has to name the [Taxes] column from the store schema.
                Assert.Contains("[Taxes]", context.PortfolioDetails.ToTraceString());
                Assert.Contains("[TargetPrice]", context.Alerts.ToTraceString());
                // The navigation properties the view model follows inside its queries.
                var holdings = from d in context.PortfolioDetails select new { d.Symbol.Currency, d.Portfolio.Description };
                var alerts = from a in context.Alerts select a.Symbol.LastQuote;
                // Projecting through d.Portfolio and a.Symbol must turn into joins in the
                // generated SQL. If the mapping loses an association, the query has no JOIN and
                // the assertion fails.
                Assert.Contains("JOIN [TinyTraderModelStoreContainer].[Portfolio]", ((ObjectQuery)holdings).ToTraceString());
                Assert.Contains("JOIN [TinyTraderModelStoreContainer].[Symbol]", ((ObjectQuery)alerts).ToTraceString());
            }
            // The database template must be embedded in the model assembly as well.
            Assert.NotNull(Utilities.DatabaseTemplateStream);
        }

        [Fact]
        public void PortfolioTotalsBalanceAndPercentComeFromItsDetails()
        {
            var portfolio = new Portfolio();
            PortfolioDetail eni = Detail("ENI.MI", 10, 12, 15, DateTime.Today);
            eni.Commissions = 5;
            eni.Taxes = 1;
            portfolio.PortfolioDetails.Add(eni);
            portfolio.PortfolioDetails.Add(Detail("AAPL", 2, 37, 30, DateTime.Today));
            // A holding in another currency, converted with the rate the view model sets.
            PortfolioDetail msft = Detail("MSFT", 10, 40, 40.5, DateTime.Today);
            msft.ExchangeRate = 0.7265;
            portfolio.PortfolioDetails.Add(msft);

            // The expected value is 10 × 40.5 × 0.7265 = 294.2325, and the cost is 10 × 40 ×
            // 0.7265 = 290.6.
            Assert.Equal(294.23, msft.TotalBaseCurrency, 2);
            Assert.Equal(290.60, msft.TotalInitialBaseCurrency, 2);
            // The expected 210 counts ENI and AAPL at face value: 10 × 15 + 2 × 30 = 150 + 60.
            Assert.Equal(210 + 294.2325, portfolio.TotalBaseCurrency, 6);
            // The expected 200 is 10 × 12 + 2 × 37 = 194, plus ENI's 5 commissions and 1 tax.
            Assert.Equal(200 + 290.6, portfolio.TotalInitialBaseCurrency, 6);
            // The expected balance is the current total minus the initial total: 504.2325 − 490.6
            // = 13.6325.
            Assert.Equal(13.6325, portfolio.Balance, 6);
            Assert.Equal(13.6325 / 490.6 * 100, portfolio.VarPercent, 6);

            var gift = new Portfolio();
            gift.PortfolioDetails.Add(Detail("ENI.MI", 3, 0, 4, DateTime.Today));
            // A holding bought at price 0 has an initial total of 0. The expected VarPercent is 0
            // rather than a division by zero.
            Assert.Equal(12, gift.Balance, 6);
            Assert.Equal(0, gift.VarPercent);
        }

        [Fact]
        public void AsDataSetGivesTheReportItsTablesColumnsAndDetailOrder()
        {
            var portfolio = new Portfolio { Description = "Long term" };
            portfolio.PortfolioDetails.Add(Detail("b", 1, 1, 1, new DateTime(2020, 1, 1)));
            portfolio.PortfolioDetails.Add(Detail("A", 1, 1, 1, new DateTime(2019, 1, 1)));
            portfolio.PortfolioDetails.Add(Detail("a", 1, 1, 1, new DateTime(2021, 1, 1)));

            // The FieldNames table is passed in by the caller and must come out as the third
            // table.
            DataSet set = portfolio.AsDataSet(new DataTable("FieldNames"));

            Assert.Equal(new[] { "Portfolio", "PortfolioDetails", "FieldNames" }, set.Tables.Cast<DataTable>().Select(t => t.TableName));
            // The expected rows are sorted by upper-cased symbol, so "a" and "A" fall together,
            // and newest purchase first within a symbol. This turns b 2020, A 2019, a 2021 into A
            // 2021, A 2019, B 2020.
            Assert.Equal(new[] { "A 2021", "A 2019", "B 2020" },
                         set.Tables["PortfolioDetails"].Rows.Cast<DataRow>().Select(r => r["SymbolIDToUpper"] + " " + ((DateTime)r["PurchaseDate"]).Year));
            XNamespace rdl = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
            XDocument report = XDocument.Load(Utilities.ReportPortfolio1Stream);
            Assert.Equal(new[] { "Portfolio", "PortfolioDetails", "FieldNames" }, report.Descendants(rdl + "DataSet").Select(d => (string)d.Attribute("Name")));
            // Only the first two data sets come from the portfolio. Each field they read must
            // exist as a column of the table with the same name.
            foreach (XElement dataSet in report.Descendants(rdl + "DataSet").Take(2))
                foreach (XElement field in dataSet.Descendants(rdl + "DataField"))
                    Assert.True(set.Tables[(string)dataSet.Attribute("Name")].Columns.Contains(field.Value), field.Value);
            // LocalReport.SetParameters refuses any parameter the definition does not declare. The
            // report must therefore declare exactly Version and Language.
            Assert.Equal(new[] { "Version", "Language" }, report.Descendants(rdl + "ReportParameter").Select(p => (string)p.Attribute("Name")));
        }

        /// <summary>
        /// Each alert has a TargetPrice of 10. When GreaterThan is false, a quote of 9 is expected
        /// to signal stop loss and 11 nothing. When it is true, 11 is expected to signal take
        /// profit and 9 nothing.
        /// </summary>
        [Theory]
        [InlineData(false, 9.0, true, false)]
        [InlineData(false, 11.0, false, false)]
        [InlineData(true, 11.0, false, true)]
        [InlineData(true, 9.0, false, false)]
        public void AlertSignalsStopLossBelowAndTakeProfitAboveItsTargetOnlyWhenEnabled(bool greaterThan, double lastQuote, bool stopLoss, bool takeProfit)
        {
            var alert = new Alert { Enabled = true, GreaterThan = greaterThan, TargetPrice = 10, Symbol = new Symbol { ID = "ENI.MI", LastQuote = lastQuote } };
            Assert.Equal(stopLoss, alert.StopLoss);
            Assert.Equal(takeProfit, alert.TakeProfit);

            // Disabling the alert must clear both flags, whatever the quote.
            alert.Enabled = false;
            Assert.False(alert.StopLoss || alert.TakeProfit);
        }

        /// <summary>
        /// Mono's System.Data.Entity ships without its embedded schema resources: this supplies
        /// schemas that accept any document and a provider manifest with the model's column types.
        /// </summary>
        private sealed class EfSchemas : Assembly
        {
            private const string Manifest = @"<ProviderManifest Namespace='SqlServer' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>
<Type Name='int' PrimitiveTypeKind='Int32' /><Type Name='float' PrimitiveTypeKind='Double' /><Type Name='bit' PrimitiveTypeKind='Boolean' />
<Type Name='datetime' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision DefaultValue='3' Constant='true' /></FacetDescriptions></Type>
<Type Name='uniqueidentifier' PrimitiveTypeKind='Guid' />
<Type Name='nvarchar' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength Minimum='1' Maximum='4000' DefaultValue='4000' Constant='false' /><Unicode DefaultValue='true' Constant='true' /><FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
<Type Name='ntext' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='1073741823' Constant='true' /><Unicode DefaultValue='true' Constant='true' /><FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
</Types><Functions /></ProviderManifest>";

            private const string ManifestSchema = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest' elementFormDefault='qualified'>
<xs:element name='ProviderManifest'><xs:complexType><xs:sequence><xs:any processContents='skip' minOccurs='0' maxOccurs='unbounded' /></xs:sequence><xs:anyAttribute processContents='skip' /></xs:complexType></xs:element></xs:schema>";

            /// <summary>
            /// Names ending in .xml get the SqlServer provider manifest, and ProviderManifest.xsd
            /// gets a schema whose root takes any content. Every other schema name gets an empty
            /// schema.
            /// </summary>
            public override Stream GetManifestResourceStream(string name)
            {
                string text = name.EndsWith(".xml") ? Manifest
                    : name.EndsWith("ProviderManifest.xsd") ? ManifestSchema
                    : "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' />";
                return new MemoryStream(Encoding.UTF8.GetBytes(text));
            }
        }
    }
}
