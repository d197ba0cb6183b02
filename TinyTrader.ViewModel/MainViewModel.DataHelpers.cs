/*
 * Loads and prepares view-model data from EntityContext. Currencies found in portfolio details and
 * current quotes become exchange-rate pairs with the selected currency, and those rates are then
 * applied to freshly loaded portfolios. A marker symbol row records the installation date on first
 * run. Watch lists are listed with a leading all-portfolios entry, can be rebuilt from portfolio
 * holdings, and are saved from the settings XML after an overwrite prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using GalaSoft.MvvmLight.Messaging;

using TinyTrader.ViewModel.Properties;

using TALRETRA.Utilities;
using TALRETRA.YahooHelper.Finance;
using TALRETRA.YahooHelper.Finance.Support;
using TinyTrader.Model;

namespace TinyTrader.ViewModel
{
  public partial class MainViewModel : MasterVM
  {
    #region Constants
    public static readonly byte[] Aa = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER");
    public static readonly byte[] Bb = new byte[] { 73, 78, 83, 84, 68, 46, 88, 88 };
    private static readonly object _lockDBObject = new object();

    private static readonly Language[] _languages = {
      new Language("en-US"),
      new Language("it-IT")
    };

    public static readonly QuoteProperty[] DefaultQuoteProperties = new QuoteProperty[] { QuoteProperty.Symbol, QuoteProperty.Name, QuoteProperty.Change, QuoteProperty.Change_ChangeInPercent, QuoteProperty.ChangeInPercent, QuoteProperty.Currency, QuoteProperty.DaysHigh, QuoteProperty.LastTradeDate, QuoteProperty.LastTradeTime, QuoteProperty.Open, QuoteProperty.PreviousClose, QuoteProperty.Volume, QuoteProperty.LastTradePriceOnly, QuoteProperty.HighLimit, QuoteProperty.LowLimit, QuoteProperty.StockExchange };
    #endregion Constants

    #region Methods
    #region Non-MVVM
    private void UpdateExchangeRates()
    {
      // Union already drops duplicates. Blank codes and the selected currency are removed because
      // a currency needs no rate to itself.
      List<string> portfolioCurrencies = (from d in EntityContext.PortfolioDetails
                                          select d.Symbol.Currency).AsEnumerable().Union(QuoteData.Select(qd => qd.Currency))
                                        .Distinct().ToList().FindAll(c => !string.IsNullOrWhiteSpace(c) && c != SelectedCurrency.ToString());
      // Each held currency gets a pair in both directions. With EUR selected and USD held, this
      // adds USD→EUR here and EUR→USD in the next statement.
      portfolioCurrencies.Select(c => new BaseExchangeRate(c, SelectedCurrency.ToTrimmedString()))
                         .ToList().ForEach(r => _exchangeRates.Add(r));
      portfolioCurrencies.Select(c => new BaseExchangeRate(SelectedCurrency.ToTrimmedString(), c))
                         .ToList().ForEach(r => _exchangeRates.Add(r));
    }
    #endregion Non-MVVM


    #region MVVM
    private void UpdatePortfolioExchangeRates()
    {
      // Portfolios are reloaded sorted by description and replace the previous list.
      _availablePortfolios = (from w in EntityContext.Portfolios orderby w.Description select w).ToList();
      // GetExchangeRate is looked up by each detail's own currency, so details in several
      // currencies each get their own rate.
      _availablePortfolios.SelectMany(p => p.PortfolioDetails).ToList().ForEach(d => d.ExchangeRate = GetExchangeRate(d.Currency));
      _availablePortfolios.ForEach(p => p.BaseCurrency = SelectedCurrency.ToString());
    }
    #endregion MVVM
    #endregion Methods

    #region Functions
    #region Non-MVVM
    private void ExecuteInstallAction()
    {
      string symbolID = Encoding.ASCII.GetString(Bb);
      // The marker row's ID is built from the Bb bytes. Its LastDate field holds the installation
      // date.
      Symbol symbol = (from s in EntityContext.Symbols where s.ID == symbolID select s).FirstOrDefault();

      // A missing row is created and stamped with today. A row without LastDate is stamped with
      // today. Otherwise the stored date is reused, so the first recorded date stays fixed across
      // runs.
      if (symbol == null)
      {
        symbol = new Symbol()
        {
          ID = symbolID,
          Currency = Currency.USD.ToString(),
          Description = symbolID,
          LastQuote = 1.34,
          LastDate = DateTime.Today
        };
        EntityContext.Symbols.AddObject(symbol);
        InstallationDate = DateTime.Today;
        PersistEntityChanges();
      }
      else if (!symbol.LastDate.HasValue)
      {
        symbol.LastDate = DateTime.Today;
        InstallationDate = DateTime.Today;
        PersistEntityChanges();
      }
      else
      {
        InstallationDate = symbol.LastDate.Value;
      }
    }
    #endregion Non-MVVM
    #endregion Functions

    #region Commands
    #region MVVM
    #region AvailableWatchLists
    private void AvailableWatchLists_Load()
    {
      _availableWatchLists = (from w in EntityContext.WatchLists orderby w.Name select w).ToList();
      // The Guid.Empty entry is inserted after sorting, so it always sits first in the list, ahead
      // of the name-ordered lists.
      _availableWatchLists.Insert(0, new WatchList() { ID = Guid.Empty, Name = Resources.SymbolsInAllPortfolios });
    }
    #endregion AvailableWatchLists

    private void LoadWatchListFromPortfolios()
    {
      WatchList.Clear();
      // Distinct adds a symbol held in several portfolios only once. The list is cleared first so
      // earlier entries do not remain.
      foreach (Symbol symbol in (from d in EntityContext.PortfolioDetails select d.Symbol).Distinct())
      {
        AddToWatchList(YID.GetNew(symbol.ID, default(FinancialSecurityType), symbol.Description, string.Empty, false), false);
      }
    }

    private void SaveWatchListExecute()
    {
      // A list with exactly the same name is treated as existing and becomes the overwrite target.
      WatchList watchList = (from wl in EntityContext.WatchLists where wl.Name == this.SaveWatchListName select wl).FirstOrDefault();
      bool persistChanges = true;

      if (watchList != null)
      {
        // The No answer can only cancel the save if the dialog callback runs before Send returns,
        // because persistChanges is read right after this call.
        Messenger.Default.Send(new DialogMessage(string.Format(Resources.ConfirmOverwriteWatchListMessage, watchList.Name),
                                                 delegate(MessageBoxResult msg)
                                                 {
                                                   if (msg == MessageBoxResult.No) persistChanges = false;
                                                 }));
      }
      else
      {
        // A new name gets a fresh Guid, and the list is added to the context before its content is
        // filled below.
        watchList = new WatchList() { ID = Guid.NewGuid(), Name = this.SaveWatchListName };
        EntityContext.WatchLists.AddObject(watchList);
      }

      if (persistChanges)
      {
        // The saved content is the inner XML of the watch list held in settings, not the in-memory
        // WatchList collection.
        watchList.Content = Settings.Default.WatchList.InnerXml;
        PersistEntityChanges();
        this.AvailableWatchLists = null;
      }

    }
    #endregion MVVM
    #endregion Commands
  }
}
