/*
 * Handles the main window's background and command work: historical-quote downloads, tab-file
 * import and export, alert editing, the version check, theme and culture changes, a delayed symbol
 * search, watch-list edits, messenger handlers and the shutdown sequence. Database work is passed
 * to DBAction, and values owned by the UI are read or changed through UIAction or the Dispatcher.
 * Slow work is queued on the thread pool. Most failures are sent as exceptions over the MVVM Light
 * default Messenger rather than thrown. Long operations set Busy, then clear it and call
 * CommandManager.InvalidateRequerySuggested so command CanExecute states are re-read.
 */
namespace TinyTrader.ViewModel
{
    using AA.ChartWPF;
    using TALRETRA.CustomControls.WPF;
    using TALRETRA.CustomControls.WPF.DatagridConverter;
    using AA.FinanceCalc.DataStructures;
    using AA.FinanceCalc.TechnicalAnalysis;
    using AA.HistData;
    using AA.IO;
    using AA.IO.TabFile;
    using AA.Settings;
    using TALRETRA.Utilities;
    using TALRETRA.YahooHelper.Finance;
    using TALRETRA.YahooHelper.Finance.API;
    using TALRETRA.YahooHelper.Finance.Finance;
    using TALRETRA.YahooHelper.Finance.Support;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Win32;
    using Performance;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Deployment.Application;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using TinyTrader.Model;
    using TinyTrader.ViewModel.Messages;
    using TinyTrader.ViewModel.TinyTraderServiceReference;

    public partial class MainViewModel : MasterVM
    {
        #region Download : Private Methods

