/*
 * Entity Framework entity for one holding of a portfolio: the symbol, how much was bought, at what
 * price and when, and the fees paid. Each scalar setter runs the same sequence (partial Changing
 * hook, ReportPropertyChanging, SetValidValue, ReportPropertyChanged, partial Changed hook), so
 * the object context tracks the change and other parts of the partial class can react. The
 * Portfolio and Symbol navigation properties go through the relationship manager by the
 * association names declared in the assembly attributes. Static helpers build a detached detail or
 * query a TinyTraderContext, and the Info members derive display values and base-currency totals
 * from the related Symbol.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TinyTrader.Model
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable]
    [EdmEntityTypeAttribute(NamespaceName="TinyTrader.Model", Name="PortfolioDetail")]
    [DataContract(IsReference=true)]
    public partial class PortfolioDetail : EntityObject
    {
        #region Primitive Properties
    	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Reassigning the same key is ignored, so no change is reported for it; the other
                // setters report every assignment, even of an equal value.
                if (_ID != value)
                {
                    // The Changing hook runs before ReportPropertyChanging, so a partial
                    // implementation sees the new value while ID still holds the old one.
                    OnIDChanging(value);
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    // ReportPropertyChanged comes after the field is written, so listeners reading
                    // ID already see the new key.
                    ReportPropertyChanged("ID");
                    OnIDChanged();
                }
            }
        }
        /// <summary>
        /// Backing field of the key; writing it directly instead of through ID would bypass the
        /// change reports the context relies on.
        /// </summary>
        private global::System.Int32 _ID;
        /// <summary>
        /// Partial hooks: if no other part of the class gives them a body, the calls to them are
        /// dropped and cost nothing.
        /// </summary>
        partial void OnIDChanging(global::System.Int32 value);
        partial void OnIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 PortfolioID
        {
            get
            {
                return _PortfolioID;
            }
            set
            {
                // Unlike ID, there is no equality check: assigning the current PortfolioID still
                // reports a change to the context and runs both hooks.
                OnPortfolioIDChanging(value);
                ReportPropertyChanging("PortfolioID");
                _PortfolioID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PortfolioID");
                OnPortfolioIDChanged();
            }
        }
        private global::System.Int32 _PortfolioID;
        partial void OnPortfolioIDChanging(global::System.Int32 value);
        partial void OnPortfolioIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String SymbolID
        {
            get
            {
                return _SymbolID;
            }
            set
            {
                OnSymbolIDChanging(value);
                ReportPropertyChanging("SymbolID");
                // The false argument tells SetValidValue the string is not nullable, matching
                // IsNullable=false, so a null SymbolID is rejected rather than stored.
                _SymbolID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SymbolID");
                OnSymbolIDChanged();
            }
        }
        private global::System.String _SymbolID;
        partial void OnSymbolIDChanging(global::System.String value);
        partial void OnSymbolIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Double Price
        {
            get
            {
                return _Price;
            }
            set
            {
                OnPriceChanging(value);
                ReportPropertyChanging("Price");
                // Price is taken as a per-unit amount: TotalInitialBaseCurrency multiplies it by
                // Quantity.
                _Price = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Price");
                OnPriceChanged();
            }
        }
        private global::System.Double _Price;
        partial void OnPriceChanging(global::System.Double value);
        partial void OnPriceChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Double Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                OnQuantityChanging(value);
                ReportPropertyChanging("Quantity");
                // Quantity is a double, so fractional holdings can be stored.
                _Quantity = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Quantity");
                OnQuantityChanged();
            }
        }
        private global::System.Double _Quantity;
        partial void OnQuantityChanging(global::System.Double value);
        partial void OnQuantityChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime PurchaseDate
        {
            get
            {
                return _PurchaseDate;
            }
            set
            {
                OnPurchaseDateChanging(value);
                ReportPropertyChanging("PurchaseDate");
                _PurchaseDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PurchaseDate");
                OnPurchaseDateChanged();
            }
        }
        private global::System.DateTime _PurchaseDate;
        partial void OnPurchaseDateChanging(global::System.DateTime value);
        partial void OnPurchaseDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Double Commissions
        {
            get
            {
                return _Commissions;
            }
            set
            {
                OnCommissionsChanging(value);
                ReportPropertyChanging("Commissions");
                // Commissions and Taxes are added once to the cost in TotalInitialBaseCurrency,
                // not per unit.
                _Commissions = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Commissions");
                OnCommissionsChanged();
            }
        }
        private global::System.Double _Commissions;
        partial void OnCommissionsChanging(global::System.Double value);
        partial void OnCommissionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Double Taxes
        {
            get
            {
                return _Taxes;
            }
            set
            {
                OnTaxesChanging(value);
                ReportPropertyChanging("Taxes");
                _Taxes = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Taxes");
                OnTaxesChanged();
            }
        }
        private global::System.Double _Taxes;
        partial void OnTaxesChanging(global::System.Double value);
        partial void OnTaxesChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("TinyTrader.Model", "FK_Portfolio_PortfolioDetail", "Portfolio")]
        public Portfolio Portfolio
        {
            get
            {
                // Value is null when no Portfolio is related or it has not been loaded; the
                // association name and role must match the EdmRelationshipAttribute in the
                // assembly metadata, or the lookup fails at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Portfolio>("TinyTrader.Model.FK_Portfolio_PortfolioDetail", "Portfolio").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Portfolio>("TinyTrader.Model.FK_Portfolio_PortfolioDetail", "Portfolio").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Portfolio> PortfolioReference
        {
            get
            {
                // Returns the EntityReference itself, which can be loaded or inspected, rather
                // than its Value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Portfolio>("TinyTrader.Model.FK_Portfolio_PortfolioDetail", "Portfolio");
            }
            set
            {
                // A null assignment is ignored; a non-null EntityReference is taken over through
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Portfolio>("TinyTrader.Model.FK_Portfolio_PortfolioDetail", "Portfolio", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("TinyTrader.Model", "FK_Symbol_PortfolioDetail", "Symbol")]
        public Symbol Symbol
        {
            get
            {
                // Same lookup as Portfolio, over FK_Symbol_PortfolioDetail; the Info members below
                // read this getter each time, so they see whatever Symbol is currently related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Symbol>("TinyTrader.Model.FK_Symbol_PortfolioDetail", "Symbol").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Symbol>("TinyTrader.Model.FK_Symbol_PortfolioDetail", "Symbol").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Symbol> SymbolReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Symbol>("TinyTrader.Model.FK_Symbol_PortfolioDetail", "Symbol");
            }
            set
            {
                // As for PortfolioReference, a null assignment is ignored.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Symbol>("TinyTrader.Model.FK_Symbol_PortfolioDetail", "Symbol", value);
                }
            }
        }

        #endregion

		/// <summary>
		/// A new detail, not yet added to any context.
		/// </summary>
        public static PortfolioDetail CreateObject()
        {
            // Scalars start at their defaults (0, a null SymbolID, DateTime.MinValue) and
            // ExchangeRate at 1; the detail is tracked only once it is added to a context.
            return new PortfolioDetail();
        }

		/// <summary>
		/// Gets one entity from the context based on the PK.
		/// </summary>
        public static PortfolioDetail GetEntity(TinyTraderContext context, int id)
        {
            // A null context fails here at once rather than later inside the query.
            if (context == null) throw new ArgumentNullException("context");
            // Runs one query against the set and returns null when no detail has this key.
            return context.PortfolioDetails.FirstOrDefault(d => d.ID == id);
        }

		/// <summary>
		/// All the details of all portfolios, as a query the caller can still filter and sort.
		/// </summary>
        public static IQueryable<PortfolioDetail> GetPortfolioDetails(TinyTraderContext context)
        {
            if (context == null) throw new ArgumentNullException("context");
            // Returned without executing: nothing is read until the caller enumerates, so filters
            // the caller adds run in the store.
            return context.PortfolioDetails;
        }

        #region -- Info -------------------------------------
        /// <summary>
        /// Appending string.Empty turns a null SymbolID into an empty string before Trim, so " msft
        /// " gives "MSFT" and null gives ""; ToUpper uses the current culture.
        /// </summary>
        public string SymbolIDToUpper => ((SymbolID + string.Empty).Trim()).ToUpper();
        /// <summary>
        /// These read through the Symbol navigation; with no related Symbol they give an empty
        /// string or null instead of throwing.
        /// </summary>
        public string SymbolDescription => Symbol == null ? string.Empty : Symbol.Description;
        public string Currency => Symbol == null ? string.Empty : Symbol.Currency;
        public DateTime? LastDate => Symbol == null ? null : Symbol.LastDate;
        public double? LastQuote => Symbol == null ? null : Symbol.LastQuote;
		/// <summary>
		/// Rate from the holding's currency to the base currency, set by the view model; not stored (1 until it is set).
		/// </summary>
        public double ExchangeRate { get; set; } = 1;
		/// <summary>
		/// Current value in the base currency: quantity at the last quote (0 while the symbol has no quote).
		/// </summary>
        public double TotalBaseCurrency => Quantity * LastQuote.GetValueOrDefault() * ExchangeRate;
		/// <summary>
		/// What the holding cost in the base currency: quantity at the purchase price, plus commissions and taxes.
		/// </summary>
        public double TotalInitialBaseCurrency => (Quantity * Price + Commissions + Taxes) * ExchangeRate;
        /// <summary>
        /// Gain or loss in the base currency. Example: 10 units bought at 50 with 5 commissions and
        /// 2 taxes cost 507; at a last quote of 60 the value is 600, so the balance is 93, and with
        /// ExchangeRate 0.9 it is 540 - 456.3 = 83.7. With no last quote the balance is minus the
        /// full cost.
        /// </summary>
        public double BalanceBaseCurrency => TotalBaseCurrency - TotalInitialBaseCurrency;
        #endregion
    }
}
