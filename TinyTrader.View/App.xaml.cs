using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Messaging;
using TALRETRA.CustomControls.WPF.CustomDialog;
using TinyTrader.ViewModel;
using TinyTrader.ViewModel.Properties;

namespace TinyTrader.View
{
    public partial class App
    {
        /// <summary>
        /// The splash screen shows first and the main window closes it. The view model is made
        /// here, on the UI thread with its dispatcher, and kept as the "MainViewModel" resource,
        /// so MainWindow's XAML gives it to the window as DataContext inside InitializeComponent.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var splashScreen = new SplashScreen("Images/SplashScreen.png");
            splashScreen.Show(false);
            // The saved language applies before any window or label is read.
            if (!string.IsNullOrWhiteSpace(Settings.Default.SelectedCulture))
            {
                var culture = new CultureInfo(Settings.Default.SelectedCulture);
                Thread.CurrentThread.CurrentUICulture = culture;
                ViewModel.Properties.Resources.Culture = culture;
            }
            // The view model reports its start-up failures only through the messenger, before
            // the main window has registered for them: they are kept and sent again once the
            // window is shown and can own the error dialogs.
            var startupErrors = new List<Exception>();
            Messenger.Default.Register<Exception>(this, startupErrors.Add);
            Resources["MainViewModel"] = new MainViewModel(Dispatcher, false);
            Messenger.Default.Unregister<Exception>(this);
            var mainWindow = new MainWindow { SplashScreen = splashScreen };
            MainWindow = mainWindow;
            mainWindow.Show();
            foreach (Exception startupError in startupErrors) Messenger.Default.Send(startupError);
            // From here on, an exception a command throws is shown instead of ending the program.
            DispatcherUnhandledException += AppDispatcherUnhandledException;
        }

        /// <summary>
        /// E.g. the exception of a feature kept for the registered version, which an expired
        /// trial is told about this way.
        /// </summary>
        private void AppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            CommonDialogs.GestioneErrore(MainWindow, e.Exception.GetBaseException());
            e.Handled = true;
        }
    }
}
