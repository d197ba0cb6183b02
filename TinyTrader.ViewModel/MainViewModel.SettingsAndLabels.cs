/*
 * Holds the main view model's settings-backed properties, its one-second timer and countdown to
 * the next automatic update, the version and license checks, and the localized labels the views
 * bind to. Most properties read and write Settings.Default directly and raise PropertyChanged by
 * name, so stored values and bindings stay in step. A single DispatcherTimer drives both the
 * update countdown, which is measured against a stopwatch, and the alert check on every tick. The
 * latest-version and user-license requests go through NewThreadAction and set Busy around the
 * call. They report results or exceptions through the MvvmLight Messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using TALRETRA.CustomControls.WPF;
using TinyTrader.Model;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper.Finance;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using System.Windows.Media;
using System.ServiceModel;
using System.Linq.Expressions;
using TinyTrader.ViewModel.Messages;
using TinyTrader.ViewModel.Properties;
using TinyTrader.ViewModel.TinyTraderServiceReference;
using TinyTrader.ViewModel.Themes;
using System.Dynamic;
using System.Windows.Threading;
using System.Data.SqlClient;


namespace TinyTrader.ViewModel
{
    public partial class MainViewModel : MasterVM
    {
        #region AutomaticRefresh and Timers

        /// <summary>
        /// Wires up the tick handler, starts the timer, and builds the update interval from the
        /// clamped AutomaticUpdateMinutes before resetting the stopwatch, so the first tick already
        /// compares against a valid interval.
        /// </summary>
        private void SetTimers()
        {
            _dispatcherTimer.Tick += DispatcherTimerTick;
            // A one-second interval changes the countdown text once per second and makes the tick
            // counter passed to AlertTick advance by one per second.
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            _dispatcherTimer.Start();
            _automaticUpdateTimeSpan = new TimeSpan(0, AutomaticUpdateMinutes, 0);
            ResetStopWatch();
        }

        /// <summary>
        /// Called whenever the schedule changes. When enabled, Restart zeroes the elapsed time and
        /// keeps counting, so the next update is a full interval away. When disabled, Reset stops
        /// and zeroes the stopwatch and the countdown text is cleared; it then stays empty, because
        /// the tick handler writes TimeToNextUpdate only while enabled.
        /// </summary>
        private void ResetStopWatch()
        {
            if (AutomaticUpdateEnabled)
            {
                _stopWatch.Restart();
            }
            else
            {
                _stopWatch.Reset();
                TimeToNextUpdate = string.Empty;
            }

        }

        /// <summary>
        /// Each stop is guarded, so calling this when the timer or stopwatch is already stopped
        /// does nothing.
        /// </summary>
        private void StopTimers()
        {
            if (_dispatcherTimer.IsEnabled) _dispatcherTimer.Stop();
            if (_stopWatch.IsRunning) _stopWatch.Stop();
        }
        /// <summary>
        /// Runs once per second on the dispatcher. The remaining time is the interval minus the
        /// stopwatch's elapsed time. Once that goes negative, the update runs, the stopwatch
        /// restarts, and the remaining time is recomputed, so the display jumps back to the full
        /// interval instead of showing a negative value.
        /// </summary>
        private void DispatcherTimerTick(object sender, EventArgs e)
        {

            _tickCounter++;
            if (AutomaticUpdateEnabled)
            {
                // Example: with a 5-minute interval and 4:58 elapsed, ts is 0:02 and the display
                // reads "00:00:02". At 5:00.4 elapsed, ts is negative and the update fires.
                TimeSpan ts = _automaticUpdateTimeSpan.Subtract(_stopWatch.Elapsed);
                if (ts.Ticks < 0)
                {
                    // CanExecute is checked first, so a disallowed state skips this round. The
                    // stopwatch still restarts, so the next attempt comes a full interval later.
                    if (UpdateAllCommand.CanExecute(null)) UpdateAllCommand.Execute(null);
                    ResetStopWatch();
                    ts = _automaticUpdateTimeSpan.Subtract(_stopWatch.Elapsed);
                }

                // Hours, minutes and seconds are each padded to two digits; the largest interval,
                // 99 minutes, shows as "01:39:00".
                TimeToNextUpdate = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
            }

            // Alerts are checked on every tick whether or not automatic update is on, with the
            // running tick count.
            AlertTick(_tickCounter); 
        }

        /// <summary>
        /// Clamped to 1..99 on both read and write, so a stored 0 reads as 1 and an assigned 150 is
        /// saved as 99. Setting it rebuilds the interval and restarts the countdown.
        /// </summary>
        public int AutomaticUpdateMinutes
        {
            get { return Math.Min(99, Math.Max(1, Settings.Default.AutomaticUpdateMinutes)); }
            set
            {
                Settings.Default.AutomaticUpdateMinutes = Math.Min(99, Math.Max(1, value));
                // The interval is built from the value just saved, which is already clamped.
                _automaticUpdateTimeSpan = new TimeSpan(0, Settings.Default.AutomaticUpdateMinutes, 0);
                RaisePropertyChanged("AutomaticUpdateMinutes");
                ResetStopWatch();
            }
        }

        /// <summary>
        /// Persists the flag and resets the stopwatch, so turning it on starts a full interval and
        /// turning it off clears the countdown text.
        /// </summary>
        public bool AutomaticUpdateEnabled
        {
            get { return Settings.Default.AutomaticUpdateEnabled; }
            set
            {
                Settings.Default.AutomaticUpdateEnabled = value;
                RaisePropertyChanged("AutomaticUpdateEnabled");
                ResetStopWatch();
            }
        }

        /// <summary>
        /// Countdown text in hh:mm:ss form, written by the tick handler and cleared by
        /// ResetStopWatch; only this class can set it.
        /// </summary>
        public string TimeToNextUpdate
        {
            get { return _timeToNextUpdate; }
            private set
            {
                _timeToNextUpdate = value;
                RaisePropertyChanged("TimeToNextUpdate");
            }
        }

        #endregion

        #region AutoCheckVersion

        /// <summary>
        /// Persisted flag only; raising PropertyChanged keeps bound views in step with the stored
        /// value.
        /// </summary>
        public bool CheckForNewVersionAtStartUp
        {
            get { return Settings.Default.CheckForNewVersionAtStartUp; }
            set
            {
                Settings.Default.CheckForNewVersionAtStartUp = value;
                RaisePropertyChanged("CheckForNewVersionAtStartUp");
            }
        }

        /// <summary>
        /// Every assignment, even of an unchanged value, formats the download message from the
        /// version and the download URL in settings. It then broadcasts a LatestVersionMessage
        /// carrying the reported version, the running VersionNumber and that text.
        /// </summary>
        public string LatestVersion
        {
            get { return _latestVersion; }
            set
            {
                _latestVersion = value;
                RaisePropertyChanged("LatestVersion");
                string msg = string.Format(LatestVersionDownloadMessage, value, Settings.Default.TinyTraderDownloadUrl);
                Messenger.Default.Send(new LatestVersionMessage(value, VersionNumber, msg));
            }
        }

        /// <summary>
        /// When silent is true, failures are swallowed and the up-to-date dialog is not shown.
        /// Otherwise exceptions are sent through the Messenger. The whole request is handed to
        /// NewThreadAction.
        /// </summary>
        private void GetLatestVersion(bool silent)
        {
            NewThreadAction(() =>
            {
                WebServiceSoapClient soap = null;
                try
                {
                    // Busy is raised before the client is created, so it also covers a failure to
                    // connect; the finally block always clears it.
                    Busy = true;
                    soap = GetNewSoapClient();
                    // The setter broadcasts the reported version; only an explicit check also says when
                    // the running version is already the latest.
                    LatestVersion = soap.GetLatestVersionEx(TinyTraderUserName, MachineID, FullVersion, InstallationDate, DateTime.Now, Test);
                    // A fresh LatestVersionMessage, built from the stored version and
                    // VersionNumber, is used only to ask whether a newer version exists, so it
                    // needs no message text.
                    if (!silent && !new LatestVersionMessage(LatestVersion, VersionNumber, null).NewVersionAvailable)
                        Messenger.Default.Send(new DialogMessage(CurrentVersionIsUpToDateLabel, null));
                }
                catch (Exception xc)
                {
                    // Returning from the catch still runs the finally block, so the client is
                    // closed and Busy cleared in the silent case too.
                    if (silent) return;
                    Messenger.Default.Send(xc);
                }
                finally
                {
                    // soap stays null if GetNewSoapClient threw, hence the check before closing.
                    if (soap != null) soap.Close();
                    Busy = false;
                    // Runs the requery through UIAction so commands re-evaluate CanExecute now
                    // that Busy has changed.
                    UIAction(CommandManager.InvalidateRequerySuggested);
                }
            });
        }
        #endregion

        #region Themes and Skins

        /// <summary>
        /// If the stored name matches no theme, falls back to the theme of type Default; yields
        /// null if neither is found.
        /// </summary>
        public BaseTheme SelectedTheme
        {
            get
            {
                return BaseThemes.FirstOrDefault(t => t.Name == Settings.Default.ThemeName) ??
                       BaseThemes.FirstOrDefault(t => t.Theme == BaseTheme.ThemeType.Default);
            }
            set
            {
                // Null and the already-selected name are ignored, so choosing the current theme
                // again sends no message.
                if (value == null) return;
                if (Settings.Default.ThemeName == value.Name) return;

                Settings.Default.ThemeName = value.Name;
                UIAction(() =>
                {
                    // The message is sent on the UI thread because receivers swap resource
                    // dictionaries; the chosen theme itself is the message.
                    Messenger.Default.Send(value);
                });
            }
        }

        /// <summary>
        /// AvailableThemes is read once, on first access, and cached in _baseThemes for later
        /// reads.
        /// </summary>
        public IEnumerable<BaseTheme> BaseThemes => _baseThemes ?? (_baseThemes = BaseTheme.AvailableThemes);

        #endregion

        #region License Key

        /// <summary>
        /// Set by SetMachineIdAndInitializeEncryption; null until that runs.
        /// </summary>
        public string MachineID { get; private set; }
        public DateTime InstallationDate { get; private set; }
        /// <summary>
        /// Recomputed on every read. The install counts as registered only when encrypting
        /// MachineID gives exactly the stored license key, so an empty or mismatched key means
        /// trial.
        /// </summary>
        public bool TrialVersion => EncryptionUtilities.EncryptStringAES(MachineID) != Settings.Default.LicenseKey;

        public bool FullVersion { get => !TrialVersion; }

        /// <summary>
        /// Counts whole days from InstallationDate to today and compares them strictly with
        /// TRIALPERIOD. With a period of 30, day 30 is still in the trial and day 31 is expired.
        /// Days truncates, so a partial day is not counted.
        /// </summary>
        public bool Expired
        {
            get
            {
                int diff = DateTime.Today.Subtract(InstallationDate).Days;

                return diff > TRIALPERIOD;
            }
        }

        /// <summary>
        /// Guard for callers. It returns when the install is registered or still within the trial,
        /// and throws the localized message only for an expired trial, which stops the caller's
        /// action at the call.
        /// </summary>
        public void FeatureAvailableOnRegisteredVersionOnly()
        {
            if (FullVersion) return;
            if (!Expired) return;
            throw new Exception(Properties.Resources.FeatureAvailableOnRegisteredVersionOnly);
        }

        /// <summary>
        /// Uses the same condition as the guard above, but shows a dialog on the UI thread instead
        /// of throwing.
        /// </summary>
        public void SendVersionExpiredMessage()
        {
            if (FullVersion) return;
            if (!Expired) return;
            UIAction(() => Messenger.Default.Send(new DialogMessage(Properties.Resources.VersionExpiredMessage, null)));
        }

        /// <summary>
        /// Appends " - " and the trial label only for trial installs. Example: the application
        /// name, "2.5.14", then " - " and the trial label.
        /// </summary>
        public object MainTitle
        {
            get { return string.Format("{0} {1}{2}", ApplicationName, VersionNumber, TrialVersion ? " - " + TrialVersionLabel : string.Empty); }
        }

        public object VersionType
        {
            get { return TrialVersion ? TrialVersionLabel : RegisteredVersionLabel; }
        }

        public static string VersionNumber
        {
            get
            {
                AssemblyName assemblyName = Assembly.GetEntryAssembly().GetName();
                return string.Format("{0}.{1}.{2}", assemblyName.Version.Major, assemblyName.Version.Minor, assemblyName.Version.Build);
            }
        }

        /// <summary>
        /// Returns the color as text rather than a Brush, e.g. "#FFFF0000" for red.
        /// </summary>
        public object VersionTypeColor
        {
            get { return TrialVersion ? Colors.Red.ToString() : Colors.Black.ToString(); }
        }

        /// <summary>
        /// Anything that reads MachineID before this runs, including TrialVersion and the version
        /// request, sees null. The GUID of the assembly containing InteropUtilities becomes
        /// EncryptionUtilities.Secret.
        /// </summary>
        private void SetMachineIdAndInitializeEncryption()
        {
            MachineID = WMIUtilities.GetUniqueMachineID();
            EncryptionUtilities.Secret = InteropUtilities.GetAssemblyGuidEx(typeof(InteropUtilities).Assembly);
        }

        #endregion

        #region TinyTrader

        /// <summary>
        /// Trimmed on both read and write, so leading or trailing spaces never reach settings or
        /// the service.
        /// </summary>
        public string TinyTraderUserName
        {
            get { return Settings.Default.TinyTraderUserName.ToTrimmedString(); }
            set
            {
                Settings.Default.TinyTraderUserName = value.ToTrimmedString();
                RaisePropertyChanged("TinyTraderUserName");
            }
        }

        /// <summary>
        /// Stored only in encrypted form. The setter trims the value and encrypts it; the getter
        /// trims the stored text and decrypts it.
        /// </summary>
        public string TinyTraderPassword
        {
            get { return EncryptionUtilities.DecryptStringAES(Settings.Default.TinyTraderPassword.ToTrimmedString()); }
            set
            {
                Settings.Default.TinyTraderPassword = EncryptionUtilities.EncryptStringAES(value.ToTrimmedString());    
                RaisePropertyChanged("TinyTraderPassword");
            }
        }

        /// <summary>
        /// Asks the service for the account's registered machine keys and purchased license count.
        /// It then restores the license on this machine, reports that none are left, or offers
        /// registration along with the number remaining.
        /// </summary>
        private void GetUserInfo()
        {
            NewThreadAction(() =>
            {
                try
                {
                    Busy = true;
                    using (var soap = GetNewSoapClient())
                    {
                        // Credentials come from the settings-backed properties, so the password
                        // sent here is the decrypted value.
                        IWebAuthendicationHeader author = new IWebAuthendicationHeader()
                        {
                            Username = TinyTraderUserName,
                            Password = TinyTraderPassword,
                        };

                        UserInfoEx userInfo = soap.GetTinyTraderUser(author);
                        var keys = userInfo.MachineKeys;

                        // This machine is already registered: SetLicenseKey runs, and the return
                        // leaves the using block, disposing the client, before the finally block
                        // clears Busy.
                        if (keys.Contains(MachineID))
                        {
                            Messenger.Default.Send(new DialogMessage(Properties.Resources.LicenseRecoveredMessage, null));
                            SetLicenseKey();
                            return;
                        }

                        // Example: 3 licenses bought and 3 keys registered leave 0, which takes
                        // the no-license branch; with 1 key registered, 2 remain and the offer
                        // dialog is shown.
                        int licencesAvailable = userInfo.PurchasedLicences - keys.Length;
                        if (licencesAvailable <= 0)
                        {
                            // The message uses the raw settings user name rather than the trimmed
                            // property.
                            string msg =
                                string.Format(Properties.Resources.NoLicenseForUserMessage,
                                              Settings.Default.TinyTraderUserName);
                            Messenger.Default.Send(new DialogMessage(msg, null));
                    
                            return;
                        }

                        
                        string licenseMessage = string.Format(Properties.Resources.LicensesLeftMessage, licencesAvailable);
                        // RegisterNewMachineKey is passed along with this dialog, whereas the
                        // other dialogs in this method pass null.
                        Messenger.Default.Send(new DialogMessage(licenseMessage, RegisterNewMachineKey));
                    }
                }
                catch (Exception xc)
                {
                    // Any failure in the call or in reading the reply is forwarded through the
                    // Messenger, and Busy is still cleared.
                    Messenger.Default.Send(xc);
                }
                finally
                {
                    Busy = false;
                    UIAction(CommandManager.InvalidateRequerySuggested);
                }
            });
        }

        #endregion

        #region Colors

        /// <summary>
        /// Parsed from the stored color text on every read; a null conversion result gives a
        /// default SolidColorBrush. The setter stores the brush's trimmed text form under the same
        /// key.
        /// </summary>
        public Brush GridQuotesAlternatingRowBackground
        {
            get
            {
                var co = ColorConverter.ConvertFromString(Settings.Default.GridQuotesAlternatingRowBackground);
                return co == null ? new SolidColorBrush() : new SolidColorBrush((Color)co);
            }
            set
            {
                Settings.Default.GridQuotesAlternatingRowBackground = value.ToTrimmedString();
                RaisePropertyChanged("GridQuotesAlternatingRowBackground");
            }
        }

        /// <summary>
        /// Same parse-and-store pattern as the quotes grid brush, with its own settings key for the
        /// alerts grid.
        /// </summary>
        public Brush GridAlertsAlternatingRowBackground
        {
            get
            {
                var co = ColorConverter.ConvertFromString(Settings.Default.GridAlertsAlternatingRowBackground);
                return co == null ? new SolidColorBrush() : new SolidColorBrush((Color)co);
            }
            set
            {
                Settings.Default.GridAlertsAlternatingRowBackground = value.ToTrimmedString();
                RaisePropertyChanged("GridAlertsAlternatingRowBackground");
            }
        }

        /// <summary>
        /// Same pattern again, for the portfolio details grid.
        /// </summary>
        public Brush GridPortfolioDetailsAlternatingRowBackground
        {
            get
            {
                var co = ColorConverter.ConvertFromString(Settings.Default.GridPortfolioDetailsAlternatingRowBackground);
                return co == null ? new SolidColorBrush() : new SolidColorBrush((Color)co);
            }
            set
            {
                Settings.Default.GridPortfolioDetailsAlternatingRowBackground = value.ToTrimmedString();
                RaisePropertyChanged("GridPortfolioDetailsAlternatingRowBackground");
            }
        }

        /// <summary>
        /// Same pattern again, for the historical quote data grid.
        /// </summary>
        public Brush GridHistQuoteDataAlternatingRowBackground
        {
            get
            {
                var co = ColorConverter.ConvertFromString(Settings.Default.GridHistQuoteDataAlternatingRowBackground);
                return co == null ? new SolidColorBrush() : new SolidColorBrush((Color)co);
            }
            set
            {
                Settings.Default.GridHistQuoteDataAlternatingRowBackground = value.ToTrimmedString();
                RaisePropertyChanged("GridHistQuoteDataAlternatingRowBackground");
            }
        }
        #endregion

        #region Labels

        /// <summary>
        /// The static labels read the resource string on every access and return it unchanged; some
        /// are typed object so they can feed content properties directly.
        /// </summary>
        public static object AboutLabel { get { return Properties.Resources.AboutLabel; } }
        public static object UseExternalBrowserLabel { get { return Properties.Resources.UseExternalBrowserLabel; } }
        public static object LanguageLabel { get { return Properties.Resources.LanguageLabel; } }
        public static object ThemeLabel { get { return Properties.Resources.ThemeLabel; } }

        public static string TypeLabel { get { return Properties.Resources.TypeLabel; } }
        public static string NameLabel { get { return Properties.Resources.NameLabel; } }
        /// <summary>
        /// Literal text, not taken from resources, so it is the same in every language.
        /// </summary>
        public static string MarketLabel { get { return "Mkt"; } }
        public static string SearchLabel { get { return Properties.Resources.SearchLabel; } }

        public static string DoubleClickToAddToWatchListLabel { get { return Properties.Resources.DoubleClickToAddToWatchListLabel; } }
        public static string NetworkOffLabel { get { return Properties.Resources.NetworkOffLabel; } }
        public static string NetworkOnLabel { get { return Properties.Resources.NetworkOnLabel; } }
        public static string DownloadComponentsLabel { get { return Properties.Resources.DownloadComponentsLabel; } }

        public static string WatchListLabel { get { return Properties.Resources.WatchListLabel; } }
        public static string SaveWatchListAsLabel { get { return Properties.Resources.SaveWatchListAsLabel; } }
        public static string MainCurrencyLabel { get { return Properties.Resources.MainCurrencyLabel; } }

        public static object QuotesLabel { get { return Properties.Resources.QuotesLabel; } }
        public static object ChartsLabel { get { return Properties.Resources.ChartsLabel; } }
        public static object ExportToExcelLabel { get { return Properties.Resources.ExportToExcelLabel; } }
        public static object ExportToXMLLabel { get { return Properties.Resources.ExportToXMLLabel; } }
        public static object ResetColumnsLabel { get { return Properties.Resources.ResetColumnsLabel; } }
        public static object RemoveFromListLabel { get { return Properties.Resources.RemoveFromListLabel; } }
        public static object AutomaticUpdateLabel { get { return Properties.Resources.AutomaticUpdateLabel; } }
        /// <summary>
        /// Built from live values on each read: the automatic-update label, the every label, the
        /// clamped minutes, then " min.". It raises no PropertyChanged of its own.
        /// </summary>
        public object AutomaticUpdateEveryLabel { get { return AutomaticUpdateLabel + " " + EveryLabel + " " + AutomaticUpdateMinutes + " min."; } }
        public static object EveryLabel { get { return Properties.Resources.EveryLabel; } }
        public static object SaveWatchListLabel { get { return Properties.Resources.SaveWatchListLabel; } }
        public static object LoadWatchListLabel { get { return Properties.Resources.LoadWatchListLabel; } }

        public static string LatestVersionDownloadMessage { get { return Properties.Resources.LatestVersionDownloadMessage; } }
        public static string NewVersionAvailableLabel { get { return Properties.Resources.NewVersionAvailableLabel; } }
        public static string CheckVersionLabel { get { return Properties.Resources.CheckVersionLabel; } }
        public static string CheckVersionAtStartUpLabel { get { return Properties.Resources.CheckVersionAtStartUpLabel; } }
        public static string CurrentVersionIsUpToDateLabel { get { return Properties.Resources.CurrentVersionIsUpToDateLabel; } }

        public static string SearchWatermarkLabel { get { return Properties.Resources.SearchWatermarkLabel; } }

        public static string ManuallyAddLabel { get { return Properties.Resources.ManuallyAddLabel; } }
        public static string ManuallyAddAsLabel { get { return Properties.Resources.ManuallyAddAsLabel; } }
        public static string SizeLabel { get { return Properties.Resources.SizeLabel; } }
        public static string ScaleLabel { get { return Properties.Resources.ScaleLabel; } }
        public static string TimeSpanLabel { get { return Properties.Resources.TimeSpanLabel; } }

        public static string TechnicalIndicatorsLabel { get { return Properties.Resources.TechnicalIndicatorsLabel; } }
        public static string MovingAveragesLabel { get { return Properties.Resources.MovingAveragesLabel; } }
        public static string CloseLabel { get { return Properties.Resources.CloseLabel; } }

        public static string CompactDatabaseLabel { get { return Properties.Resources.CompactDatabaseLabel; } }
        
        public static string AccountDetailsLabel { get { return Properties.Resources.AccountDetailsLabel; } }

        public static string HistoricalDataLabel { get { return Properties.Resources.HistoricalDataLabel; } }
        /// <summary>
        /// Puts the selected quote in square brackets after the historical data label.
        /// </summary>
        public string HistoricalDataForSymbolLabel { get { return string.Format("{0} - [{1}]", Properties.Resources.HistoricalDataLabel, GridQuotesSelectedItem); } }
        public string HistoricalDataForAllLabel { get { return string.Format("{0} - {1}", Properties.Resources.HistoricalDataLabel, Properties.Resources.AllSymbols); } }

        public static string DownloadErrorsLabel { get { return Properties.Resources.DownloadErrorsLabel; } }

        public static string StartDateLabel { get { return Properties.Resources.StartDateLabel; } }
        public static string EndDateLabel { get { return Properties.Resources.EndDateLabel; } }
        public static string IntervalLabel { get { return Properties.Resources.IntervalLabel; } }
        public static string ExportMetaStockLabel { get { return Properties.Resources.ExportMetaStockLabel; } }

        public static string PortfoliosAndAlertsLabel { get { return Properties.Resources.PortfoliosAndAlertsLabel; } }
        public static string DeletePortfolioLabel { get { return Properties.Resources.DeletePortfolioLabel; } }
        public static string PrintPortfolioLabel { get { return Properties.Resources.PrintPortfolioLabel; } }
        public static string SelectPortfolioLabel { get { return Properties.Resources.SelectPortfolioLabel; } }
        public static string ImportPortfoliosFromEzquoteLabel { get { return Properties.Resources.ImportPortfoliosFromEzquoteLabel; } }
        public static string ImportPortfolioFromXMLLabel { get { return Properties.Resources.ImportPortfolioFromXMLLabel; } }
        public static string ExportPortfolioLabel { get { return Properties.Resources.ExportPortfolioLabel; } }
        public static string ImportPortfolioLabel { get { return Properties.Resources.ImportPortfolioLabel; } }
        public static string UtilitiesLabel { get { return Properties.Resources.UtilitiesLabel; } }
        public static string CalculatorLabel { get { return Properties.Resources.CalculatorLabel; } }


        public static string DeleteLabel { get { return Properties.Resources.DeleteLabel; } }
        public static string EnabledLabel { get { return Properties.Resources.EnabledLabel; } }
        public static string EnableDisableLabel { get { return Properties.Resources.EnableDisableLabel; } }

        public static string AddPortfolioLabel { get { return Properties.Resources.AddPortfolioLabel; } }
        public static string AddPortfolioAsLabel { get { return Properties.Resources.AddPortfolioAsLabel; } }
        public static string EditPortfolioLabel { get { return Properties.Resources.EditPortfolioLabel; } }
        public static string EditLabel { get { return Properties.Resources.EditLabel; } }
        /// <summary>
        /// The resource string is a format that takes the selected quote and the selected
        /// portfolio's description.
        /// </summary>
        public string AddToPortfolioLabel { get { return string.Format(Properties.Resources.AddToPortfolioLabel, GridQuotesSelectedItem, SelectedPortfolioDescription); } }
        public string AddAlertLabel { get { return Properties.Resources.AddAlertLabel; } }
        
        public static string AlertWhenLastPriceLabel { get { return Properties.Resources.AlertWhenLastPriceLabel; } }
        /// <summary>
        /// Appends " ON" or " OFF" according to PlayAlertSound.
        /// </summary>
        public string SoundAlertLabel { get { return Properties.Resources.SoundAlertLabel + (PlayAlertSound ? " ON" : " OFF"); } }
        public static string HigherThanLabel { get { return Properties.Resources.HigherThanLabel; } }
        public static string LowerThanLabel { get { return Properties.Resources.LowerThanLabel; } }

        public static string DoubleClickToAddToPortfolioLabel { get { return Properties.Resources.DoubleClickToAddToPortfolioLabel; } }
        public static string DoubleClickToEditLabel { get { return Properties.Resources.DoubleClickToEditLabel; } }
        
        public static string SymbolLabel { get { return Properties.Resources.SymbolLabel; } }
        public static string QuantityLabel { get { return Properties.Resources.QuantityLabel; } }
        public static string PriceLabel { get { return Properties.Resources.PriceLabel; } }
        public static string CurrencyLabel { get { return Properties.Resources.CurrencyLabel; } }
        public static string PurchaseDateLabel { get { return Properties.Resources.PurchaseDateLabel; } }
        public static string CancelLabel { get { return Properties.Resources.CancelLabel; } }
        public static string DescriptionLabel { get { return Properties.Resources.DescriptionLabel; } }
        public static string PurchasePriceLabel { get { return Properties.Resources.PurchasePriceLabel; } }
        public static string CommissionsLabel { get { return Properties.Resources.CommissionsLabel; } }
        public static string TaxesLabel { get { return Properties.Resources.TaxesLabel; } }
        public static string LastUpdateLabel { get { return Properties.Resources.LastUpdateLabel; } }
        public static string LastPriceLabel { get { return Properties.Resources.LastPriceLabel; } }
        public static string OpenLabel { get { return Properties.Resources.OpenLabel; } }
        public static string HighLabel { get { return Properties.Resources.HighLabel; } }
        public static string LowLabel { get { return Properties.Resources.LowLabel; } }
        public static string PrevCloseLabel { get { return Properties.Resources.PrevCloseLabel; } }
        public static string DelayedQuotesLabel { get { return Properties.Resources.DelayedQuotesLabel; } }
        public static string CurrentValueLabel { get { return Properties.Resources.CurrentValueLabel; } }
        public static string InitialValueLabel { get { return Properties.Resources.InitialValueLabel; } }
        public static string BalanceLabel { get { return Properties.Resources.BalanceLabel; } }
        /// <summary>
        /// Literal text, like MarketLabel, so it is not localized.
        /// </summary>
        public static string PerformanceLabel { get { return "Performance"; } }
        public static string PortfolioNameLabel { get { return Properties.Resources.PortfolioNameLabel; } }


        public static object AlertsHeader{ get { return Properties.Resources.AlertsHeader; } }
        public static object SettingsTabHeader { get { return Properties.Resources.SettingsTabHeader; } }
        public static object LicenseGroupHeader { get { return Properties.Resources.LicenseGroupHeader; } }
        public static object NewAccountGroupHeader { get { return Properties.Resources.NewAccountGroupHeader; } }
        public static object SystemSettingsGroupHeader { get { return Properties.Resources.SystemSettingsGroupHeader; } }
        public static object CheckVersionGroupHeader { get { return Properties.Resources.CheckVersionGroupHeader; } }
        public static object FavoritesGroupHeader { get { return Properties.Resources.FavoritesGroupHeader; } }
        public static object PortfoliosGroupHeader { get { return Properties.Resources.PortfoliosGroupHeader; } }
        public static object AlertsGroupHeader { get { return Properties.Resources.AlertsGroupHeader; } }
        /// <summary>
        /// The total and balance headers append the selected currency after a space.
        /// </summary>
        public object TotalBaseCurrencyHeader { get { return string.Concat(Properties.Resources.TotalLabel, " ", SelectedCurrency); } }
        public object BalanceBaseCurrencyHeader { get { return Properties.Resources.BalanceLabel + " " + SelectedCurrency; } }
        public object ImportDataHeader { get { return Properties.Resources.ImportDataHeader; } }
        public object ImportExportHeader { get { return Properties.Resources.ImportExportHeader; } }
        public object ExchangeRatesHeader { get { return Properties.Resources.ExchangeRatesHeader; } }
        
        public object AddToPortfolioGroupHeader { get { return Properties.Resources.AddToPortfolioHeader; } }
        public object AddAlertGroupHeader { get { return Properties.Resources.AddAlertGroupHeader; } }
        
        /// <summary>
        /// Format string whose {0} receives the search text.
        /// </summary>
        public string GoogleCustomSearchUrlFormatString { get { return @"http://www.google.com/cse?q={0}&cx=YOUR_SEARCH_ENGINE_ID"; } }

        #endregion

    }
}
