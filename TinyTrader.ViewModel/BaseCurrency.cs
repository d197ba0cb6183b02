/*
 * Makes the Currency enum available as a list of display objects, each holding one value and
 * rendering it with ToTrimmedString. The list is created lazily on the first read of
 * AvailableCurrencies and then reused, so the wrappers keep their identity across reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Finance;

namespace TinyTrader.ViewModel
{
    /// <summary>
    /// Base currency
    /// </summary>
    public class BaseCurrency
    {
        #region Variable

        /// <summary>
        /// Cache for AvailableCurrencies; null until first accessed.
        /// </summary>
        private static List<BaseCurrency> _availableCurrencies;

        #endregion

        private BaseCurrency(Currency currency)
        {
            Currency = currency;
        }

        #region "Properties"

        private Currency _currency;

        public Currency Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            return Currency.ToTrimmedString();
        }

        #endregion

        #region "Static Properties"

        public static List<BaseCurrency> AvailableCurrencies
        {
            get
            {
                if (_availableCurrencies == null)
                {
                    // Projects every Currency value, ordered by underlying value, into a new
                    // wrapper, then materialises the list once.
                    _availableCurrencies = System.Enum.GetValues(typeof(Currency)).Cast<Currency>().Select(currency => new BaseCurrency(currency)).ToList();
                }
                return _availableCurrencies;
            }
        }

        #endregion
    }
}
