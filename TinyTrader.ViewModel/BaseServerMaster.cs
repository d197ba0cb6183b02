/*
 * Holds the shared download-completion handler and the chart-server wrapper that uses it.
 * BaseServerMaster's single member forwards a finished download's ConnectionInfo to MVVM Light
 * messenger recipients, so view models get results without holding downloader references.
 * BaseChartServer pairs a Server enum value with a lazily built ChartDownload configured for that
 * server. It also exposes a cached list limited to seven servers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Base;
using TALRETRA.YahooHelper.Finance;
using TALRETRA.YahooHelper.Finance.API;
using GalaSoft.MvvmLight.Messaging;

namespace TinyTrader.ViewModel
{
    public class BaseServerMaster
    {
        #region Protected methods

        protected static void RispostaDownloaded(object sender, ConnectionInfoEventArg e)
        {
            // Sends the ConnectionInfo object itself rather than the event args, so recipients
            // register for that type.
            Messenger.Default.Send(e.ConnectionInfo);
        }

        #endregion
    }

    public class BaseChartServer : BaseServerMaster
    {
        #region Private fields
        Server _server;
        ChartDownload _downloader;
        #endregion

        #region Ctor
        BaseChartServer(Server server)
        {
            Server = server;
        }
        #endregion

        #region Properties
        public Server Server
        {
            get { return _server; }
            private set
            {
                // Resetting the downloader when the server changes makes the next read of
                // Downloader build one configured for the new value.
                if (value != _server) _downloader = null;

                _server = value;
            }
        }

        public ChartDownload Downloader
        {
            get
            {
                if (_downloader == null)
                {
                    // The nested initializer sets Server on the existing Options object instead of
                    // replacing Options.
                    _downloader = new ChartDownload { Options = { Server = Server } };
                    _downloader.Downloaded += RispostaDownloaded; 
                }
                return _downloader;
            }
        }
        #endregion

        #region Public methods
        public override string ToString()
        {
            return Server.ToTrimmedString();
        }

        private static List<BaseChartServer> _availableServers;

        public static List<BaseChartServer> AvailableServers
        {
            get
            {
                // Only enum values in this fixed set are kept, and they come out in enum
                // declaration order, not in the array's order. Any other Server value never
                // appears in the list.
                return _availableServers ??
                       (_availableServers =
                        Enum.GetValues(typeof(Server)).Cast<Server>().Where(
                            server => new[] { Server.Spain, Server.Europe, Server.Usa, Server.YahooDb, Server.Zurich, Server.Frankfurt, Server.Bombay }.Contains(server)
                            ).Select(server => new BaseChartServer(server)).ToList());
            }
        }
        #endregion
    }
}
