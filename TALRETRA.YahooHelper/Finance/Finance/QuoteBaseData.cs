using System;
using System.ComponentModel;

namespace TALRETRA.YahooHelper.Finance.Finance {
    /// <summary>
    /// Stores basic information of a Quote.
    /// </summary>
    public class QuoteBaseData : ISettableID, IID, INotifyPropertyChanged {

        public QuoteBaseData() { }
        public QuoteBaseData(string id) {
            SetID(id);
        }

        /// <summary>
        /// Holds, by index, LastTradePriceOnly, Change, Open, DaysHigh and DaysLow. All start at 0.
        /// </summary>
        readonly double[] _baseValues = new double[5];

        /// <summary>
        /// Last trade price
        /// </summary>
        public double LastTradePriceOnly {
            get { return _baseValues[0]; }
            set { _baseValues[0] = value; }
        }

        private string _currency;
        /// <summary>
        /// Currency
        /// in which financial values are displayed
        /// </summary>
        public string Currency {
            get { return _currency; }
            // Only Currency notifies listeners, and it does so on every set, even when the value
            // is the same.
            set {
                _currency = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Currency"));
            }
        }

        /// <summary>
        /// Difference between previous day's stock closing price and current day's stock closing price
        /// </summary>
        public double Change {
            get { return _baseValues[1]; }
            set { _baseValues[1] = value; }
        }

        /// <summary>
        /// The day before's closing stock price
        /// </summary>
        public double PreviousClose { get { return LastTradePriceOnly - Change; } }

        /// <summary>
        /// Derived as a fraction, e.g. price 105 and change 5 give previous close 100 and 0.05.
        /// </summary>
        public double ChangeInPercent {
            get {
                // Guards against dividing by a previous close of zero or near zero, such as an
                // unfilled quote. In that case this returns 0 rather than infinity or NaN.
                if (Math.Abs(PreviousClose - 0.0) > 0.000001)
                    return Change / PreviousClose;
                else
                    return 0.0;
            }
        }

        /// <summary>
        /// Same value scaled for display, e.g. 0.05 becomes 5.
        /// </summary>
        public double ChangeInPercent100 {
            get {
                return ChangeInPercent * 100;
            }
        }
        public double ChangeInPercentOriginal { get; set; }

        /// <summary>
        /// Opening price for the day
        /// </summary>
        public double Open {
            get { return _baseValues[2]; }
            set { _baseValues[2] = value; }
        }
        public double DaysHigh {
            get { return _baseValues[3]; }
            set { _baseValues[3] = value; }
        }
        public double DaysLow {
            get { return _baseValues[4]; }
            set { _baseValues[4] = value; }
        }

        /// <summary>
        ///  Volume
        ///  indicates how much of trade happened. Volume of trade is the total number 
        ///  of shares traded which indirectly indicates the liquidity of the stock.
        /// </summary>
        public long Volume { get; set; }

        public virtual DateTime? LastTradeDate { get; set; }
        public virtual DateTime? LastTradeTime { get; set; }

        public string ID { get { return _id; } }

        string _id = string.Empty;
        public void SetID(string id) { _id = id; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null argument leaves this quote unchanged. Currency and ChangeInPercentOriginal are
        /// not copied, so no PropertyChanged is raised here.
        /// </summary>
        public void CopyData(QuoteBaseData newValue) {
            if (newValue != null) {
                this.Change = newValue.Change;
                this.DaysHigh = newValue.DaysHigh;
                this.DaysLow = newValue.DaysLow;
                this.SetID(newValue.ID);
                this.LastTradeDate = newValue.LastTradeDate;
                this.LastTradePriceOnly = newValue.LastTradePriceOnly;
                this.LastTradeTime = newValue.LastTradeTime;
                this.Open = newValue.Open;
                this.Volume = newValue.Volume;
            }
        }

        /// <summary>
        /// Returns an empty string until an ID is set.
        /// </summary>
        public override string ToString() {
            return this.ID;
        }
    }
}
