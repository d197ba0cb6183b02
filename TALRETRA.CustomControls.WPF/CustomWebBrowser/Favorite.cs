namespace TALRETRA.CustomControls.WPF.CustomWebBrowser
{
    /// <summary>
    /// A bookmark: an absolute URL and its description (the page title). CustomWebBrowser sends
    /// it through the default messenger when the user adds the current page to the favourites.
    /// </summary>
    public class Favorite
    {
        public Favorite(string url, string description)
        {
            Url = url;
            Description = description;
        }

        public string Url { get; private set; }

        public string Description { get; private set; }
    }
}
