using TALRETRA.YahooHelper.Base;

namespace TALRETRA.YahooHelper.Finance.NonAPI {
    /// <summary>
    /// The alternative symbol search. The search goes through Finance.API.IDSearchDownload;
    /// nothing searches through this one, whose callers only subscribe to Downloaded.
    /// </summary>
    public class IDSearchDownload : DownloadBase {
    }
}
