/*
 * Keeps the program's local SQL Server Compact database and its Entity Framework context, and
 * switches the interface language. CreateInitialDatabase writes the database file from a template,
 * and ResetEntityContext opens a context on it. Most database work then goes through DBAction,
 * which holds one lock, shows the error and shuts the application down when no context exists, and
 * can rebuild the context after a failure. UpdateSymbolsOnDB and CompactDatabase run their work
 * this way. The two upgrade methods change the schema with plain SQL on separate connections.
 * Other helpers locate EZQUOTE's data folder and read its data through a 32-bit helper process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.ServiceModel;
using System.Threading;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using TinyTrader.Model;
using TinyTrader.ViewModel.Themes;
using TinyTrader.ViewModel.Properties;
using TALRETRA.CustomControls.WPF;
using TALRETRA.CustomControls.WPF.CustomDialog;
using TALRETRA.Utilities;
using System.Data.SqlServerCe;
using System.Data.Objects;
using System.Data;
using System.Diagnostics;
using System.Transactions;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Finance.Support;
using TALRETRA.YahooHelper.Finance;
using QuoteData = TALRETRA.YahooHelper.Finance.Finance.QuoteData;

namespace TinyTrader.ViewModel
{
	public partial class MainViewModel : MasterVM
	{
		public const Int32 TRIALPERIOD = 30; //numero giorni versione trial

		//costanti globali
		public const string TAB = "\t";

		public const string CALCULATOREXENAME = "calc.exe";
		public const string EZQUOTEMDBNAME = "Ezquote.mdb";
		public const string EZQUOTEPROGRAMNAME = "EZQUOTE";

		public const string PORTFOLIOEXTENSION = ".tpf";
		public const string XMLEXTENSION = ".xml";


		//costanti private
		private const int ALERTINTERVAL = 5; //intervallo di update alertstatus 

		//proprietà date programma
		List<BaseCurrency> _baseCurrencies;
		List<string> _baseCurrenciesAsString;
		private ObservableCollection<BaseExchangeRate> _exchangeRates = new ObservableCollection<BaseExchangeRate>();

		private List<Portfolio> _availablePortfolios;
		private string _selectedPortfolioDescription;
		private string _addPortfolioID;
		private PortfolioDetail _gridPortfolioDetailsSelectedItem;
		private ObservableCollection<TALRETRA.CustomControls.WPF.CustomWebBrowser.Favorite> _urlFavorites;
		private bool _browserTabIsSelected;
		private bool _settingsTabIsSelected;
		private bool _historicalDataTabIsSelected;
		private bool _portfoliosTabIsSelected;
		private ImageSource _chartImageSource;
		private Process _calcProcess;
		private int _tickCounter;
		private TimeSpan _automaticUpdateTimeSpan;
		private string _timeToNextUpdate;
		private string _latestVersion;
		private List<BaseTheme> _baseThemes;
		private YID _watchListSelectedItem;
		private List<BaseSearchServer> _baseSearchServers;
		private BaseSearchServer _selectedSearchServer;
		private Exception _downloadErrorsSelectedItem;
		private List<BaseHistoricalDataInterval> _baseHistoricalDataIntervals;
		private BaseHistoricalDataInterval _selectedHistoricalDataInterval;
		private List<BaseQuoteServer> _baseQuoteServers;
		private List<BaseSecurityType> _baseSecurityTypes;
		private BaseSecurityType _selectedSecurityType;
		private BaseQuoteServer _selectedQuoteServer;
		private ObservableCollection<QuoteData> _quoteData;
		private ObservableCollection<TALRETRA.YahooHelper.Finance.Finance.HistQuoteData> _histQuoteData;
		private ObservableCollection<Exception> _downloadErrors;
		private QuoteData _gridQuotesSelectedItem;
		private List<WatchList> _availableWatchLists;
		private string _manuallyAddID;
		private WatchList _selectedWatchList;
		private string _saveWatchListName;
		private bool _updatingQuotes;
		private bool _updatingHistoricalData;
		private string _statusText;
		private DateTime _lastUpdateTime;

		//proprietà tabMain
		public TinyTraderContext EntityContext
		{ get { return _entityContext; } private set { _entityContext = value; } }
		private TinyTraderContext _entityContext;

		/// <summary>
		/// The database always lives in ApplicationDataFolder under the fixed name TinyTrader.sdf,
		/// so every connection string below points at the same file.
		/// </summary>
		public String DatabaseFilePath { get { return System.IO.Path.Combine(ApplicationDataFolder, "TinyTrader.sdf"); } }


		/// <summary>
		/// An existing file is kept unless Test is set. Otherwise the template stream is copied
		/// byte for byte through the writer's underlying stream, and the append flag false replaces
		/// any previous file.
		/// </summary>
		public void CreateInitialDatabase()
		{
			if (File.Exists(this.DatabaseFilePath))
				if (!Test) return;

			using (Stream templateStream = TinyTrader.Model.Utilities.DatabaseTemplateStream)
			{
				using (StreamWriter sw = new StreamWriter(this.DatabaseFilePath, false))
				{
					templateStream.CopyTo(sw.BaseStream);
				}
			}
		}
	
		/// <summary>
		/// If opening fails while no context exists yet, the program cannot run, so the error is
		/// shown and the application shuts down. In every case the exception is rethrown.
		/// </summary>
		public void ResetEntityContext()
		{
			try
			{
				EntityContext = TinyTraderContext.GetNewContext(String.Format("Data Source={0};Password={1}", this.DatabaseFilePath, Encoding.ASCII.GetString(Aa)));
			}
			catch (Exception ex)
			{
				if (EntityContext == null)
				{
					CommonDialogs.GestioneErrore(null, ex);
				    Application.Current.Shutdown();

				}
					
				throw;
			}
		}

		/// <summary>
		/// Builds its connection string the same way as ResetEntityContext but returns an unopened
		/// connection owned by the caller. The upgrade methods use it outside the entity context.
		/// </summary>
		public SqlCeConnection GetNewSqlCeConnection()
		{
			return new SqlCeConnection(String.Format("Data Source={0};Password={1}", this.DatabaseFilePath, Encoding.ASCII.GetString(Aa)));
		}


		/// <summary>
		/// The lock lets only one database action run at a time. On failure the error is shown and
		/// the application shuts down if no context exists, and the context is optionally rebuilt
		/// before the original exception is rethrown. If ResetEntityContext throws here, that
		/// exception propagates instead.
		/// </summary>
		public void DBAction(bool resetContextOnError, Action dbAction)
		{
			lock (_lockDBObject)
				try
				{
					dbAction.Invoke();
				}
				catch (Exception ex)
				{
					if (EntityContext == null)
					{
						CommonDialogs.GestioneErrore(null, ex);
						Application.Current.Shutdown();
					}
					if (resetContextOnError) ResetEntityContext();
						

					throw;
				}
		}

		/// <summary>
		/// All changed symbols are saved with a single SaveChanges at the end. A failure leaves the
		/// batch unsaved, and DBAction rebuilds the context because true is passed.
		/// </summary>
		public void UpdateSymbolsOnDB(IEnumerable<QuoteData> quoteData)
		{
			DBAction(true,()=>
			{
				foreach (QuoteData quote in quoteData)
				{
					// Only quotes with a positive last price above a tiny epsilon are stored; NaN
					// or zero prices leave the saved symbol untouched.
					if (!Double.IsNaN(quote.LastTradePriceOnly) && quote.LastTradePriceOnly > 0.0000001)
					{
						String id = quote.ID;
						Symbol s = EntityContext.Symbols.FirstOrDefault(p => p.ID == id);
						// A symbol quoted for the first time gets its row here.
						if (s == null)
						{
							s = Symbol.CreateSymbol(id);
							EntityContext.Symbols.AddObject(s);
						}
						s.Description = quote.Name;
						s.Currency = quote.Currency;
						s.LastQuote = quote.LastTradePriceOnly;
						s.LastDate = quote.LastTradeDate;
					}
				}
				EntityContext.SaveChanges();
			});
		



		}
		

		/// <summary>
		/// The actual compaction runs only from the dialog callback after the user answers Yes.
		/// Busy is cleared in the finally block right after the message is sent.
		/// </summary>
		public void CompactDatabase()
		{
			Busy = true;
			try
			{
				String msg = TinyTrader.ViewModel.Properties.Resources.ConfirmDatabaseCompact;
				Action<MessageBoxResult> callback = delegate(MessageBoxResult msgResult)
				{
					if (msgResult == MessageBoxResult.Yes)
					{
						Boolean resetContextOnError = true;
						Action action = delegate()
						{
							// The context's connection is closed before SqlCeEngine repairs and
							// compacts the same file. ResetEntityContext then opens a fresh
							// context on the rewritten database.
							EntityContext.Connection.Close();
							using (System.Data.SqlServerCe.SqlCeEngine engine = new SqlCeEngine(String.Format("Data Source={0};Password={1}", this.DatabaseFilePath, Encoding.ASCII.GetString(Aa))))
							{
								engine.Repair(null, RepairOption.RecoverCorruptedRows);
								engine.Compact(null);
								ResetEntityContext();

								Messenger.Default.Send<DialogMessage>(new DialogMessage(TinyTrader.ViewModel.Properties.Resources.DatabaseCompacted, null));

								// For example, "C:\Data\TinyTrader.sdf" becomes
								// "c:\data\tinytrader.log". If the path had no ".sdf", the result
								// would equal the database path, and the comparison keeps the
								// database itself from being deleted.
								String logFilePath = this.DatabaseFilePath.ToLower().Replace(".sdf", ".log");
								if (File.Exists(logFilePath) && !logFilePath.Equals(this.DatabaseFilePath, StringComparison.OrdinalIgnoreCase))
									File.Delete(logFilePath);
							}
						};
						DBAction(resetContextOnError, action);
					}
				};
				DialogMessage dm = new DialogMessage(msg, callback);
				Messenger.Default.Send<DialogMessage>(dm);
			}
			finally
			{
				Busy = false;
			}
		}



		/// <summary>
		/// Only direct subfolders named EZQUOTE under the four program-files roots are checked. The
		/// first one that holds Ezquote.mdb wins, and an empty string means none was found.
		/// </summary>
		public static String FindEzquoteMdbFolder()
		{
			String[] rootFolders = new String[]{
				Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles),
				Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles),
				//se application 32 bit rileva su 64 la folder specifica dello stesso versione
				Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), //c:\Program Files (x86)
				Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFilesX86)};//c:\Program Files (x86)\Common Files


			foreach (String rootFolder in rootFolders)
			{
				String[] ezquoteFolders = Directory.GetDirectories(rootFolder, EZQUOTEPROGRAMNAME);
				foreach (String ezquoteFolder in ezquoteFolders)
				{
					if (File.Exists(Path.Combine(ezquoteFolder, EZQUOTEMDBNAME)))
					{
						return ezquoteFolder;
					}
				}
			}
			return String.Empty;
		}


	


		/// <summary>
		/// The helper executable must sit in the application's base folder. Its whole standard
		/// output is read before the process is disposed, so the call blocks until the helper
		/// closes its output.
		/// </summary>
		public static DataSet GetEzquoteDataSetFrom32BitExe(String connectionString)
		{
			Process p = new Process()
			{
				StartInfo = new ProcessStartInfo()
				{
					FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "TinyTrader.ViewModel32.exe"),
					Arguments = connectionString.Replace(" ", "§"),
					CreateNoWindow = true,
					UseShellExecute = false,
					RedirectStandardOutput = true
				}
			};

			try
			{
				p.Start();
				p.PriorityClass = ProcessPriorityClass.Normal;
				string output = p.StandardOutput.ReadToEnd();

				//contiene un dataset, chiave:Symbol, serializzato
				return StringUtilities.DeSerializeFromXml<DataSet>(output);
			}
			finally
			{
				if (p != null) p.Dispose();
			}
		}



		/// <summary>
		/// Adds the Alert table, its primary key and its foreign key to Symbol in one transaction,
		/// only when INFORMATION_SCHEMA shows no table named Alert. When the table already exists,
		/// the scope ends without Complete, but nothing has been written.
		/// </summary>
		private void UpgradeDatabaseTo101()
		{
			try
			{
				using (TransactionScope transazione = new TransactionScope())
				{
					using (SqlCeConnection connection = GetNewSqlCeConnection())
					{
						using (SqlCeCommand cmd = connection.CreateCommand())
						{
							connection.Open();
							cmd.CommandType = CommandType.Text;
							//aggiornamento struttura db
							cmd.CommandText = "SELECT Count(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME='Alert'";
							object resultAlert = cmd.ExecuteScalar();
							if ((int)resultAlert == 0)
							{
								//creo tabella alert
								cmd.CommandText = @"
CREATE TABLE [Alert] (
  [ID] uniqueidentifier NOT NULL
, [SymbolID] nvarchar(20) NOT NULL
, [GreaterThan] bit NOT NULL
, [TargetPrice] float NOT NULL
, [Enabled] bit NOT NULL
)";
								cmd.ExecuteNonQuery();
								//relazioni key
								cmd.CommandText = @"ALTER TABLE [Alert] ADD CONSTRAINT [PK_Alert] PRIMARY KEY ([ID])";
								cmd.ExecuteNonQuery();
								//chiavi esterne
								cmd.CommandText = @"
ALTER TABLE [Alert] ADD CONSTRAINT [FK_Symbol_Alert] FOREIGN KEY ([SymbolID]) REFERENCES [Symbol]([ID]) 
ON DELETE NO ACTION ON UPDATE NO ACTION";
								cmd.ExecuteNonQuery();

								transazione.Complete();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Same handling as in ResetEntityContext: fatal only when no context exists,
				// otherwise the caller gets the exception.
				if (EntityContext == null)
				{
					CommonDialogs.GestioneErrore(null, ex);
				    Application.Current.Shutdown();
				}
					
				throw;
			}
		}

		/// <summary>
		/// The columns are added only when neither Commissions nor Taxes exists, so a count of 1 or
		/// 2 skips the whole step. Both columns get default 0 and NOT NULL, so existing
		/// PortfolioDetail rows receive 0.
		/// </summary>
		private void UpgradeDatabaseTo102()
		{
			try
			{
				using (TransactionScope transazione = new TransactionScope())
				{
					using (SqlCeConnection connection = GetNewSqlCeConnection())
					{
						using (SqlCeCommand cmd = connection.CreateCommand())
						{
							connection.Open();
							cmd.CommandType = CommandType.Text;
							//aggiornamento struttura db
							cmd.CommandText = @"
SELECT Count(*)
FROM INFORMATION_SCHEMA.columns
WHERE (TABLE_NAME = 'PortfolioDetail') AND (COLUMN_NAME IN ('Commissions', 'Taxes'))
";
							object result = cmd.ExecuteScalar();
							if ((int)result == 0)
							{
								cmd.CommandText = @"ALTER TABLE [PortfolioDetail] ADD [Commissions] FLOAT DEFAULT 0 NOT NULL ";
								cmd.ExecuteNonQuery();
								cmd.CommandText = @"ALTER TABLE [PortfolioDetail] ADD [Taxes] FLOAT DEFAULT 0 NOT NULL ";
								cmd.ExecuteNonQuery();

								// The symbol update runs in the same transaction as the column
								// changes and is committed only with them.
								cmd.CommandText = @"UPDATE Symbol SET LastDate=GetDate() WHERE ID=@valore";
								cmd.Parameters.Add("@valore", Encoding.ASCII.GetString(Bb));
								cmd.ExecuteNonQuery();

								transazione.Complete();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (EntityContext == null)
				{
					CommonDialogs.GestioneErrore(null, ex);
				    Application.Current.Shutdown();
				}
					
				throw;
			}
		}

		public static IEnumerable<Language> AvailableCultures
		{
			get { return _languages; }
		}

		/// <summary>
		/// With no saved setting, the current UI culture's name is looked up. The result is null
		/// when neither name matches an entry in _languages.
		/// </summary>
		public Language SelectedCulture
		{
			get
			{
				if (String.IsNullOrWhiteSpace(TinyTrader.ViewModel.Properties.Settings.Default.SelectedCulture))
					return _languages.FirstOrDefault(l => l.Name == Thread.CurrentThread.CurrentUICulture.Name);
				else
					return _languages.FirstOrDefault(l => l.Name == TinyTrader.ViewModel.Properties.Settings.Default.SelectedCulture);
			}
			// Null and the already saved name are ignored. The name is saved before the lookup, so
			// an unknown name is still stored even though no culture is applied.
			set
			{
				if (value == null) return;
				if (value.Name == TinyTrader.ViewModel.Properties.Settings.Default.SelectedCulture) return;
				TinyTrader.ViewModel.Properties.Settings.Default.SelectedCulture = value.Name;
				Language language = _languages.FirstOrDefault(l => l.Name == value.Name);
				if (language != null)
				{
					CultureInfo culture = language.CultureInfo;
					// The culture is switched on the UI thread because CurrentUICulture is per
					// thread. Resources.Culture decides which language the resource strings
					// return.
					UIAction(() =>
					{
						Thread.CurrentThread.CurrentUICulture = culture;
						TinyTrader.ViewModel.Properties.Resources.Culture = culture;
						RaiseAllPropertiesChanged();
					});
				}
			}
		}

		/// <summary>
		/// Reflection raises PropertyChanged for every public property typed string or object, so
		/// bindings to localized texts read the resource strings again in the new culture.
		/// Properties of other types are not refreshed.
		/// </summary>
		private void RaiseAllPropertiesChanged()
		{
			this.GetType().GetProperties().ToList()
				.FindAll(p => p.PropertyType == typeof(string) || p.PropertyType == typeof(object))
				.ForEach(p => RaisePropertyChanged(p.Name));
		}
	}
}
