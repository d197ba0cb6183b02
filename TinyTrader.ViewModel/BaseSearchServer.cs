/*
 * Wraps each IDSearchServer enum value in a selectable object that lazily creates and caches the
 * downloaders for ID searches. Two downloaders are kept: one built for the selected server, and
 * one from the NonAPI namespace that takes no server. Both forward their Downloaded events to
 * RispostaDownloaded, inherited from BaseServerMaster, which broadcasts the connection info
 * through the MVVM Light messenger. Because the constructor is private, instances come only from
 * the cached AvailableServers list.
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
    public class BaseSearchServer : BaseServerMaster
    {
        #region Private fields
        IDSearchServer _server;
        IDSearchDownload _downloader;
        TALRETRA.YahooHelper.Finance.NonAPI.IDSearchDownload _alternativeDownloader;
        #endregion

        #region Ctor
        BaseSearchServer(IDSearchServer server)
        {
            Server = server;
        }
        #endregion

        #region Properties
        public IDSearchServer Server
        {
            get { return _server; }
            private set
            {
                // A change of server drops the cached downloader, so the next read of Downloader
                // builds one bound to the new server. The alternative downloader is not tied to a
                // server and is kept.
                if (value != _server) _downloader = null;

                _server = value;
            }
        }

        public IDSearchDownload Downloader
        {
            get
            {
                if (_downloader == null)
                {
                    _downloader = new IDSearchDownload(Server);
                    // The handler is attached only when the downloader is created, so each
                    // downloader instance is subscribed once.
                    _downloader.Downloaded += RispostaDownloaded;
                }
                return _downloader;
            }
        }

        public TALRETRA.YahooHelper.Finance.NonAPI.IDSearchDownload AlternativeDownloader
        {
            get
            {
                if (_alternativeDownloader == null)
                {
                    _alternativeDownloader = new TALRETRA.YahooHelper.Finance.NonAPI.IDSearchDownload();
                    // This downloader shares the same handler, so its results reach messenger
                    // recipients in the same form as the main downloader's.
                    _alternativeDownloader.Downloaded += RispostaDownloaded;
                }
                return _alternativeDownloader;
            }
        }
        #endregion

        #region Public methods
        public override string ToString()
        {
            return Server.ToTrimmedString();
        }

        private static List<BaseSearchServer> _availableServers;

        public static List<BaseSearchServer> AvailableServers
        {
            get
            {
                // One wrapper per enum value is built on first read and cached, so every caller
                // sees the same instances and their cached downloaders.
                return _availableServers ?? (_availableServers = Enum.GetValues(typeof(IDSearchServer)).Cast<IDSearchServer>().Select(server => new BaseSearchServer(server)).ToList());
            }
        } 
        #endregion
    }
}
