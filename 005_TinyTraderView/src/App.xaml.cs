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
            DispatcherUnhandledException += AppDispatcherUnhandledException;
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
        }

        /// <summary>
        /// An exception a command throws (e.g. a feature of the registered version only) is
        /// shown to the user instead of ending the program.
        /// </summary>
        private void AppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            CommonDialogs.GestioneErrore(MainWindow, e.Exception);
            e.Handled = true;
        }
    }
}
