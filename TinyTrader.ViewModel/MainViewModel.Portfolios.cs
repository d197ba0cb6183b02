/*
 * Handles the portfolio side of the main view model, plus currency choice, exchange-rate lookup,
 * URL favorites, tab-visibility flags, grid layout settings, and reading portfolios out of
 * external data sets. The chosen portfolio is kept only as an ID string in
 * Settings.Default.SelectedPortfolio, and the chosen currency only as
 * Settings.Default.MainCurrency. The getters for SelectedPortfolio, SelectedCurrency and
 * SelectedPortfolioDetails work out their values again on every read, and the details are
 * re-queried through DBAction each time. Commands that change data follow one pattern: check Busy,
 * do the entity work inside DBAction, set AvailablePortfolios to null, and raise
 * RaisePortfolioChanged so that bound views read everything again. Deletes and favorite changes
 * first send a DialogMessage through Messenger and do their work only in its Yes callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;
using TALRETRA.CustomControls.WPF.CustomWebBrowser;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper.Finance;
using TALRETRA.YahooHelper.Finance.Support;
using GalaSoft.MvvmLight.Messaging;
using TinyTrader.Model;
using TinyTrader.ViewModel.Messages;
using TinyTrader.ViewModel.Properties;
using YID = TALRETRA.YahooHelper.Finance.Support.YID;

namespace TinyTrader.ViewModel {
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// See http://www.galasoft.ch/mvvm/getstarted
    /// </para>
    /// </summary>
    public partial class MainViewModel : MasterVM {
        #region Members

        /// <summary>
        /// A single collection instance that SelectedPortfolioDetails clears and refills on every
        /// read, so bindings keep the same reference while its contents are replaced.
        /// </summary>
        private readonly ObservableCollection<PortfolioDetail> _selectedPortfolioDetails =
                new ObservableCollection<PortfolioDetail>();

        /// <summary>
        /// Starts as true so that MainQuotesVisibility is true before any tab setter has run.
        /// </summary>
        private bool _homeTabIsSelected = true;
        private readonly ObservableCollection<Alert> _alerts = new ObservableCollection<Alert>();

        /// <summary>
        /// Keep these timers as class members, so that they don't get GCd.
        /// </summary>
        private readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer();

        private readonly Stopwatch _stopWatch = new Stopwatch();
        private readonly ObservableCollection<YID> _searchResults = new ObservableCollection<YID>();
        private readonly ObservableCollection<YID> _watchList = new ObservableCollection<YID>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModel"/> class.
        /// </summary>
        public MainViewModel(Dispatcher uiDispatcher, bool test) : base(uiDispatcher, test) {
            // Any exception from the startup steps is sent over Messenger instead of being thrown,
            // so construction still completes; steps after the failing one are not run.
            try {
                // In design mode only the portfolios tab flag is set, and settings, timers and the
                // database are left untouched.
                if (IsInDesignMode) {
                    PortfoliosTabIsSelected = true;
                } else {
                    // The order matters: the data folder is set before the database is created,
                    // both upgrade steps run after creation, and ResetEntityContext runs only once
                    // the schema steps are finished.
                    SetMachineIdAndInitializeEncryption();
                    InitCommandsAndMessageRegistrations();
                    LoadWatchList(Settings.Default.WatchList);
                    SetTimers();
                    SetApplicationDataFolder();
                    CreateInitialDatabase();
                    UpgradeDatabaseTo101();
                    UpgradeDatabaseTo102();
                    ResetEntityContext();
                    SetDefaultProxy();
                    SetInstallDate();
                }
            } catch (Exception exception) {
                Messenger.Default.Send(exception);
            }
        }

        #endregion

        #region Threading

        /// <summary>
        /// Performs an action in a new thread (or on the same thread if
        /// UIDispatcher is null. This is used for e.g. Unit Testing
        /// or if the class instance is just used in a WPF Gui project
        /// to short-cut the default threading.
        /// </summary>
        /// <param name="action"></param>
        public void NewThreadAction(Action action) {
            // With no dispatcher, the action runs at once on the caller's thread. Otherwise a
            // thread-pool item is queued, and that item calls UIDispatcher.Invoke, so the action
            // itself still runs on the UI thread while the caller returns without waiting.
            if (UIDispatcher == null) action.Invoke();
            else ThreadPool.QueueUserWorkItem(obj => UIDispatcher.Invoke(action));
        }

        #endregion

        #region Misc. Properties

        /// <summary>
        /// Gets the base currencies.
        /// </summary>
        /// <value>
        /// The base currencies.
        /// </value>
        public IEnumerable<BaseCurrency> BaseCurrencies {
            get {
                // Filled on the first read and returned from the cached field afterwards;
                // SelectedCurrency searches this list.
                return _baseCurrencies ?? (_baseCurrencies = BaseCurrency.AvailableCurrencies);
            }
        }

        /// <summary>
        /// Gets the base currencies as string.
        /// </summary>
        /// <value>
        /// The base currencies as string.
        /// </value>
        public IEnumerable<string> BaseCurrenciesAsString {
            get {
                // ToList builds the strings once, so later reads do not run the query again.
                return _baseCurrenciesAsString
                       ?? (_baseCurrenciesAsString = (from bc in BaseCurrency.AvailableCurrencies select bc.ToString()).ToList());
            }
        }

        /// <summary>
        /// Gets or sets the exchange rates.
        /// </summary>
        /// <value>
        /// The exchange rates.
        /// </value>
        public ObservableCollection<BaseExchangeRate> ExchangeRates {
            get {
                if (_exchangeRates == null) _exchangeRates = new ObservableCollection<BaseExchangeRate>();
                // An empty collection causes a reload on every read, so if the store has no rates,
                // each read of ExchangeRates runs UpdateExchangeRates again.
                if (_exchangeRates.Count == 0) {
                    DBAction(
                        false,
                        () => {
                            // The collection is cleared inside the database action, right before
                            // UpdateExchangeRates runs, so a repeated load does not leave old
                            // entries in place.
                            _exchangeRates.Clear();
                            UpdateExchangeRates();
                        });
                }

                return _exchangeRates;
            }

            set {
                // Replacing the rates also raises the portfolio group, because the details'
                // ExchangeRate values come from GetExchangeRate, which reads this collection.
                _exchangeRates = value;
                RaisePropertyChanged("ExchangeRates");
                RaisePortfolioChanged();
            }
        }


        /// <summary>
        /// Gets or sets the selected base currency.
        /// </summary>
        /// <value>
        /// The selected base currency.
        /// </value>
        public BaseCurrency SelectedCurrency {
            get {
                // Looks for the currency whose name equals the saved MainCurrency setting. If none
                // matches, for example when the setting is blank, it falls back to EUR. The result
                // is null only when EUR is also missing from the list.
                BaseCurrency baseCurrency =
                    BaseCurrencies.FirstOrDefault(
                        c => c.Currency.ToString() == Settings.Default.MainCurrency);
                if (baseCurrency == null) {
                    baseCurrency = BaseCurrencies.FirstOrDefault(c => c.Currency == Currency.EUR);
                }
                return baseCurrency;
            }
            set {
                // A null value is ignored, and so is a value equal to the stored one, which means
                // choosing the same currency again starts no update.
                if (value == null) return;
                if (Settings.Default.MainCurrency == value.ToTrimmedString()) return;
                // The setting is written first, so SelectedCurrency and GetExchangeRate already
                // give the new currency when the update command runs.
                Settings.Default.MainCurrency = value.ToTrimmedString();
                if (UpdateAllCommand.CanExecute(null)) UpdateAllCommand.Execute(null);
                // The notifications are raised through UIAction, so bound views are told about the
                // change on the UI side.
                UIAction(
                    () => {
                        RaisePropertyChanged("SelectedCurrency");
                        RaisePortfolioChanged();
                    });
            }
        }


        /// <summary>
        /// Gets or sets the available portfolios.
        /// </summary>
        /// <value>
        /// The available portfolios.
        /// </value>
        public List<Model.Portfolio> AvailablePortfolios {
            get {
                // A null field is the signal to reload; the getter returns whatever
                // _availablePortfolios holds after UpdatePortfolioExchangeRates runs, and
                // SelectedPortfolio uses that list without a null check.
                if (_availablePortfolios == null) {
                    DBAction(
                        false,
                        UpdatePortfolioExchangeRates);
                }

                return _availablePortfolios;
            }

            set {
                // Commands set this to null to throw away the cached list; the notifications that
                // follow make bound views read it again, which triggers the reload.
                _availablePortfolios = value;
                RaisePropertyChanged("AvailablePortfolios");
                RaisePortfolioChanged();
            }
        }


        /// <summary>
        /// Gets or sets the selected portfolio.
        /// </summary>
        /// <value>
        /// The selected portfolio.
        /// </value>
        public Model.Portfolio SelectedPortfolio {
            [DebuggerStepThrough]
            get {
                // On each read, the saved ID string is parsed and the current list is searched.
                // The result is null when that ID is not among AvailablePortfolios, for example
                // after the portfolio was deleted.
                Model.Portfolio selectedPortfolio =
                    AvailablePortfolios.FirstOrDefault(
                        p => p.ID == GenericUtilities.ParseValue<int>(Settings.Default.SelectedPortfolio));
                // The found portfolio's BaseCurrency is overwritten with the current currency text
                // on every read, so it follows currency changes without a separate update.
                if (selectedPortfolio != null) selectedPortfolio.BaseCurrency = SelectedCurrency.ToString();
                return selectedPortfolio;
            }

            [DebuggerStepThrough]
            set {
                // Null is stored as an empty string. The cached description is replaced at the
                // same time, so the edit box shows the new portfolio's name, or nothing.
                Settings.Default.SelectedPortfolio =
                    value == null ? string.Empty : value.ID.ToString();
                SelectedPortfolioDescription = value == null ? string.Empty : value.Description;
                RaisePortfolioChanged();
            }
        }


        /// <summary>
        /// Raises every property that depends on the selected portfolio. Because
        /// SelectedPortfolioDetails queries the database in its getter, raising this group leads
        /// bound views to reload the details.
        /// </summary>
        private void RaisePortfolioChanged() {
            RaisePropertyChanged("SelectedPortfolio");
            RaisePropertyChanged("SelectedPortfolioDetails");
            RaisePropertyChanged("SelectedPortfolioDescription");
            RaisePropertyChanged("AddToPortfolioLabel");
            RaisePropertyChanged("AddAlertLabel");
            RaisePropertyChanged("TotalBaseCurrencyHeader");
            RaisePropertyChanged("BalanceBaseCurrencyHeader");
        }

        /// <summary>
        /// Gets or sets the selected portfolio description.
        /// </summary>
        /// <value>
        /// The selected portfolio description.
        /// </value>
        public string SelectedPortfolioDescription {
            get {
                // The cached text is taken from SelectedPortfolio only while it is blank, so text
                // typed into the box stays until the setter or a selection change replaces it;
                // whitespace-only text goes back to the portfolio's stored description.
                if (string.IsNullOrWhiteSpace(_selectedPortfolioDescription))
                    _selectedPortfolioDescription =
                        SelectedPortfolio == null ? string.Empty : SelectedPortfolio.Description;
                return StringUtilities.ToTrimmedString(_selectedPortfolioDescription);
            }

            set {
                // The value is trimmed before it is stored, and AddToPortfolioLabel is notified
                // together with the description.
                _selectedPortfolioDescription = value.ToTrimmedString();
                RaisePropertyChanged("SelectedPortfolioDescription");
                RaisePropertyChanged("AddToPortfolioLabel");
            }
        }

        /// <summary>
        /// Gets the selected portfolio details.
        /// </summary>
        /// <value>
        /// The selected portfolio details.
        /// </value>
        public ObservableCollection<PortfolioDetail> SelectedPortfolioDetails {
            get {
                // Each read empties the shared collection first. When no portfolio is selected,
                // the empty collection is returned.
                _selectedPortfolioDetails.Clear();
                Model.Portfolio portfolio = SelectedPortfolio;
                if (portfolio == null) return _selectedPortfolioDetails;
                // The list is filled inside the DBAction callback and used after DBAction returns,
                // so the code below relies on that callback having run by then.
                List<PortfolioDetail> details = null;
                DBAction(false, () => {
                    details =
                        (from pd in Model.PortfolioDetail.GetPortfolioDetails(EntityContext)
                         where pd.PortfolioID == portfolio.ID
                         orderby pd.SymbolID
                         select pd).ToList();
                });
                // Each detail gets the rate from its own currency into the selected one. With EUR
                // selected, an EUR detail gets 1.0, a USD detail gets the stored USD-to-EUR rate,
                // and a currency with no stored rate gets 0.0.
                details.ForEach(d => d.ExchangeRate = GetExchangeRate(d.Currency));
                details.ForEach(_selectedPortfolioDetails.Add);
                return _selectedPortfolioDetails;
            }
        }

        /// <summary>
        /// Resets the portfolios.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        public void ResetPortfolios(ResetPortfoliosMessage msg) {
            // The entity context is rebuilt first, and then the cached list is dropped on the UI
            // side, so the next read of AvailablePortfolios loads from the new context.
            DBAction(false, ResetEntityContext);
            UIAction(
                () => {
                    _availablePortfolios = null;
                    RaisePortfolioChanged();
                });
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the exchange rate.
        /// </summary>
        /// <param name="currencyFrom">The currency from.</param>
        /// <returns></returns>
        public double GetExchangeRate(string currencyFrom) {
            // When the source already is the selected currency, 1.0 is returned without looking at
            // ExchangeRates.
            if (currencyFrom == SelectedCurrency.ToString()) return 1.0;
            // Only a rate whose From equals currencyFrom and whose To equals the selected currency
            // counts, and the opposite direction is never inverted. If only EUR-to-USD is stored
            // and EUR is selected, asking for USD gives 0.0.
            BaseExchangeRate exchangeRate =
                ExchangeRates.FirstOrDefault(
                    r => StringUtilities.ToTrimmedString(r.CurrencyFrom) == currencyFrom &&
                         StringUtilities.ToTrimmedString(r.CurrencyTo) == SelectedCurrency.ToString());
            return exchangeRate == null ? 0.0 : exchangeRate.Rate;
        }

        /// <summary>
        /// Gets or sets the add portfolio ID.
        /// </summary>
        /// <value>
        /// The add portfolio ID.
        /// </value>
        public string AddPortfolioID {
            get {
                // Holds the name typed for a new portfolio; AddPortfolio reads it and then clears
                // it.
                return _addPortfolioID;
            }

            set {
                _addPortfolioID = value;
                RaisePropertyChanged("AddPortfolioID");
            }
        }


        /// <summary>
        /// Adds the portfolio.
        /// </summary>
        public void AddPortfolio() {
            // Busy blocks a second call while one is running, and the finally block resets it even
            // if the database work throws.
            if (Busy) return;
            if (string.IsNullOrWhiteSpace(AddPortfolioID)) return;
            Busy = true;
            try {
                Model.Portfolio newPortfolio = null;
                // The new row is saved, then read back by the ID it has after
                // PersistEntityChanges, so the selection is set to the instance held by
                // EntityContext.
                DBAction(
                    true,
                    () => {
                        Model.Portfolio p = Model.Portfolio.CreateObject();
                        p.Description = AddPortfolioID.ToTrimmedString();
                        EntityContext.Portfolios.AddObject(p);
                        PersistEntityChanges();
                        newPortfolio = Model.Portfolio.GetEntity(EntityContext, p.ID);
                    });
                // The list cache is dropped before the new portfolio is selected, so the
                // notifications raised by the SelectedPortfolio setter make the combobox read a
                // list that already contains it.
                AvailablePortfolios = null;
                AddPortfolioID = null;
                SelectedPortfolio = newPortfolio;
            } finally {
                Busy = false;
            }
        }

        /// <summary>
        /// Edits the portfolio.
        /// </summary>
        public void EditPortfolio() {
            if (Busy) return;
            if (SelectedPortfolio == null) return;
            // An edit needs both a selection and a description that is not blank; otherwise
            // nothing is saved.
            if (string.IsNullOrWhiteSpace(SelectedPortfolioDescription)) return;
            Busy = true;
            try {
                Model.Portfolio livePortfolio = null;
                DBAction(
                    true,
                    () => {
                        // The stored entity is loaded by the selected ID, and the text from the
                        // edit box is copied onto it before saving.
                        Model.Portfolio storedPortfolio = Model.Portfolio.GetEntity(EntityContext, SelectedPortfolio.ID);
                        storedPortfolio.Description = SelectedPortfolioDescription;
                        PersistEntityChanges();
                        livePortfolio = Model.Portfolio.GetEntity(EntityContext, storedPortfolio.ID);
                    });
                // Setting the selection to null also empties the cached description through the
                // setter; selecting livePortfolio afterwards fills it again from the saved name.
                SelectedPortfolio = null;
                AvailablePortfolios = null;
                // we do it like this to notify the combobox
                UIAction(() => SelectedPortfolio = livePortfolio);
            } finally {
                Busy = false;
            }
        }

        /// <summary>
        /// Deletes the portfolio detail.
        /// </summary>
        /// <param name="portfolioDetail">The portfolio detail.</param>
        public void DeletePortfolioDetail(PortfolioDetail portfolioDetail) {
            if (Busy) return;
            if (portfolioDetail == null) return;
            Busy = true;
            try {
                // The confirmation text is built from the detail's symbol and the description of
                // its portfolio.
                string msg = string.Format(
                    Resources.DeletePortfolioDetailConfirmation,
                    portfolioDetail.SymbolID,
                    portfolioDetail.Portfolio.Description);
                // Busy is cleared in finally once Send returns. The delete happens only in the
                // callback, whenever the recipient invokes it with Yes.
                Messenger.Default.Send(
                    new DialogMessage(
                        msg,
                        r => {
                            if (r == MessageBoxResult.Yes) {
                                // The object deleted is the one fetched from EntityContext by the
                                // detail's ID, not the instance passed in. The portfolio group is
                                // then raised so the details grid queries again.
                                PortfolioDetail storedPortfolioDetail =
                                    PortfolioDetail.GetEntity(EntityContext, portfolioDetail.ID);
                                EntityContext.PortfolioDetails.DeleteObject(storedPortfolioDetail);
                                PersistEntityChanges();
                                RaisePortfolioChanged();
                            }
                        }));
            } finally {
                Busy = false;
            }
        }

        /// <summary>
        /// Edits the portfolio detail open pop up.
        /// </summary>
        public void EditPortfolioDetailOpenPopUp(PortfolioDetail portfolioDetail) {
            if (Busy) return;
            if (portfolioDetail == null) return;
            Busy = true;
            try {
                // The detail is published over Messenger as it is; what is shown for it is up to
                // the recipient.
                Messenger.Default.Send(portfolioDetail);
            } finally {
                Busy = false;
            }
        }


        /// <summary>
        /// Adds to portfolio.
        /// </summary>
        public void AddToPortfolio() {
            if (Busy) return;
            if (SelectedPortfolio == null) return;
            if (GridQuotesSelectedItem == null) return;
            Busy = true;
            try {
                // If the symbol is already in the portfolio, this blank object is the one sent at
                // the end, because the lookup below replaces it only for a newly added row.
                PortfolioDetail portfolioDetail = new PortfolioDetail();
                DBAction(false,
                         () => {
                             // A portfolio holds at most one row per symbol; adding a symbol that
                             // is already there creates nothing new.
                             bool alreadyThere =
                                 Model.PortfolioDetail.GetPortfolioDetails(EntityContext).Any(
                                     pd =>
                                     pd.PortfolioID == SelectedPortfolio.ID &&
                                     pd.SymbolID == GridQuotesSelectedItem.ID);
                             if (!alreadyThere) {
                                 // A new row starts with a price and quantity of zero and a
                                 // purchase date taken from the date part of
                                 // Alert.GetMinValueTimeStamp, to be filled in when the row is
                                 // edited.
                                 Model.PortfolioDetail pd = Model.PortfolioDetail.CreateObject();
                                 pd.PortfolioID = SelectedPortfolio.ID;
                                 pd.Price = 0.0;
                                 pd.Quantity = 0.0;
                                 pd.PurchaseDate = Model.Alert.GetMinValueTimeStamp().Date;
                                 pd.SymbolID = GridQuotesSelectedItem.ID;
                                 EntityContext.PortfolioDetails.AddObject(pd);
                                 PersistEntityChanges();
                                 RaisePortfolioChanged();
                                 // The saved row is read back by its ID, so the object sent for
                                 // editing is the one tracked by EntityContext.
                                 portfolioDetail = Model.PortfolioDetail.GetEntity(EntityContext, pd.ID);
                             }
                         });
                // The detail is sent over Messenger so that it can be edited; an edit is later
                // saved through EditPortfolioDetail.
                Messenger.Default.Send(portfolioDetail);
            } finally {
                Busy = false;
            }
        }

        /// <summary>
        /// Edits the portfolio detail.
        /// </summary>
        /// <param name="portfolioDetail">The portfolio detail.</param>
        public void EditPortfolioDetail(PortfolioDetail portfolioDetail) {
            if (portfolioDetail == null) return;
            // No field of the detail is written here: PersistEntityChanges saves whatever the
            // context is tracking, which covers the edits made to the detail through binding.
            DBAction(false, PersistEntityChanges);
            Messenger.Default.Send(new CloseDialogMessage());
            RaisePortfolioChanged();
        }


        /// <summary>
        /// Prints the portfolio.
        /// </summary>
        public void PrintPortfolio() {
            if (Busy) return;
            if (SelectedPortfolio == null) return;
            Busy = true;
            try {
                // The anonymous object's property names become the field names the print recipient
                // reads. It is wrapped in a single-element array and passed to AsDataTable under
                // the name FieldNames, and the two header values are trimmed first.
                var fieldNames =
                    new {
                            PortfolioNameLabel,
                            CurrentValueLabel,
                            InitialValueLabel,
                            BalanceLabel,
                            PerformanceLabel,
                            SymbolLabel,
                            DescriptionLabel,
                            QuantityLabel,
                            PurchasePriceLabel,
                            CommissionsLabel,
                            TaxesLabel,
                            CurrencyLabel,
                            PurchaseDateLabel,
                            LastUpdateLabel,
                            LastPriceLabel,
                            TotalBaseCurrencyHeader = TotalBaseCurrencyHeader.ToTrimmedString(),
                            BalanceBaseCurrencyHeader = BalanceBaseCurrencyHeader.ToTrimmedString()
                        };
                // The selected portfolio is sent together with the trial and expiry flags and the
                // trimmed main title, so the recipient has everything it needs to print.
                Messenger.Default.Send(
                    new PrintPortfolioMessage(
                        SelectedPortfolio,
                        TrialVersion,
                        Expired,
                        MainTitle.ToTrimmedString(),
                        new[] {fieldNames}.AsDataTable("FieldNames")));
            } finally {
                Busy = false;
            }
        }

        /// <summary>
        /// Deletes the portfolio.
        /// </summary>
        public void DeletePortfolio() {
            if (Busy) return;
            if (SelectedPortfolio == null) return;
            Busy = true;
            try {
                // The confirmation names the portfolio; nothing is deleted unless the callback
                // receives Yes.
                string msg = string.Format(
                    Resources.DeletePortfolioConfirmation,
                    SelectedPortfolio.Description);
                Messenger.Default.Send(
                    new DialogMessage(
                        msg,
                        r => {
                            if (r == MessageBoxResult.Yes) {
                                DBAction(
                                    true,
                                    () => {
                                        Model.Portfolio storedPortfolio =
                                            Model.Portfolio.GetEntity(EntityContext, SelectedPortfolio.ID);
                                        // The detail rows are copied with ToList before being
                                        // deleted, so the loop does not walk a collection that
                                        // changes while it runs. The details and then the
                                        // portfolio are removed, and one PersistEntityChanges call
                                        // saves both.
                                        storedPortfolio.PortfolioDetails.ToList().ForEach(
                                          d => EntityContext.PortfolioDetails.DeleteObject(d));
                                        EntityContext.Portfolios.DeleteObject(storedPortfolio);
                                        PersistEntityChanges();
                                    });
                                // The saved selection ID still names the deleted portfolio, so
                                // after the reload SelectedPortfolio returns null because that ID
                                // is no longer in the list.
                                AvailablePortfolios = null;
                                RaisePortfolioChanged();
                            }
                        }));
            } finally {
                Busy = false;
            }
        }

        /// <summary>
        /// Exports the portfolio.
        /// </summary>
        public void ExportPortfolio() {
            if (SelectedPortfolio == null) return;
            Busy = true;
            // The file name is the portfolio description plus PORTFOLIOEXTENSION, and the dialog
            // opens in the last folder used for exports; the user is asked before an existing file
            // is overwritten.
            var dialog =
                new Microsoft.Win32.SaveFileDialog {
                                                       FileName = SelectedPortfolio.Description + PORTFOLIOEXTENSION,
                                                       InitialDirectory = ExportFolder,
                                                       DefaultExt = PORTFOLIOEXTENSION,
                                                       Filter =
                                                           string.Format("TinyTrader Portfolio|*{0}", PORTFOLIOEXTENSION),
                                                       CheckPathExists = true,
                                                       AddExtension = true,
                                                       OverwritePrompt = true,
                                                   };
            bool? result = dialog.ShowDialog();
            // A result that is null or false means the dialog was cancelled, so Busy is reset and
            // nothing is written.
            if (!result.GetValueOrDefault()) Busy = false;
            else {
                // The folder is remembered before the write, so it is kept even if serialization
                // then fails.
                ExportFolder = new FileInfo(dialog.FileName).DirectoryName;
                try {
                    // FileMode.Create replaces an existing file. The selected portfolio is written
                    // with BinaryFormatter, failures are published over Messenger, and Busy is
                    // reset in finally.
                    using (FileStream stream = new FileStream(dialog.FileName, FileMode.Create)) {
                        var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        bf.Serialize(stream, SelectedPortfolio);
                    }
                } catch (Exception exception) {
                    Messenger.Default.Send(exception);
                } finally {
                    Busy = false;
                }
            }
        }
        #endregion

        #region Portfolio Editing

        #region Grid Portfolio Details

        /// <summary>
        /// Gets or sets the grid portfolio details display indexes.
        /// </summary>
        /// <value>
        /// The grid portfolio details display indexes.
        /// </value>
        public int[] GridPortfolioDetailsDisplayIndexes {
            get {
                // A blank setting gives null, meaning there is no saved column order; otherwise
                // the text is split on commas and each part is parsed, so "2,0,1" gives [2, 0, 1].
                if (string.IsNullOrWhiteSpace(Settings.Default.GridPortfolioDetailsDisplayIndexes)) return null;
                string[] numbers = Settings.Default.GridPortfolioDetailsDisplayIndexes.Split(',');
                return numbers.Select(str => str.ParseValue<int>()).ToArray();
            }
            set {
                // Null clears the setting; otherwise the indexes are joined with commas, so [2, 0,
                // 1] is stored as "2,0,1".
                if (value == null) {
                    Settings.Default.GridPortfolioDetailsDisplayIndexes = null;
                } else
                    Settings.Default.GridPortfolioDetailsDisplayIndexes =
                        string.Join(",", value.Select(i => i.ToString()).ToArray());
            }
        }

        /// <summary>
        /// Gets or sets the grid portfolio details column sizes.
        /// </summary>
        /// <value>
        /// The grid portfolio details column sizes.
        /// </value>
        public string[] GridPortfolioDetailsColumnSizes {
            get {
                // Column sizes are kept as raw comma-separated strings and are not parsed here; a
                // blank setting gives null.
                return string.IsNullOrWhiteSpace(Settings.Default.GridPortfolioDetailsColumnSizes)
                           ? null
                           : Settings.Default.GridPortfolioDetailsColumnSizes.Split(',');
            }
            set {
                if (value == null) {
                    Settings.Default.GridPortfolioDetailsColumnSizes = null;
                } else
                    Settings.Default.GridPortfolioDetailsColumnSizes = string.Join(",", value);
            }
        }

        /// <summary>
        /// Gets or sets the grid portfolio details sorting.
        /// </summary>
        /// <value>
        /// The grid portfolio details sorting.
        /// </value>
        public string GridPortfolioDetailsSorting {
            // Reads and writes the setting directly, with no change notification.
            get { return Settings.Default.GridPortfolioDetailsSorting; }
            set { Settings.Default.GridPortfolioDetailsSorting = value; }
        }

        /// <summary>
        /// Gets or sets the grid portfolio details selected item.
        /// </summary>
        /// <value>
        /// The grid portfolio details selected item.
        /// </value>
        public PortfolioDetail GridPortfolioDetailsSelectedItem {
            get {
                return _gridPortfolioDetailsSelectedItem;
            }

            set {
                // Holds the row selected in the details grid and notifies bindings when it
                // changes.
                _gridPortfolioDetailsSelectedItem = value;
                RaisePropertyChanged("GridPortfolioDetailsSelectedItem");
            }
        }
        #endregion

        #endregion

        #region Important Pages

        #region External Browser

        public bool UseExternalBrowser {
            // A setting passed straight through to Settings.Default, with no change notification.
            get { return Settings.Default.UseExternalBrowser; }
            set { Settings.Default.UseExternalBrowser = value; }
        }

        #endregion

        #region TinyTrader Home

        public string TinyTraderHomeUrl {
            get { return Settings.Default.TinyTraderHomeUrl; }
        }

        #endregion

        #region Url Favorites

        /// <summary>
        /// Gets or sets the URL favorites.
        /// </summary>
        /// <value>
        /// The URL favorites.
        /// </value>
        public ObservableCollection<Favorite> UrlFavorites {
            get {
                // Built once from the settings XML. After that, additions and removals change this
                // collection and are written back through SaveUrlFavoritesToSettings.
                return _urlFavorites ?? (_urlFavorites = GetFavorites());
            }
        }

        /// <summary>
        /// Gets or sets the URL favorites selected item.
        /// </summary>
        /// <value>
        /// The URL favorites selected item.
        /// </value>
        public Favorite UrlFavoritesSelectedItem {
            // The getter always returns null, so the list shows no selection. Assigning a favorite
            // builds a Uri from its Url and sends it over Messenger for navigation; new Uri throws
            // a UriFormatException when the text is not a valid absolute URI.
            get { return null; }
            set {
                if (value != null) Messenger.Default.Send(new Uri(value.Url));
            }
        }


        /// <summary>
        /// Removes from URL favorites.
        /// </summary>
        /// <param name="favorite">The favorite.</param>
        public void RemoveFromUrlFavorites(Favorite favorite) {
            if (favorite == null) return;
            // The confirmation names the favorite and the favorites group header; the removal and
            // the save happen only on Yes.
            string msg = string.Format(Resources.RemoveFromUrlFavorites, favorite.Description, FavoritesGroupHeader);
            Messenger.Default.Send(
                new DialogMessage(
                    msg,
                    r => {
                        if (r == MessageBoxResult.Yes) {
                            UrlFavorites.Remove(favorite);
                            SaveUrlFavoritesToSettings();
                            UrlFavoritesSelectedItem = null;
                        }
                    }));
        }

        /// <summary>
        /// Adds to favorites.
        /// </summary>
        /// <param name="favorite">The favorite.</param>
        public void AddToFavorites(Favorite favorite) {
            if (favorite == null) return;
            // Favorites are matched by exact Url, so a URL already in the list returns without
            // asking.
            if (UrlFavorites.Any(f => f.Url == favorite.Url)) return;
            string msg = string.Format(Resources.AddToFavorites, favorite.Description, FavoritesGroupHeader);
            Messenger.Default.Send(
                new DialogMessage(
                    msg,
                    r => {
                        if (r == MessageBoxResult.Yes) {
                            // The collection is changed first and then the whole list is written
                            // back to the settings.
                            UrlFavorites.Add(favorite);
                            SaveUrlFavoritesToSettings();
                            UrlFavoritesSelectedItem = null;
                        }
                    }));
        }

        /// <summary>
        /// Gets the favorites.
        /// </summary>
        private static ObservableCollection<Favorite> GetFavorites() {
            // When the setting is missing or no nodes match, an empty collection is returned, so
            // UrlFavorites is never null.
            var favorites = new ObservableCollection<Favorite>();
            if (Settings.Default.UrlFavorites == null) {
                return favorites;
            }
            // The XPath follows the layout SaveUrlFavoritesToSettings writes: a root element
            // UrlFavorites with one UrlFavorite element per entry.
            var nodes = Settings.Default.UrlFavorites.SelectNodes(@"/UrlFavorites/UrlFavorite");
            if (nodes == null) {
                return favorites;
            }
            foreach (System.Xml.XmlNode node in nodes) {
                // Nodes without attributes are skipped; any other matched node adds one Favorite
                // built from its Url and Description values.
                if (node == null || node.Attributes == null) {
                    continue;
                }
                var urlAttr = GetAttributeValue(node, "Url");
                var descriptionAttr = GetAttributeValue(node, "Description");
                favorites.Add(new Favorite(urlAttr, descriptionAttr));
            }
            return favorites;
        }

        /// <summary>
        /// Saves the URL favorites to settings.
        /// </summary>
        private void SaveUrlFavoritesToSettings() {
            // A new document is built on each save from the current collection, in its current
            // order, and replaces the stored setting completely.
            var document = new System.Xml.XmlDocument();
            var root = document.CreateElement("UrlFavorites");
            document.AppendChild(root);
            foreach (var favorite in UrlFavorites) {
                var node = document.CreateElement("UrlFavorite");
                node.SetAttribute("Description", favorite.Description);
                node.SetAttribute("Url", favorite.Url);
                root.AppendChild(node);
            }
            Settings.Default.UrlFavorites = document;
        }

        #endregion

        #endregion

        #region Symbol Details, Profile and News

        public string SymbolDetailsGroupHeader {
            get {
                // This label and SymbolDetailsLabel use the same resource format; the header uses
                // the long description and the label uses the short one.
                return string.Format(Resources.SymbolDetailsGroupHeader, GridQuotesSelectedItemLongDescription);
            }
        }

        public string SymbolDetailsLabel {
            get {
                return string.Format(Resources.SymbolDetailsGroupHeader, GridQuotesSelectedItemShortDescription);
            }
        }

        public string SymbolNewsLabel {
            get {
                return string.Format(Resources.SymbolNewsLabel, GridQuotesSelectedItemShortDescription);
            }
        }

        public string SymbolGoogleLabel {
            get {
                return string.Format("Google {0}", GridQuotesSelectedItemShortDescription);
            }
        }


        public void NavigateSymbolDetails() {
            // Expects a quote to be selected; the page URL is built by SelectedQuoteServer from
            // the selected symbol's ID and sent over Messenger for navigation.
            Messenger.Default.Send(new Uri(SelectedQuoteServer.MainYahooPageUrl(GridQuotesSelectedItem.ID)));
        }


        public void NavigateSymbolNews() {
            Messenger.Default.Send(new Uri(SelectedQuoteServer.HeadlinesYahooPageUrl(GridQuotesSelectedItem.ID)));
        }

        public void NavigateSymbolGoogle() {
            // Square brackets are removed from the long description before it is put into the
            // search URL format, so "Name [X]" becomes "Name X".
            Messenger.Default.Send(
                new Uri(
                    string.Format(
                        GoogleCustomSearchUrlFormatString,
                        GridQuotesSelectedItemLongDescription.Replace("[", string.Empty).Replace("]", string.Empty))));
        }

        #endregion

        #region Tab Visibility

        /// <summary>
        /// Each visibility flag comes from the tab flags; the main quotes view shows on either the
        /// home tab or the settings tab.
        /// </summary>
        public bool WebBrowserVisibility {
            get { return BrowserTabIsSelected; }
        }

        public bool HistoricalDataVisibility {
            get { return HistoricalDataTabIsSelected; }
        }

        public bool MainQuotesVisibility {
            get { return HomeTabIsSelected || SettingsTabIsSelected; }
        }

        public bool PortfoliosVisibility {
            get { return PortfoliosTabIsSelected; }
        }

        /// <summary>
        /// The tab flags are set one by one and this code does not clear the other tabs, so each
        /// setter only raises its own name and the visibility group.
        /// </summary>
        public bool HomeTabIsSelected {
            get { return _homeTabIsSelected; }
            set {
                _homeTabIsSelected = value;
                RaisePropertyChanged("HomeTabIsSelected");
                RaiseVisibilityChanged();
            }
        }

        public bool SettingsTabIsSelected {
            get { return _settingsTabIsSelected; }
            set {
                _settingsTabIsSelected = value;
                RaisePropertyChanged("SettingsTabIsSelected");
                RaiseVisibilityChanged();
            }
        }

        public bool BrowserTabIsSelected {
            get { return _browserTabIsSelected; }
            set {
                _browserTabIsSelected = value;
                RaisePropertyChanged("BrowserTabIsSelected");
                RaiseVisibilityChanged();
            }
        }

        public bool HistoricalDataTabIsSelected {
            get { return _historicalDataTabIsSelected; }
            set {
                _historicalDataTabIsSelected = value;
                RaisePropertyChanged("HistoricalDataTabIsSelected");
                RaiseVisibilityChanged();
            }
        }

        public bool PortfoliosTabIsSelected {
            get { return _portfoliosTabIsSelected; }
            set {
                _portfoliosTabIsSelected = value;
                RaisePropertyChanged("PortfoliosTabIsSelected");
                RaiseVisibilityChanged();
            }
        }


        /// <summary>
        /// All four visibility properties are raised together, since any tab change can affect any
        /// of them.
        /// </summary>
        private void RaiseVisibilityChanged() {
            RaisePropertyChanged("WebBrowserVisibility");
            RaisePropertyChanged("MainQuotesVisibility");
            RaisePropertyChanged("HistoricalDataVisibility");
            RaisePropertyChanged("PortfoliosVisibility");
        }

        #endregion

        #region Ribbon Settings


        public bool RibbonMinimized {
            // Ribbon state is read from and written to the settings directly, with no change
            // notification.
            get { return Settings.Default.RibbonMinimized; }
            set { Settings.Default.RibbonMinimized = value; }
        }

        public bool QuickAccessAbove {
            get { return Settings.Default.QuickAccessAbove; }
            set { Settings.Default.QuickAccessAbove = value; }
        }

        #endregion

        #region Imports

        /// <summary>
        /// Gets the imported portfolios.
        /// </summary>
        /// <param name="mdbPath">The MDB path.</param>
        /// <returns></returns>
        public List<ImportedPortfolio> GetImportedPortfolios(string mdbPath) {
            // Builds a Jet OLEDB connection string from the bytes in Aa, used as the database
            // password, and the given path. The data set returned by GetEzquoteDataSetFrom32BitExe
            // is disposed once parsing ends.
            var toReturn = new List<ImportedPortfolio>();
            string connString = string.Format(
                "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password={0};Data Source={1}",
                System.Text.Encoding.ASCII.GetString(Aa),
                mdbPath);
            using (DataSet dataSet = GetEzquoteDataSetFrom32BitExe(connString)) {
                // Parent rows carry ID and Descr; detail rows point to their parent through
                // IDPortafoglio; symbol rows are keyed by ID. A portfolio is built for each parent
                // row.
                DataTable dataTableParent = dataSet.Tables["Portafogli"];
                DataTable dataTableDetail = dataSet.Tables["Portafoglio"];
                DataTable dataTableSymbols = dataSet.Tables["Titoli"];
                foreach (DataRow parentRow in dataTableParent.Rows) {
                    var portfolio = new ImportedPortfolio(StringUtilities.ToTrimmedString(parentRow["Descr"]));
                    int id = (int) parentRow["ID"];
                    // Picks the detail rows of one parent by its integer ID in a DataTable filter
                    // expression.
                    foreach (DataRow detailRow in dataTableDetail.Select("IDPortafoglio=" + id)) {
                        // Symbols are trimmed and upper-cased. Single quotes are doubled for the
                        // quoted filter literal, so O'X is looked up as 'O''X'.
                        string symbol = StringUtilities.ToTrimmedString(detailRow["IDtitolo"]).ToUpper();
                        // The first matching symbol row is used, so each detail's symbol is
                        // expected to have a row in the symbol table.
                        DataRow dataRowSymbol = dataTableSymbols.Select(string.Format("ID='{0}'", symbol.Replace("'", "''")))[0];
                        var description = (string) dataRowSymbol["Descr"];
                        // The as casts give null for DBNull or any other type, while the direct
                        // casts on Prezzo, DataAcquisto and QTA need values of exactly double or
                        // DateTime.
                        var lastQuote = dataRowSymbol["LastQuote"] as double?;
                        var lastDate = dataRowSymbol["LastDate"] as DateTime?;
                        portfolio.Details.Add(new ImportedPortfolioDetail {
                                                                              Description = description,
                                                                              LastDate = lastDate,
                                                                              LastQuote = lastQuote,
                                                                              Price = (double) detailRow["Prezzo"],
                                                                              PurchaseDate =
                                                                                  (DateTime) detailRow["DataAcquisto"],
                                                                              Quantity = (double) detailRow["QTA"],
                                                                              Symbol = symbol
                                                                          });
                    }
                    // A parent row with no detail rows still adds a portfolio with an empty detail
                    // list.
                    toReturn.Add(portfolio);
                }
            }
            return toReturn;
        }


        /// <summary>
        /// Gets the imported portfolio.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <returns></returns>
        public ImportedPortfolio GetImportedPortfolio(DataSet dataSet) {
            // The portfolio name is the trimmed DataSetName, and each row of the Item table
            // becomes one detail.
            var portfolio = new ImportedPortfolio(StringUtilities.ToTrimmedString(dataSet.DataSetName));
            DataTable dataTableItems = dataSet.Tables["Item"];
            foreach (DataRow itemRow in dataTableItems.Rows) {
                // Uses the same mapping as the import above: LastDate and LastQuote may be null,
                // the other fields are cast directly, and SymbolID is trimmed and upper-cased.
                portfolio.Details.Add(new ImportedPortfolioDetail {
                                                                      Description = (string) itemRow["SymbolDescription"],
                                                                      LastDate = itemRow["LastDate"] as DateTime?,
                                                                      LastQuote = itemRow["LastQuote"] as double?,
                                                                      Price = (double) itemRow["Price"],
                                                                      PurchaseDate =
                                                                          (DateTime) itemRow["PurchaseDate"],
                                                                      Quantity = (double) itemRow["Quantity"],
                                                                      Symbol =
                                                                          StringUtilities.ToTrimmedString(
                                                                              itemRow["SymbolID"]).ToUpper()
                                                                  });
            }
            return portfolio;
        }

        #endregion
    }
}
