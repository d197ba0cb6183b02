namespace TALRETRA.YahooHelper.Finance {
    /// <summary>
    /// Currencies, by their ISO 4217 code (pairs such as "EURUSD=X" are built from the names).
    /// </summary>
    public enum Currency {
        EUR,
        USD,
        GBP,
        CHF,
        JPY,
        CAD,
        AUD,
        SEK,
        NOK,
        DKK,
        INR
    }

    public enum ChartScale {
        Linear,
        Logarithmic
    }

    public enum ChartType {
        Line,
        Bars,
        Candle
    }

    public enum ChartTimeSpan {
        OneDay,
        FiveDays,
        ThreeMonths,
        SixMonths,
        OneYear,
        TwoYears,
        FiveYears,
        Max
    }

    public enum MovingAverageInterval {
        FiveDays,
        TenDays,
        TwentyDays,
        FiftyDays,
        OneHundredDays,
        TwoHundredDays
    }

    public enum TechnicalIndicator {
        Volume,
        MACD,
        RSI,
        SlowStochastic,
        FastStochastic,
        WilliamsPercentRange,
        MoneyFlowIndex
    }

    /// <summary>
    /// Interval of the historical bars; the first letter is the MetaStock period.
    /// </summary>
    public enum HistQuotesInterval {
        Dayly,
        Weekly,
        Monthly
    }

    /// <summary>
    /// Type of a security; the numbers are saved in the watch lists, so they stay as they are.
    /// </summary>
    public enum FinancialSecurityType {
        Unknown = 0,
        Stock = 1,
        Index = 2,
        USEquityIndex = 3,
        Fund = 4,
        ETF = 5,
        Currency = 6
    }

    /// <summary>
    /// Back ends of the symbol search (the region of the suggestions).
    /// </summary>
    public enum IDSearchServer {
        Utress,
        Usa,
        Europe,
        Italy,
        Germany,
        Spain
    }

    /// <summary>
    /// Fields of a quote; each is one field letter of the quotes CSV.
    /// </summary>
    public enum QuoteProperty {
        Symbol,
        Name,
        Change,
        Change_ChangeInPercent,
        ChangeInPercent,
        Currency,
        DaysHigh,
        LastTradeDate,
        LastTradeTime,
        Open,
        PreviousClose,
        Volume,
        LastTradePriceOnly,
        HighLimit,
        LowLimit,
        StockExchange
    }
}
