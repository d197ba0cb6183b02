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
        /// Only loads the XAML, which holds an empty grid.
        /// </summary>
        public HistoricalData()
        {
            InitializeComponent();
        }

        #endregion constructors

    }

    #endregion public

}
