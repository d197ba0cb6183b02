/*
 * Builds the main view model's commands and implements the account, watch-list and search handlers
 * behind some of them. InitCommandsAndMessageRegistrations subscribes this instance to three
 * message types on the default Messenger and creates every RelayCommand property, pairing many
 * actions with a CanExecute predicate that reads the shared NotBusy flag, the trial status or the
 * current grid and portfolio selection. Many commands do no work themselves: they send a Uri,
 * DialogMessage, AboutBoxMessage or exception through the Messenger for a listener to show. The
 * account handlers query the web service with the stored user name and password, and a successful
 * machine-key registration saves an encrypted license key and raises change notifications for the
 * version-related properties.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows;
using System.Windows.Input;

using TinyTrader.ViewModel.Messages;

using TALRETRA.CustomControls.WPF.CustomWebBrowser;
using TALRETRA.YahooHelper.Finance.Support;

using GalaSoft.MvvmLight.Command;

using TALRETRA.Utilities;

using TinyTrader.Model;
using TALRETRA.YahooHelper.Finance;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.ObjectModel;
using TinyTrader.ViewModel.Properties;
using TinyTrader.ViewModel.TinyTraderServiceReference;

namespace TinyTrader.ViewModel
{
    public partial class MainViewModel : MasterVM
    {
        #region Commands

        public RelayCommand FeatureAvailableOnRegisteredVersionOnlyCommand { get; private set; }

        public RelayCommand AboutBoxCommand { get; private set; }
        public RelayCommand UpdateAllCommand { get; private set; }
        public RelayCommand GetLicenseCommand { get; private set; }
        public RelayCommand ExitCommand { get; private set; }
        public RelayCommand NewAccountCommand { get; private set; }
        public RelayCommand<string> SearchCommand { get; private set; }
        public RelayCommand<YID> AddToWatchListCommand { get; private set; }
        public RelayCommand<YID> RemoveFromWatchListCommand { get; private set; }
        public RelayCommand RemoveAllFromWatchListCommand { get; private set; }
        public RelayCommand SaveWatchListCommand { get; private set; }
        public RelayCommand CheckVersionCommand { get; private set; }
        public RelayCommand<TinyTrader.Model.WatchList> DeleteWatchListCommand { get; private set; }
        public RelayCommand ManuallyAddCommand { get; private set; }
        public RelayCommand SymbolDetailsCommand { get; private set; }
        public RelayCommand SymbolNewsCommand { get; private set; }
        public RelayCommand SymbolGoogleCommand { get; private set; }
        public RelayCommand AddToPortfolioCommand { get; private set; }
        public RelayCommand NavigateHomeCommand { get; private set; }
        public RelayCommand NavigateForumCommand { get; private set; }
        public RelayCommand NavigateStoreCommand { get; private set; }
        public RelayCommand NavigateNewsCommand { get; private set; }
        public RelayCommand NavigateGoogleCommand { get; private set; }
        public RelayCommand CompactDatabaseCommand { get; private set; }
        public RelayCommand AccountDetailsCommand { get; private set; }
        public RelayCommand HistoricalDataForSymbolCommand { get; private set; }
        public RelayCommand HistoricalDataForAllCommand { get; private set; }
        public RelayCommand ExportMetaStockCommand { get; private set; }
        public RelayCommand<Favorite> RemoveFromUrlFavoritesCommand { get; private set; }
        public RelayCommand DeletePortfolioCommand { get; private set; }
        public RelayCommand PrintPortfolioCommand { get; private set; }
        public RelayCommand ImportPortfoliosFromEzquoteCommand { get; private set; }
        public RelayCommand ImportPortfolioFromXMLCommand { get; private set; }
        public RelayCommand ImportPortfolioCommand { get; private set; }
        public RelayCommand ExportPortfolioCommand { get; private set; }
        public RelayCommand YahooServersCommand { get; private set; }
        public RelayCommand CalculatorCommand { get; private set; }
        public RelayCommand<PortfolioDetail> DeletePortfolioDetailCommand { get; private set; }
        public RelayCommand AddPortfolioCommand { get; private set; }
        public RelayCommand EditPortfolioCommand { get; private set; }
        public RelayCommand<PortfolioDetail> EditPortfolioDetailOpenPopUpCommand { get; private set; }
        public RelayCommand<PortfolioDetail> EditPortfolioDetailCommand { get; private set; }
        public RelayCommand<Alert> EditAlertOpenPopUpCommand { get; private set; }
        public RelayCommand<Alert> EditAlertCommand { get; private set; }
        public RelayCommand<Alert> DeleteAlertCommand { get; private set; }
        public RelayCommand<Alert> ToggleEnableAlertCommand { get; private set; }
        public RelayCommand<object> AddAlertCommand { get; private set; }

        #endregion

        /// <summary>
        /// Until this runs every command property is null, so a view bound earlier gets no command.
        /// The Register calls route Favorite, ResetPortfoliosMessage and ResetAlertsMessage sent on
        /// the default Messenger to AddToFavorites, ResetPortfolios and ResetAlerts.
        /// </summary>
        private void InitCommandsAndMessageRegistrations()
        {
            Messenger.Default.Register<Favorite>(this, AddToFavorites);
            Messenger.Default.Register<ResetPortfoliosMessage>(this, ResetPortfolios);
            Messenger.Default.Register<ResetAlertsMessage>(this, ResetAlerts);

            FeatureAvailableOnRegisteredVersionOnlyCommand = new RelayCommand(FeatureAvailableOnRegisteredVersionOnly);

            // The about box receives the trial state, its label, the data folder and the machine
            // id inside the message itself.
            AboutBoxCommand = new RelayCommand(() => Messenger.Default.Send(new AboutBoxMessage(TrialVersion, TrialVersionLabel, ApplicationDataFolder, MachineID)));
            UpdateAllCommand = new RelayCommand(UpdateAll, () => NotBusy);
            ExitCommand = new RelayCommand(() => Application.Current.MainWindow.Close());
            // Enabled only while the trial is active and nothing is busy.
            GetLicenseCommand = new RelayCommand(GetUserInfo, () => NotBusy && TrialVersion);
            // The Uri constructor throws UriFormatException if the stored setting is not a valid
            // absolute URI, and this happens only when the command runs.
            NewAccountCommand = new RelayCommand(() => Messenger.Default.Send<Uri>(new Uri(Properties.Settings.Default.TinyTraderRegisterNewUserUrl)), () => TrialVersion);
            
            SearchCommand = new RelayCommand<string>(PerformSearch);
            // A lambda is needed because AddToWatchList has an optional second parameter, so its
            // method group does not convert to Action<YID>; updateValues keeps its default of true
            // here.
            AddToWatchListCommand = new RelayCommand<YID>(p => AddToWatchList(p));
            // The predicate ignores its YID argument; only the busy flag decides.
            RemoveFromWatchListCommand = new RelayCommand<YID>(RemoveFromWatchList, yid => NotBusy);
            RemoveAllFromWatchListCommand = new RelayCommand(RemoveAllFromWatchList, () => NotBusy);
            SaveWatchListCommand = new RelayCommand(PersistCurrentWatchList, () => WatchListNotEmpty);
            CheckVersionCommand = new RelayCommand(() => GetLatestVersion(false));
            DeleteWatchListCommand = new RelayCommand<TinyTrader.Model.WatchList>(DeleteWatchList);
            ManuallyAddCommand = new RelayCommand(ManuallyAdd);

            // The three symbol navigation commands need a selected quote row; AddToPortfolio also
            // needs a selected portfolio and an idle state.
            SymbolDetailsCommand = new RelayCommand(NavigateSymbolDetails, () => GridQuotesSelectedItem != null);
            SymbolNewsCommand = new RelayCommand(NavigateSymbolNews, () => GridQuotesSelectedItem != null);
            SymbolGoogleCommand = new RelayCommand(NavigateSymbolGoogle, () => GridQuotesSelectedItem != null);
            AddToPortfolioCommand = new RelayCommand(AddToPortfolio, () => NotBusy && GridQuotesSelectedItem != null && SelectedPortfolio != null);
            
            NavigateHomeCommand = new RelayCommand(() => Messenger.Default.Send<Uri>(new Uri(Properties.Settings.Default.TinyTraderHomeUrl)));
            NavigateForumCommand = new RelayCommand(() => Messenger.Default.Send<Uri>(new Uri(Properties.Settings.Default.TinyTraderForumUrl)));
            NavigateStoreCommand = new RelayCommand(() => Messenger.Default.Send<Uri>(new Uri(Properties.Settings.Default.TinyTraderStoreUrl)));
            NavigateNewsCommand = new RelayCommand(() => Messenger.Default.Send<Uri>(new Uri(Properties.Settings.Default.TinyTraderNewsUrl)));
            // Formatting with string.Empty fills the placeholder with nothing, so the search page
            // opens without a query term.
            NavigateGoogleCommand = new RelayCommand(() => Messenger.Default.Send<Uri>(new Uri(string.Format(GoogleCustomSearchUrlFormatString, string.Empty))));
            
            CompactDatabaseCommand = new RelayCommand(CompactDatabase, () => NotBusy);
            AccountDetailsCommand = new RelayCommand(AccountDetails, () => NotBusy);
            
            HistoricalDataForSymbolCommand = new RelayCommand(HistoricalDataForSymbol, () => NotBusy && GridQuotesSelectedItem != null);
            // The && short-circuit tests null before Count, so a missing collection disables the
            // command instead of throwing; HistQuoteData below is checked the same way.
            HistoricalDataForAllCommand = new RelayCommand(HistoricalDataForAll, () => NotBusy && QuoteData != null && QuoteData.Count > 0);
            ExportMetaStockCommand = new RelayCommand(ExportMetaStock, () => NotBusy && HistQuoteData != null && HistQuoteData.Count > 0);
            
            RemoveFromUrlFavoritesCommand = new RelayCommand<Favorite>(RemoveFromUrlFavorites);

            // Portfolio
            DeletePortfolioCommand = new RelayCommand(DeletePortfolio, () => NotBusy && SelectedPortfolio != null);
            PrintPortfolioCommand = new RelayCommand(PrintPortfolio, () => NotBusy && SelectedPortfolio != null);
            // Because the arguments sit inside the lambda, FindEzquoteMdbFolder and ExportFolder
            // are evaluated each time a command runs, not once here. The Ezquote filter pattern is
            // the fixed file name EZQUOTEMDBNAME, so the dialog lists only that database.
            ImportPortfoliosFromEzquoteCommand = new RelayCommand(() => ImportPortfolioOpenFileDialog(MainViewModel.EZQUOTEMDBNAME,
                FindEzquoteMdbFolder(), false, ".mdb", string.Format("EZQUOTE Database|{0}", MainViewModel.EZQUOTEMDBNAME),
                ImportedPortfolioType.Ezquote), () => NotBusy);
            // Filters follow the file dialog's Description|pattern form; e.g. if XMLEXTENSION were
            // .xml the filter would be XML Files|*.xml.
            ImportPortfolioFromXMLCommand = new RelayCommand(() => ImportPortfolioOpenFileDialog(null,
                    ExportFolder,true, MainViewModel.XMLEXTENSION, string.Format("XML Files|*{0}", MainViewModel.XMLEXTENSION),
                    ImportedPortfolioType.XML), () => NotBusy);
            ImportPortfolioCommand = new RelayCommand(() => ImportPortfolioOpenFileDialog(null,
                ExportFolder, true, MainViewModel.PORTFOLIOEXTENSION, string.Format("TinyTrader Portfolio|*{0}", MainViewModel.PORTFOLIOEXTENSION),
                ImportedPortfolioType.Binary), () => NotBusy);
            ExportPortfolioCommand = new RelayCommand(ExportPortfolio, () => NotBusy && SelectedPortfolio != null);
            // The disclaimer dialog is sent with a null callback, so no answer is handled.
            YahooServersCommand = new RelayCommand(()=> Messenger.Default.Send(new DialogMessage(Properties.Resources.YahooQuotesDisclaimer, null)));
            CalculatorCommand = new RelayCommand(RunCalc);

            // PortfolioDetail
            DeletePortfolioDetailCommand = new RelayCommand<PortfolioDetail>(DeletePortfolioDetail);
            // The portfolio-detail commands, and the edit and delete alert commands, have no
            // predicate and stay enabled even while busy, unlike the portfolio-level commands.
            EditPortfolioDetailCommand = new RelayCommand<PortfolioDetail>(EditPortfolioDetail);
            EditPortfolioDetailOpenPopUpCommand = new RelayCommand<PortfolioDetail>(EditPortfolioDetailOpenPopUp);
            AddPortfolioCommand = new RelayCommand(AddPortfolio, () => NotBusy);
            EditPortfolioCommand = new RelayCommand(EditPortfolio, () => NotBusy && SelectedPortfolio != null);

            // Alerts
            EditAlertOpenPopUpCommand = new RelayCommand<Alert>(EditAlertOpenPopUp);
            EditAlertCommand = new RelayCommand<Alert>(EditAlert);
            DeleteAlertCommand = new RelayCommand<Alert>(DeleteAlert);
            ToggleEnableAlertCommand = new RelayCommand<Alert>(ToggleEnableAlert, alert => NotBusy);
            // Built as RelayCommand<object> so AddAlertCanExecute receives whatever command
            // parameter the view binds.
            AddAlertCommand = new RelayCommand<object>(AddAlert, AddAlertCanExecute);
        }

        #region Properties 

        /// <summary>
        /// Exposes _searchResults directly; PerformSearch clears and refills this same instance, so
        /// bindings keep one collection.
        /// </summary>
        public ObservableCollection<YID> SearchResults { get { return _searchResults; } }

        #endregion

        #region Commands Impl

        #region Account

        /// <summary>
        /// Builds a tab-separated account report from the web service and shows it as a dialog.
        /// Busy is set inside the delegate and cleared in finally, so a failing call still releases
        /// the busy-gated commands; the exception itself is sent through the Messenger.
        /// </summary>
        private void AccountDetails()
        {
            NewThreadAction(() =>
            {
                try
                {
                    Busy = true;
                    // The using block disposes the SOAP client once the report has been sent.
                    using (WebServiceSoapClient ss = GetNewSoapClient())
                    {
                        StringBuilder sb = new StringBuilder();

                        IWebAuthendicationHeader webAuthendicationHeader = new IWebAuthendicationHeader()
                        {
                            Username = TinyTraderUserName,
                            Password = TinyTraderPassword
                        };

                        TinyTraderServiceReference.UserInfoEx userInfoEx = ss.GetTinyTraderUser(webAuthendicationHeader);

                        sb.AppendLine(string.Concat(Resources.UserName, "\t", userInfoEx.UserInfo.Username));
                        sb.AppendLine(string.Concat(Resources.FirstName, "\t", userInfoEx.UserInfo.FirstName));
                        sb.AppendLine(string.Concat(Resources.LastName, "\t", userInfoEx.UserInfo.LastName));
                        sb.AppendLine(string.Concat(Resources.Country, "\t", userInfoEx.UserInfo.Profile.Country));

                        sb.AppendLine(string.Empty);

                        sb.AppendLine(Resources.PurchasedLicenses + "\t" + userInfoEx.PurchasedLicences);
                        // Used licenses are counted from MachineKeys, one key per registered
                        // computer; e.g. 3 purchased and 2 keys prints 3 and 2 on these lines.
                        sb.AppendLine(Resources.UsedLicenses + "\t" + userInfoEx.MachineKeys.Length);
                        sb.AppendLine(string.Empty);
                        sb.AppendLine(Resources.LicenseUsedOnComputers);

                        foreach (string machineKey in userInfoEx.MachineKeys)
                        {
                            // The key equal to this computer's MachineID gets the ThisComputer
                            // text appended, so the local entry can be told apart.
                            sb.AppendLine("  " + machineKey + (machineKey == MachineID ? Resources.ThisComputer : string.Empty));
                        }

                        Messenger.Default.Send(new DialogMessage(sb.ToString(), null));
                    }
                }
                catch (Exception ex)
                {
                    Messenger.Default.Send(ex);
                }
                finally
                {
                    Busy = false;
                    // InvalidateRequerySuggested makes WPF query every CanExecute again, so
                    // predicates such as NotBusy are re-read after Busy has changed; the call is
                    // routed through UIAction.
                    UIAction(CommandManager.InvalidateRequerySuggested);
                }

            });
        }

        /// <summary>
        /// Saves the encrypted MachineID as the license key and persists settings at once, then
        /// raises notifications for the trial, title and version properties so their bindings read
        /// them again.
        /// </summary>
        private void SetLicenseKey()
        {
            Settings.Default.LicenseKey = EncryptionUtilities.EncryptStringAES(MachineID);
            Settings.Default.Save();
            RaisePropertyChanged("TrialVersion");
            RaisePropertyChanged("FullVersion");
            RaisePropertyChanged("MainTitle");
            RaisePropertyChanged("VersionType");
            RaisePropertyChanged("VersionTypeColor");
        }

        /// <summary>
        /// Callback for a yes/no prompt where only Yes proceeds; Busy is set before that check, so
        /// a No still passes through finally and resets it. Free licenses are purchased minus
        /// registered keys; e.g. 2 purchased with 2 keys gives 0, so the no-license message naming
        /// the user is shown and nothing is registered. Unlike AccountDetails it does not go
        /// through NewThreadAction and does not invalidate command requery.
        /// </summary>
        private void RegisterNewMachineKey(MessageBoxResult result)
        {
            try
            {
                Busy = true;
                if (result != MessageBoxResult.Yes) return;

                using (WebServiceSoapClient ss = GetNewSoapClient())
                {
                    IWebAuthendicationHeader webAuthendicationHeader = new IWebAuthendicationHeader()
                    {
                        Username = TinyTraderUserName,
                        Password = TinyTraderPassword
                    };

                    TinyTraderServiceReference.UserInfoEx userInfoEx = ss.GetTinyTraderUser(webAuthendicationHeader);

                    int availableLicenses = userInfoEx.PurchasedLicences - userInfoEx.MachineKeys.Length;
                    if (availableLicenses <= 0)
                    {
                        string message = string.Format(Resources.NoLicenseForUserMessage, Settings.Default.TinyTraderUserName);
                        Messenger.Default.Send(new DialogMessage(message, null));
                        return;
                    }

                    // SetLicenseKey runs only after RegisterMachineKey returns without throwing;
                    // an exception skips it, so no local license key is written.
                    ss.RegisterMachineKey(webAuthendicationHeader, MachineID, false);
                    Messenger.Default.Send(new DialogMessage(Resources.NewLicenseCreatedMessage, null));
                    SetLicenseKey();
                }
            }
            catch (Exception ex)
            {
                Messenger.Default.Send(ex);
            }
            finally
            {
                Busy = false;
            }
        }

        /// <summary>
        /// Hands ExecuteInstallAction to DBAction with true as its first argument.
        /// </summary>
        private void SetInstallDate()
        {
            DBAction(true, ExecuteInstallAction);
        }

        #endregion // Account

        #region WatchList

        /// <summary>
        /// Returns silently for a null id, a null watch list or a symbol already present, so each
        /// symbol appears at most once. Symbols are compared with object.Equals, so two null
        /// symbols count as equal. RaisePropertyChanged runs only when an item was actually added.
        /// </summary>
        private void AddToWatchList(YID id, bool updateValues = true)
        {
            if (id == null) return;
            if (WatchList == null) return;
            if (WatchList.Any(yid => Equals(yid.Symbol, id.Symbol))) return;

            WatchList.Add(id);
            if (updateValues)
                // est es se ejecuta solo cuando el usuario selecciona
                // un nuevo item para el watchlist
                // si es un restore entonces no pasa por aca
                AggiornaElementoWatchList(id);

            RaisePropertyChanged("WatchList");
        }


        #endregion // WatchList



        #region Search

        /// <summary>
        /// The work runs inside the delegate given to NewThreadAction. Earlier results are cleared
        /// first, so the list shows only the latest query, and each downloaded YID is added to the
        /// same collection that SearchResults returns.
        /// </summary>
        private void PerformSearch(string text)
        {
            NewThreadAction(() =>
            {
                SearchResults.Clear();
                // The selected search server gives the symbols whose ticker or name matches the
                // text; each one is a result the user can add to the watch list.
                foreach (YID id in SelectedSearchServer.Downloader.Download(text))
                    _searchResults.Add(id);
            });
        }

        #endregion // Search


        #endregion // Command Impl
    }
}
