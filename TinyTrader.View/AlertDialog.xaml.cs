/*
 * A dialog window that exposes Symbol, Price, Quantity and Alert as properties that raise
 * PropertyChanged, for binding. It closes itself with a true result when a CloseDialogMessage
 * arrives on the default messenger. On closing, it stops listening to the messenger and, unless
 * the result is true, broadcasts a ResetAlertsMessage so listeners can restore earlier alert data.
 */
using System.ComponentModel;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using TinyTrader.Model;
using TinyTrader.ViewModel.Messages;

namespace TinyTrader.View
{
    public partial class AlertDialog : INotifyPropertyChanged
    {
        private string _symbol;
        private double _price;
        private double _quantity;
        private Alert _alert;

        public AlertDialog()
        {
            InitializeComponent();
            Closing += AlertDialogClosing;
            // DialogResult is set before Close so the Closing handler sees true and skips the
            // reset; every AlertDialog registered at that moment reacts to the same message.
            Messenger.Default.Register<CloseDialogMessage>(this, msg => {
                                                                                DialogResult = true;
                                                                                Close();
                                                                            });
        }

        private void AlertDialogClosing(object sender, CancelEventArgs e)
        {
            // Se il use clicca su OK lascio i dati inalterati, altrimenti ripristino vecchi dati
            Messenger.Default.Unregister(this);
            // Unregistering first stops a closed dialog from reacting to later
            // CloseDialogMessages. GetValueOrDefault turns a null DialogResult, as when the window
            // is closed without a result, into false, so that case also sends the reset.
            if (!DialogResult.GetValueOrDefault())
            {
                Messenger.Default.Send(new ResetAlertsMessage());
            }
        }

        /// <summary>
        /// Each setter raises PropertyChanged even when the new value equals the old one.
        /// </summary>
        public string Symbol
        {
            get { return _symbol; }
            set { _symbol = value;
                  if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Symbol")); }
        }

        public double Price
        {
            get { return _price; }
            set { _price = value;
                  if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Price")); }
        }

        public double Quantity
        {
            get { return _quantity; }
            set { _quantity = value;
                  if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Quantity")); }
        }

        public Alert Alert
        {
            get { return _alert; }
            set { _alert = value;
                  if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Alert")); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
