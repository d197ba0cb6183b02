using System.ComponentModel;

namespace TALRETRA.YahooHelper.Finance.Support {
    /// <summary>
    /// An entry of the watch list: a symbol (a ticker or a pair such as "EURUSD=X"), its name,
    /// its type and its last change.
    /// </summary>
    public class YID : IID, INotifyPropertyChanged {

        public YID(string id) {
            _id = id;
        }

        /// <summary>
        /// An index gives a YIndexID, which can also ask for its components.
        /// </summary>
        public static YID GetNew(string id, FinancialSecurityType type, string name, string exchange, bool downloadComponents) {
            YID result = type == FinancialSecurityType.Index || type == FinancialSecurityType.USEquityIndex
                ? new YIndexID(id, downloadComponents)
                : new YID(id);
            result.Type = type;
            result.Name = name;
            return result;
        }

        readonly string _id;
        public string ID { get { return _id; } }

        /// <summary>
        /// The plain symbol.
        /// </summary>
        public string DisplayID { get { return _id; } }

        /// <summary>
        /// Identity of the entry in the watch list.
        /// </summary>
        public string Symbol { get { return _id; } }

        public FinancialSecurityType Type { get; private set; }

        public virtual bool DownloadComponents { get { return false; } }

        /// <summary>
        /// What the quotes download asks for.
        /// </summary>
        internal virtual string QueryID { get { return _id; } }

        private string _name;
        public string Name {
            get { return _name; }
            set {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private double _changeInPercent100;
        public double ChangeInPercent100 {
            get { return _changeInPercent100; }
            set {
                _changeInPercent100 = value;
                OnPropertyChanged("ChangeInPercent100");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// An index: with DownloadComponents the quotes download asks for its components ("@" + symbol).
    /// </summary>
    public class YIndexID : YID {

        public YIndexID(string id, bool downloadComponents) : base(id) {
            _downloadComponents = downloadComponents;
        }

        readonly bool _downloadComponents;
        public override bool DownloadComponents { get { return _downloadComponents; } }

        internal override string QueryID { get { return DownloadComponents ? "@" + ID : ID; } }
    }
}
