/*
 * Code-behind for the main window that lets view models drive the UI through the default messenger
 * without holding a reference to the window. The constructor attaches the view model's window
 * events, closes the splash screen once the window handle exists, and registers one handler per
 * message type. These handlers show dialogs, errors and the about box, navigate to web pages, swap
 * themes, show connection state and new-version notices, open portfolio and alert dialogs, flash
 * the window on alerts and print portfolios. Handlers that wrap their work in Dispatcher.Invoke
 * can be sent from any thread; the others touch controls directly, so their messages must be sent
 * on the UI thread.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using TALRETRA.CustomControls.WPF.CustomDialog;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper.Base;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls.Ribbon;
using TinyTrader.Model;
using TinyTrader.ViewModel.Properties;
using TinyTrader.ViewModel;
using TinyTrader.ViewModel.Messages;
using TinyTrader.ViewModel.Themes;

namespace TinyTrader.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// Shared by all instances; ManageConnectionInfo swaps between these two images to show
        /// whether the connection is up.
        /// </summary>
        private static readonly BitmapImage _networkOnImage = new BitmapImage(new Uri("Images\\NetworkOnSmall.png", UriKind.Relative));
        private static readonly BitmapImage _networkOffImage = new BitmapImage(new Uri("Images\\NetworkOffSmall.png", UriKind.Relative));

        /// <summary>
        /// Records whether the window is flashing, so ManageAlerts starts or stops flashing only
        /// when the alert state changes rather than on every message.
        /// </summary>
        public bool IsAlerted { get; set; }
        /// <summary>
        /// Must be assigned before SourceInitialized fires to be closed automatically; left null,
        /// nothing is closed.
        /// </summary>
        public SplashScreen SplashScreen { get; set; }

        public MainWindow()
        {
            InitializeComponent();
            // The view-model hooks are attached only when InitializeComponent left a DataContext.
            // The splash-closing handler and message registration are attached either way.
            var main = (MainViewModel) DataContext;
            if (main != null)
            {
                Closing += main.MainWindowClosing;
                // Subscribed before the window's own handler, so the view model's
                // SourceInitialized handler runs before the splash screen starts closing.
                SourceInitialized += main.MainWindowSourceInitialized;
            }
            SourceInitialized += MainWindowSourceInitialized;
            // Registration happens in the constructor, so messages sent before the window is built
            // never reach it.
            RegistraRicezioneMessaggi();
        }

        private void MainWindowSourceInitialized(object sender,
                                                 EventArgs e)
        {
            // Fades the splash screen out over one second instead of removing it at once.
            if (SplashScreen != null) SplashScreen.Close(TimeSpan.FromSeconds(1));
        }

        private void RegistraRicezioneMessaggi()
        {
            // A DialogMessage without a callback shows a plain notification; one with a callback
            // shows a confirmation and passes the chosen MessageBoxResult to ProcessCallback.
            // Invoke is synchronous, so a sender on another thread waits until the user answers.
            Messenger.Default.Register<DialogMessage>(this, msg => Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => {
                                                                                                                                     if (msg.Callback == null)
                                                                                                                                         CommonDialogs.Alert(this,
                                                                                                                                                            msg.Content,
                                                                                                                                                            Properties.Resources.MessageNotification);
                                                                                                                                     else
                                                                                                                                     {
                                                                                                                                         MessageBoxResult result = CommonDialogs.Conferma(this,
                                                                                                                                                                                          msg.Content,
                                                                                                                                                                                          Properties.Resources.ActionConfirmation);
                                                                                                                                         msg.ProcessCallback(result);
                                                                                                                                     }
                                                                                                                                 })));
            // Shows any Exception sent as a message through the common error dialog on the UI
            // thread; ConnectionInfoMouseUp feeds stored connection failures into this same path.
            Messenger.Default.Register<Exception>(this, msg => Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => CommonDialogs.GestioneErrore(this, msg))));
            // Runs on the sender's thread without marshalling, unlike the two handlers above.
            Messenger.Default.Register<AboutBoxMessage>(this,
                                                        msg =>
                                                        AboutBox.ShowAboutBox(this, msg.TrialVersion, msg.TrialVersionLabel, msg.ApplicationDataFolder, msg.ComputerID));
            // Each of these handlers receives messages of its registered type. ManageLatestVersion
            // and ManageConnectionInfo marshal to the UI thread themselves; the rest work on
            // controls directly.
            Messenger.Default.Register<Uri>(this, NavigazioneWeb);
            Messenger.Default.Register<BaseTheme>(this, ChangeTheme);
            Messenger.Default.Register<ConnectionInfo>(this, ManageConnectionInfo);
            Messenger.Default.Register<LatestVersionMessage>(this, ManageLatestVersion);
            Messenger.Default.Register<PortfolioDetail>(this, ManagePortfolioDetail);
            Messenger.Default.Register<Alert>(this, ManageAlert);
            Messenger.Default.Register<AlertMessage>(this, ManageAlerts);
            Messenger.Default.Register<PrintPortfolioMessage>(this, PrintPortfolio);
        }

        /// <summary>
        /// Does nothing without a portfolio. The report window is modal, centered on this window,
        /// copies its style and icon and is 60 pixels smaller in each direction: a 1024 by 768 main
        /// window gives a 964 by 708 viewer. The data set is built from the portfolio using the
        /// message's field names.
        /// </summary>
        private void PrintPortfolio(PrintPortfolioMessage message)
        {
            if (message == null || message.Portfolio == null) return;
            var reportViewer = new ReportViewer {
                                                    TrialVersion = message.TrialVersion,
                                                    Expired = message.Expired,
                                                    Version = message.Version,
                                                    Titolo = message.Portfolio.Description,
                                                    DataSet = message.Portfolio.AsDataSet(message.FieldNames),
                                                    ReportStream = Utilities.ReportPortfolio1Stream,
                                                    Owner = this,
                                                    Width = Width - 60,
                                                    Height = Height - 60,
                                                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                                    ShowInTaskbar = false,
                                                    ResizeMode = ResizeMode.CanResizeWithGrip,
                                                    WindowStyle = WindowStyle,
                                                    Icon = Icon
                                                };
            reportViewer.ShowDialog();
        }

        /// <summary>
        /// The SL and TP indicators follow the message flags on every call, and Hidden keeps their
        /// layout space. Flashing starts once when either flag turns on and stops once when both
        /// are off. Example: StopLoss true starts flashing and sets IsAlerted; a second StopLoss
        /// message changes nothing; a message with both flags false hides both indicators, stops
        /// flashing and clears IsAlerted.
        /// </summary>
        private void ManageAlerts(AlertMessage alertMessage)
        {
            if (alertMessage == null) return;
            txtSL.Visibility = alertMessage.StopLoss ? Visibility.Visible : Visibility.Hidden;
            txtTP.Visibility = alertMessage.TakeProfit ? Visibility.Visible : Visibility.Hidden;
            if (alertMessage.StopLoss || alertMessage.TakeProfit)
            {
                if (!IsAlerted)
                {
                    NativeMethods.FlashWindow(this, uint.MaxValue);
                    IsAlerted = true;
                }
            }
            else
            {
                if (IsAlerted)
                {
                    NativeMethods.StopFlashingWindow(this);
                    IsAlerted = false;
                }
            }
        }

        /// <summary>
        /// Modal dialog owned by this window; only a true result switches to the portfolios tab,
        /// while false or null leaves the current tab selected.
        /// </summary>
        private void ManagePortfolioDetail(PortfolioDetail portfolioDetail)
        {
            var dialog = new PortfolioDetailDialog {
                                                       Owner = this,
                                                       PortfolioDetail = portfolioDetail
                                                   };
            if (dialog.ShowDialog().GetValueOrDefault()) PortfoliosTab.IsSelected = true;
        }

        private void ManageAlert(Alert alert)
        {
            // AlertDialog returns true when it is closed by a CloseDialogMessage; any other close
            // makes it send ResetAlertsMessage and leaves the tab unchanged here.
            var dialog = new AlertDialog {
                                             Owner = this,
                                             Alert = alert
                                         };
            if (dialog.ShowDialog().GetValueOrDefault()) PortfoliosTab.IsSelected = true;
        }

        /// <summary>
        /// Messages reporting no new version are ignored. The download text is shown at once as a
        /// notification and also stored in the label's Tag, so TxtNewVersionAvailableMouseDown can
        /// show it again. Sending the DialogMessage from any thread works because its handler
        /// marshals itself.
        /// </summary>
        private void ManageLatestVersion(LatestVersionMessage msg)
        {
            if (msg.NewVersionAvailable)
            {
                Messenger.Default.Send(new DialogMessage(msg.DownloadMessage, null));
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                                  new Action(() => {
                                                       txtNewVersionAvailable.Tag = msg.DownloadMessage;
                                                       txtNewVersionAvailable.ToolTip = msg.DownloadMessage;
                                                       txtNewVersionAvailable.Visibility = Visibility.Visible;
                                                       txtNewVersionAvailable.Cursor = Cursors.Hand;
                                                   }));
            }
        }

        private void TxtNewVersionAvailableMouseDown(object sender,
                                                     MouseButtonEventArgs e)
        {
            var textBlock = sender as TextBlock;
            // A sender that is not a TextBlock, or one whose Tag is null, is ignored.
            if (textBlock == null || textBlock.Tag == null) return;
            Messenger.Default.Send(new DialogMessage(textBlock.Tag.ToString(), null));
        }

        /// <summary>
        /// An exception marks the connection as down: its message is shown, the off image appears,
        /// and the exception is kept in the image's Tag for ConnectionInfoMouseUp. No exception
        /// restores the on image and clears the Tag and text. The image is made visible in both
        /// branches, so it first appears with the first ConnectionInfo received.
        /// </summary>
        private void ManageConnectionInfo(ConnectionInfo connectionInfo)
        {
            if (connectionInfo == null) return;
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => {
                                                                                                        if (connectionInfo.Exception != null)
                                                                                                        {
                                                                                                            // Connessione non disponibile
                                                                                                            txtConnectionInfo.Text = connectionInfo.Exception.Message;
                                                                                                            txtConnectionInfo.ToolTip = connectionInfo.Exception.Message;
                                                                                                            txtConnectionInfo.Visibility = Visibility.Visible;
                                                                                                            imgConnectionInfo.Source = _networkOffImage;
                                                                                                            imgConnectionInfo.Tag = connectionInfo.Exception;
                                                                                                            // Binding by path takes the tooltip text from the
                                                                                                            // NetworkOffLabel property of the image's
                                                                                                            // DataContext.
                                                                                                            imgConnectionInfo.SetBinding(ToolTipProperty, "NetworkOffLabel");
                                                                                                            imgConnectionInfo.Cursor = Cursors.Hand;
                                                                                                            txtConnectionInfo.Cursor = Cursors.Hand;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // Connessione OK
                                                                                                            txtConnectionInfo.Text = string.Empty;
                                                                                                            txtConnectionInfo.Visibility = Visibility.Hidden;
                                                                                                            imgConnectionInfo.Source = _networkOnImage;
                                                                                                            imgConnectionInfo.Tag = null;
                                                                                                            imgConnectionInfo.SetBinding(ToolTipProperty, "NetworkOnLabel");
                                                                                                            imgConnectionInfo.Cursor = null;
                                                                                                            txtConnectionInfo.Cursor = null;
                                                                                                        }
                                                                                                        imgConnectionInfo.Visibility = Visibility.Visible;
                                                                                                    }));
        }

        /// <summary>
        /// Acts only while a failure is stored in the Tag; in the connected state the Tag is null
        /// and a click does nothing. Declaring ex as Exception makes the sent message's type
        /// Exception, the type registered in RegistraRicezioneMessaggi.
        /// </summary>
        private void ConnectionInfoMouseUp(object sender,
                                           MouseButtonEventArgs e)
        {
            var ex = imgConnectionInfo.Tag as Exception;
            if (ex == null) return;
            Messenger.Default.Send(ex);
        }

        /// <summary>
        /// Clearing removes every merged dictionary, not just the previous theme, before the new
        /// one is added. A theme whose ResourceDictionary is null leaves the application with no
        /// merged dictionaries. The method is static because it touches only Application.Current.
        /// </summary>
        private static void ChangeTheme(BaseTheme theme)
        {
            if (theme == null) return;
            Application.Current.Resources.MergedDictionaries.Clear();
            if (theme.ResourceDictionary != null) Application.Current.Resources.MergedDictionaries.Add(theme.ResourceDictionary);
        }

        private void NavigazioneWeb(Uri uri)
        {
            // Null URIs and empty address strings are ignored. AbsoluteUri throws for a relative
            // URI, so senders must pass absolute addresses.
            if (uri == null || string.IsNullOrEmpty(uri.OriginalString)) return;
            string destination = uri.AbsoluteUri;
            // The user setting decides whether the address is started as an external process or
            // opened in the in-app browser tab, which is selected first so it is visible.
            if (Settings.Default.UseExternalBrowser)
            {
                Process.Start(new ProcessStartInfo(destination));
            }
            else
            {
                BrowserTab.IsSelected = true;
                MyCustomWebBrowser.Navigate(destination);
            }
        }

        private void TxtAlertMouseDown(object sender,
                                       MouseButtonEventArgs e)
        {
            // Clicking the alert indicator only brings the portfolios tab forward.
            PortfoliosTab.IsSelected = true;
        }
    }
}
