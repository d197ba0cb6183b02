/*
 * Adds portfolio import, chart options and chart download, price alerts, main window open and
 * close handling, and some layout and label properties to the main view model. Imports go from a
 * file dialog to a reader for each format, which builds ImportedPortfolio objects.
 * ImportMultiplePortfolios then downloads quotes for them and stores entities through
 * AddPortfolio. Each chart selection is read lazily from application settings and written back
 * when it changes, and a change calls UpdateChart, which copies the selections into the chosen
 * server's downloader and fetches a bitmap. Alerts are reloaded from the entity context on each
 * read, and RaiseAlertsChanged recomputes the stop-loss and take-profit flags that AlertTick uses
 * to choose a sound.
 */
namespace TinyTrader.ViewModel
{
    #region Using Directives
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.IO;
    using System.Media;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System.Windows.Controls;
    using TALRETRA.Utilities;
    using TALRETRA.YahooHelper;
    using System.Linq;
    using System.Diagnostics;
    using TinyTrader.ViewModel.Messages;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Animation;
    using TinyTrader.Model;
    using TALRETRA.YahooHelper.Finance;
    using System.Windows.Controls.Primitives;
    using System.Windows.Resources;
    using System.Xml.Serialization;
    using Microsoft.Win32;
    using TinyTrader.ViewModel.Themes;
    using System.Windows.Shapes;
    using System.Xml;
    using System.Data.SqlServerCe;
    using Path = System.IO.Path;
    using TALRETRA.CustomControls.WPF;
    using System.Security.Cryptography;
    using QuoteData = TALRETRA.YahooHelper.Finance.Finance.QuoteData;

    #endregion

    public partial class MainViewModel : MasterVM
    {
        #region Portfolio Import / Export

        /// <summary>
        /// Copies a deserialized Portfolio and its details into the plain import shape. The
        /// description is trimmed, and each symbol is trimmed and upper-cased, so " msft " becomes
        /// "MSFT" and matches stored symbol IDs.
        /// </summary>
        public ImportedPortfolio GetImportedPortfolio(Portfolio detachedPortfolio)
        {
            var newPtf = new ImportedPortfolio(detachedPortfolio.Description.ToTrimmedString());
            foreach (var detail in detachedPortfolio.PortfolioDetails)
                newPtf.Details.Add(new ImportedPortfolioDetail 
                {
                    Description = detail.SymbolDescription,
                    LastDate = detail.LastDate,
                    LastQuote = detail.LastQuote,
                    Price = detail.Price,
                    PurchaseDate = detail.PurchaseDate,
                    Quantity = detail.Quantity,
                    Symbol = detail.SymbolID.ToTrimmedString().ToUpper()
                });
            return newPtf;
        }

        public Portfolio ImportSinglePortfolio(ImportedPortfolio importedPortfolio)
        {
            // Wraps the single portfolio in a one-element array so that every import path shares
            // the download and store code below.
            return ImportMultiplePortfolios(new[] { importedPortfolio });
        }

        /// <summary>
        /// Returns only the last portfolio stored, or null when none was stored. For example,
        /// importing three portfolios returns the third.
        /// </summary>
        public Portfolio ImportMultiplePortfolios(IEnumerable<ImportedPortfolio> importedPortfolios)
        {
            Portfolio newPtf = null;
            DBAction(true, () =>
            {
                foreach (var importedPortfolio in importedPortfolios)
                {
                    // The symbols are downloaded as one batch per portfolio. Duplicates are not
                    // removed here; AddPortfolio deduplicates them when it stores.
                    var symbols = importedPortfolio.Details.Select(d => d.Symbol).ToArray();
                    // Blocks on Result until the quote server answers, so the calling code waits
                    // for the download.
                    var data = SelectedQuoteServer.Downloader.Download(symbols.Select(s => new TALRETRA.YahooHelper.Finance.Support.YID(s)), DefaultQuoteProperties, SelectedQuoteServer.Server).Result;
                    // This return leaves the whole lambda, not just this iteration. When one
                    // portfolio gets no quotes, it and every portfolio after it are skipped, and
                    // newPtf keeps the previous one.
                    if (data.Length == 0) return;

                    newPtf = new Portfolio { Description = importedPortfolio.Description };
                    AddPortfolio(newPtf, data, importedPortfolio);
                }
            });
            return newPtf;
        }

