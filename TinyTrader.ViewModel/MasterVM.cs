/*
 * Base view model that gives the application's view models shared services. It marshals work onto
 * the UI thread, provides a per-user application data folder, and keeps a Busy flag with its
 * inverse for enabling and disabling the UI. It also exposes the stored export folder setting and
 * creates the SOAP client for the web service. The dispatcher is passed in and may be null; in
 * that case actions run on the calling thread. ApplicationDataFolder stays null until
 * SetApplicationDataFolder is called.
 */
using System;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using System.Net;
using System.Reflection;
using System.IO;
using System.ServiceModel;
using System.Threading;
using TinyTrader.ViewModel.TinyTraderServiceReference;

namespace TinyTrader.ViewModel
{
    public class MasterVM : ViewModelBase
    {
        #region Private fields
        /// <summary>
        /// The lock is static, so all MasterVM instances share one lock when writing their Busy
        /// flag.
        /// </summary>
        static readonly object _lockObject = new object();
        bool _busy;
        #endregion

        #region Public properties
        public bool Test { get; set; }
        protected Dispatcher UIDispatcher { get; set; }
        #endregion

        #region Ctors
        public MasterVM(Dispatcher uiDispatcher, bool test)
        {
            UIDispatcher = uiDispatcher;
            Test = test;
        }
        #endregion

        #region UI Thread
        /// <summary>
        /// Performs a synchronous action on the UI thread, or directly if dispatcher is null (e.g. in unit test).
        /// </summary>
        /// <param name="action">The action.</param>
        public void UIAction(Action action)
        {
            if (action == null) throw new ArgumentNullException("action");

            // Dispatcher.Invoke blocks the caller until the action has finished on the
            // dispatcher's thread.
            if (UIDispatcher == null) action();
            else UIDispatcher.Invoke(action);
        }
        #endregion

        #region Application data folder
        public string ApplicationDataFolder { get; private set; }

        public void SetApplicationDataFolder()
        {
            // The folder is named after the entry assembly's name and placed under the user's
            // roaming application data folder.
            ApplicationDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ApplicationName);

            if (!Directory.Exists(ApplicationDataFolder)) Directory.CreateDirectory(ApplicationDataFolder);
        }
        #endregion

        #region Non blocking GUI
        public bool Busy
        {
            get
            {
                return _busy;
            }

            set
            {
                lock (_lockObject)
                {
                    _busy = value;
                }
                // Both notifications are needed because NotBusy is computed from Busy and has no
                // setter of its own to raise them. They are raised outside the lock.
                RaisePropertyChanged("Busy");
                RaisePropertyChanged("NotBusy");
            }
        }

        public bool NotBusy { get { return !Busy; } }
        #endregion

        #region Assembly properties
        /// <summary>
        /// Falls back to the calling assembly when GetEntryAssembly returns null, as it does when
        /// the process was started from unmanaged code.
        /// </summary>
        public static string ApplicationName { get { var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly(); return assembly.GetName().Name; } }
        #endregion

        #region Settings
        public string ExportFolder
        {
            get
            {
                return Properties.Settings.Default.ExportFolder;
            }
            set
            {
                // This writes the in-memory settings value only; the setter does not save it to
                // disk.
                Properties.Settings.Default.ExportFolder = value;
                RaisePropertyChanged("ExportFolder");
            }
        }
        #endregion

        #region Service
        public static WebServiceSoapClient GetNewSoapClient()
        {
            // The binding uses the process default proxy, which SetDefaultProxy sets up with the
            // user's credentials, but it bypasses the proxy for local addresses.
            var binding = new BasicHttpBinding { UseDefaultWebProxy = true, BypassProxyOnLocal = true };

            // The URL is read from settings on every call, so each new client targets the
            // currently stored address.
            return new WebServiceSoapClient(binding, new EndpointAddress(Properties.Settings.Default.TinyTraderServiceUrl));
        }

        public static void SetDefaultProxy()
        {
            // Replaces the process-wide default proxy with the system one, which affects all later
            // web requests in the process.
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;    
        }
        #endregion
    }
}
