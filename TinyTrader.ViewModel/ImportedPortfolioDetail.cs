using System;

namespace TinyTrader.ViewModel
{
    /// <summary>
    /// One holding of an ImportedPortfolio; LastDate and LastQuote are null when the source
    /// stores no quote.
    /// </summary>
    public class ImportedPortfolioDetail
    {
        public string Description { get; set; }
        public DateTime? LastDate { get; set; }
        public double? LastQuote { get; set; }
        public double Price { get; set; }
        public DateTime PurchaseDate { get; set; }
        public double Quantity { get; set; }
        public string Symbol { get; set; }
    }
}