        /// <summary>
        /// Stores an imported portfolio with its holdings; ImportMultiplePortfolios calls it inside
        /// DBAction. The quoted symbols are stored first with their downloaded data, and a symbol
        /// the quote server did not answer for is added from the imported description, price and
        /// date, so every holding finds its symbol row.
        /// </summary>
        private void AddPortfolio(Portfolio portfolio, QuoteData[] quotes, ImportedPortfolio importedPortfolio)
        {
            UpdateSymbolsOnDB(quotes.Distinct(q => q.ID));
            foreach (var detail in importedPortfolio.Details.Distinct(d => d.Symbol))
                if (Symbol.GetEntity(EntityContext, detail.Symbol) == null)
                    EntityContext.Symbols.AddObject(new Symbol { ID = detail.Symbol, Description = detail.Description, LastQuote = detail.LastQuote, LastDate = detail.LastDate });
            foreach (var detail in importedPortfolio.Details)
                portfolio.PortfolioDetails.Add(new PortfolioDetail { SymbolID = detail.Symbol, Price = detail.Price, PurchaseDate = detail.PurchaseDate, Quantity = detail.Quantity });
            EntityContext.Portfolios.AddObject(portfolio);
            PersistEntityChanges();
        }

        public Portfolio ImportPortfolioFromXML(string xmlFilePath)
        {
            // Reads the whole file as text. A file that is not a serialized DataSet makes the
            // deserializer result null, and the line below handles that case.
            var xml = File.ReadAllText(xmlFilePath);
            using (var ds = xml.DeSerializeFromXml<DataSet>())
            {
                // A null DataSet becomes an exception with the localized invalid-file text.
                // ImportPortfolioOpenFileDialog catches it and forwards it through the Messenger.
                if (ds == null) throw new Exception(Properties.Resources.InvalidFile);
                var importedPortfolio = GetImportedPortfolio(ds);
                return ImportSinglePortfolio(importedPortfolio);
            }
        }

        public Portfolio ImportPortfolioFromBinaryFile(string tpfPath)
        {
            // FileMode.Open throws if the path does not exist. The stream is disposed once the
            // import, including the quote download, has finished.
            using (var fileStream = new FileStream(tpfPath, FileMode.Open))
            {
                // The binder given to the formatter controls which types the stream may resolve to
                // when it is deserialized.
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new PortfolioSerializationBinder() };
                // The as-cast turns any object graph that is not a Portfolio into null, which is
                // reported as an invalid file.
                var detachedPortfolio = formatter.Deserialize(fileStream) as Portfolio;
                if (detachedPortfolio == null) throw new Exception(Properties.Resources.InvalidFile);
                var importedPortfolio = GetImportedPortfolio(detachedPortfolio);
                return ImportSinglePortfolio(importedPortfolio);
            }
        }

        public void ImportPortfoliosFromEzquoteMdb(string mdbPath)
        {
            // GetImportedPortfolios may return several portfolios from one file, so this path uses
            // the multiple-portfolio import directly.
            var  mdbPortfolios = GetImportedPortfolios(mdbPath);
            ImportMultiplePortfolios(mdbPortfolios);
        }
        
        #endregion

        /// <summary>
        /// Opens a file picker and then runs the chosen import through NewThreadAction. Busy is set
        /// before the dialog and is cleared on cancel or when the import ends.
        /// </summary>
        public void ImportPortfolioOpenFileDialog(string fileName, string initialDirectory, 
            bool saveExportFolderSetting, string defaultExt, string filter, ImportedPortfolioType portfolioType)
        {
            Busy = true;
            var dlg = new OpenFileDialog
                          {
                              InitialDirectory = initialDirectory,
                              DefaultExt = defaultExt,
                              Filter = filter,
                              CheckFileExists = true
                          };
            // A blank name is not assigned, so the dialog opens without a preselected file.
            if (!String.IsNullOrWhiteSpace(fileName))
                dlg.FileName = fileName;
            
            var result = dlg.ShowDialog();
            // A null result (dialog closed) counts as false, the same as Cancel.
            if (!result.GetValueOrDefault())
            {
                Busy = false;
                return;
            }
            if (saveExportFolderSetting)
                ExportFolder = new FileInfo(dlg.FileName).DirectoryName;

            NewThreadAction(() =>
            {
                try
                {
                    // Any portfolioType other than the three handled cases does nothing, but the
                    // finally block still runs.
                    switch (portfolioType)
                    {
                        case ImportedPortfolioType.Binary:
                            ImportPortfolioFromBinaryFile(dlg.FileName);
                            break;

                        case ImportedPortfolioType.XML:
                            ImportPortfolioFromXML(dlg.FileName);
                            break;

                        case ImportedPortfolioType.Ezquote:
                            ImportPortfoliosFromEzquoteMdb(dlg.FileName);
                            break;
                    }
                }
                catch (Exception exception)
                {
                    // Exceptions are not rethrown. They are sent to whoever listens for Exception
                    // messages.
                    Messenger.Default.Send(exception);
                }
                finally
                {
                    // The list is reloaded so the imported portfolios show, and the commands that wait
                    // on Busy are free again.
                    Busy = false;
                    UIAction(() => AvailablePortfolios = null);
                }
            });
        }

