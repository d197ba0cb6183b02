using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace TinyTrader.View
{

    #region public

    /// <summary>
    /// Interaction logic for MainQuotes.xaml
    /// </summary>
    public partial class MainQuotes : UserControl
    {
        #region constructors

        /// <summary>
        /// Loads the XAML, which holds the quotes grid, the chart, the search and the watch list.
        /// </summary>
        public MainQuotes()
        {
            InitializeComponent();
        }

        #endregion constructors

        #region event handlers

        /// <summary>
        /// Shows the saved choices (the view model's collection in the list's Tag) selected.
        /// </summary>
        private void MultiSelectionLoaded(object sender, RoutedEventArgs e)
        {
            var list = (ListBox)sender;
            foreach (object item in (IList)list.Tag)
                if (!list.SelectedItems.Contains(item)) list.SelectedItems.Add(item);
        }

        /// <summary>
        /// Adds what was selected to the view model's collection and removes what was unselected.
        /// </summary>
        private void MultiSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selected = (IList)((ListBox)sender).Tag;
            foreach (object item in e.RemovedItems) selected.Remove(item);
            foreach (object item in e.AddedItems)
                if (!selected.Contains(item)) selected.Add(item);
        }

        #endregion event handlers

    }

    #endregion public

}
