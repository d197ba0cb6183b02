/*
 * Provides the Entity Framework ObjectContext for the five entity sets of the TinyTrader model,
 * with lazy loading switched on by every constructor. Each ObjectSet is created on first access
 * and then cached for the life of the context. GetNewContext turns a plain SQL Server Compact
 * connection string into an entity connection string and tries the connection once before handing
 * the context back. The properties at the end list state entries by state, so that a caller can
 * check for pending changes before SaveChanges.
 */
namespace TinyTrader.Model {
    using System;
    using System.Data.Objects;
    using System.Linq;
    
    public class TinyTraderContext : ObjectContext {
        private ObjectSet<WatchList> _WatchLists;
        private ObjectSet<Symbol> _Symbols;
        private ObjectSet<Portfolio> _Portfolios;
        private ObjectSet<PortfolioDetail> _PortfolioDetails;
        private ObjectSet<Alert> _Alerts;
        /// <summary>
        /// Reads the named connection "TinyTraderContext" from configuration; the second argument
        /// is the default container name, which lets bare set names such as "Alerts" resolve.
        /// </summary>
        public TinyTraderContext() : 
                base("name=TinyTraderContext", "TinyTraderContext") {
            // With lazy loading on, reading Alert.Symbol loads the related row on demand, which
            // the computed Alert properties depend on.
            this.ContextOptions.LazyLoadingEnabled = true;
            
        }
        public TinyTraderContext(string connectionString) : 
                base(connectionString, "TinyTraderContext") {
            this.ContextOptions.LazyLoadingEnabled = true;
            
        }
        public TinyTraderContext(System.Data.EntityClient.EntityConnection connection) : 
                base(connection, "TinyTraderContext") {
            this.ContextOptions.LazyLoadingEnabled = true;
            
        }
        public ObjectSet<WatchList> WatchLists {
            get {
                // The set is created once and reused, so every caller gets the same ObjectSet tied
                // to this context.
                if ((this._WatchLists == null)) {
                    this._WatchLists = this.CreateObjectSet<WatchList>("WatchLists");
                }
                return this._WatchLists;
            }
        }
        public ObjectSet<Symbol> Symbols {
            get {
                if ((this._Symbols == null)) {
                    this._Symbols = this.CreateObjectSet<Symbol>("Symbols");
                }
                return this._Symbols;
            }
        }
        public ObjectSet<Portfolio> Portfolios {
            get {
                if ((this._Portfolios == null)) {
                    this._Portfolios = this.CreateObjectSet<Portfolio>("Portfolios");
                }
                return this._Portfolios;
            }
        }
        public ObjectSet<PortfolioDetail> PortfolioDetails {
            get {
                if ((this._PortfolioDetails == null)) {
                    this._PortfolioDetails = this.CreateObjectSet<PortfolioDetail>("PortfolioDetails");
                }
                return this._PortfolioDetails;
            }
        }
        public ObjectSet<Alert> Alerts {
            get {
                if ((this._Alerts == null)) {
                    this._Alerts = this.CreateObjectSet<Alert>("Alerts");
                }
                return this._Alerts;
            }
        }
        /// <summary>
        /// Each AddTo method puts the entity into the Added state, and it is inserted on the next
        /// SaveChanges; from then on an Alert's DialogTitle reads "Add Alert".
        /// </summary>
        public void AddToWatchLists(WatchList watchList) {
            base.AddObject("WatchLists", watchList);
        }
        public void AddToSymbols(Symbol symbol) {
            base.AddObject("Symbols", symbol);
        }
        public void AddToPortfolios(Portfolio portfolio) {
            base.AddObject("Portfolios", portfolio);
        }
        public void AddToPortfolioDetails(PortfolioDetail portfolioDetail) {
            base.AddObject("PortfolioDetails", portfolioDetail);
        }
        public void AddToAlerts(Alert alert) {
            base.AddObject("Alerts", alert);
        }
        
        /// <summary>
        /// Return a new initialized Trader context 
        /// </summary>
        /// <param name="adoConnectionString"></param>
        /// <returns></returns>
        public static TinyTrader.Model.TinyTraderContext GetNewContext(string adoConnectionString) {
            TinyTrader.Model.TinyTraderContext context = new TinyTraderContext(string.Format(@"
metadata=
res://*/TinyTrader.csdl|
res://*/TinyTrader.ssdl|
res://*/TinyTrader.msl;
provider=System.Data.SqlServerCe.3.5;
provider connection string=""{0}""", adoConnectionString));

            // Opening and closing straight away makes a bad connection string or an unreachable
            // database fail here instead of at the first query.
            context.Connection.Open();//this is for connaction timeout
            context.Connection.Close();


            return context;
        }

        /// <summary>
        /// GetObjectStateEntries returns relationship entries as well as entity entries, so these
        /// lists can hold more items than there are changed entities.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ObjectStateEntry> __added {
	        get { return ObjectStateManager.GetObjectStateEntries(System.Data.EntityState.Added); }
        }

        public System.Collections.Generic.IEnumerable<ObjectStateEntry> __deleted {
	        get { return ObjectStateManager.GetObjectStateEntries(System.Data.EntityState.Deleted); }
        }
        
        public System.Collections.Generic.IEnumerable<ObjectStateEntry> __modified {
	        get { return ObjectStateManager.GetObjectStateEntries(System.Data.EntityState.Modified); }
        }

        public System.Collections.Generic.IEnumerable<ObjectStateEntry> __unchanged {
	        get { return ObjectStateManager.GetObjectStateEntries(System.Data.EntityState.Unchanged) ; }
        }

        public bool __esistonoModifiche {
	        // Counts added, deleted and modified entries, but not unchanged ones, and enumerates
	        // the state manager three times on each read; a newly added relationship alone is
	        // enough to make this true.
	        get { return __added.Count() + __deleted.Count() + __modified.Count() > 0 ; }
        }
    }
}
