/*
 * Portfolio is an Entity Framework entity with an integer key, a description and a collection of
 * PortfolioDetail rows linked through the FK_Portfolio_PortfolioDetail relationship. The mapped
 * setters tell the change tracker about each assignment and call partial hooks before and after
 * it. Hand-written members add static lookups against a TinyTraderContext, a BaseCurrency string
 * with no EDM mapping attribute, and totals summed over the details. Assigning BaseCurrency raises
 * change notifications for those totals, and AsDataSet puts the portfolio and its sorted details
 * into a DataSet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Data.Objects;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;
using TALRETRA.Utilities;

namespace TinyTrader.Model
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable]
    [EdmEntityTypeAttribute(NamespaceName="TinyTrader.Model", Name="Portfolio")]
    [DataContract(IsReference=true)]
    public partial class Portfolio : EntityObject
    {
        /// <summary>
        /// Create a new Portfolio object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        public static Portfolio CreatePortfolio(global::System.Int32 id, global::System.String description)
        {
            Portfolio portfolio = new Portfolio();
            portfolio.ID = id;
            portfolio.Description = description;
            return portfolio;
        }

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
                // If the new key equals the current one, nothing happens: no hooks run and no
                // change notifications are raised.
                if (_ID != value)
                {
                    OnIDChanging(value);
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                    OnIDChanged();
                }
            }
        }
        private global::System.Int32 _ID;
        partial void OnIDChanging(global::System.Int32 value);
        partial void OnIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // Unlike ID, there is no equality check here, so the hooks and notifications run
                // even when the value is unchanged.
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                // The false argument marks the value as non-nullable, so assigning null throws
                // instead of being stored.
                _Description = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("TinyTrader.Model", "FK_Portfolio_PortfolioDetail", "PortfolioDetail")]
        public EntityCollection<PortfolioDetail> PortfolioDetails
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PortfolioDetail>("TinyTrader.Model.FK_Portfolio_PortfolioDetail", "PortfolioDetail");
            }
            set
            {
                // A null assignment is ignored and the existing related collection stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PortfolioDetail>("TinyTrader.Model.FK_Portfolio_PortfolioDetail", "PortfolioDetail", value);
                }
            }
        }

        #endregion

	    public Portfolio()
	    {
	        // Setting BaseCurrency through its property raises its notifications during
	        // construction, and the value starts empty rather than null.
	        BaseCurrency = string.Empty;
	    }

		/// <summary>
		/// Overriden method.
		/// </summary>
        public override string ToString()
        {
            // Instances from CreateObject have a null Description until one is assigned, so this
            // can return null.
            return Description;
        }

		/// <summary>
		/// Gets one entity from the context based on the PK.
		/// </summary>
		/// <param name="context">An instance of TinyTraderContext.</param>
		/// <returns>An instance of Portfolio.</returns>
        public static Portfolio GetEntity(TinyTraderContext context, int id)
        {
            if (context == null) throw new ArgumentNullException("context");
            // Returns null when no portfolio has this ID.
            return context.Portfolios.FirstOrDefault(s => s.ID == id);
        }

        /// <summary>
		/// Determine the maximum id number
		/// </summary>
        public static int GetMaxId(TinyTraderContext context)
        {
            if (context == null) throw new ArgumentNullException("context");
            // The cast to int? makes Max return null on an empty table instead of throwing, and
            // GetValueOrDefault turns that into 0; IDs 3 and 7 give 7, and no rows give 0.
            return (from p in context.Portfolios select (int?)p.ID).Max().GetValueOrDefault();
        }

		/// <summary>
		/// A new portfolio, not yet added to any context; the store assigns its ID.
		/// </summary>
        public static Portfolio CreateObject()
        {
            return new Portfolio();
        }

	    #region BaseCurrency
		public String BaseCurrency
        {
            get
            {
                return _baseCurrency;
            }
            set
            {
                // Each assignment raises the notifications, including one that stores the same
                // value again.
                _baseCurrency = value;
				OnPropertyChanged("BaseCurrency");
                RaiseAllPropertiesChanged();
            }
        }
        private String _baseCurrency;
		#endregion

		/// <summary>
		/// The four properties named here are computed on every read, so this is the only way bound
		/// views learn that they changed; a new derived property needs its name added here.
		/// </summary>
		public void RaiseAllPropertiesChanged()
		{
			OnPropertyChanged("TotalBaseCurrency");
			OnPropertyChanged("TotalInitialBaseCurrency");
			OnPropertyChanged("VarPercent");
			OnPropertyChanged("Balance");
		}


        #region -- Info -------------------------------------
        /// <summary>
        /// Each total sums the matching property of every detail, so an empty collection gives 0.
        /// </summary>
        public double TotalBaseCurrency => PortfolioDetails.Sum(detail => detail.TotalBaseCurrency);
	    public double TotalInitialBaseCurrency => PortfolioDetails.Sum(detail => detail.TotalInitialBaseCurrency);
		/// <summary>
		/// Guards against dividing by a near-zero initial total; with an initial total of 200 and a
		/// current total of 250, Balance is 50 and VarPercent is 25, while an initial total of 0
		/// gives 0.
		/// </summary>
		public double VarPercent => !(Math.Abs(TotalInitialBaseCurrency - 0d) < 1e-06) ? Balance / TotalInitialBaseCurrency * 100 : 0;
		public double Balance => TotalBaseCurrency - TotalInitialBaseCurrency;
		#endregion

		#region -- AsDataSet --------------------------------------

		public DataSet AsDataSet(DataTable fieldNames)
		{
			// Details are ordered by SymbolIDToUpper, and rows with the same symbol are ordered
			// newest purchase first.
			var list = PortfolioDetails
				.OrderBy(d => d.SymbolIDToUpper)
				.ThenByDescending(d => d.PurchaseDate)
                .ToList();
			var ds = new DataSet("Portfolio") {Locale = CultureInfo.InvariantCulture};
			// Wrapping this instance in a one-item list turns the portfolio into a table named
			// Portfolio with a single row.
			ds.Tables.Add(new List<Portfolio> { this }.AsDataTable("Portfolio"));
			ds.Tables.Add( list.AsDataTable("PortfolioDetails") );
			// The caller's table is added as it is; ADO.NET throws if that table already belongs
			// to another DataSet.
			if (fieldNames != null)
				ds.Tables.Add(fieldNames);
			return ds;
		}
		#endregion


	}
}
