using TALRETRA.YahooHelper.Base;

namespace TALRETRA.YahooHelper.Finance.API {
    /// <summary>
    /// Exchange rates are downloaded as quotes of "XXXYYY=X" pairs, through QuotesDownload;
    /// nothing downloads through this one, whose callers only subscribe to Downloaded.
    /// </summary>
    public class CurrencyDownload : DownloadBase {
    }
}