        /// <summary>
        /// Runs on a thread-pool thread queued by DownloadHistoricalDataFromYahoo and downloads the
        /// symbols one after another. The first symbol whose response has a Result replaces the
        /// contents of HistQuoteData, and every later one is appended. For example, with A, B and C
        /// where A returns a null Result, A is skipped, B clears and fills the list, and C is added
        /// after B.
        /// </summary>
        private void DownloadQuotes(IEnumerable<QuoteData> symbols)
        {
            Busy = true;
            // Stays false until a symbol actually returns data, so a batch in which every download
            // fails leaves the previous HistQuoteData in place.
            var append = false;
            // The dates, server and interval are dependency properties of the UI thread, so they
            // are read there, once for the whole batch.
            DateTime startDate = DateTime.MinValue, endDate = DateTime.MinValue;
            QuoteServer quoteServer = null;
            HistQuotesInterval interval = default(HistQuotesInterval);

            try
            {
                UIAction(() => { startDate = HistoricalDataStartDate; endDate = HistoricalDataEndDate; quoteServer = SelectedQuoteServer; interval = SelectedHistoricalDataInterval.HistQuotesInterval; });
                // The thrown exception is caught below and sent over the Messenger before any
                // download starts, so HistQuoteData is left unchanged.
                if (startDate > endDate) throw new Exception(Properties.Resources.StartDateGreaterThanEndDate);

                // Called once before the loop, so errors are collected per batch rather than per
                // symbol.
                ResetDownloadErrors();

                foreach (var quoteData in symbols)
                {
                    var response = quoteServer.HistQuotesDownloader.Download(
                        quoteData,
                        startDate,
                        endDate,
                        interval);

                    // A response with a null Result is skipped entirely, so its connection error
                    // is not added to DownloadErrors and the existing data is not cleared.
                    if (response.Result != null)
                    {
                        AddToHistQuotes(quoteData, response, append);
                        append = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a single symbol's download, ends the whole
                // loop; symbols already added stay in HistQuoteData.
                Messenger.Default.Send(ex);
            }
            finally
            {
                // In finally so Busy is cleared on failure too; requerying on the UI thread lets
                // commands that depend on Busy become available again.
                Busy = false;
                UIAction(() => CommandManager.InvalidateRequerySuggested());
            }
        }

        /// <summary>
        /// Called for each symbol that returned a Result. A connection exception is recorded but
        /// does not stop the rows in Result from being added.
        /// </summary>
        private void AddToHistQuotes(QuoteData quoteData, HistQuotesResponse response, bool append)
        {
            if (!append) HistQuoteData.Clear();

            if (response.Connection.Exception != null)
            {
                // Prefixes the message with the symbol ID, so an error for ID "X" reads "[X] - "
                // followed by the original message, with the original kept as InnerException.
                var ex = new WebException(
                    String.Format("[{0}] - {1}", quoteData.ID, response.Connection.Exception.Message),
                    response.Connection.Exception);

                DownloadErrors.Add(ex);
                RaisePropertyChanged("DownloadErrors");
            }

            // The interval is a dependency property: this runs on the download thread, so it is
            // read on the UI thread.
            string interval = null;
            // The interval is read again here and stored as its string form on every row.
            UIAction(() => interval = SelectedHistoricalDataInterval.HistQuotesInterval.ToString());

            // Result is a sequence of sequences, which is flattened so each row is handled in
            // turn.
            foreach (var histData in response.Result.SelectMany(chain => chain))
            {
                // Each row is stamped with the requesting symbol's ID and Name, overwriting
                // whatever the downloader put there.
                histData.ID = quoteData.ID;
                histData.Name = quoteData.Name;
                histData.Interval = interval;

                HistQuoteData.Add(histData);
                // Raised once per row, so a change notification fires for every added row.
                RaisePropertyChanged("HistQuoteData");
            }
        }

        #endregion

        #region Import from TabFile - Private Methods

        /// <summary>
        /// Needs two confirmations, the file picker and then a TabFileWindow for the chosen file,
        /// before anything is imported. ShowDialog returns a nullable bool, so comparing with true
        /// treats a cancelled or closed dialog as no.
        /// </summary>
        private void ImportFromTabFile()
        {
            var dlg = new OpenFileDialog()
            {
                Filter = "Tab separated Values TWsource Format | *.txt",
                DefaultExt = @".txt",
                InitialDirectory = @"C:\TWSData\TickUpdates",
            };

            var result = dlg.ShowDialog();

            if (result == true)
            {
                result = new TabFileWindow(dlg.FileName).ShowDialog();

                if (result == true)
                {
                    // The using block closes the file before the changes are persisted and the day
                    // data is downloaded.
                    using (var tabFile = new TWsTabFile(dlg.FileName))
                    {
                        ImportData(tabFile);
                    }

                    // Imported symbols are saved first, so the NeedsUpdate query that follows can
                    // find the newly created ones.
                    PersistEntityChanges();
                    DownloadDayDataForSymbolsInDB();
                }
            }
        }

        /// <summary>
        /// Updates or creates one Symbol per ID in the file. Only newly created symbols get
        /// NeedsUpdate set; existing ones keep their current flag while their prices are
        /// overwritten.
        /// </summary>
        private void ImportData(TWsTabFile tabFile)
        {
            foreach (var symbolId in tabFile.SymbolIds)
            {
                var symbol = EntityContext.Symbols.FirstOrDefault(s => s.ID == symbolId);

                if (symbol == null)
                {
                    symbol = CreateNewSymbol();
                    symbol.ID = symbolId;
                    symbol.NeedsUpdate = true;
                }

                symbol.Exchange = tabFile.SymbolExchange[symbolId];
                // LastDate belongs to the whole file, so every imported symbol gets the same
                // LastTradingDay.
                symbol.LastTradingDay = tabFile.LastDate;
                symbol.Open = tabFile.Open[symbolId];
                symbol.High = tabFile.High[symbolId];
                symbol.Low = tabFile.Low[symbolId];
                symbol.Close = tabFile.Close[symbolId];
                symbol.Volume = tabFile.Volume[symbolId];
            }
        }

        /// <summary>
        /// Downloads one daily bar on LastTradingDay for each symbol flagged NeedsUpdate and saves
        /// it as a HistQuoteData4 entry. Progress is shown through
        /// SplashScreenVM.ProcessingMessage.
        /// </summary>
        private void DownloadDayDataForSymbolsInDB()
        {
            Busy = true;

            var symbolsToUpdate = from s in EntityContext.Symbols
                                  where s.NeedsUpdate
                                  select s;

            // The query results are copied into a list before the loop, so clearing NeedsUpdate
            // and persisting inside the loop do not change what is being iterated.
            var listToUpdate = new List<Symbol>();

            foreach (var symbolToUpdate in symbolsToUpdate)
                listToUpdate.Add(symbolToUpdate);

            var symbolCount = listToUpdate.Count;
            var symbolsDone = 0;

            foreach (var symbolToUpdate in listToUpdate)
            {
                // Cleared before the download, so a symbol that fails is not picked up again on
                // the next run.
                symbolToUpdate.NeedsUpdate = false;

                var downloadSuccessful = false;

                try
                {
                    // Start and end are both LastTradingDay, so the request covers that single day
                    // at daily interval.
                    var hqResponse = SelectedQuoteServer.HistQuotesDownloader.Download(
                        symbolToUpdate.ID,
                        symbolToUpdate.LastTradingDay,
                        symbolToUpdate.LastTradingDay,
                        HistInterval.Daily);

                    if (hqResponse.Result != null)
                    {
                        // Only the first row of the flattened result is stored; any further rows
                        // are ignored.
                        var histQuoteData = (from hqdl in hqResponse.Result
                                             from hqd in hqdl
                                             select hqd)
                                            .FirstOrDefault();

                        if (histQuoteData != null)
                        {
                            histQuoteData.ID = symbolToUpdate.ID;
                            histQuoteData.SetCatBasedOnLastTradingDay(symbolToUpdate.LastTradingDay, EntityContext);

                            // The row is converted with ToModel and tied to its Symbol before
                            // being saved through EntityContext.
                            HistQuoteData4 hqDataEntry = new HistQuoteData4(EntityContext)
                            {
                                HistQuoteData = histQuoteData.ToModel(),
                                Symbol = symbolToUpdate
                            };

                            hqDataEntry.Save(EntityContext);

                            downloadSuccessful = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only written to debug output; the symbol then counts as failed
                    // and the loop goes on.
                    System.Diagnostics.Debug.WriteLine(ex.Message);
                }

                // If download wasn't successful, clear out the open, high, low, close 
                // and volume data to indicate that it's a borked symbol
                if (!downloadSuccessful && symbolToUpdate.Open > 0)
                {
                    symbolToUpdate.Open = 0;
                    symbolToUpdate.High = 0;
                    symbolToUpdate.Low = 0;
                    symbolToUpdate.Close = 0;
                    symbolToUpdate.Volume = 0;
                }

                // symbolsDone is counted before the message is built, so the third of ten symbols
                // shows "3/10".
                symbolsDone++;
                SplashScreenVM.ProcessingMessage = 
                    string.Format("{0} : {1} {2}/{3}",
                        TinyTrader.ViewModel.Properties.Resources.DownloadingHistoricalData, 
                        symbolToUpdate.FullSymbol, 
                        symbolsDone, 
                        symbolCount);

                symbolToUpdate.NeedsUpdate = false;
                // Every processed symbol is marked NotLoaded, whether its download succeeded or
                // not.
                symbolToUpdate.HistDataStatus = (int)HistDataStatus.NotLoaded;

                // Persisting once per symbol stores each symbol's changes before the next download
                // starts.
                PersistEntityChanges();
            }

            SplashScreenVM.ProcessingMessage = TinyTrader.ViewModel.Properties.Resources.SavingFunDatToTheDatabase;
            PersistEntityChanges();

            // A null message removes the progress text once all symbols are done.
            SplashScreenVM.ProcessingMessage = null;
            Busy = false;
        }

        #endregion

        #region Alerts - Private Methods

        /// <summary>
        /// Only opens the alert window; CurrentAlert is left as it is, unlike in EditAlert.
        /// </summary>
        private void CreateAlert()
        {
            ShowAlertWindow = true;
        }

        /// <summary>
        /// Asks for confirmation through a DialogMessage. Only a Yes answer deletes the alert and
        /// raises the alerts-changed notification.
        /// </summary>
        private void DeleteAlert(Alert alert)
        {
            Messenger.Default.Send(
                new DialogMessage(
                    this.EntityContext.CreateDeleteMsg(alert, Properties.Resources.AlertFrom),
                    msg =>
                    {
                        if (msg == MessageBoxResult.Yes)
                        {
                            Action deleteAlert = 
                                () =>
                                {
                                    // The alert is fetched again by ID from EntityContext, and
                                    // that instance is the one deleted and persisted.
                                    var alertDel = Alert.GetEntity(EntityContext, alert.ID);
                                    EntityContext.Alerts.DeleteObject(alertDel);
                                    PersistEntityChanges();
                                };

                            DBAction(true, deleteAlert);
                            RaiseAlertsChanged();
                        }
                    })
                {
                    Caption = DeleteConfirmationLabel,
                    Button = MessageBoxButton.YesNo,
                    Icon = MessageBoxImage.Question
                });
        }

        /// <summary>
        /// Builds a new Alert with a fresh Guid, Enabled set and its symbol looked up again, then
        /// copies the existing alert's property values onto it. The result becomes CurrentAlert for
        /// the alert window.
        /// </summary>
        private void EditAlert(Alert alert)
        {
            // An alert without a symbol passes a null ID to Symbol.GetEntity.
            var symbolID = alert.Symbol != null ? alert.Symbol.ID : null;
            Mouse.OverrideCursor = Cursors.Wait;
            var newAlert = EntityContext.CreateObject<Alert>();
            newAlert.ID = Guid.NewGuid();
            newAlert.Enabled = true;
            newAlert.Symbol = Symbol.GetEntity(EntityContext, symbolID);
            alert.CopyPropertyValuesTo(newAlert);
            CurrentAlert = newAlert;
            ShowAlertWindow = true;
        }

        /// <summary>
        /// A null alert is ignored; otherwise Enabled is flipped and saved inside DBAction.
        /// </summary>
        public void ToggleAlert(Alert alert)
        {
            if (alert != null)
            {
                Action action = 
                    () =>
                    {
                        alert.Enabled = !alert.Enabled;
                        PersistEntityChanges();
                    };

                DBAction(true, action);
            }
        }

        #endregion

        #region Update Check/Report - Private Methods

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only when the
        /// RELEASE symbol is defined. In other builds the calls, including the one in
        /// StartSplashScreen, are removed and LatestVersion keeps its current value.
        /// </summary>
        [Conditional("RELEASE")]
        private void LatestVersionCheck(bool silent)
        {
            ResetTimer();

            try
            {
                using (var client = GetNewSoapClient())
                {
                    // Sends the user name, machine ID, full version, installation date and the
                    // current local time along with the request.
                    LatestVersion = client.GetLatestVersionEx(TinyTraderUserName, MachineID, FullVersion, InstallationDate, DateTime.Now, false);

                    var downloadCheck = new LatestVersionMessage(LatestVersion, VersionNumber, null);

                    // When an explicit check finds no newer version, the user is told the current
                    // version is up to date. A newer version is reported through the
                    // LatestVersionMessage sent in StartSplashScreen.
                    if (!silent && !downloadCheck.NewVersionAvailable)
                    {
                        Messenger.Default.Send(
                            new DialogMessage(
                                CurrentVersionIsUpToDateLabel, null));
                    }
                }
            }
            catch (Exception ex)
            {
                // Silent checks, such as the one at startup, swallow errors so startup goes on
                // without a message.
                if (!silent) Messenger.Default.Send(ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Broadcasts the new theme inside DBAction, with the quote updater disabled and
        /// IsGfxUpdateRequired set around that call.
        /// </summary>
        private void ApplyTheme(Themes.BaseTheme value)
        {
            Action applyTheme =
                () =>
                {
                    // The cast makes the Send type argument BaseTheme, so recipients registered
                    // for BaseTheme receive it whatever the concrete theme type is.
                    Messenger.Default.Send(value as Themes.BaseTheme);
                };

            this.IsGfxUpdateRequired = true;
            this.Theme = value;
            this.QuoteUpdater.Disabled = true;
            DBAction(true, new Action(applyTheme));
            this.QuoteUpdater.Disabled = false;
            this.IsGfxUpdateRequired = false;
        }

        /// <summary>
        /// Static because metadata overrides apply to the FrameworkElement type for the whole
        /// process, not to one view model.
        /// </summary>
        private static bool _languageMetadataOverridden;

        /// <summary>
        /// A null culture is ignored. Otherwise the culture of the current thread only is changed,
        /// then labels, the window title and the theme and alert views are refreshed so their text
        /// is produced again in the new culture.
        /// </summary>
        private void ApplyCultureInfo(CultureInfo value)
        {
            if (value != null)
            {
                Thread.CurrentThread.CurrentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                // Sets the default Language for all FrameworkElements so bindings format numbers
                // and dates in the new culture. Metadata can be overridden only once per type, so
                // a later change of culture keeps the first default instead of throwing.
                if (!_languageMetadataOverridden) FrameworkElement.LanguageProperty.OverrideMetadata(
                    typeof(FrameworkElement),
                    new FrameworkPropertyMetadata(
                        System.Windows.Markup.XmlLanguage.GetLanguage(value.IetfLanguageTag)));
                _languageMetadataOverridden = true;

                // These refreshes run after the thread culture is set, so resource lookups inside
                // them use the new culture.
                RefreshSymbolAndAlertsLabel();
                AddTWSApiVersionNumber();
                if (AvailableThemes != null) AvailableThemes.Refresh();
                if (AvailableAlerts != null) AvailableAlerts.Refresh();
            }
        }

        /// <summary>
        /// Called from the search timer's Tick, which runs on the dispatcher thread. Uses either
        /// the alternative search or the default downloader, depending on the selected search
        /// server.
        /// </summary>
        private void DoSearch(string text)
        {
            try
            {
                Busy = true;

                IDSearchResponse result = null;

                if(SelectedSearchServer.Server == IDSearchServer.Alternative)
                {
                    result = SelectedSearchServer.AlternativeDownloader.Search(text);
                }
                else
                {
                    result = SelectedSearchServer.Downloader.Download(text);
                }

                UIAction(
                    () =>
                    {
                        // The list is cleared even when the search returned nothing, so a null
                        // result leaves it empty.
                        SearchResults.Clear();

                        if (result != null)
                        {
                            foreach (var searchResult in result.Result)
                            {
                                // Results with a blank ID are dropped; the others are converted
                                // with ToYID(false).
                                if (string.IsNullOrWhiteSpace(searchResult.ID)) continue;

                                SearchResults.Add(searchResult.ToYID(false));
                            }
                        }
                    });
            }
            catch (Exception ex)
            {
                Messenger.Default.Send(ex);
            }
            finally
            {
                Busy = false;
                UIAction(() => CommandManager.InvalidateRequerySuggested());
            }
        }

        /// <summary>
        /// Symbols are matched by DisplayID, so adding one already in the list does nothing and
        /// raises no notification.
        /// </summary>
        private void AddYIDToWatchList(YID par)
        {
            if (WatchList.FirstOrDefault(id => id.DisplayID == par.DisplayID) == null)
            {
                WatchList.Add(par);
                RaisePropertyChanged("WatchList");
            }
        }

        /// <summary>
        /// The symbol is removed from WatchList only after a Yes answer in the confirmation dialog.
        /// </summary>
        private void DeleteYID(YID par)
        {
            Messenger.Default.Send(
                new DialogMessage(
                    string.Format(Properties.Resources.DeleteSymbolConfirmation, par.DisplayID),
                    result =>
                    {
                        if (result == MessageBoxResult.Yes)
                        {
                            WatchList.Remove(par);
                            RaisePropertyChanged("WatchList");
                        }
                    })
                {
                    Caption = DeleteConfirmationLabel,
                    Button = MessageBoxButton.YesNo,
                    Icon = MessageBoxImage.Question
                });
        }

        /// <summary>
        /// Writes the quotes for ExportSymbolsList to a file chosen by the user, then offers to
        /// open that file.
        /// </summary>
        private void ExportToTabFile()
        {
            var dlg = new SaveFileDialog()
            {
                Filter = "Tab separated Values (*.txt)|*.txt|Comma-Separated Values (*.csv)|*.csv",
                DefaultExt = @".txt",
                FileName = @"TinyTrader",
                InitialDirectory = @"C:\TWSData\TickUpdates",
                OverwritePrompt = true
            };

            var result = dlg.ShowDialog();

            if (result == true)
            {
                var instance = QuoteUpdater;
                // The instance is captured once, so the same updater that was paused is the one
                // resumed in finally, even if the export throws.
                if (instance != null) instance.PauseUpdater();

                try
                {
                    QuoteUpdater.ExportQuotesToFile(ExportSymbolsList, dlg.FileName);
                }
                finally
                {
                    if (instance != null) instance.ResumeUpdater();
                }

                // The same dialog object is shown a second time with a new title, and the file
                // picked there is the one offered for opening.
                dlg.Title = Properties.Resources.OpenInSpreadsheet;
                dlg.AddExtension = true;
                result = dlg.ShowDialog();

                if (result == true)
                {
                    // Ask to open in text editor or spreadsheet
                    Messenger.Default.Send(new DialogMessage(Properties.Resources.DoYouWantToOpen, msg =>
                    {
                        if (msg == MessageBoxResult.Yes)
                        {
                            // Process.Start with a file name opens it in the application the shell
                            // associates with its extension.
                            Process.Start(dlg.FileName);
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Delays the search: each call restarts the 2-second timer set up in BeginTimer, so the
        /// first search runs 2 seconds after the last call. Calls at 0 s, 1 s and 1.5 s lead to a
        /// first search at 3.5 s.
        /// </summary>
        private void ExecuteSearch(string text)
        {
            UIAction(
                () =>
                {
                    SearchTimer.Stop();
                    SearchTimer.Start();
                });
        }

        private void WatchListSelectionChanged(IList<YID> symbols)
        {
        }

        /// <summary>
        /// All three handlers register with this view model as the recipient, which is what the
        /// Unregister(this) call in DoClosingTasks removes.
        /// </summary>
        private void MessengerRegistrations()
        {
            RegisterForFocusAfterDownload();
            RegisterForDeleteWatchlist();
            RegisterForMouseOverOnRow();
        }

        private void RegisterForMouseOverOnRow()
        {
            // Reacts to every MouseOnRowEventMessage, but only messages whose NotificationObject
            // is a QuoteData lead to any work.
            Messenger.Default.Register<MouseOnRowEventMessage>(
                this,
                (message) =>
                {
                    if (message != null)
                    {
                        var quoteData = message.NotificationObject as QuoteData;

                        if (quoteData != null)
                        {
                            RecalculateRowFx(quoteData, message);
                        }
                    }
                });
        }

        /// <summary>
        /// This method refreshes the child performance statistics after a mouse over event on the main grid
        /// This is needed to give the illusion on a zoomable/scalable openpositions/daytrades/projections grid view
        /// </summary>
        /// <param name="quoteData">The quotedata present in the selected row</param>
        /// <param name="message">the message with information on which element/column in the grid is selected</param>
        private void RecalculateRowFx(QuoteData quoteData, MouseOnRowEventMessage message)
        {
            // Each child is checked for null on its own, and only a flag is set; the recalculation
            // is left to whatever reads RecalculationRequired.
            if (quoteData.DayTrades != null)
            {
                quoteData.DayTrades.RecalculationRequired = true;
            }

            if (quoteData.ProjectionPerformance != null)
            {
                quoteData.ProjectionPerformance.RecalculationRequired = true;
            }

            if (quoteData.OpenPositions != null)
            {
                quoteData.OpenPositions.RecalculationRequired = true;
            }
        }

        private void RegisterForDeleteWatchlist()
        {
            // Any WatchList sent over the default Messenger is treated as a request to delete it,
            // after the user confirms.
            Messenger.Default.Register<WatchList>(
                this,
                (watchList) =>
                {
                    if (watchList != null)
                    {
                        Messenger.Default.Send(
                            new DialogMessage(
                                EntityContext.CreateDeleteMsg(watchList),
                                result =>
                                {
                                    if (result == MessageBoxResult.Yes)
                                    {
                                        DBAction(
                                            true,
                                            () =>
                                            {
                                                EntityContext.WatchLists.DeleteObject(watchList);
                                                PersistEntityChanges();
                                                // Cleared after the delete is persisted, so the
                                                // deleted list is no longer held in
                                                // AvailableWatchLists.
                                                AvailableWatchLists = null;
                                            });
                                    }
                                })
                            {
                                Caption = DeleteConfirmationLabel,
                                Button = MessageBoxButton.YesNo,
                                Icon = MessageBoxImage.Question
                            });
                    }
                });
        }

        private void RegisterForFocusAfterDownload()
        {
            // A YID or a Symbol sent over the Messenger starts a download for that one symbol, and
            // the current row, if there is one, is then focused on the UI thread.
            Messenger.Default.Register<YID>(
                this,
                (message) =>
                {
                    if (message != null)
                    {
                        DownloadData(new[] { message });

                        if (CurrentRow != null)
                        {
                            UIAction(() => CurrentRow.IsFocused = true);
                        }
                    }
                });

            Messenger.Default.Register<Symbol>(
                this,
                (message) =>
                {
                    if (message != null)
                    {
                        // A Symbol is turned into a YID from its ID before being downloaded.
                        DownloadData(new[] { YID.FromSymbol(message.ID) });

                        if (CurrentRow != null)
                        {
                            UIAction(() => CurrentRow.IsFocused = true);
                        }
                    }
                });
        }

        private void AddTWSApiVersionNumber()
        {
            // Built from a format resource with the full version and the version reported by the
            // TWSProxy singleton, so it is called again after a culture change.
            WindowTitle = string.Format(
                Properties.Resources.HeaderSubLabel,
                FullVersion,
                TWS.TWSProxy.Instance.TWSVersion);
        }

        private void DoClosingTasks(object sender, CancelEventArgs e)
        {
            // IsClosing stops a second closing event from asking again while one close is already
            // being handled.
            if (!this.IsClosing)
            {
                this.IsClosing = true;

                Messenger.Default.Send(
                    new DialogMessage(
                        Properties.Resources.CloseTradingTools,
                        msg =>
                        {
                            if (msg != MessageBoxResult.Yes) e.Cancel = true;
                        })
                    {
                        Caption = Properties.Resources.ReconciliationTitle,
                        Button = MessageBoxButton.YesNo,
                        Icon = MessageBoxImage.Question
                    });

                // e.Cancel is read right after Send returns, so only an answer delivered by then
                // can stop the close; when it does, IsClosing is reset so a later close can ask
                // again.
                if (e.Cancel) { this.IsClosing = false; return; }

                this.IsBusyClosing = true;

                if (applicationSettings != null) applicationSettings.Save();

                // The current theme is added to the context when no theme with its ID exists
                // there, so it is present before the persist call below.
                if (EntityContext.Themes.FirstOrDefault(t => t.ID == Theme.ID) == null) EntityContext.Themes.AddObject(Theme);

                PersistReconciliationAndPerformanceChanges(
                    Acc1GlobalPerfVM.SelectedAccount,
                    Acc2GlobalPerfVM.SelectedAccount);

                // Logging is shut down, messenger registrations are removed and the service is
                // stopped, in that order, before the bindings are cleared.
                Logging.Shutdown();
                MessengerInstance.Unregister(this);

                if (StopService != null) StopService();
                this.IsBusyClosing = false;

                // Clearing these bindings detaches the dependency properties that DownloadQuotes
                // reads from their sources in the view.
                System.Windows.Data.BindingOperations.ClearBinding(this, MainViewModel.HistoricalDataStartDateProperty);
                System.Windows.Data.BindingOperations.ClearBinding(this, MainViewModel.HistoricalDataEndDateProperty);
                System.Windows.Data.BindingOperations.ClearBinding(this, MainViewModel.SelectedHistoricalDataIntervalProperty);
                System.Windows.Data.BindingOperations.ClearBinding(this, MainViewModel.SelectedQuoteServerProperty);
            }
        }

        private void CheckAlertsFirstThing()
        {
            // Check alert status first thing on launch
            var alerts = EntityContext.Alerts.ToList();
            // Passed to DBAction as the second action; it only queues AlertProcess on the thread
            // pool, so the alert check itself does not run on the calling thread.
            Action checkAlerts = () => System.Threading.ThreadPool.QueueUserWorkItem(a => AlertProcess());

            DBAction(
                true, 
                () =>
                {
                    alerts = EntityContext.Alerts.ToList();
                }, 
                checkAlerts);
        }

        private void HandleQuoteServerChange(QuoteServer quoteServer)
        {
            if (quoteServer != null)
            {
                // The end date is set to today and the start date to the later of today and the
                // first date the server has data for, so the start is today unless that first date
                // lies in the future.
                HistoricalDataEndDate = DateTime.Today;
                HistoricalDataStartDate = DateTime.Today > GetFirstAvailableHistDataForCurrentIntervalAndQuoteServer() ? DateTime.Today : GetFirstAvailableHistDataForCurrentIntervalAndQuoteServer();
            }
        }

        private void BeginTimer()
        {
            // A DispatcherTimer raises Tick on the dispatcher thread, so DoSearch runs there and
            // can use the UI-bound SearchCritera directly.
            SearchTimer = new System.Windows.Threading.DispatcherTimer();
            SearchTimer.Interval = TimeSpan.FromSeconds(2);
            SearchTimer.Tick += delegate 
            {
                var text = SearchCritera;

                // Blank or whitespace criteria skip the search on that tick.
                if (!string.IsNullOrWhiteSpace(text))
                    DoSearch(text);
            };
        }

        /// <summary>
        /// Replaces the QuoteData rows with the given list on the UI thread and raises change
        /// notifications for both QuoteData and Alerts.
        /// </summary>
        private void ShowSearchResults(List<QuoteData> result)
        {
            UIAction(
                () =>
                {
                    QuoteData.Clear();
                    result.ForEach((quoteData) => QuoteData.Add(quoteData));
                    RaisePropertyChanged("QuoteData");
                    RaisePropertyChanged("Alerts");
                });
        }

        private void ResetReconciliation()
        {
            SplashScreenVM.ProcessingMessage = Properties.Resources.LoadingReconciliationInfo;

            // The updater is disabled here and is not re-enabled in this method.
            QuoteUpdater.Disabled = true;

            // ReloadPerfMetrics runs as the database action, and both account view models then
            // re-select their accounts.
            DBAction(
                true,
                ReloadPerfMetrics,
                () =>
                {
                    PerfStatAccountVM.ReSelectAccount();
                    AccountPerfStatisticsVM.ReSelectAccount();
                });
        }

        private void StartSplashScreen()
        {
            // Hides the status bar and creates a new splash view model before the version check is
            // queued.
            SplashScreenStatusBarIsVisible = Visibility.Hidden;
            SplashScreenVM = new SplashScreenViewModel("VersionCheckMessage");
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback((state) =>
            {
                // The check runs silently on a thread-pool thread; a LatestVersionMessage is sent
                // only when LatestVersion is set.
                LatestVersionCheck(true);
                if (LatestVersion != null)
                    Messenger.Default.Send(new LatestVersionMessage(LatestVersion, VersionNumber));
            }));
        }

        /// <summary>
        /// Finds the row with the same ID as quoteData, copies the new values into it, forces a
        /// recalculation on its next update and marks it New.
        /// </summary>
        private void UpdateQuoteData(QuoteData quoteData)
        {
            Action updateQuoteData =
                () =>
                {
                    var result = (from r in QuoteData.OfType<QuoteData>()
                                  where r != null && r.ID != null && r.ID == quoteData.ID
                                  select r).FirstOrDefault();

                    if (result != null)
                    {
                        result.UpdateModel(quoteData as QuoteData);
                        result.ForceRecalcOnNextUpdate();
                        result.QuoteState = QuoteState.New;
                    }
                };

            // On the UI thread the update runs at once; otherwise it is sent to the UI thread
            // through UIAction.
            if (Dispatcher.CheckAccess())
            {
                updateQuoteData();
            }
            else
            {
                UIAction(updateQuoteData);
            }
        }

        /// <summary>
        /// Keeps only YIDs whose YahooID is not already the ID of a row in QuoteData; anything that
        /// is not a YID is filtered out.
        /// </summary>
        private bool FilterWatchList(object item)
        {
            var yid = item as YID;
            return yid != null && !QuoteData.Any(r => r.ID == yid.YahooID);
        }

        /// <summary>
        /// Keeps only YIDs that support alert conditions.
        /// </summary>
        private bool IsValidFilter(object item)
        {
            var yid = item as YID;
            return yid != null && yid.IsAlertConditionSupported;
        }

        /// <summary>
        /// Resets reconciliation, performance metrics, open performance rows and historical data
        /// before queuing the symbols' YahooIDs with the quote updater.
        /// </summary>
        private void DownloadData(IEnumerable<YID> symbols)
        {
            ResetReconciliation();
            ResetPerfMetrics();
            RemoveOpenPerformanceRows();
            HistQuoteData.Clear();
            QuoteUpdater.QueueAdd(symbols.Select(sym => sym.YahooID));
        }

        private void DownloadHistoricalDataFromYahoo()
        {
            // The fields of the selected rows are copied on the calling thread, so the worker
            // thread receives plain values and not the rows shown in the grid.
            var symbols = QuoteData.OfType<QuoteData>()
                                   .Where(r => r.IsSelected == true)
                                   .Select(r => new
                                   {
                                       ID = r.ID,
                                       Name = r.Name,
                                       DisplayID = r.DisplayID,
                                       IsAlertConditionSupported = r.IsAlertConditionSupported,
                                   })
                                   .ToList();

            if (symbols.Count >= 1)
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The Select is lazy, so the new QuoteData objects are created on the worker
                // thread while DownloadQuotes iterates over them.
                ThreadPool.QueueUserWorkItem(
                    state =>
                        DownloadQuotes(
                            symbols.Select(q =>
                                new QuoteData()
                                {
                                    ID = q.ID,
                                    Name = q.Name,
                                    DisplayID = q.DisplayID,
                                    IsAlertConditionSupported = q.IsAlertConditionSupported,
                                })));
            }
            else
            {
                MessageBox.Show(Properties.Resources.PleaseSelectAtLeast1Symbol);
            }
        }

        private void ImportFromIB()
        {
            Messenger.Default.Send(new DialogMessage("Not Available Yet!!!", null));
        }

        /// <summary>
        /// Clears the rows and the watch list and restarts the updater's iteration count at zero.
        /// </summary>
        private void ResetDownload()
        {
            QuoteData.Clear();
            WatchList.Clear();
            QuoteUpdater.IterationNumber = 0;
        }

        /// <summary>
        /// Saves the updater's current Disabled state before disabling it, so EnableQuoteUpdater
        /// restores it. If the updater was already disabled, it stays disabled afterwards. A second
        /// call before EnableQuoteUpdater saves true and overwrites the earlier state.
        /// </summary>
        private void DisableQuoteUpdater()
        {
            selectedQuoteController = QuoteUpdater.Disabled;

            QuoteUpdater.Disabled = true;
        }

        private void EnableQuoteUpdater()
        {
            QuoteUpdater.Disabled = selectedQuoteController;
        }

        /// <summary>
        /// Copies the DisplayIDs of the clipboard symbols, in enumeration order, into an array and
        /// adds them to the selected watch list.
        /// </summary>
        private void AddToSelectedWatchListCommand()
        {
            var symbolStrArray = new string[WatchListClipBoard.Count];

            var index = 0;
            foreach (var symbol in WatchListClipBoard)
                symbolStrArray[index++] = symbol.DisplayID;

            AddSymbolToWatchList(SelectedWatchlist, symbolStrArray);
        }

        /// <summary>
        /// Removes the symbol without a confirmation dialog and without raising a WatchList change
        /// notification, unlike DeleteYID.
        /// </summary>
        private void DeleteRowFromWatchList(YID id)
        {
            WatchList.Remove(id);
        }

        #endregion
    }
}