        /// <summary>
        /// Set to null while a new chart downloads and then to the downloaded bitmap.
        /// </summary>
        public ImageSource ChartImageSource
        {
            get { return _chartImageSource; }
            set { _chartImageSource = value; RaisePropertyChanged("ChartImageSource"); }
        }

        /// <summary>
        /// Captures the selected quote ID before NewThreadAction runs, so a later change of grid
        /// selection does not affect this request. With no row selected, the ID is an empty string.
        /// </summary>
        public void UpdateChart()
        {
            if (SelectedChartServer == null) return;
            var id = GridQuotesSelectedItem == null ? String.Empty : GridQuotesSelectedItem.ID;
            NewThreadAction(() =>
            {
                // Clearing the image first means the old chart is not shown while the new one
                // downloads.
                ChartImageSource = null;
                #region Enumerations
                var chartImageSizeIndex = SelectedChartImageSize.ChartImageSize;
                var chartTypeIndex = SelectedChartType.ChartType;
                var chartScaleIndex = SelectedChartScale.ChartScale;
                var chartTimeSpanIndex = SelectedChartTimeSpan.ChartTimeSpan;
                ObservableCollection<BaseChartTechnicalIndicator> chartTechnicalIndicators;
                // The collections are copied under their own locks. The downloader options are
                // then filled from the snapshots instead of from the live collections.
                lock (_selectedChartTechnicalIndicators)
                    chartTechnicalIndicators = new ObservableCollection<BaseChartTechnicalIndicator>(SelectedChartTechnicalIndicators);
                ObservableCollection<BaseChartMovingAverage> chartMovingAverages;
                lock (_selectedChartMovingAverages)
                    chartMovingAverages = new ObservableCollection<BaseChartMovingAverage>(SelectedChartMovingAverages);
                #endregion
                var downloader = SelectedChartServer.Downloader;
                downloader.Options.ImageSize = chartImageSizeIndex;
                downloader.Options.Type = chartTypeIndex;
                downloader.Options.Scale = chartScaleIndex;
                downloader.Options.TimeSpan = chartTimeSpanIndex;
                downloader.Options.TechnicalIndicators.Clear();
                downloader.Options.TechnicalIndicators.AddRange(
                    chartTechnicalIndicators.Select(i => i.TechnicalIndicator));
                downloader.Options.MovingAverages.Clear();
                downloader.Options.MovingAverages.AddRange(chartMovingAverages.Select(i => i.MovingAverageInterval));
                // The bitmap is fetched with the options set just above. The image property is
                // then assigned through UIAction.
                var bitmap = downloader.GetChartBitmap(id);
                UIAction(() => { ChartImageSource = bitmap; });
            });
        }

        #region Chart Collections (Servers, ImageSizes, Scales, Types, TimesPans, TechnicalIndicators, MovingAverages)
        
        private BaseChartServer _selectedChartServer;
        /// <summary>
        /// On first read, picks the server whose ToString matches the saved setting, falling back
        /// to the Google Finance server. Each read also overwrites the downloader options with the
        /// current selections.
        /// </summary>
        public BaseChartServer SelectedChartServer
        {
            get
            {
                if (_selectedChartServer == null)
                {
                    _selectedChartServer =
                        BaseChartServers.FirstOrDefault(t => t.ToString() == Properties.Settings.Default.ChartServer)
                        ?? BaseChartServers.FirstOrDefault(t => t.Server == TALRETRA.YahooHelper.Server.GoogleFinance);
                }
                if (_selectedChartServer != null)
                {
                    _selectedChartServer.Downloader.Options.ImageSize = SelectedChartImageSize.ChartImageSize;
                    _selectedChartServer.Downloader.Options.Type = SelectedChartType.ChartType;
                    _selectedChartServer.Downloader.Options.Scale = SelectedChartScale.ChartScale;
                    _selectedChartServer.Downloader.Options.TimeSpan = SelectedChartTimeSpan.ChartTimeSpan;
                    _selectedChartServer.Downloader.Options.TechnicalIndicators.Clear();
                    _selectedChartServer.Downloader.Options.TechnicalIndicators.AddRange(
                        SelectedChartTechnicalIndicators.Select(i => i.TechnicalIndicator));
                    _selectedChartServer.Downloader.Options.MovingAverages.Clear();
                    _selectedChartServer.Downloader.Options.MovingAverages.AddRange(
                        SelectedChartMovingAverages.Select(i => i.MovingAverageInterval));
                }
                return _selectedChartServer;
            }
            set
            {
                // A null server or the same instance is ignored, so no setting write, property
                // notification or chart reload happens.
                if (value == null) return;
                if (ReferenceEquals(_selectedChartServer, value)) return;
                _selectedChartServer = value;
                Properties.Settings.Default.ChartServer = value.ToTrimmedString();
                RaisePropertyChanged("SelectedChartServer");
                UpdateChart();
            }
        }
        private IEnumerable<BaseChartServer> _baseChartServers;
        public IEnumerable<BaseChartServer> BaseChartServers
        {
            // The static AvailableServers value is read once and cached for the life of this view
            // model.
            get { return _baseChartServers ?? (_baseChartServers = BaseChartServer.AvailableServers); }
        }

