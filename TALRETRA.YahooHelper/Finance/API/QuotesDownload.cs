using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using TALRETRA.YahooHelper.Base;
using TALRETRA.YahooHelper.Finance.Finance;
using TALRETRA.YahooHelper.Finance.Support;

namespace TALRETRA.YahooHelper.Finance.API {
    /// <summary>
    /// Downloads quotes (the quotes CSV of the regional site) and historical bars (the table CSV).
    /// </summary>
    public class QuotesDownload : DownloadBase {

        /// <summary>
        /// Field letters of the quotes CSV, by QuoteProperty.
        /// </summary>
        static readonly string[] _fields = { "s", "n", "c1", "c", "p2", "c4", "h", "d1", "t1", "o", "p", "v", "l1", "l2", "l3", "x" };

        /// <summary>
        /// The server is given again to each quotes download.
        /// </summary>
        public QuotesDownload(Server server) { }

        public static string MainYahooPageUrl(string id, Server server) {
            return string.Format("http://{0}/q?s={1}", ServerHosts.Host(server), Uri.EscapeDataString(id));
        }

        public static string HeadlinesYahooPageUrl(string id, Server server) {
            return string.Format("http://{0}/q/h?s={1}", ServerHosts.Host(server), Uri.EscapeDataString(id));
        }

        /// <summary>
        /// Quotes of the ids with the given fields; Result is empty, never null, on a failure.
        /// </summary>
        public QuotesResponse Download(IEnumerable<YID> ids, IEnumerable<QuoteProperty> properties, Server server) {
            return DownloadQuotes(ids.Select(id => id.QueryID), properties, server);
        }

        public QuotesResponse Download(string id, IEnumerable<QuoteProperty> properties, Server server) {
            return DownloadQuotes(new[] { id }, properties, server);
        }

        QuotesResponse DownloadQuotes(IEnumerable<string> ids, IEnumerable<QuoteProperty> properties, Server server) {
            QuoteProperty[] fields = properties.ToArray();
            // QuotesUrl may hold {0}, the host of the regional site.
            string url = string.Format(Properties.Settings.Default.QuotesUrl, ServerHosts.Host(server))
                + "?s=" + string.Join("+", ids.Select(Uri.EscapeDataString))
                + "&f=" + string.Concat(fields.Select(f => _fields[(int)f])) + "&e=.csv";
            Exception error;
            QuoteData[] result = Download(url, data => Lines(data).Select(line => ReadQuote(SplitCsv(line), fields)).Where(q => q != null).ToArray(), out error);
            return new QuotesResponse(result ?? new QuoteData[0]);
        }

        /// <summary>
        /// An unknown symbol comes back with "N/A" in every field but the symbol: it gives null.
        /// </summary>
        static QuoteData ReadQuote(string[] values, QuoteProperty[] fields) {
            if (Enumerable.Range(0, Math.Min(values.Length, fields.Length)).All(i => fields[i] == QuoteProperty.Symbol || values[i].Trim() == "N/A"))
                return null;
            QuoteData quote = new QuoteData();
            for (int i = 0; i < values.Length && i < fields.Length; i++) {
                string value = values[i].Trim();
                if (value == "N/A" || value.Length == 0) continue;
                switch (fields[i]) {
                    case QuoteProperty.Symbol: quote.SetID(value); break;
                    case QuoteProperty.Name: quote.Name = value; break;
                    case QuoteProperty.Change: quote.Change = Number(value); break;
                    case QuoteProperty.ChangeInPercent: quote.ChangeInPercentOriginal = Number(value.TrimEnd('%')); break;
                    case QuoteProperty.Currency: quote.Currency = value; break;
                    case QuoteProperty.DaysHigh: quote.DaysHigh = Number(value); break;
                    case QuoteProperty.Open: quote.Open = Number(value); break;
                    case QuoteProperty.LastTradePriceOnly: quote.LastTradePriceOnly = Number(value); break;
                    case QuoteProperty.Volume: quote.Volume = long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture); break;
                    case QuoteProperty.LastTradeDate:
                        quote.LastTradeDate = DateTime.ParseExact(value, "M/d/yyyy", CultureInfo.InvariantCulture);
                        break;
                    case QuoteProperty.LastTradeTime:
                        quote.LastTradeTime = (quote.LastTradeDate ?? DateTime.Today)
                            .Add(DateTime.ParseExact(value.ToUpperInvariant(), "h:mmtt", CultureInfo.InvariantCulture).TimeOfDay);
                        break;
                }
            }
            return quote;
        }

        static double Number(string value) {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Bars of id from fromDate to toDate, oldest first, with the name of id when it is a
        /// QuoteData. An answer with an error, or one that cannot be read, gives Err; no answer
        /// at all gives null (the failure is in CallResults).
        /// </summary>
        public HistQuotesResponse Download(IID id, DateTime fromDate, DateTime toDate, HistQuotesInterval interval) {
            QuoteData quote = id as QuoteData;
            string name = quote != null && quote.Name != null ? quote.Name : string.Empty;
            string url = string.Format(CultureInfo.InvariantCulture, "{0}?s={1}&a={2}&b={3}&c={4}&d={5}&e={6}&f={7}&g={8}&ignore=.csv",
                Properties.Settings.Default.HistQuotesUrl, Uri.EscapeDataString(id.ID),
                fromDate.Month - 1, fromDate.Day, fromDate.Year, toDate.Month - 1, toDate.Day, toDate.Year,
                interval.ToString().Substring(0, 1).ToLowerInvariant());
            Exception error;
            HistQuoteData[] result = Download(url, data => Lines(data).Skip(1)
                .Select(line => ReadBar(SplitCsv(line), id.ID, name, interval)).OrderBy(b => b.TradingDate).ToArray(), out error);
            WebException webError = error as WebException;
            if (webError != null && webError.Response == null) return null;
            return new HistQuotesResponse(result ?? new HistQuoteData[0], error);
        }

        /// <summary>
        /// A line "Date,Open,High,Low,Close,Volume,Adj Close".
        /// </summary>
        static HistQuoteData ReadBar(string[] values, string id, string name, HistQuotesInterval interval) {
            HistQuoteData bar = new HistQuoteData {
                Name = name,
                Interval = interval.ToString(),
                TradingDate = DateTime.ParseExact(values[0], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                Open = Number(values[1]),
                High = Number(values[2]),
                Low = Number(values[3]),
                Close = Number(values[4]),
                Volume = long.Parse(values[5], NumberStyles.Integer, CultureInfo.InvariantCulture)
            };
            bar.SetID(id);
            return bar;
        }
    }
}
