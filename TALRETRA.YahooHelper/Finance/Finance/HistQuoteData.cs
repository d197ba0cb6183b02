using System;

namespace TALRETRA.YahooHelper.Finance.Finance {
    /// <summary>
    /// One historical bar of a symbol.
    /// </summary>
    public class HistQuoteData : ISettableID, IID {

        public string ID { get { return _id; } }

        string _id = string.Empty;
        public void SetID(string id) { _id = id; }

        public string Name { get; set; }

        /// <summary>
        /// Interval name, e.g. "Dayly": its first letter is the MetaStock period.
        /// </summary>
        public string Interval { get; set; }

        public DateTime TradingDate { get; set; }
        public double Open { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Close { get; set; }
        public long Volume { get; set; }
    }
}
