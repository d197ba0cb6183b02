using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using GalaSoft.MvvmLight.Messaging;

namespace TALRETRA.CustomControls.WPF.CustomWebBrowser
{
    /// <summary>
    /// The WPF WebBrowser with an address bar, back and forward, and a button that sends the
    /// current page as a Favorite through the default messenger.
    /// </summary>
    public partial class CustomWebBrowser
    {
        public CustomWebBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Navigates to an absolute URL.
        /// </summary>
        public void Navigate(string url)
        {
            Browser.Navigate(url);
        }

        private void BrowserNavigated(object sender, NavigationEventArgs e)
        {
            if (e.Uri != null) AddressTextBox.Text = e.Uri.AbsoluteUri;
            BackButton.IsEnabled = Browser.CanGoBack;
            ForwardButton.IsEnabled = Browser.CanGoForward;
        }

        private void BackClick(object sender, RoutedEventArgs e)
        {
            if (Browser.CanGoBack) Browser.GoBack();
        }

        private void ForwardClick(object sender, RoutedEventArgs e)
        {
            if (Browser.CanGoForward) Browser.GoForward();
        }

        private void GoClick(object sender, RoutedEventArgs e)
        {
            NavigateToAddress();
        }

        private void AddressKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter) NavigateToAddress();
        }

        /// <summary>
        /// A typed address without a scheme, such as www.example.com, is taken as http;
        /// text that makes no address is ignored.
        /// </summary>
        private void NavigateToAddress()
        {
            var address = AddressTextBox.Text.Trim();
            if (address.Length == 0) return;
            Uri uri;
            if (!Uri.TryCreate(address, UriKind.Absolute, out uri) && !Uri.TryCreate("http://" + address, UriKind.Absolute, out uri)) return;
            Browser.Navigate(uri);
        }

        /// <summary>
        /// The description is the page title, or the URL when the page has none.
        /// </summary>
        private void AddToFavoritesClick(object sender, RoutedEventArgs e)
        {
            if (Browser.Source == null) return;
            var url = Browser.Source.AbsoluteUri;
            var document = Browser.Document;
            var title = document == null ? null : document.GetType().InvokeMember("title", BindingFlags.GetProperty, null, document, null) as string;
            Messenger.Default.Send(new Favorite(url, string.IsNullOrEmpty(title) ? url : title));
        }
    }
}
