using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;

using GalaSoft.MvvmLight.Messaging;

using TinyTrader.ViewModel.Properties;

namespace TinyTrader.View
{
    public sealed partial class AboutBox
    {

        #region properties

        #region constants

        #region property names

        /// <summary>
        /// Each constant is the name of the public property that CalculatePropertyValue reads on
        /// the matching assembly attribute, for example Title on AssemblyTitleAttribute.
        /// </summary>
        private const string PROPERTY_NAME_TITLE = "Title";

        private const string PROPERTY_NAME_PRODUCT = "Product";

        private const string PROPERTY_NAME_COPYRIGHT = "Copyright";

        private const string PROPERTY_NAME_COMPANY = "Company";

        #endregion property names

        #endregion constants

        #region public

        public string ApplicationDataFolder
        {
            get;
            set;
        }

        public string ComputerID
        {
            get;
            set;
        }

        public static object ProductTitle
        {
            get
            {
                string title = CalculatePropertyValue<AssemblyTitleAttribute>(PROPERTY_NAME_TITLE);
                if (string.IsNullOrEmpty(title))
                {
                    title = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase);
                }
                return title;
            }
        }

        public object Version
        {
            get
            {
                AssemblyName assemblyName = Assembly.GetEntryAssembly().GetName();
                string version = String.Format("{0}.{1}.{2}", assemblyName.Version.Major, assemblyName.Version.Minor, assemblyName.Version.Build);
                return version + (_trialVersion ? " - " + _trialVersionLabel : String.Empty);
            }
        }

        /// <summary>
        /// These texts come from the view model project's resources, while LinkText comes from this
        /// project's resources and LinkUri from the application settings.
        /// </summary>
        public static object DataFolderLabel
        {
            get
            {
                return TinyTrader.ViewModel.Properties.Resources.DataFolderLabel;
            }
        }

        public static object Description
        {
            get
            {
                return TinyTrader.ViewModel.Properties.Resources.ProgramDescription;
            }
        }
        
        public static object Product
        {
            get
            {
                return CalculatePropertyValue<AssemblyProductAttribute>(PROPERTY_NAME_PRODUCT);
            }
        }
        
        public static object Copyright
        {
            get
            {
                return CalculatePropertyValue<AssemblyCopyrightAttribute>(PROPERTY_NAME_COPYRIGHT);
            }
        }
        
        public static object Company
        {
            get
            {
                return CalculatePropertyValue<AssemblyCompanyAttribute>(PROPERTY_NAME_COMPANY);
            }
        }

        public static object LinkText
        {
            get
            {
                return TinyTrader.View.Properties.Resources.MoreInfo;
            }
        }

        public static object LinkUri
        {
            get
            {
                return Settings.Default.TinyTraderHomeUrl;
            }
        }

        #endregion public

        #endregion properties

        #region ShowAboutBox

        /// <summary>
        /// ShowDialog blocks until the user closes the box.
        /// </summary>
        public static void ShowAboutBox(Window parent, bool trialVersion, string trialVersionLabel, string applicationDataFolder, string computerID)
        {
            AboutBox aboutBox = new AboutBox(parent, trialVersion, trialVersionLabel, applicationDataFolder, computerID);
            aboutBox.ShowDialog();
        }

        #endregion ShowAboutBox

        #region private

        #region constructors

        private AboutBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Owner is assigned even when parent is null, but the icon is copied only when a parent
        /// exists.
        /// </summary>
        private AboutBox(Window parent, bool trialVersion, string trialVersionLabel, string applicationDataFolder, string computerID)
            : this()
        {
            Owner = parent;
            if (parent != null) Icon = parent.Icon;
            _trialVersion = trialVersion;
            _trialVersionLabel = trialVersionLabel;
            ApplicationDataFolder = applicationDataFolder;
            ComputerID = computerID;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Instead of navigating here, the Uri goes to whatever recipient is registered on the
        /// default messenger. Marking the event handled stops it from routing further, and then the
        /// dialog closes.
        /// </summary>
        private void HyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Messenger.Default.Send(e.Uri);
            e.Handled = true;
            Close();
        }

        /// <summary>
        /// Reads only the first attribute of type T declared on the entry assembly, ignoring
        /// inherited ones, and then reads the named public instance property of that attribute. The
        /// result is an empty string when there is no such attribute or property, and null when the
        /// property's value is not a string.
        /// </summary>
        private static string CalculatePropertyValue<T>(string propertyName)
        {
            string value = string.Empty;
            object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(T), false);
            if (attributes.Length > 0)
            {
                T titleAttribute = (T)attributes[0];
                PropertyInfo titleProperty = titleAttribute.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
                if (titleProperty != null)
                {
                    value = titleProperty.GetValue(attributes[0], null) as string;
                }
            }
            return value;
        }

        #endregion methods

        #region fields

        /// <summary>
        /// Both fields are set only by the constructor and read by Version.
        /// </summary>
        private readonly bool _trialVersion;

        private readonly string _trialVersionLabel;

        #endregion fields

        #endregion private

    }
}
