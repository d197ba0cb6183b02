using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TALRETRA.CustomControls.WPF.CustomDialog
{
    /// <summary>
    /// A task-dialog style message box: a heading and a text beside the main icon, one button per
    /// result of the MessageBoxButton choice, an expandable details area and a footer.
    /// </summary>
    public partial class CustomDialog
    {
        private MessageBoxResult _result;
        private MessageBoxImage _footerIcon;

        /// <summary>
        /// The default result is also the result when the window is closed without a button, and
        /// its button is the default one (Enter).
        /// </summary>
        public CustomDialog(string caption, string instructionHeading, string instructionText, MessageBoxButton button, MessageBoxResult defaultResult, MessageBoxImage icon)
        {
            InitializeComponent();
            Title = caption;
            HeadingTextBlock.Text = instructionHeading;
            InstructionTextBlock.Text = instructionText;
            MainImage.Source = GetIcon(icon);
            _result = defaultResult;
            foreach (var result in GetResults(button))
            {
                var resultButton = new Button { Content = result.ToString(), MinWidth = 75, Margin = new Thickness(6, 0, 0, 0), IsDefault = result == defaultResult };
                resultButton.Click += (sender, e) => { _result = result; Close(); };
                ButtonsPanel.Children.Add(resultButton);
            }
        }

        /// <summary>
        /// Shown in the expandable area, which stays hidden while the text is empty.
        /// </summary>
        public string AdditionalDetailsText
        {
            get { return DetailsTextBox.Text; }
            set
            {
                DetailsTextBox.Text = value;
                DetailsExpander.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public MessageBoxImage FooterIcon
        {
            get { return _footerIcon; }
            set
            {
                _footerIcon = value;
                FooterImage.Source = GetIcon(value);
            }
        }

        /// <summary>
        /// The footer, with its icon, is shown only when it has a text.
        /// </summary>
        public string FooterText
        {
            get { return FooterTextBlock.Text; }
            set
            {
                FooterTextBlock.Text = value;
                FooterPanel.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the dialog modally, centred on the owner when there is one, and returns the
        /// button chosen or the default result.
        /// </summary>
        public MessageBoxResult Show(Window owner)
        {
            if (owner != null)
            {
                Owner = owner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            ShowDialog();
            return _result;
        }

        private static MessageBoxResult[] GetResults(MessageBoxButton button)
        {
            switch (button)
            {
                case MessageBoxButton.OKCancel:
                    return new[] { MessageBoxResult.OK, MessageBoxResult.Cancel };
                case MessageBoxButton.YesNo:
                    return new[] { MessageBoxResult.Yes, MessageBoxResult.No };
                case MessageBoxButton.YesNoCancel:
                    return new[] { MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel };
                default:
                    return new[] { MessageBoxResult.OK };
            }
        }

        /// <summary>
        /// The system's own icons; None gives no image.
        /// </summary>
        private static ImageSource GetIcon(MessageBoxImage image)
        {
            Icon icon;
            switch (image)
            {
                case MessageBoxImage.Error:
                    icon = SystemIcons.Error;
                    break;
                case MessageBoxImage.Question:
                    icon = SystemIcons.Question;
                    break;
                case MessageBoxImage.Warning:
                    icon = SystemIcons.Warning;
                    break;
                case MessageBoxImage.Information:
                    icon = SystemIcons.Information;
                    break;
                default:
                    return null;
            }
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
