using System;
using System.Net;

namespace TALRETRA.YahooHelper {
    /// <summary>
    /// The last failures of the downloads, for callers that get no answer to look at.
    /// </summary>
    public static class CallResults {

        /// <summary>
        /// Last failure that is not a network one (e.g. an answer that could not be read); null if none.
        /// </summary>
        public static Exception LastFaultException { get; private set; }

        /// <summary>
        /// Last network failure (WebException); null if none.
        /// </summary>
        public static Exception LastNetException { get; private set; }

        internal static void Add(Exception exception) {
            if (exception is WebException)
                LastNetException = exception;
            else
                LastFaultException = exception;
        }
    }
}
