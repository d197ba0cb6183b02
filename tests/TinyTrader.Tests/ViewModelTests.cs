using System;
using System.Collections.Generic;
using System.Linq;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Finance;
using TinyTrader.ViewModel;
using TinyTrader.ViewModel.Messages;
using Xunit;

namespace TinyTrader.Tests
{
    public class ViewModelTests
    {
        [Theory]
        [InlineData("1.10.0", "1.9.4", true)]    // parts compare as numbers, not text
        [InlineData(" 1.9.5 ", "1.9.4", true)]   // trimmed first
        [InlineData("1.9.4", "1.9.4", false)]
        [InlineData("1.8.9", "1.9.4", false)]    // an older release is no update
        [InlineData("2.0", "1.9.4", true)]       // not three parts: any difference counts
        [InlineData("", "1.9.4", false)]         // a missing version never reports an update
        public void NewVersionAvailableComparesTheThreeParts(string latest, string current, bool expected)
        {
            Assert.Equal(expected, new LatestVersionMessage(latest, current, "msg").NewVersionAvailable);
        }

        [Fact]
        public void OptionWrappersListTheirValuesAndComeBackFromTheSettingString()
        {
            AssertRoundTrip(BaseChartScale.AvailableChartScales, typeof(ChartScale));
            AssertRoundTrip(BaseChartTechnicalIndicator.AvailableChartTechnicalIndicators, typeof(TechnicalIndicator));
            AssertRoundTrip(BaseChartMovingAverage.AvailableChartMovingAverages, typeof(MovingAverageInterval));
            AssertRoundTrip(BaseChartImageSize.AvailableChartImageSizes, typeof(TALRETRA.YahooHelper.Finance.Finance.ChartImageSize));
            AssertRoundTrip(BaseCurrency.AvailableCurrencies, typeof(Currency));
            AssertRoundTrip(BaseHistoricalDataInterval.AvailableHistoricalDataInterval, typeof(HistQuotesInterval));
            AssertRoundTrip(BaseSecurityType.AvailableSecurityTypes, typeof(FinancialSecurityType));
            AssertRoundTrip(BaseSearchServer.AvailableServers, typeof(IDSearchServer));

            // The quote servers leave out FTSEIndices.
            Assert.DoesNotContain(BaseQuoteServer.AvailableServers, s => s.Server == Server.FTSEIndices);
            Assert.Equal(Enum.GetValues(typeof(Server)).Length - 1, BaseQuoteServer.AvailableServers.Count);
        }

        // One wrapper per enum value, shown by the value's name; the name (stored alone or in a
        // comma-joined list) finds the same wrapper again.
        private static void AssertRoundTrip<T>(List<T> wrappers, Type enumType)
        {
            Assert.Equal(Enum.GetNames(enumType), wrappers.Select(w => w.ToString()));
            string setting = string.Join(",", wrappers.Select(w => w.ToString()));
            Assert.Equal(wrappers, setting.Split(',').Select(s => wrappers.First(w => w.ToString() == s)));
        }
    }
}
