/*
 * Holds a currency pair and its rate, notifying listeners when Rate is set and deriving a quote
 * symbol from the pair.
 */
using System;
using System.ComponentModel;

namespace TinyTrader.ViewModel
{
    public class BaseExchangeRate : INotifyPropertyChanged
    {
        private readonly String _currencyFrom;
        private readonly String _currencyTo;
        private double _rate;

        public BaseExchangeRate(String currencyFrom, String currencyTo)
        {
            // A new pair reports 0 until a rate is assigned.
            _rate = 0;
            _currencyFrom = currencyFrom;
            _currencyTo = currencyTo;
        }

        public String CurrencyFrom
        {
            get
            {
                return _currencyFrom;
            }
        }
        public String CurrencyTo
        {
            get
            {
                return _currencyTo;
            }
        }
        public double Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                _rate = value;
                // Raised on every assignment, even when the value is unchanged.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Rate"));
            }
        }
        public override string ToString()
        {
            // Example: from "EUR", to "USD", rate 1234.5 gives "EUR->USD = 1,234.5000"; the
            // separators follow the current culture.
            return String.Format("{0}->{1} = {2}", this.CurrencyFrom, this.CurrencyTo, this.Rate.ToString("#,##0.0000"));
        }

        public String YahooID
        {
            get
            {
                // For "EUR" and "USD" this gives "EURUSD=X".
                return this.CurrencyFrom + this.CurrencyTo + "=X";
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
