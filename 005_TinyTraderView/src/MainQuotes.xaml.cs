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

    }

    #endregion public

}
