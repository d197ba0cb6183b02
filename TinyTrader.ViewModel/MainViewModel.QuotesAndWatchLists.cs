/*
 * Manages the watch list, quote refresh, historical quote download and text export for the main
 * view model, storing user choices in the application settings and named watch lists in the entity
 * database. UpdateAll downloads quotes for every watch list symbol on a separate action, replaces
 * QuoteData with them, then refreshes each watch list entry from QuoteData, so QuoteData must be
 * filled before the entries are updated. DownloadHistoricalData fills HistQuoteData symbol by
 * symbol with retries and collects failures in DownloadErrors, and ExportMetaStock writes
 * HistQuoteData out as comma-separated text. Watch lists travel as XML with a Symbols root and
 * Symbol children, written by SaveWatchListToSettings and read back by LoadWatchList.
 * Confirmations go out as DialogMessage through the default Messenger, and the requested change
 * happens only in the callback when the answer is Yes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Finance;
using TALRETRA.YahooHelper.Finance.API;
using TALRETRA.YahooHelper.Finance.Exceptions;
using TALRETRA.YahooHelper.Finance.Finance;
using TALRETRA.YahooHelper.Finance.Support;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using TinyTrader.Model;
using TinyTrader.ViewModel.Properties;

namespace TinyTrader.ViewModel
{
    public partial class MainViewModel : MasterVM
    {
        #region Remove from WatchList

        /// <summary>
        /// Conferma la rimozione dalla Watch List, chiedendola all'utente.
        /// </summary>
        /// <param name="id"></param>
        private void RemoveFromWatchList(YID id)
        {
            // A null id ends the call without asking the user anything.
            if (id == null) return;

            // The question shows DisplayID, the same value that UpdateAll and
            // AggiornaElementoWatchList use to match quotes.
            string question = string.Format(Resources.ConfirmRemoveFromWatchList, id.DisplayID);

            // Nothing is removed here; the removal runs only inside the callback, once the dialog
            // answers Yes.
            Messenger.Default.Send(new DialogMessage(question, result =>
            {
                if (result == MessageBoxResult.Yes)
                {
                    WatchList.Remove(id);
                    // The collection instance stays the same, so the change is announced
                    // explicitly for bindings on WatchList.
                    RaisePropertyChanged("WatchList");
                }
            }));

        }

        #endregion

        #region Remove All from WatchList

        /// <summary>
        /// Conferma la rimozione di tutti gli elementi della Watch List, chiedendola all'utente.
        /// </summary>
        private void RemoveAllFromWatchList()
        {
            // The whole list is cleared only if the user answers Yes; any other answer leaves it
            // untouched.
            Messenger.Default.Send(new DialogMessage(Resources.RemoveAllFromWatchListConfirm, result =>
            {
                if (result == MessageBoxResult.Yes)
                {
                    WatchList.Clear();
                    RaisePropertyChanged("WatchList");
                }
            }));

        }

        #endregion

        #region Watch List Property

        /// <summary>
        /// Column order of the watch list grid, kept in settings as one comma-separated string; for
        /// example "2,0,1" reads back as the array 2, 0, 1, and a null, empty or blank setting
        /// reads back as null.
        /// </summary>
        public int[] WatchListDisplayIndexes
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.Default.WatchListDisplayIndexes)) return null;

                string[] numbers = Settings.Default.WatchListDisplayIndexes.Split(new[] { ',' });
                // Each piece is converted with GenericUtilities.ParseValue<int>, so the array has
                // exactly one element per comma-separated piece.
                return numbers.Select(str => GenericUtilities.ParseValue<int>(str)).ToArray();
            }

            set
            {
                if (value == null)
                {
                    // Assigning null clears the setting, and the getter then returns null again.
                    Settings.Default.WatchListDisplayIndexes = null;
                    return;
                }


                Settings.Default.WatchListDisplayIndexes = string.Join(",", value.Select(i => i.ToString()).ToArray());

            }
        } //public int[] WatchListDisplayIndexes


        /// <summary>
        /// Column widths of the watch list grid, kept as comma-separated text; the pieces are
        /// passed on unparsed, so they keep whatever form the view stored.
        /// </summary>
        public string[] WatchListColumnSizes
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.Default.WatchListColumnSizes)) return null;
                return Settings.Default.WatchListColumnSizes.Split(new[] {','});
            }

            set
            {
                if (value == null)
                {
                    Settings.Default.WatchListColumnSizes = null;
                    return;
                }

                Settings.Default.WatchListColumnSizes = string.Join(",", value);
            }
        } //public string[] WatchListColumnSizes


        /// <summary>
        /// Holds the selected entry as it is and only raises the change notification.
        /// </summary>
        public YID WatchListSelectedItem
        {
            get
            {
                return _watchListSelectedItem;
            }
            set
            {
                _watchListSelectedItem = value;

                RaisePropertyChanged("WatchListSelectedItem");
            }
        }



        #endregion //Watch List Property

        #region Search Server Property

        public IEnumerable<BaseSearchServer> BaseSearchServers
        {
            // The list of servers is read from BaseSearchServer.AvailableServers once and then
            // cached in the field.
            get { return _baseSearchServers ?? (_baseSearchServers = BaseSearchServer.AvailableServers); }
        } //public IEnumerable<BaseSearchServer> BaseSearchServers


        public BaseSearchServer SelectedSearchServer
        {
            get
        	{
        		// Chosen lazily: the server whose ToString equals the saved SearchServer setting,
        		// else the Utress server; the result is cached, so later changes to the setting
        		// are not read back.
        		return _selectedSearchServer ??
                        (_selectedSearchServer = BaseSearchServers.FirstOrDefault(t => t.ToString() == Settings.Default.SearchServer) ??
                                                BaseSearchServers.FirstOrDefault(t => t.Server == IDSearchServer.Utress));
            } //get

            set
            {
                // Null and the same instance are ignored, so the setting is not rewritten and no
                // notification is raised for them.
                if (value == null) return;
                if (ReferenceEquals(_selectedSearchServer, value)) return;

                _selectedSearchServer = value;

                // The setting stores the trimmed text of the server, which the getter matches
                // against ToString on the next start.
                Settings.Default.SearchServer = value.ToTrimmedString();

                RaisePropertyChanged("SelectedSearchServer");
            }
        } //public BaseSearchServer SelectedSearchServer


        #endregion //Search Server Property

        #region Historical Properties

        #region Structures

        /// <summary>
        /// Groups the symbol, date range and interval of one download, so each symbol's request is
        /// built from the current preferences at the moment its turn comes.
        /// </summary>
        private struct HistoricalDataRequest
        {
            public IID ID;

            public DateTime StartDate;

            public DateTime EndDate;

            public HistQuotesInterval Interval;
        } //struct HistoricalDataRequest

        #endregion //Structures

        #region Requests

        /// <summary>
        /// Downloads only the symbol selected in the quotes grid, wrapped in a one-element array so
        /// it goes through the same path as a full download.
        /// </summary>
        public void HistoricalDataForSymbol()
        {
            DownloadHistoricalData(new[] { GridQuotesSelectedItem });
        }


        public void HistoricalDataForAll()
        {
            // The confirmation text includes how many symbols QuoteData currently holds.
            string allSymbols = string.Format(Resources.AllSymbolsWithTotals, QuoteData.Count);
            string questionToAsk = string.Format(Resources.ConfirmDownloadHistoricalData, allSymbols);

            Messenger.Default.Send(new DialogMessage(questionToAsk, msg =>
            {
                if (msg == MessageBoxResult.Yes)
                {
                    DownloadHistoricalData(QuoteData);
                }
            }));
        }


        private void DownloadHistoricalData(IEnumerable<QuoteData> symbols)
        {
            // The whole download runs inside NewThreadAction, and each change to bound collections
            // is passed to UIAction.
            NewThreadAction(() =>
                {
                    try
                    {
                        Busy = true;
                        // Errors from earlier downloads are cleared before the new batch starts,
                        // so DownloadErrors lists this batch only.
                        ResetDownloadErrors();
                        _stopWatch.Restart();

                        // Number of retries after the first attempt, so each symbol is tried at
                        // most four times.
                        const int ERR_RETRIES = 3;
                        // Shared across the whole batch: it starts false so that the first
                        // successful symbol replaces HistQuoteData instead of adding to it.
                        bool append = false;

                        foreach (QuoteData id in symbols)
                        {
                            // The dates and interval are read from the preferences for every
                            // symbol, so they are taken when each symbol's turn comes.
                            HistoricalDataRequest request = new HistoricalDataRequest
                                {
                                    ID = id,
                                    StartDate = HistoricalDataStartDate,
                                    EndDate = HistoricalDataEndDate,
                                    Interval = SelectedHistoricalDataInterval.HistQuotesInterval
                                };


                            HistQuotesResponse response = null;
                            bool hasError = false;
                            int tryNumber = 1;


                            // Trace of the loop condition: after attempt 1, tryNumber 1 <= 3
                            // allows attempt 2; then 2 and 3 allow attempts 3 and 4; at 4 the test
                            // fails, so one symbol makes at most four requests.
                            do
                            {

                                // The downloader of the selected quote server is used, so changing
                                // SelectedQuoteServer affects the next symbol of a running batch.
                                response = SelectedQuoteServer.Downloader.Download(request.ID, request.StartDate, request.EndDate, request.Interval);



                                if (response != null)
                                {


                                    // A response carrying Err counts as a failure and is retried;
                                    // a response with neither Err nor Result leaves hasError as it
                                    // was, so on the first attempt it ends the loop without adding
                                    // data or an error.
                                    if (response.Err != null)
                                    {
                                        hasError = true;
                                    }
                                    else
                                    {
                                        if (response.Result != null)
                                        {
                                            hasError = false;
                                            UIAction(() =>
                                                {
                                                    // The first symbol that downloads successfully
                                                    // replaces the contents of HistQuoteData, and the
                                                    // later ones of the batch are added to them.
                                                    AddToHistQuotes(id, response, append);
                                                    append = true;
                                                });
                                        }
                                    }
                                }
                                else hasError = true;

                            }
                            while (hasError && tryNumber++ <= ERR_RETRIES);

                            // After the last attempt the failure is recorded in the most specific
                            // form available: the response's own Err first, then the last fault or
                            // network exception from CallResults, then a generic exception.
                            if (hasError)
                            {
                                if (response != null)
                                {
                                    UIAction(() => DownloadErrors.Add(response.Err));
                                    // continue moves on to the next symbol; the remaining
                                    // fallbacks are only reached when there was no response at
                                    // all.
                                    continue;
                                }


                                Exception exception = CallResults.LastFaultException ?? CallResults.LastNetException;
                                if (exception != null)
                                {
                                    UIAction(() => DownloadErrors.Add(exception));
                                    continue;
                                }


                                UIAction(() => DownloadErrors.Add(new GenericException(this, LoggedFunction.Name)));
                            }
                        } //foreach (QuoteData id in symbols)
                    }
                    catch (Exception exc)
                    {
                        // An exception that escapes the loop ends the whole batch and is sent
                        // through the messenger for display.
                        Messenger.Default.Send(exc);
                    }
                    finally
                    {
                        // Busy is reset in finally so that a failed batch does not leave the view
                        // busy.
                        Busy = false;
                    }
                });
        } //private void DownloadHistoricalData(IEnumerable<QuoteData> symbols)

        #endregion //Requests

        #region Historical Quotes

        /// <summary>
        /// Merges one symbol's downloaded quotes into HistQuoteData; append is false only for the
        /// first success of a batch, which clears rows left from earlier downloads.
        /// </summary>
        private void AddToHistQuotes(QuoteData quoteData, HistQuotesResponse response, bool append)
        {
            UIAction(() =>
                {
                    if (!append)
                    {
                        HistQuoteData.Clear();
                    }


                    // Without rows of this symbol the cut-off is the day before the start date.
                    // Otherwise it is the symbol's newest TradingDate already held. Only quotes
                    // strictly later than the cut-off are added, so no trading date is added twice.
                    DateTime cutOff = HistoricalDataStartDate.AddDays(-1);

                    // Example: if the held rows of this symbol reach day N and the response covers
                    // days N-2 to N+2, only days N+1 and N+2 are added.
                    if (HistQuoteData.Any(x => x.ID == quoteData.ID))
                    {
                        cutOff = HistQuoteData.Where(x => x.ID == quoteData.ID).Max(x => x.TradingDate);
                    }

                    if (response.Result != null)
                    {
                        // A response without Result adds nothing, but a first call with append
                        // false has already cleared the collection.
                        HistQuoteData.AddRange(response.Result.Where(x => x.TradingDate > cutOff));
                    }
                }); //UIAction(() =>
        } //private void AddToHistQuotes(QuoteData quoteData, HistQuotesResponse response, bool append)


        #endregion //Historical Quotes

        #region Export MetaStock

        /// <summary>
        /// Writes HistQuoteData to a text file picked by the user, one header line and then one
        /// comma-separated line per quote, and offers to open the file afterwards.
        /// </summary>
        public void ExportMetaStock()
        {
            try
            {
                Busy = true;

                // Called before anything else, inside the try, so anything it throws is reported
                // through the catch below.
                FeatureAvailableOnRegisteredVersionOnly();

                // With no rows the user only gets a message; the return still passes through
                // finally, which resets Busy.
                if (HistQuoteData == null ||
                    HistQuoteData.Count == 0)
                {
                    Messenger.Default.Send(new DialogMessage(Resources.NoDataToExport, null));
                    return;
                }


                // A missing export folder falls back to the user's Personal (Documents) folder, so
                // the dialog always opens in an existing place.
                if (string.IsNullOrWhiteSpace(ExportFolder)) ExportFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);


                SaveFileDialog dlg = new SaveFileDialog
                {
                    FileName = @"TinyTraderExport.txt",
                    InitialDirectory = ExportFolder,
                    DefaultExt = ".txt",
                    Filter = "Text files (.txt)|*.txt",
                    CheckPathExists = true
                };

                bool? result = dlg.ShowDialog();
                // Both Cancel (false) and a closed dialog (null) end the export without writing.
                if (result != true) return;


                // FileMode.Create overwrites a file that already exists; with ASCII encoding any
                // character outside ASCII is written as a question mark.
                using (FileStream fs = new FileStream(dlg.FileName, FileMode.Create))
                using (StreamWriter sw = new StreamWriter(fs, Encoding.ASCII))
                {
                    // Header naming the ten fields of each data line below; the last field, open
                    // interest, is always written as 0.
                    sw.WriteLine("<ticker>,<name>,<date>,<per>,<open>,<high>,<low>,<close>,<vol>,<o/i>");
                    foreach (HistQuoteData histQuote in HistQuoteData)
                    {
                        // Commas are removed from ID and Name so they cannot split a field; the
                        // date uses the invariant short pattern MM/dd/yyyy, the period is the
                        // interval's first letter, and prices keep four decimals, e.g. 12.5
                        // becomes 12.5000 and 0.3 becomes 0.3000.
                        sw.WriteLine(histQuote.ID.Replace(",", string.Empty) + "," +
                                                histQuote.Name.Replace(",", string.Empty) + "," +
                                                histQuote.TradingDate.ToString("d", CultureInfo.InvariantCulture) + "," +
                                                histQuote.Interval.Substring(0, 1) + "," +
                                                histQuote.Open.ToString("#0.0000", CultureInfo.InvariantCulture) + "," +
                                                histQuote.High.ToString("#0.0000", CultureInfo.InvariantCulture) + "," +
                                                histQuote.Low.ToString("#0.0000", CultureInfo.InvariantCulture) + "," +
                                                histQuote.Close.ToString("#0.0000", CultureInfo.InvariantCulture) + "," +
                                                histQuote.Volume + "," +
                                                "0");
                    } //foreach (HistQuoteData histQuote in HistQuoteData)
                } // using (FileStream fs = new FileStream(dlg.FileName, FileMode.Create))


                // The folder of the chosen file is remembered, so the next export dialog starts
                // there.
                ExportFolder = new FileInfo(dlg.FileName).DirectoryName;
               

                string question = string.Format(Resources.ConfirmOpenFile, dlg.FileName);


                // The file is opened only if the user answers Yes; the path is passed as the
                // process file name.
                Messenger.Default.Send(new DialogMessage(question, msg =>
                {
                    if (msg == MessageBoxResult.Yes)
                    {
                        Process p = new Process
                        {
                            StartInfo =
                            {
                                FileName = dlg.FileName
                            }
                        };
                        p.Start();
                    }
                }));
            }
            catch (Exception exc)
            {
                // I/O and dialog errors are sent through the messenger instead of propagating to
                // the caller.
                Messenger.Default.Send(exc);
            }
            finally
            {
                Busy = false;
            }
        } //public void ExportMetaStock()

        #endregion //Export MetaStock

        #region Download Errors

        /// <summary>
        /// Clears the error list through UIAction so the change to the bound collection happens in
        /// the same way as the later additions to it.
        /// </summary>
        private void ResetDownloadErrors()
        {
            UIAction(() =>
            {
                DownloadErrors.Clear();
                RaisePropertyChanged("DownloadErrors");
            });
        } //private void ResetDownloadErrors()


        /// <summary>
        /// Selecting an error in the list sends that exception through the messenger, the same way
        /// caught exceptions are sent; clearing the selection to null sends nothing.
        /// </summary>
        public Exception DownloadErrorsSelectedItem
        {
            get { return _downloadErrorsSelectedItem; }
            set
            {
                _downloadErrorsSelectedItem = value;

                RaisePropertyChanged("DownloadErrorsSelectedItem");

                if (value != null) Messenger.Default.Send(value);
            }
        }


        #endregion //Download Errors

        #region Preferences

        public DateTime HistoricalDataStartDate
        {
            // Reads the saved start date; when it is missing or cannot be parsed it falls back to
            // three months before HistoricalDataEndDate.
            get { return GenericUtilities.ParseValue(Settings.Default.HistoricalDataStartDate, HistoricalDataEndDate.AddMonths(-3)); }
            // Stored in the round-trip "O" format, so the value written here reads back unchanged.
            set { Settings.Default.HistoricalDataStartDate = value.ToString("O"); }
        } //public DateTime HistoricalDataStartDate
      

        public DateTime HistoricalDataEndDate
        {
            // Reads the saved end date, with today as the fallback, which also anchors the default
            // start date.
            get { return GenericUtilities.ParseValue(Settings.Default.HistoricalDataEndDate, DateTime.Today); }
            set { Settings.Default.HistoricalDataEndDate = value.ToString("O"); }
        } //public DateTime HistoricalDataEndDate


        public IEnumerable<BaseHistoricalDataInterval> BaseHistoricalDataIntervals
        {
            // Read from BaseHistoricalDataInterval.AvailableHistoricalDataInterval once and
            // cached.
            get { return _baseHistoricalDataIntervals ?? (_baseHistoricalDataIntervals = BaseHistoricalDataInterval.AvailableHistoricalDataInterval); }
        } //public IEnumerable<BaseHistoricalDataInterval> BaseHistoricalDataIntervals


        public BaseHistoricalDataInterval SelectedHistoricalDataInterval
        {
            get
            {
                if (_selectedHistoricalDataInterval != null) return _selectedHistoricalDataInterval;

                // The interval whose ToString matches the saved setting, else the daily interval;
                // the first result is cached for later reads.
                return _selectedHistoricalDataInterval =
                       BaseHistoricalDataIntervals.FirstOrDefault(t => t.ToString() == Settings.Default.HistoricalDataInterval)
                    ?? BaseHistoricalDataIntervals.FirstOrDefault(t => t.HistQuotesInterval == HistQuotesInterval.Dayly);
            }

            set
            {
                _selectedHistoricalDataInterval = value;

                // Every assignment is saved to settings and announced, with no check for null or
                // for an unchanged value.
                Settings.Default.HistoricalDataInterval = value.ToTrimmedString();

                RaisePropertyChanged("SelectedHistoricalDataInterval");
            }
        } //public BaseHistoricalDataInterval SelectedHistoricalDataInterval


        #endregion //Preferences

        #endregion //Historical Properties

        #region Quote Properties


        public IEnumerable<BaseQuoteServer> BaseQuoteServers
        {
            // Read from BaseQuoteServer.AvailableServers once and cached for all later reads.
            get { return _baseQuoteServers ?? (_baseQuoteServers = BaseQuoteServer.AvailableServers); }
        } //public IEnumerable<BaseQuoteServer> BaseQuoteServers


        public IEnumerable<BaseSecurityType> BaseSecurityTypes
        {
            get
            {
                return _baseSecurityTypes ??
                       (_baseSecurityTypes = BaseSecurityType.AvailableSecurityTypes);
            }
        } //public IEnumerable<BaseSecurityType> BaseSecurityTypes


        public BaseSecurityType SelectedSecurityType
        {
            get
            {
                // Defaults to the US equity index type and is not read from or written to
                // settings, so each run starts with that type.
                return _selectedSecurityType
                    ??
                    (
                        _selectedSecurityType =
                                    BaseSecurityTypes.FirstOrDefault(t => t.SecurityType == FinancialSecurityType.USEquityIndex)
                    );
            }

            set
            {
                // Used by ManuallyAdd as the type of any symbol typed in by the user.
                _selectedSecurityType = value;

                RaisePropertyChanged("SelectedSecurityType");
            }
        } //public BaseSecurityType SelectedSecurityType


        public BaseQuoteServer SelectedQuoteServer
        {
            get
            {
                // The server whose ToString matches the saved QuoteServer setting, falling back to
                // the Utress server; this server performs the quote, historical and exchange rate
                // downloads below.
                return _selectedQuoteServer ??
                       (
                           _selectedQuoteServer = 
                                       BaseQuoteServers.FirstOrDefault(t => t.ToString() == Settings.Default.QuoteServer) ??
                                       BaseQuoteServers.FirstOrDefault(t => t.Server == Server.Utress)
                       );
            }

            set
            {
                // Null and the same instance are ignored, so a download never sees a null server
                // from this setter.
                if (value == null) return;
                if (ReferenceEquals(_selectedQuoteServer, value)) return;

                _selectedQuoteServer = value;

                Settings.Default.QuoteServer = value.ToTrimmedString();

                RaisePropertyChanged("SelectedQuoteServer");

            }
        } //public BaseQuoteServer SelectedQuoteServer


        public ObservableCollection<QuoteData> QuoteData
        {
            // Created empty on first read so bindings and callers never get null; the setter
            // replaces the whole instance and announces it.
            get { return _quoteData ?? (_quoteData = new ObservableCollection<QuoteData>()); }
            set
            {
                _quoteData = value;
                RaisePropertyChanged("QuoteData");
            }
        } //public ObservableCollection<QuoteData> QuoteData


        public ObservableCollection<HistQuoteData> HistQuoteData
        {
            // Filled by AddToHistQuotes and read by ExportMetaStock; created empty on first read.
            get { return _histQuoteData ?? (_histQuoteData  = new ObservableCollection<HistQuoteData>()); }
            set
            {
                _histQuoteData = value;
                RaisePropertyChanged("HistQuoteData");
            }
        } //public ObservableCollection<HistQuoteData> HistQuoteData


        public ObservableCollection<Exception> DownloadErrors
        {
            // Receives one entry per symbol that failed in DownloadHistoricalData and is cleared
            // at the start of each batch.
            get { return _downloadErrors ?? (_downloadErrors = new ObservableCollection<Exception>()); }
            set
            {
                _downloadErrors = value;
                RaisePropertyChanged("DownloadErrors");
            }
        } //public ObservableCollection<Exception> DownloadErrors


        /// <summary>
        /// Column order of the quotes grid, kept as comma-separated text in the same way as
        /// WatchListDisplayIndexes.
        /// </summary>
        public int[] GridQuotesDisplayIndexes
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.Default.GridQuotesDisplayIndexes)) return null;

                string[] numbers = Settings.Default.GridQuotesDisplayIndexes.Split(new[] { ',' });
                return numbers.Select(str => GenericUtilities.ParseValue<int>(str)).ToArray();
            }

            set
            {
                if (value == null)
                {
                    Settings.Default.GridQuotesDisplayIndexes = null;
                    return;
                }


                Settings.Default.GridQuotesDisplayIndexes = string.Join(",", value.Select(i => i.ToString()).ToArray());

            }
        } //public int[] GridQuotesDisplayIndexes


        /// <summary>
        /// Column widths of the quotes grid, kept as comma-separated text and returned unparsed.
        /// </summary>
        public string[] GridQuotesColumnSizes
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.Default.GridQuotesColumnSizes)) return null;
                return Settings.Default.GridQuotesColumnSizes.Split(new[] { ','});
            }

            set
            {
                if (value == null)
                {
                    Settings.Default.GridQuotesColumnSizes = null;
                    return;
                }

                
                Settings.Default.GridQuotesColumnSizes = string.Join(",", value);
            }
        } //public string[] GridQuotesColumnSizes


        /// <summary>
        /// Sort description of the quotes grid, passed straight to and from settings without a
        /// change notification.
        /// </summary>
        public string GridQuotesSorting
        {
            get { return Settings.Default.GridQuotesSorting; }
            set 
            { 
                Settings.Default.GridQuotesSorting = value; 
            }
        }


        /// <summary>
        /// Several labels and headers depend on the selected quote, so each of them is announced
        /// here, and the chart is redrawn for the new selection.
        /// </summary>
        public QuoteData GridQuotesSelectedItem
        {
            get { return _gridQuotesSelectedItem; }
            set
            {
                _gridQuotesSelectedItem = value;

                RaisePropertyChanged("GridQuotesSelectedItem");
                RaisePropertyChanged("AddToPortfolioLabel");
                RaisePropertyChanged("AddAlertLabel");
                RaisePropertyChanged("SymbolDetailsGroupHeader");
                RaisePropertyChanged("SymbolDetailsLabel");
                RaisePropertyChanged("SymbolNewsLabel");
                RaisePropertyChanged("SymbolGoogleLabel");
                RaisePropertyChanged("HistoricalDataForSymbolLabel");




                UpdateChart();
            } //set
        } //public QuoteData GridQuotesSelectedItem


        public string GridQuotesSelectedItemLongDescription
        {
            get
            {
                // Example: a quote with ID X and name Y gives "[X] [Y]"; with no selection the
                // result is "[] []".
                return string.Format("[{0}] [{1}]",
                    GridQuotesSelectedItem == null ? string.Empty : GridQuotesSelectedItem.ID,
                    GridQuotesSelectedItem == null ? string.Empty : GridQuotesSelectedItem.Name);
            }
        } //public string GridQuotesSelectedItemLongDescription


        public string GridQuotesSelectedItemShortDescription
        {
            get
            {
                // Short form with the ID alone, "[]" when nothing is selected.
                return string.Format("[{0}]",
                    GridQuotesSelectedItem == null ? string.Empty : GridQuotesSelectedItem.ID);
            }
        } //public string GridQuotesSelectedItemShortDescription

        #endregion //Quote Properties

        #region Watch List Valorized

        /// <summary>
        /// Refreshes every quote of the watch list and then everything that depends on it, inside
        /// NewThreadAction with Busy set for the duration.
        /// </summary>
        public void UpdateAll()
        {
            NewThreadAction(() =>
            {
                try
                {
                    Busy = true;

                    List<QuoteData> result = new List<QuoteData>();

                    if (WatchList != null && WatchList.Count > 0)
                    {
                        // Entries marked to download their components add a new YID built from
                        // their DisplayID ahead of the entries themselves; Distinct on the quote
                        // ID below then keeps one quote per ID.
                        List<YID> components = WatchList.Where(x => x.DownloadComponents).Select(x => new YID(x.DisplayID)).ToList();
                        components.AddRange(WatchList);

                        if (components.Count > 0)
                        {
                            // Only the Result of the response is read; any error carried by the
                            // response is not checked here.
                            result = SelectedQuoteServer.Downloader.Download(components, DefaultQuoteProperties, SelectedQuoteServer.Server).Result.Distinct(q => q.ID).ToList();
                        }
                    }


                    // QuoteData is emptied and refilled with the new quotes; when the watch list
                    // is empty it ends up empty.
                    UIAction(() =>
                    {
                        QuoteData.Clear();
                        QuoteData.AddRange(result);
                        RaisePropertyChanged("QuoteData");
                    });


                    // Runs after QuoteData has been refilled, because each entry first looks for
                    // its quote there.
                    UpdateWatchList();

                    UpdateSymbolsOnDB(result);

                    CheckForAlerts();

                    // Runs through UIAction because it changes ExchangeRates and raises
                    // notifications for the portfolio details.
                    UIAction(DownloadAndUpdateExchangeRates);

                    ResetStopWatch();

                    SendVersionExpiredMessage();

                }
                catch (Exception exc)
                {
                    Messenger.Default.Send(exc);
                }
                finally
                {
                    Busy = false;

                    // Asks WPF to re-evaluate CanExecute of the commands once Busy is false again.
                    UIAction(() => CommandManager.InvalidateRequerySuggested());
                }
            });
        } //public void UpdateAll()


        private void UpdateWatchList()
        {
            // Iterates a copy of the entries made with ToList; each entry is updated in place by
            // AggiornaElementoWatchList.
            WatchList.ToList().ForEach(AggiornaElementoWatchList);
        } //private void UpdateWatchList()


        /// <summary>
        /// Downloads one quote per exchange rate keyed by its YahooID and copies the quote's last
        /// trade price into the rate.
        /// </summary>
        private void DownloadAndUpdateExchangeRates()
        {
            ExchangeRates.Clear();

            List<YID> rateIds = ExchangeRates.Select(e => new YID(e.YahooID)).ToList();
            if (rateIds.Count() == 0) return;

            QuotesResponse response = SelectedQuoteServer.Downloader.Download(rateIds, DefaultQuoteProperties, SelectedQuoteServer.Server);
            // A null response or result leaves every rate unchanged.
            if (response == null || response.Result == null) return;

            foreach (BaseExchangeRate exchangeRate in ExchangeRates)
            {
                string yahooId = exchangeRate.YahooID;
                // Matches by exact ID; a rate with no matching quote keeps the value it had.
                QuoteData quote = response.Result.FirstOrDefault(q => q.ID == yahooId);
                if (quote != null)
                {
                    exchangeRate.Rate = quote.LastTradePriceOnly;
                }
            }

            RaisePropertyChanged("ExchangeRates");
            // Portfolio details depend on the rates, so they are announced together with
            // ExchangeRates.
            RaisePropertyChanged("SelectedPortfolioDetails");
        }

        private void AggiornaElementoWatchList(YID id)
        {
            //il primo indice dell'array dei risultati
            //dovrebbe essere la soluzione con corrispondenza
            //esatta.
            QuoteData quote = QuoteData.FirstOrDefault(q => q.ID == id.DisplayID);
            // When QuoteData already holds the symbol, its change and name are copied without
            // another request; otherwise the symbol is downloaded on its own, one request per
            // missing symbol.
            if (quote != null)
            {
                id.ChangeInPercent100 = quote.ChangeInPercent100;
                id.Name = quote.Name;
            }
            else
            {
                QuotesResponse response = SelectedQuoteServer.Downloader.Download(id.DisplayID, DefaultQuoteProperties, SelectedQuoteServer.Server);

                // An empty result sets the change to 0 and keeps the entry's current name.
                if (response.Result.Length > 0)
                {
                    id.ChangeInPercent100 = response.Result[0].ChangeInPercent100;
                    id.Name = response.Result[0].Name;
                }
                else id.ChangeInPercent100 = 0;
            }
        } //private void AggiornaElementoWatchList(YID id)

        #endregion //Watch List Valorized

        #region Load Save WatchList

        #region Properties

        /// <summary>
        /// Read-only: callers change the list by adding, removing or clearing items, never by
        /// replacing the collection.
        /// </summary>
        public ObservableCollection<YID> WatchList
        {
            get { return _watchList; }
        } //public ObservableCollection<YID> WatchList


        public List<TinyTrader.Model.WatchList> AvailableWatchLists
        {
            get
            {
                if (_availableWatchLists == null)
                {
                    // Loaded from the database on first read; if the load leaves the field null,
                    // the next read tries again, and assigning null forces a reload.
                    DBAction(false, AvailableWatchLists_Load);
                }

                return _availableWatchLists;
            } //get

            set
            {
                _availableWatchLists = value;
                RaisePropertyChanged("AvailableWatchLists");
            }
        } //public List<WatchList> AvailableWatchLists


        /// <summary>
        /// Text typed by the user for a new symbol; ManuallyAdd normalizes it and clears it after
        /// adding.
        /// </summary>
        public string ManuallyAddID
        {
            get { return _manuallyAddID; }
            set
            {
                _manuallyAddID = value;
                RaisePropertyChanged("ManuallyAddID");
            }
        } //public string ManuallyAddID


        public TinyTrader.Model.WatchList SelectedWatchList
        {
            get
            {
                return _selectedWatchList;
            }
            set
            {
                _selectedWatchList = value;


                if (value != null)
                {
                    // An entry whose ID is Guid.Empty has no XML of its own and is built from the
                    // symbols of all portfolios; any other entry is loaded from its stored
                    // XmlDocument.
                    if (value.ID == Guid.Empty) LoadWatchListFromPortfolios();
                    else LoadWatchList(value.XmlDocument);

                    // The loaded list's name is copied into the save box, so saving without
                    // editing reuses that name.
                    SaveWatchListName = value.Name;
                }


                RaisePropertyChanged("SelectedWatchList");
            }
        } //public WatchList SelectedWatchList


        #endregion //Properties

        #region Manually add

        private void ManuallyAdd()
        {
            // Normalizes the input, e.g. " ab c@" becomes "ABC": trimmed, spaces and at signs
            // removed, upper-cased.
            ManuallyAddID = ManuallyAddID.ToTrimmedString().Replace(" ", string.Empty).Replace("@", string.Empty).ToUpper();
            // Input that is blank after cleaning adds nothing and leaves the field as it is.
            if (string.IsNullOrWhiteSpace(ManuallyAddID)) return;

            // The new entry takes the currently selected security type, an empty name and no
            // component download.
            YID id = YID.GetNew(ManuallyAddID, SelectedSecurityType.SecurityType, string.Empty, string.Empty, false);
            AddToWatchList(id, true);

            // The input is cleared only after the symbol has been added.
            ManuallyAddID = string.Empty;
        } //private void ManuallyAdd()


        #endregion //Manually add

        #region Load WatchList

        /// <summary>
        ///Carica l'eventuale Watch List salvata nel database.
        /// </summary>
        /// <param name="xmlWatchList"></param>
        private void LoadWatchList(XmlDocument xmlWatchList)
        {
            // A null document or a missing node list leaves the current watch list unchanged.
            if (xmlWatchList == null)
            {
                return;
            }

            XmlNodeList nodes = xmlWatchList.SelectNodes("/Symbols/Symbol");
            if (nodes == null)
            {
                return;
            }

            // The list is cleared only once the nodes have been found, and the document then
            // replaces the whole watch list.
            WatchList.Clear();


            foreach (XmlNode node in nodes)
            {
                if (node == null || node.Attributes == null) continue;

                string id = GetAttributeValue(node, "ID");
                // Type is stored as the enum's integer, which Enum.Parse accepts; a missing or
                // blank attribute falls back to "0", and text that is not a valid enum value
                // throws.
                FinancialSecurityType securityType = (FinancialSecurityType) Enum.Parse(typeof(FinancialSecurityType), GetAttributeValue(node, "Type", "0"));
                string name = GetAttributeValue(node, "Name");
                // Components is written only for index entries, so for other entries an empty
                // string is parsed here.
                bool components = GenericUtilities.ParseValue<bool>(GetAttributeValue(node, "Components"));

                AddToWatchList(YID.GetNew(id, securityType, name, string.Empty, components), false);
            }
        } //private void LoadWatchList(XmlDocument xmlWatchList)


        public void SaveWatchListToSettings()
        {
            //<Symbols>
            //    <Symbol ID="TI.MI" />
            //    <Symbol ID="UCG.MI" />
            //</Symbols>
            XmlDocument document = new XmlDocument();
            XmlElement xeSymbols = document.CreateElement("Symbols");
            document.AppendChild(xeSymbols);
            foreach (YID id in WatchList)
            {
                XmlElement xeSymbol = document.CreateElement("Symbol");
                // Type is written as an integer so that LoadWatchList's Enum.Parse reads it back,
                // and Components is added only for index entries.
                xeSymbol.SetAttribute("ID", id.ID);
                xeSymbol.SetAttribute("Name", id.Name);
                xeSymbol.SetAttribute("Type", ((int) id.Type).ToString());


                if (id is YIndexID) xeSymbol.SetAttribute("Components", id.DownloadComponents.ToString());

                xeSymbols.AppendChild(xeSymbol);
            } //foreach (YID id in WatchList)


            // Assigns the document to the in-memory settings object; writing the settings to disk
            // is done elsewhere.
            Properties.Settings.Default.WatchList = document;
        } //public void SaveWatchListToSettings()

        private static string GetAttributeValue(XmlNode node, string attributeName)
        {
            return GetAttributeValue(node, attributeName, string.Empty);
        }

        /// <summary>
        /// Returns defaultValue when the node, its attributes or the named attribute are missing,
        /// and also when the value is blank; e.g. Type="" with default "0" gives "0".
        /// </summary>
        private static string GetAttributeValue(XmlNode node, string attributeName, string defaultValue)
        {
            if (node == null || node.Attributes == null) return defaultValue;


            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null) return defaultValue;


            return string.IsNullOrWhiteSpace(attribute.Value) ? defaultValue : attribute.Value;
        } //private static string GetAttributeValue(XmlNode node, string attributeName, string defaultValue)


        #endregion //Load WatchList

        #region Save WatchList

        public string SaveWatchListName
        {
            // Always read trimmed, so name comparisons and the empty check ignore surrounding
            // spaces.
            get { return _saveWatchListName.ToTrimmedString(); }
            set
            {
                _saveWatchListName = value;
                RaisePropertyChanged("SaveWatchListName");
            }
        } //public string SaveWatchListName


        public bool WatchListNotEmpty
        {
            // False both when the list is null and when it has no items.
            get { return WatchList != null && WatchList.Count > 0; }
        }


        public void PersistCurrentWatchList()
        {
            try
            {
                // The list built from all portfolios is never saved, neither to settings nor to
                // the database.
                if (SaveWatchListName == Resources.SymbolsInAllPortfolios) return;

                Busy = true;


                // The current list is saved to settings before the name check, so even an unnamed
                // list is kept there.
                SaveWatchListToSettings();


                // Only a named list is written to the database; the early return still passes
                // through finally, which resets Busy.
                if (string.IsNullOrWhiteSpace(SaveWatchListName)) return;

                DBAction(true, SaveWatchListExecute);
            }
            catch (Exception exc)
            {
                Messenger.Default.Send(exc);
            }
            finally
            {
                Busy = false;
            }
        } //public void PersistCurrentWatchList() 


        public void DeleteWatchList(TinyTrader.Model.WatchList watchList)
        {
            if (watchList == null)
            {
                return;
            }

            // Deletion happens only in the dialog callback, after the user answers Yes.
            Messenger.Default.Send(new DialogMessage(string.Format(Resources.ConfirmDeleteWatchListMessage, watchList.Name), result =>
            {
                if (result == MessageBoxResult.Yes)
                {
                    DBAction(false, () =>
                    {
                        // The stored row is deleted and the cache dropped, so AvailableWatchLists reloads
                        // without it; the "symbols in all portfolios" entry has no row.
                        TinyTrader.Model.WatchList storedWatchList = EntityContext.WatchLists.FirstOrDefault(w => w.ID == watchList.ID);
                        if (storedWatchList != null) EntityContext.WatchLists.DeleteObject(storedWatchList);
                        PersistEntityChanges();
                        _availableWatchLists = null;
                        RaisePropertyChanged("AvailableWatchLists");
                    });
                }
            }));
        } //public void DeleteWatchList(TinyTrader.Model.WatchList watchList)

        public void PersistEntityChanges()
        {
            // SaveChanges runs inside a TransactionScope; when Test is true Complete is skipped,
            // so disposing the scope rolls the saved changes back.
            using (TransactionScope ts = new TransactionScope())
            {
                EntityContext.SaveChanges();
                if (!Test)
                {
                    ts.Complete();
                }
            }
        }


        #endregion

        #endregion //Load Save WatchList
    } //public class MainViewModel
} //namespace TinyTrader.ViewModel
