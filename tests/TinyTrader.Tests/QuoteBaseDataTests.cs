/*
 * Checks how QuoteBaseData derives its previous close and percent change from the last price and
 * change, and what CopyData takes from another quote.
 */
using TALRETRA.YahooHelper.Finance.Finance;
using Xunit;

namespace TinyTrader.Tests
{
    public class QuoteBaseDataTests
    {
        [Fact]
        public void PreviousCloseAndPercentChangeComeFromPriceAndChange()
        {
            // Previous close is 105 − 5 = 100, the ratio is 5 / 100 = 0.05 and its percent form is
            // 5; the third Assert.Equal argument compares to six decimals.
            var quote = new QuoteBaseData("ENI.MI") { LastTradePriceOnly = 105, Change = 5 };

            Assert.Equal(100, quote.PreviousClose, 6);
            Assert.Equal(0.05, quote.ChangeInPercent, 6);
            Assert.Equal(5, quote.ChangeInPercent100, 6);
        }

        [Fact]
        public void ZeroPreviousCloseGivesZeroPercent()
        {
            // Price 5 minus change 5 leaves a previous close of 0, and the percent is expected as
            // 0 instead of a division result.
            var quote = new QuoteBaseData("X") { LastTradePriceOnly = 5, Change = 5 };

            Assert.Equal(0.0, quote.ChangeInPercent);
        }

        [Fact]
        public void CopyDataTakesPricesAndIdButNotCurrency()
        {
            var source = new QuoteBaseData("NEW") { LastTradePriceOnly = 10, Change = 1, Open = 9, DaysHigh = 11, DaysLow = 8, Volume = 100, Currency = "USD" };
            var target = new QuoteBaseData("OLD") { Currency = "EUR" };

            target.CopyData(source);
            // A null source is expected to change nothing that the first call copied.
            target.CopyData(null);

            Assert.Equal("NEW", target.ID);
            Assert.Equal(10, target.LastTradePriceOnly);
            Assert.Equal(9, target.Open);
            Assert.Equal(100, target.Volume);
            Assert.Equal("EUR", target.Currency);
        }
    }
}
