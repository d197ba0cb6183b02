using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using TALRETRA.YahooHelper.Base;
using TALRETRA.YahooHelper.Finance.Support;

namespace TALRETRA.YahooHelper.Finance.API {
    /// <summary>
    /// Symbol search: the suggestions of the service for a text, in the region of the server.
    /// </summary>
    public class IDSearchDownload : DownloadBase {

        /// <summary>
        /// Region and language of the suggestions, by IDSearchServer.
        /// </summary>
        static readonly string[] _regions = { "US", "US", "UK", "IT", "DE", "ES" };
        static readonly string[] _languages = { "en-US", "en-US", "en-GB", "it-IT", "de-DE", "es-ES" };

        readonly IDSearchServer _server;

        public IDSearchDownload(IDSearchServer server) {
            _server = server;
        }

        /// <summary>
        /// The symbols whose ticker or name matches text; empty, never null, on a failure.
        /// </summary>
        public YID[] Download(string text) {
            string url = string.Format("{0}?query={1}&region={2}&lang={3}&callback=YAHOO.Finance.SymbolSuggest.ssCallback",
                Properties.Settings.Default.IDSearchUrl, Uri.EscapeDataString(text), _regions[(int)_server], _languages[(int)_server]);
            Exception error;
            return Download(url, ReadResults, out error) ?? new YID[0];
        }

        /// <summary>
        /// The answer is JSONP: ssCallback({"ResultSet":{"Query":..,"Result":[{"symbol":..,"name":..,"exch":..,"type":..},..]}}).
        /// </summary>
        static YID[] ReadResults(byte[] data) {
            string text = Encoding.UTF8.GetString(data);
            int start = text.IndexOf('('), end = text.LastIndexOf(')');
            Dictionary<string, object> answer = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(text.Substring(start + 1, end - start - 1));
            Dictionary<string, object> resultSet = (Dictionary<string, object>)answer["ResultSet"];
            return ((object[])resultSet["Result"]).Cast<Dictionary<string, object>>()
                .Select(r => YID.GetNew((string)r["symbol"], SecurityType((string)r["type"]), (string)r["name"], (string)r["exch"], false))
                .ToArray();
        }

        static FinancialSecurityType SecurityType(string type) {
            switch (type) {
                case "S": return FinancialSecurityType.Stock;
                case "I": return FinancialSecurityType.Index;
                case "F": return FinancialSecurityType.Fund;
                case "E": return FinancialSecurityType.ETF;
                case "CUR": return FinancialSecurityType.Currency;
                default: return FinancialSecurityType.Unknown;
            }
        }
    }
}
