using System;
using TALRETRA.YahooHelper.Finance.Finance;

namespace TALRETRA.YahooHelper.Finance.API {
    /// <summary>
    /// Answer of a historical download: the bars, or Err when the service answered with an error.
    /// </summary>
    public class HistQuotesResponse {

        internal HistQuotesResponse(HistQuoteData[] result, Exception err) {
            Result = result;
            Err = err;
        }

        public Exception Err { get; private set; }

        public HistQuoteData[] Result { get; private set; }
    }
}
