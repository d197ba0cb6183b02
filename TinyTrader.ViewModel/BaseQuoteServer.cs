/*
 * Wraps one Server value together with lazily created downloaders for quotes, currencies and
 * historic quotes, each wired to the shared BaseServerMaster.RispostaDownloaded handler when first
 * built. Only the quotes downloader and the page URL helpers depend on the Server value; the other
 * two are created without it. AvailableServers builds one instance per Server value except
 * FTSEIndices on first read and caches the list, so each listed server keeps its downloaders for
 * as long as the list lives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Finance;
using TALRETRA.YahooHelper.Finance.API;
using TALRETRA.YahooHelper.Finance.Support;

namespace TinyTrader.ViewModel
{
    public class BaseQuoteServer : BaseServerMaster
    {
        #region "Variables"

        private Server _server;
        private QuotesDownload _downloader;
        private CurrencyDownload _currencyDownloader;
        private HistQuotesDownload _histQuotesDownloader;
        /// <summary>
        /// Static cache for AvailableServers; null until first read.
        /// </summary>
        private static List<BaseQuoteServer> _availableServers;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="server"></param>
        private BaseQuoteServer(Server server)
        {
            Server = server;
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Server
        /// </summary>
        public Server Server
        {
            get { return _server; }
            private set
            {
                // Drops the quotes downloader when the server changes, so the next Downloader read
                // builds one for the new value; the setter is private and only the constructor
                // calls it.
                if (value != _server) _downloader = null;
                _server = value;
            }
        }

        /// <summary>
        /// Downloader
        /// </summary>
        public QuotesDownload Downloader
        {
            get
            {
                if (_downloader == null)
                {
                    // Created with the current Server and subscribed once, here, so the handler is
                    // not attached twice to the same instance.
                    _downloader = new QuotesDownload(Server);
                    _downloader.Downloaded += BaseServerMaster.RispostaDownloaded;
                }
                return _downloader;
            }
        }

        /// <summary>
        /// Currency Downloader
        /// </summary>
        public CurrencyDownload CurrencyDownloader
        {
            get
            {
                if (_currencyDownloader == null)
                {
                    // Unlike Downloader, this does not depend on Server and is never reset.
                    _currencyDownloader = new CurrencyDownload();
                    _currencyDownloader.Downloaded += BaseServerMaster.RispostaDownloaded;
                }
                return _currencyDownloader;
            }
        }

        /// <summary>
        /// Historic quotes downloader
        /// </summary>
        public HistQuotesDownload HistQuotesDownloader
        {
            get
            {
                if (_histQuotesDownloader == null)
                {
                    // Same pattern: created on first read and subscribed to the shared handler.
                    _histQuotesDownloader = new HistQuotesDownload();
                    _histQuotesDownloader.Downloaded += BaseServerMaster.RispostaDownloaded;
                }
                return _histQuotesDownloader;
            }
        }

        /// <summary>
        /// Gets the yahoo page from the ID and server
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string MainYahooPageUrl(string id)
        {
            // Delegates to the static QuotesDownload helper, passing this instance's Server.
            return QuotesDownload.MainYahooPageUrl(id, Server);
        }

        /// <summary>
        /// Gets the yahoo page from the ID and server
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string HeadlinesYahooPageUrl(string id)
        {
            return QuotesDownload.HeadlinesYahooPageUrl(id, Server);
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            return Server.ToTrimmedString();
        }

        #endregion

        #region "Static Properties"

        public static List<BaseQuoteServer> AvailableServers
        {
            get
            {
                if (_availableServers == null)
                {
                    // FTSEIndices is filtered out, so it never appears in the list; the rest
                    // follow the order Enum.GetValues gives.
                    _availableServers = System.Enum.GetValues(typeof(Server)).OfType<Server>().Where(server => server != Server.FTSEIndices)
                        .Select(server => new BaseQuoteServer(server)).ToList();
                }
                return _availableServers;
            }
        }

        #endregion
    }
}
