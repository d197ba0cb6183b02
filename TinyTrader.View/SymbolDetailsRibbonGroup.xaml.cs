/*
 * Ribbon group code-behind whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace TinyTrader.View
{
    public partial class SymbolDetailsRibbonGroup
    {
        public SymbolDetailsRibbonGroup()
        {
            InitializeComponent();
        }
    }
}
