/*
 * A portfolio control that keeps whether its add and edit pop-ups are open, and which portfolio is
 * selected, as dependency properties that its XAML can bind. Two commands open the pop-ups; the
 * edit command can run only while SelectedPortfolio is not null. Whenever a binding on the control
 * or its children reports a target update, both pop-ups close. The commands are created before
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TALRETRA.CustomControls.WPF.CustomDataGrid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace TinyTrader.View
{

    #region public

    /// <summary>
    /// TinyTrader portfolios.
    /// </summary>
    public partial class Portfolios : UserControl
    {
        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public Portfolios()
        {
            // TargetUpdated bubbles up from descendant bindings that have NotifyOnTargetUpdated
            // set, so any such update closes both pop-ups.
            TargetUpdated += PortfoliosTargetUpdated;
            AddPortfolioPopUpCommand = new RelayCommand(() => AddPortfolioPopUpOpened = true);
            // IsSelectedPortfolioNotNull is the command's can-execute check, so the edit pop-up
            // cannot be opened while nothing is selected.
            EditPortfolioPopUpCommand = new RelayCommand(() => EditPortfolioPopUpOpened = true, IsSelectedPortfolioNotNull);
            // Last, so the XAML's bindings find the commands when they read them.
            InitializeComponent();
        }

        private void PortfoliosTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // The chained assignment sets AddPortfolioPopUpOpened to false first and then copies
            // that false into EditPortfolioPopUpOpened.
            EditPortfolioPopUpOpened = AddPortfolioPopUpOpened = false;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// This is public and returns bool so it can be passed as the RelayCommand can-execute
        /// delegate.
        /// </summary>
        public bool IsSelectedPortfolioNotNull()
        {
            return SelectedPortfolio != null;
        }

        #endregion methods

        #region properties

        #region dependency properties

        /// <summary>
        /// The property is registered without metadata, so it starts as false and the pop-up stays
        /// closed until a command opens it.
        /// </summary>
        public static readonly DependencyProperty AddPortfolioPopUpOpenedProperty = DependencyProperty.Register("AddPortfolioPopUpOpened", typeof(bool), typeof(Portfolios));

        /// <summary>
        /// Gets or sets whether the add portfolio pop up is opened.
        /// </summary>
        public bool AddPortfolioPopUpOpened
        {
            get
            {
                return (bool)GetValue(AddPortfolioPopUpOpenedProperty);
            }
            set
            {
                SetValue(AddPortfolioPopUpOpenedProperty, value);
            }
        }

        public static readonly DependencyProperty EditPortfolioPopUpOpenedProperty = DependencyProperty.Register("EditPortfolioPopUpOpened", typeof(bool), typeof(Portfolios));

        /// <summary>
        /// Gets or sets whether the edit portfolio pop up is opened.
        /// </summary>
        public bool EditPortfolioPopUpOpened
        {
            get
            {
                return (bool)GetValue(EditPortfolioPopUpOpenedProperty);
            }
            set
            {
                SetValue(EditPortfolioPopUpOpenedProperty, value);
            }
        }

        /// <summary>
        /// The property is typed as object so any portfolio item can be bound. A null value
        /// disables the edit command.
        /// </summary>
        public static readonly DependencyProperty SelectedPortfolioProperty = DependencyProperty.Register("SelectedPortfolio", typeof(object), typeof(Portfolios));

        public object SelectedPortfolio
        {
            get
            {
                return GetValue(SelectedPortfolioProperty);
            }
            set
            {
                SetValue(SelectedPortfolioProperty, value);
            }
        }

        #endregion dependency properties

        #region commands

        /// <summary>
        /// These are plain properties with no change notification, so bindings that have already
        /// read a command do not see a later replacement.
        /// </summary>
        public RelayCommand AddPortfolioPopUpCommand
        {
            get;
            set;
        }

        public RelayCommand EditPortfolioPopUpCommand
        {
            get;
            set;
        }

        #endregion commands

        #endregion properties

    }

    #endregion public

}
