using System.Windows.Controls;

namespace TinyTrader.View
{

    #region public

    /// <summary>
    /// Interaction logic for HistoricalData.xaml
    /// </summary>
    public partial class HistoricalData : UserControl
    {
        #region constructors

        /// <summary>
        /// Only loads the XAML, which holds the history grid, its dates and interval, and the download errors.
        /// </summary>
        public HistoricalData()
        {
            InitializeComponent();
        }

        #endregion constructors

    }

    #endregion public

}