        private IEnumerable<BaseChartImageSize> _baseChartImageSizes;
        public IEnumerable<BaseChartImageSize> BaseChartImageSizes
        {
            get { return _baseChartImageSizes ?? (_baseChartImageSizes = BaseChartImageSize.AvailableChartImageSizes); }
        }

        private BaseChartImageSize _selectedChartImageSize;
        public BaseChartImageSize SelectedChartImageSize
        {
            get
            {
                // The saved name is matched against each size's ToString. An unknown or empty
                // setting falls back to Medium.
                return _selectedChartImageSize ?? (_selectedChartImageSize =
                                                                   BaseChartImageSizes.FirstOrDefault(t => t.ToString() == Properties.Settings.Default.ChartImageSize)
                                                                   ?? BaseChartImageSizes.FirstOrDefault(t => t.ChartImageSize == TALRETRA.YahooHelper.Finance.Finance.ChartImageSize.Medium));
            }
            set
            {
                // The setting and the property notification are written on every set. The chart is
                // reloaded only when the instance actually changes.
                var saveValue = _selectedChartImageSize;
                _selectedChartImageSize = value;
                Properties.Settings.Default.ChartImageSize = value.ToTrimmedString();
                RaisePropertyChanged("SelectedChartImageSize");
                if (!ReferenceEquals(value, saveValue)) UpdateChart();
            }
        }

        private IEnumerable<BaseChartScale> _baseChartScales;
        public IEnumerable<BaseChartScale> BaseChartScales
        {
            get { return _baseChartScales ?? (_baseChartScales = BaseChartScale.AvailableChartScales); }
        }

        private BaseChartScale _selectedChartScale;
        public BaseChartScale SelectedChartScale
        {
            // The saved scale is matched by ToString, with Linear as the fallback.
            get { return _selectedChartScale 
                ?? (_selectedChartScale = BaseChartScales.FirstOrDefault(t => t.ToString() == Properties.Settings.Default.ChartScale)
                    ?? BaseChartScales.FirstOrDefault(t => t.ChartScale == ChartScale.Linear)); }
            set
            {
                var saveValue = _selectedChartScale;
                _selectedChartScale = value;
                Properties.Settings.Default.ChartScale = value.ToTrimmedString();
                RaisePropertyChanged("SelectedChartScale");
                // Same rule as the image size: the chart reloads only when the reference changes.
                if (!ReferenceEquals(value, saveValue)) UpdateChart();
            }
        }

        private IEnumerable<BaseChartType> _baseChartTypes;
        public IEnumerable<BaseChartType> BaseChartTypes
        {
            get { return _baseChartTypes ?? (_baseChartTypes = BaseChartType.AvailableChartTypes); }
        }

        private BaseChartType _selectedChartType;
        public BaseChartType SelectedChartType
        {
            // The saved type is matched by ToString, with Bars as the fallback.
            get { return _selectedChartType 
                ?? (_selectedChartType = BaseChartTypes.FirstOrDefault(t => t.ToString() == Properties.Settings.Default.ChartType)
                    ?? BaseChartTypes.FirstOrDefault(t => t.ChartType == ChartType.Bars)); }
            set
            {
                var saveValue = _selectedChartType;
                _selectedChartType = value;
                Properties.Settings.Default.ChartType = value.ToTrimmedString();
                RaisePropertyChanged("SelectedChartType");
                if (!ReferenceEquals(value, saveValue)) UpdateChart();
            }
        }

        private IEnumerable<BaseChartTimeSpan> _baseChartTimeSpans;
        public IEnumerable<BaseChartTimeSpan> BaseChartTimeSpans
        {
            get { return _baseChartTimeSpans ?? (_baseChartTimeSpans = BaseChartTimeSpan.AvailableChartTimeSpans); }
        }

        private BaseChartTimeSpan _selectedChartTimeSpan;
        public BaseChartTimeSpan SelectedChartTimeSpan
        {
            // The saved time span is matched by ToString, with OneYear as the fallback.
            get { return _selectedChartTimeSpan 
                ?? (_selectedChartTimeSpan = BaseChartTimeSpans.FirstOrDefault(t => t.ToString() == Properties.Settings.Default.ChartTimeSpan)
                    ?? BaseChartTimeSpans.FirstOrDefault(t => t.ChartTimeSpan == ChartTimeSpan.OneYear)); }
            set
            {
                var saveValue = _selectedChartTimeSpan;
                _selectedChartTimeSpan = value;
                Properties.Settings.Default.ChartTimeSpan = value.ToTrimmedString();
                RaisePropertyChanged("SelectedChartTimeSpan");
                if (!ReferenceEquals(value, saveValue)) UpdateChart();
            }
        }

