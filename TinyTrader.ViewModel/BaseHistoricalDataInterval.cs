/*
 * Wraps each value of the HistQuotesInterval enum in an object whose display text is the trimmed
 * enum name. It also exposes one lazily built list of those wrappers, shared by all callers. The
 * constructor has no access modifier and so is private, which means instances come only from that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Finance;

namespace TinyTrader.ViewModel
{
    public class BaseHistoricalDataInterval
    {
        #region Properties
        public HistQuotesInterval HistQuotesInterval { get; set; }
        #endregion

        #region Ctor
        BaseHistoricalDataInterval(HistQuotesInterval historicalDataInterval)
        {
            HistQuotesInterval = historicalDataInterval;
        }
        #endregion

        #region Public methods
        public override string ToString()
        {
            return HistQuotesInterval.ToTrimmedString();
        }

        private static List<BaseHistoricalDataInterval> _availableHistoricalDataInterval;

        public static List<BaseHistoricalDataInterval> AvailableHistoricalDataInterval
        {
            get
            {
                // The list is built on first read from every enum value, in declaration order, and
                // cached in the static field. Later reads return the same list instance.
                return _availableHistoricalDataInterval ?? (_availableHistoricalDataInterval = Enum.GetValues(typeof(HistQuotesInterval)).Cast<HistQuotesInterval>().Select(interval => new BaseHistoricalDataInterval(interval)).ToList());
            }
        } 
        #endregion
    }
}
