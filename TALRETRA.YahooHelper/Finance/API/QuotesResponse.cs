using TALRETRA.YahooHelper.Finance.Finance;

namespace TALRETRA.YahooHelper.Finance.API {
    /// <summary>
    /// Answer of a quotes download: one QuoteData per symbol the service knew.
    /// </summary>
    public class QuotesResponse {

        internal QuotesResponse(QuoteData[] result) {
            Result = result;
        }

        public QuoteData[] Result { get; private set; }
    }
}
