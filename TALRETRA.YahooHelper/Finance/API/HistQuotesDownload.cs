using TALRETRA.YahooHelper.Base;

namespace TALRETRA.YahooHelper.Finance.API {
    /// <summary>
    /// Historical bars are downloaded through QuotesDownload.Download(IID, ...); nothing
    /// downloads through this one, whose callers only subscribe to Downloaded.
    /// </summary>
    public class HistQuotesDownload : DownloadBase {
    }
}