        private List<BaseChartTechnicalIndicator> _baseChartTechnicalIndicators;
        public List<BaseChartTechnicalIndicator> BaseChartTechnicalIndicators
        {
            get { return _baseChartTechnicalIndicators ?? (_baseChartTechnicalIndicators = BaseChartTechnicalIndicator.AvailableChartTechnicalIndicators); }
        }

        private ObservableCollection<BaseChartTechnicalIndicator> _selectedChartTechnicalIndicators;
        public ObservableCollection<BaseChartTechnicalIndicator> SelectedChartTechnicalIndicators
        {
            get
            {
                // Built once from the comma-separated setting. Names that match no available
                // indicator are skipped. For "A,,B", the empty entry is dropped.
                if (_selectedChartTechnicalIndicators == null)
                {
                    var strArray = Properties.Settings.Default.ChartTechnicalIndicators.Split(",".ToCharArray());
                    _selectedChartTechnicalIndicators = new ObservableCollection<BaseChartTechnicalIndicator>();
                    // The handler is attached before the items are added, so each Add while
                    // loading rewrites the setting and calls UpdateChart.
                    _selectedChartTechnicalIndicators.CollectionChanged += SelectedChartTechnicalIndicatorsCollectionChanged; 

                    foreach (var str in strArray)
                    {
                        var ti = BaseChartTechnicalIndicators.FirstOrDefault(t => t.ToString() == str);
                        if (ti == null) continue;
                        _selectedChartTechnicalIndicators.Add(ti);
                    }
                }
                return _selectedChartTechnicalIndicators;
            }
        }

        private List<BaseChartMovingAverage> _baseChartMovingAverages;
        public List<BaseChartMovingAverage> BaseChartMovingAverages
        {
            get { return _baseChartMovingAverages ?? (_baseChartMovingAverages = BaseChartMovingAverage.AvailableChartMovingAverages); }
        }

        private ObservableCollection<BaseChartMovingAverage> _selectedChartMovingAverages;
        public ObservableCollection<BaseChartMovingAverage> SelectedChartMovingAverages
        {
            get
            {
                // Built once from the comma-separated setting in the same way as the technical
                // indicators. Unknown names are skipped.
                if (_selectedChartMovingAverages == null)
                {
                    var strArray = Properties.Settings.Default.ChartMovingAverages.Split(",".ToCharArray());
                    _selectedChartMovingAverages = new ObservableCollection<BaseChartMovingAverage>();
                    _selectedChartMovingAverages.CollectionChanged += SelectedChartMovingAveragesCollectionChanged; 
                    
                    foreach (var str in strArray)
                    {
                        var movingAverage = BaseChartMovingAverages.FirstOrDefault(t => t.ToString() == str);
                        if (movingAverage == null) continue;
                        _selectedChartMovingAverages.Add(movingAverage);
                    }
                }
                return _selectedChartMovingAverages;
            }
        }

