/*
 * Runs the TALRETRA.YahooHelper download classes against a local quote service instead of the
 * internet. A class fixture writes a small CSV of daily prices to a temporary file and starts
 * YahooFinance.QuoteService on a free loopback port. Each test's constructor then points the
 * library's static Settings URLs at that port and switches the thread to the it-IT culture, which
 * Dispose restores. Downloads report each connection through their Downloaded event, and Watched
 * collects these reports so a test can count calls and inspect their exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Base;
using TALRETRA.YahooHelper.Finance;
using TALRETRA.YahooHelper.Finance.API;
using TALRETRA.YahooHelper.Finance.Finance;
using TALRETRA.YahooHelper.Finance.Support;
using Xunit;
using Settings = TALRETRA.YahooHelper.Properties.Settings;

namespace TinyTrader.Tests
{
    /// <summary>
    /// xUnit builds one fixture for the whole class and passes it to every test's constructor, so
    /// the service and its file outlive single tests, while each test gets a new instance and so an
    /// empty connection list.
    /// </summary>
    public class YahooHelperTests : IClassFixture<YahooHelperTests.StandIn>, IDisposable
    {
        public class StandIn : IDisposable
        {
            /// <summary>
            /// One row per symbol and trading day; the first symbol has five days, enough for
            /// latest and weekly figures, and a quoted name holding a comma checks that the comma
            /// does not split the field.
            /// </summary>
            const string Prices =
                "Symbol,Name,Currency,Date,Open,High,Low,Close,Volume\n" +
                "ENI.MI,Eni S.p.A.,EUR,2013-01-02,18.5,18.9,18.4,18.8,1000\n" +
                "ENI.MI,Eni S.p.A.,EUR,2013-01-03,18.8,19.2,18.7,19.0,2000\n" +
                "ENI.MI,Eni S.p.A.,EUR,2013-01-04,19.0,19.1,18.6,18.7,1500\n" +
                "ENI.MI,Eni S.p.A.,EUR,2013-01-07,18.7,18.8,18.2,18.3,1200\n" +
                "ENI.MI,Eni S.p.A.,EUR,2013-01-08,18.3,18.6,18.1,18.5,1100\n" +
                "AAPL,\"Apple, Inc.\",USD,2013-01-04,536.9,538.6,525.8,527.0,400\n" +
                "^FTSEMIB,FTSE MIB,EUR,2013-01-04,16900,17000,16800,16950,0\n";

            readonly string _file = Path.GetTempFileName();
            readonly YahooFinance.QuoteService _service;
            /// <summary>
            /// The port is chosen when the fixture is built, before the service starts, and
            /// FreePort only knows it was free at that moment.
            /// </summary>
            public readonly int Port = FreePort();

            public StandIn()
            {
                File.WriteAllText(_file, Prices);
                _service = new YahooFinance.QuoteService(Port, _file);
            }

            public void Dispose()
            {
                // The service is disposed before the file it was given is deleted.
                _service.Dispose();
                File.Delete(_file);
            }
        }

        /// <summary>
        /// The fields requested in every quote download below.
        /// </summary>
        static readonly QuoteProperty[] Fields = { QuoteProperty.Symbol, QuoteProperty.Name, QuoteProperty.Change, QuoteProperty.Change_ChangeInPercent, QuoteProperty.ChangeInPercent, QuoteProperty.Currency, QuoteProperty.DaysHigh, QuoteProperty.LastTradeDate, QuoteProperty.LastTradeTime, QuoteProperty.Open, QuoteProperty.PreviousClose, QuoteProperty.Volume, QuoteProperty.LastTradePriceOnly, QuoteProperty.HighLimit, QuoteProperty.LowLimit, QuoteProperty.StockExchange };

        readonly List<ConnectionInfo> _connections = new List<ConnectionInfo>();
        /// <summary>
        /// Field initializers run before the constructor body, so this keeps the culture from
        /// before the switch to it-IT, and Dispose puts it back.
        /// </summary>
        readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        // Numbers and dates are read in the invariant culture whatever the user's culture is.
        public YahooHelperTests(StandIn standIn)
        {
            PointAt(standIn.Port);
            // it-IT writes decimals with a comma, so a parse that followed the thread culture
            // would misread a value such as 18.5 from the CSV.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the listener is stopped at once so the
            // port can be handed on, and nothing holds it afterwards.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void PointAt(int port)
        {
            // Settings.Default is shared static state, so each test constructor rewrites all three
            // URLs, and the unreachable-service test points them at another unused port.
            string root = "http://127.0.0.1:" + port + "/";
            Settings.Default.QuotesUrl = root + "d/quotes.csv";
            Settings.Default.HistQuotesUrl = root + "table.csv";
            Settings.Default.IDSearchUrl = root + "autoc";
        }

        T Watched<T>(T downloader) where T : DownloadBase
        {
            // Each finished download adds its ConnectionInfo, whether it succeeded or failed, so
            // the tests can compare the count with the number of downloads made.
            downloader.Downloaded += (sender, e) => _connections.Add(e.ConnectionInfo);
            return downloader;
        }

        [Fact]
        public void QuotesOfSeveralSymbolsLeaveOutTheUnknownOne()
        {
            var downloader = Watched(new QuotesDownload(Server.Usa));

            // The unknown middle symbol has no rows, so only two quotes come back, in the order
            // they were requested.
            QuoteData[] quotes = downloader.Download(new List<YID> { new YID("ENI.MI"), new YID("XYZ.MI"), new YID("AAPL") }, Fields, Server.Usa).Result;

            Assert.Equal(new[] { "ENI.MI", "AAPL" }, quotes.Select(q => q.ID));
            QuoteData eni = quotes[0];
            Assert.Equal("Eni S.p.A.", eni.Name);
            Assert.Equal("EUR", eni.Currency);
            // The latest row of the first symbol is its fifth day: close 18.5, change 18.5 − 18.3
            // = 0.2 against the day before, open 18.3, volume 1100, and the trade time is that day
            // at 16:00.
            Assert.Equal(18.5, eni.LastTradePriceOnly, 6);
            Assert.Equal(0.2, eni.Change, 6);
            Assert.Equal(18.3, eni.Open, 6);
            Assert.Equal(1100, eni.Volume);
            Assert.Equal(new DateTime(2013, 1, 8, 16, 0, 0), eni.LastTradeTime);
            Assert.Equal("Apple, Inc.", quotes[1].Name);
            // A single unknown symbol gives an empty array, not null; together with the
            // three-symbol call this makes two connections.
            Assert.Empty(downloader.Download("XYZ.MI", Fields, Server.Usa).Result);
            Assert.Equal(2, _connections.Count);
            Assert.All(_connections, c => Assert.Null(c.Exception));
        }

        [Fact]
        public void WeeklyBarsCoverTheRangeOnly()
        {
            var id = new QuoteData { Name = "Eni S.p.A." };
            id.SetID("ENI.MI");

            // The range keeps the second to the fourth trading day. The first bar joins the two
            // in-range days of its week: open 18.8 from the first day, high max(19.2, 19.1) =
            // 19.2, low min(18.7, 18.6) = 18.6, close 18.7 from the last day, and volume 2000 +
            // 1500 = 3500. Each bar is dated by its first in-range day.
            HistQuotesResponse response = new QuotesDownload(Server.Usa).Download(id, new DateTime(2013, 1, 3), new DateTime(2013, 1, 7), HistQuotesInterval.Weekly);

            Assert.Null(response.Err);
            Assert.Equal(new[] { new DateTime(2013, 1, 3), new DateTime(2013, 1, 7) }, response.Result.Select(b => b.TradingDate));
            HistQuoteData week = response.Result[0];
            Assert.Equal(new object[] { "ENI.MI", "Eni S.p.A.", "Weekly" }, new object[] { week.ID, week.Name, week.Interval });
            Assert.Equal(new[] { 18.8, 19.2, 18.6, 18.7 }, new[] { week.Open, week.High, week.Low, week.Close });
            Assert.Equal(3500, week.Volume);
        }

        [Fact]
        public void HistoryOfAnUnknownSymbolGivesErr()
        {
            // An unknown symbol yields a response with Err set and an empty Result rather than a
            // null one.
            HistQuotesResponse response = new QuotesDownload(Server.Usa).Download(new YID("XYZ.MI"), new DateTime(2013, 1, 1), new DateTime(2013, 1, 31), HistQuotesInterval.Dayly);

            Assert.NotNull(response.Err);
            Assert.Empty(response.Result);
        }

        [Fact]
        public void SearchFindsSymbolsAndNamesWithTheirType()
        {
            var search = new IDSearchDownload(IDSearchServer.Utress);

            // Each query matches exactly one row: "eni" the first symbol and "mib" only the index,
            // which comes back as a YIndexID while the share carries Stock as its Type.
            YID eni = search.Download("eni").Single();
            YID index = search.Download("mib").Single();

            Assert.Equal(new[] { "ENI.MI", "Eni S.p.A." }, new[] { eni.ID, eni.Name });
            Assert.Equal(FinancialSecurityType.Stock, eni.Type);
            Assert.IsType<YIndexID>(index);
        }

        [Fact]
        public void UnreachableServiceIsReportedAndGivesNoNullResult()
        {
            // A port that was just found free has no listener, so every request fails to connect.
            PointAt(FreePort());
            var downloader = Watched(new QuotesDownload(Server.Usa));

            // The list-returning downloads give empty results instead of null, while the
            // historical download alone returns null.
            Assert.Empty(downloader.Download(new List<YID> { new YID("ENI.MI") }, Fields, Server.Usa).Result);
            Assert.Empty(downloader.Download("ENI.MI", Fields, Server.Usa).Result);
            Assert.Empty(Watched(new IDSearchDownload(IDSearchServer.Utress)).Download("eni"));
            Assert.Null(downloader.Download(new YID("ENI.MI"), new DateTime(2013, 1, 1), new DateTime(2013, 1, 31), HistQuotesInterval.Dayly));
            // What names a failed historical download that left no exception behind.
            Assert.Equal("QuotesDownload.Download", LoggedFunction.Name);

            // Four downloads make four connection reports, each carrying a WebException, and the
            // last one is also kept in the static CallResults.LastNetException.
            Assert.Equal(4, _connections.Count);
            Assert.All(_connections, c => Assert.IsType<WebException>(c.Exception));
            Assert.Same(_connections.Last().Exception, CallResults.LastNetException);
        }
    }
}
