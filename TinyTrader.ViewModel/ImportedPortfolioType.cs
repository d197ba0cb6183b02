/*
 * Lists three kinds of imported portfolio, distinguished only by name.
 */
using System.Xml.Serialization;

namespace TinyTrader.ViewModel
{
    public enum ImportedPortfolioType
    {
        XML,
        Binary,
        Ezquote
    }
}
