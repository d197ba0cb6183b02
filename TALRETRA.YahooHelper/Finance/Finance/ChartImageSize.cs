/*
 * Three chart image sizes, Small through Large, numbered 0 to 2.
 */
namespace TALRETRA.YahooHelper.Finance.Finance {
    public enum ChartImageSize {
        Small,
        Medium,
        Large
    }
}
