namespace TALRETRA.YahooHelper {
    /// <summary>
    /// The regional sites and sources of quotes and charts.
    /// </summary>
    public enum Server {
        Usa,
        Europe,
        Spain,
        Frankfurt,
        Zurich,
        Bombay,
        FTSEIndices,
        YahooDb,
        Utress,
        GoogleFinance
    }

    internal static class ServerHosts {
        /// <summary>
        /// Host of the regional site, e.g. "it.finance.yahoo.com"; the sources that are not a
        /// regional site use the main one.
        /// </summary>
        internal static string Host(Server server) {
            switch (server) {
                case Server.Europe:
                case Server.FTSEIndices: return "uk.finance.yahoo.com";
                case Server.Spain: return "es.finance.yahoo.com";
                case Server.Frankfurt: return "de.finance.yahoo.com";
                case Server.Zurich: return "ch.finance.yahoo.com";
                case Server.Bombay: return "in.finance.yahoo.com";
                default: return "finance.yahoo.com";
            }
        }
    }
}
