/*
 * Code-behind for a user control whose constructor only loads its XAML. The class adds no members
 * or handlers of its own.
 */
using System.Windows.Controls;

namespace TinyTrader.View
{

    #region public

    /// <summary>
    /// Interaction logic for PortfolioPerformance.xaml
    /// </summary>
    public partial class PortfolioPerformance : UserControl
    {
        #region constructors

        public PortfolioPerformance()
        {
            InitializeComponent();
        }

        #endregion constructors

    }

    #endregion public

}