        /// <summary>
        /// Any add, remove or move rewrites the whole setting from the current list, for example
        /// "MA5,MA20", and reloads the chart.
        /// </summary>
        private void SelectedChartMovingAveragesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var strs = _selectedChartMovingAverages.Select(ma => ma.ToString()).ToArray();
            Properties.Settings.Default.ChartMovingAverages = String.Join(",", strs);
            UpdateChart();
        }

        /// <summary>
        /// Keeps the technical-indicator setting in step with the collection, in list order, and
        /// reloads the chart.
        /// </summary>
        private void SelectedChartTechnicalIndicatorsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var strs = _selectedChartTechnicalIndicators.Select(ti => ti.ToString()).ToArray();
            Properties.Settings.Default.ChartTechnicalIndicators = String.Join(",", strs);
            UpdateChart();
        }

        #endregion
        #region Alerts

        /// <summary>
        /// Computed from the two flags below. Setting those flags raises no property change
        /// notification.
        /// </summary>
        public bool IsAlerted { get { return IsStopLoss || IsTakeProfit; } }
        public bool IsStopLoss { get; set; }
        public bool IsTakeProfit { get; set; }

        /// <summary>
        /// Plays nothing unless IsMultipleOf(ALERTINTERVAL) holds for counter. When both flags are
        /// set, only the stop-loss Beep plays, because stop loss is checked first.
        /// </summary>
        private void AlertTick(int counter)
        {
            if (!counter.IsMultipleOf(ALERTINTERVAL)) return;

            if (IsStopLoss && PlayAlertSound) SystemSounds.Beep.Play();
            else if (IsTakeProfit && PlayAlertSound) SystemSounds.Asterisk.Play();
        }

        /// <summary>
        /// Reading Alerts inside the lambda reloads the list from the context, so the flags reflect
        /// stored alerts. The AlertMessage is sent before the flags are updated.
        /// </summary>
        private void CheckForAlerts()
        {
            UIAction(() =>
            {
                var alerts = Alerts;
                var isStopLoss = alerts.Any(a => a.StopLoss);
                var isTakeProfit = alerts.Any(a => a.TakeProfit);
                Messenger.Default.Send(new AlertMessage(isStopLoss, isTakeProfit));
                IsStopLoss = isStopLoss;
                IsTakeProfit = isTakeProfit;
            });
        }

        /// <summary>
        /// Reads and writes the settings value directly. A change also raises the alerts change,
        /// which reloads the alerts and recomputes the alert flags.
        /// </summary>
        public bool PlayAlertSound
        {
            get { return Properties.Settings.Default.PlayAlertSound; }
            set
            {
                Properties.Settings.Default.PlayAlertSound = value;
                RaisePropertyChanged("PlayAlertSound");
                RaiseAlertsChanged();
            }
        }

        private Model.Alert _gridAlertsSelectedItem;
        public Model.Alert GridAlertsSelectedItem
        {
            get { return _gridAlertsSelectedItem; }
            set { _gridAlertsSelectedItem = value; RaisePropertyChanged("GridAlertsSelectedItem"); }
        }

        /// <summary>
        /// Converts between a stored comma-separated string and an index array, for example "2,0,1"
        /// to {2,0,1}. A blank setting reads as null, and assigning null clears the setting.
        /// </summary>
        public int[] GridAlertsDisplayIndexes
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Properties.Settings.Default.GridAlertsDisplayIndexes)) return null;
                var numbers = Properties.Settings.Default.GridAlertsDisplayIndexes.Split(new[] { ',' });
                return numbers.Select(str => str.ParseValue<int>()).ToArray();
            }
            set
            {
                if (value == null)
                {
                    Properties.Settings.Default.GridAlertsDisplayIndexes = null;
                    return;
                }
                Properties.Settings.Default.GridAlertsDisplayIndexes = String.Join(",", value.Select(i => i.ToString()).ToArray());
            }
        }

        /// <summary>
        /// Column sizes stay as strings. A blank setting reads as null, and assigning null clears
        /// the setting.
        /// </summary>
        public string[] GridAlertsColumnSizes
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Properties.Settings.Default.GridAlertsColumnSizes)) return null;
                return Properties.Settings.Default.GridAlertsColumnSizes.Split(new[] { ',' });
            }
            set
            {
                if (value == null)
                {
                    Properties.Settings.Default.GridAlertsColumnSizes = null;
                    return;
                }
                Properties.Settings.Default.GridAlertsColumnSizes = String.Join(",", value);
            }
        }

        public string GridAlertsSorting
        {
            get { return Properties.Settings.Default.GridAlertsSorting; }
            set { Properties.Settings.Default.GridAlertsSorting = value; }
        }

        /// <summary>
        /// Attaches the alert to EntityContext before flipping Enabled, so the context tracks the
        /// change that PersistEntityChanges stores. The list and flags are refreshed afterwards.
        /// </summary>
        public void ToggleEnableAlert(Alert alert)
        {
            if (alert == null) return;
            DBAction(true, () =>
                              {
                                  EntityContext.Alerts.Attach(alert);
                                  alert.Enabled = !alert.Enabled;
                                  PersistEntityChanges();
                              });
            RaiseAlertsChanged();
        }

        /// <summary>
        /// Notifies Alerts and SoundAlertLabel, then CheckForAlerts reloads the alerts and
        /// recomputes the stop-loss and take-profit state.
        /// </summary>
        private void RaiseAlertsChanged()
        {
            RaisePropertyChanged("Alerts");
            RaisePropertyChanged("SoundAlertLabel");
            CheckForAlerts();
        }

        /// <summary>
        /// Each read clears the shared collection and refills it from the database. Bound views
        /// keep the same instance, and each refresh costs a query.
        /// </summary>
        public ObservableCollection<Alert> Alerts
        {
            get
            {
                _alerts.Clear();
                List<Alert> alerts = null;
                DBAction(false, () => alerts = EntityContext.Alerts.ToList());
                // When the query lambda leaves alerts null, the collection is left empty.
                if (alerts != null) alerts.ForEach(_alerts.Add);
                return _alerts;
            }
        }

        /// <summary>
        /// Asks for confirmation through a DialogMessage. The alert is deleted and the list
        /// refreshed only when the answer is Yes.
        /// </summary>
        public void DeleteAlert(Alert alert)
        {
            if (Busy) return;
            if (alert == null) return;
            Busy = true;

            var msg = Properties.Resources.DeleteSelectedAlertConfirmation;

            try
            {
                Messenger.Default.Send(new DialogMessage(msg, result =>
                {
                    if (result != MessageBoxResult.Yes) return;
                    DBAction(false, () =>
                                      {
                                          // The alert is attached before DeleteObject so that the
                                          // context can mark it deleted.
                                          EntityContext.Alerts.Attach(alert);
                                          EntityContext.Alerts.DeleteObject(alert);
                                          PersistEntityChanges();
                                      });
                    RaiseAlertsChanged();
                }));
            }
            finally
            {
                // Busy is cleared as soon as Send returns.
                Busy = false;
            }
        }

        /// <summary>
        /// Accepts a PortfolioDetail or a QuoteData and derives the symbol ID from it. Any other
        /// object, or a blank ID, returns without creating anything.
        /// </summary>
        public void AddAlert(object symbol)
        {
            if (Busy) return;
            if (symbol == null) return;

            var symbolID = String.Empty;
            var portfolioDetail = symbol as PortfolioDetail;
            if (portfolioDetail != null) symbolID = portfolioDetail.SymbolIDToUpper;
            var quote = symbol as TALRETRA.YahooHelper.Finance.Finance.QuoteData;
            if (quote != null) symbolID = quote.ToTrimmedString().ToUpper();
            if (String.IsNullOrWhiteSpace(symbolID)) return;
            
            Busy = true;
            try
            {
                // Creates a new alert under a fresh Guid for the resolved symbol.
                var newAlert = Alert.CreateAlert(Guid.NewGuid(), symbolID, true, 0, true);
                DBAction(false, () =>
                {
                    // The target starts at the symbol's last stored price (the symbol is added when
                    // missing); the alert dialog sent below lets the user change it.
                    Symbol storedSymbol = Symbol.GetEntity(EntityContext, symbolID);
                    if (storedSymbol == null) EntityContext.Symbols.AddObject(storedSymbol = Symbol.CreateSymbol(symbolID));
                    newAlert.TargetPrice = storedSymbol.LastQuote.GetValueOrDefault();
                    EntityContext.Alerts.AddObject(newAlert);
                    PersistEntityChanges();
                });
                // The stored alert is sent as the message itself. EditAlertOpenPopUp sends the
                // same message type.
                Messenger.Default.Send(newAlert);
            }
            finally
            {
                Busy = false;
            }
        }

        /// <summary>
        /// Command guard that repeats AddAlert's symbol resolution without side effects. The two
        /// methods must stay in step, or the command could be enabled when AddAlert does nothing.
        /// </summary>
        public bool AddAlertCanExecute(object symbol)
        {
            if (Busy) return false;
            if (symbol == null) return false;

            var symbolID = String.Empty;
            var portfolioDetail = symbol as PortfolioDetail;
            if (portfolioDetail != null) symbolID = portfolioDetail.SymbolIDToUpper;
            var quote = symbol as TALRETRA.YahooHelper.Finance.Finance.QuoteData;
            if (quote != null) symbolID = quote.ToTrimmedString().ToUpper();

            return !String.IsNullOrWhiteSpace(symbolID);
        }

        /// <summary>
        /// Saves whatever changes EntityContext holds; the alert argument is only checked for null.
        /// It then sends CloseDialogMessage and refreshes the alert list.
        /// </summary>
        public void EditAlert(Alert alert)
        {
            if (alert == null) return;
            DBAction(false, PersistEntityChanges);
            Messenger.Default.Send(new CloseDialogMessage());
            RaiseAlertsChanged();
        }

        /// <summary>
        /// Sends the alert to Messenger recipients for Alert messages. Busy is set only while Send
        /// runs.
        /// </summary>
        public void EditAlertOpenPopUp(Alert alert)
        {
            if (Busy) return;
            if (alert == null) return;
            Busy = true;
            try
            {
                Messenger.Default.Send(alert);
            }
            finally
            {
                Busy = false;
            }
        }

        /// <summary>
        /// Resets the entity context and then refreshes the alerts through UIAction. The message's
        /// contents are not read.
        /// </summary>
        public void ResetAlerts(ResetAlertsMessage msg)
        {
            DBAction(false, ResetEntityContext);
            UIAction(RaiseAlertsChanged);
        }

        #endregion

        #region Init

        /// <summary>
        /// While busy, asks the user first, and a No answer cancels the close. Otherwise, when the
        /// window has a handle, it saves the watch list, the window placement and all settings,
        /// then stops the timers.
        /// </summary>
        public void MainWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Busy)
                Messenger.Default.Send(new DialogMessage(Properties.Resources.TinyTraderIsBusy,
                                                         result => e.Cancel = result == MessageBoxResult.No));
            // A cancelled close returns before anything is saved or stopped.
            if (e.Cancel) return;

            var win = sender as Window;
            if (win == null) return;
            var interopHelper = new WindowInteropHelper(win);
            // A zero handle means there is no native window to read placement from. Saving is
            // skipped, but the timers are still stopped.
            if (interopHelper.Handle.ToInt32() != 0)
            {
                SaveWatchListToSettings();
                Properties.Settings.Default.MainWindowPlacement = interopHelper.Handle.GetPlacement();
                // Writes every settings value changed through the properties in this class, such
                // as chart choices and grid layout.
                Properties.Settings.Default.Save();
            }
            StopTimers();
        }

        /// <summary>
        /// Restores the saved window placement once a native handle exists. It then announces the
        /// selected theme and optionally checks for a newer version.
        /// </summary>
        public void MainWindowSourceInitialized(object sender, EventArgs e)
        {
            var win = sender as Window;
            if (win == null) return;
            var interopHelper = new WindowInteropHelper(win);
            if (interopHelper.Handle.ToInt32() != 0)
                interopHelper.Handle.SetPlacement(Properties.Settings.Default.MainWindowPlacement);

            Messenger.Default.Send(SelectedTheme);

            if (CheckForNewVersionAtStartUp) GetLatestVersion(true);
        }

        #endregion

        #region Double Left/Right Click

        /// <summary>
        /// These layout properties store sizes as whole-number strings through StripDecimal.
        /// </summary>
        public string MainQuotesLeftColumn
        {
            get { return Properties.Settings.Default.MainQuotesLeftColumn; }
            set { Properties.Settings.Default.MainQuotesLeftColumn = StripDecimal(value); }
        }

        public string MainQuotesBottomRightRow 
        {
            get { return Properties.Settings.Default.MainQuotesBottomRightRow; }
            set { Properties.Settings.Default.MainQuotesBottomRightRow = StripDecimal(value); }
        }

        public string HistoricalDataBottomRow 
        {
            get { return Properties.Settings.Default.HistoricalDataBottomRow; }
            set { Properties.Settings.Default.HistoricalDataBottomRow = StripDecimal(value); }
        }

        public string PortfoliosBottomRow 
        {
            get { return Properties.Settings.Default.PortfoliosBottomRow; }
            set { Properties.Settings.Default.PortfoliosBottomRow = StripDecimal(value); }
        }

        /// <summary>
        /// Keeps the text before the first '.', or failing that before the first ',': "123.45"
        /// gives "123", "12,7" gives "12", ".5" gives "", and "300" is returned unchanged.
        /// </summary>
        private static string StripDecimal(string valore)
        {
            valore = valore.ToTrimmedString();
            if (valore.Contains("."))
            {
                var arr = valore.Split('.');
                if (arr.Length > 0) return arr[0];
            }
            if (valore.Contains(","))
            {
                var arr = valore.Split(',');
                if (arr.Length > 0) return arr[0];
            }
            return valore;
        }

        #endregion

        #region RunCalc

        /// <summary>
        /// Starts the calculator when no process is known or the last one has exited. Otherwise it
        /// brings the running instance's main window forward.
        /// </summary>
        public void RunCalc()
        {
            if (_calcProcess == null || _calcProcess.HasExited)
                _calcProcess = Process.Start(CALCULATOREXENAME);
            else NativeMethods.AppActivate(_calcProcess.MainWindowHandle);
        }

        #endregion

        #region Trial / Licensed

        /// <summary>
        /// Shows the days left as a negative count. With a 30-day period and 10 days since
        /// installation, -(30-10) gives "-20". After more than TRIALPERIOD days, the expired label
        /// is shown instead.
        /// </summary>
        private string TrialVersionLabel
        {
            get
            {
                var count = DateTime.Today.Subtract(InstallationDate).Days;
                var tmp = count > TRIALPERIOD
                              ? Properties.Resources.ExpiredLabel
                              : (-(TRIALPERIOD - count)).ToString();

                return String.Format("{0} ({1})", Properties.Resources.TrialVersionLabel, tmp);
            }
        }

        private static string RegisteredVersionLabel
        {
            get { return Properties.Resources.RegisteredVersionLabel; }
        }

        /// <summary>
        /// These static properties return localized resource strings; PasswordLabel returns a fixed
        /// literal instead.
        /// </summary>
        public static object UpdateAllLabel
        {
            get { return Properties.Resources.UpdateAllLabel; }
        }

        public static object GetLicenseLabel
        {
            get { return Properties.Resources.GetLicenseLabel; }
        }

        public static object NewAccountLabel
        {
            get { return Properties.Resources.NewAccountLabel; }
        }

        public static object UserNameLabel
        {
            get { return Properties.Resources.UserNameLabel; }
        }

        public static object PasswordLabel
        {
            get { return "Password"; }
        }

        public static object ExitLabel
        {
            get { return Properties.Resources.ExitLabel; }
        }

        #endregion
    }
}
