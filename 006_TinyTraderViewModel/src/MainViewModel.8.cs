namespace TinyTrader.ViewModel
{
    #region Using Directives
    using System.Linq;
    using TALRETRA.Utilities;
    using TinyTrader.Model;
    using QuoteData = TALRETRA.YahooHelper.Finance.Finance.QuoteData;

    #endregion

    public partial class MainViewModel : MasterVM
    {
        #region Portfolio Import / Export

        /// <summary>
        /// Stores an imported portfolio with its holdings; ImportMultiplePortfolios calls it inside
        /// DBAction. The quoted symbols are stored first with their downloaded data, and a symbol
        /// the quote server did not answer for is added from the imported description, price and
        /// date, so every holding finds its symbol row.
        /// </summary>
        private void AddPortfolio(Portfolio portfolio, QuoteData[] quotes, ImportedPortfolio importedPortfolio)
        {
            UpdateSymbolsOnDB(quotes.Distinct(q => q.ID));
            foreach (var detail in importedPortfolio.Details.Distinct(d => d.Symbol))
                if (Symbol.GetEntity(EntityContext, detail.Symbol) == null)
                    EntityContext.Symbols.AddObject(new Symbol { ID = detail.Symbol, Description = detail.Description, LastQuote = detail.LastQuote, LastDate = detail.LastDate });
            foreach (var detail in importedPortfolio.Details)
                portfolio.PortfolioDetails.Add(new PortfolioDetail { SymbolID = detail.Symbol, Price = detail.Price, PurchaseDate = detail.PurchaseDate, Quantity = detail.Quantity });
            EntityContext.Portfolios.AddObject(portfolio);
            PersistEntityChanges();
        }

        #endregion
    }
}
