using System.Collections.Generic;

namespace TinyTrader.ViewModel
{
    /// <summary>
    /// A portfolio read from an import source, with its holdings, before it is stored.
    /// </summary>
    public class ImportedPortfolio
    {
        public ImportedPortfolio(string description)
        {
            this.Description = description;
            this.Details = new List<ImportedPortfolioDetail>();
        }

        public string Description { get; private set; }
        public List<ImportedPortfolioDetail> Details { get; private set; }
    }
}
