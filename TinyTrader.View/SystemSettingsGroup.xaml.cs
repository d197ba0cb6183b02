/*
 * Settings group code-behind whose constructor only builds its XAML-defined controls.
 */
namespace TinyTrader.View
{
    public partial class SystemSettingsGroup
    {
        public SystemSettingsGroup()
        {
            InitializeComponent();
        }
    }
}
