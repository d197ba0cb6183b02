using System.ComponentModel;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using TinyTrader.Model;
using TinyTrader.ViewModel.Messages;

namespace TinyTrader.View
{
    public partial class PortfolioDetailDialog : INotifyPropertyChanged
    {
        private PortfolioDetail _portfolioDetail;

        /// <summary>
        /// Each open dialog registers itself for CloseDialogMessage, which EditPortfolioDetail
        /// sends. DialogResult is set to true before Close, so the Closing handler treats this as
        /// a confirmed edit.
        /// </summary>
        public PortfolioDetailDialog()
        {
            InitializeComponent();
            Closing += PortfolioDetailDialogClosing;
            Messenger.Default.Register<CloseDialogMessage>(this, msg => {
                                                                                DialogResult = true;
                                                                                Close();
                                                                            });
        }

        /// <summary>
        /// Unregistering every message for this dialog stops a later CloseDialogMessage from
        /// reaching a dialog that is already closed.
        /// </summary>
        private void PortfolioDetailDialogClosing(object sender, CancelEventArgs e)
        {
            // On OK the edited data stays; any other close restores the stored portfolios.
            Messenger.Default.Unregister(this);
            // A null DialogResult, as from the title-bar close button, counts as a cancel.
            if (!DialogResult.GetValueOrDefault())
            {
                Messenger.Default.Send(new ResetPortfoliosMessage());
            }
        }

        public PortfolioDetail PortfolioDetail
        {
            get { return _portfolioDetail; }
            set { _portfolioDetail = value;
                  if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("PortfolioDetail")); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
