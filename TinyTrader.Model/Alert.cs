/*
 * Holds the Entity Framework entity for a price alert: an ID key, a symbol code, a direction flag,
 * a target price and an enabled flag, plus a link to its Symbol through the FK_Symbol_Alert
 * relationship. The scalar setters report each change to the change tracker, so the owning context
 * knows what to save. The second region adds properties that are never stored. They read through
 * the related Symbol for its description, last quote and date, and they work out whether the alert
 * has fired as a stop loss or a take profit, which AlertDescription and ToString then show. While
 * no Symbol is attached, these properties return empty, null or false.
 */
namespace TinyTrader.Model {
	using System;
	using System.Linq;

	/// <summary>
	/// There are no comments for TinyTrader.Model.Alert in the schema.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="TinyTrader.Model", Name="Alert")]
	public partial class Alert : global::System.Data.Objects.DataClasses.EntityObject {
		/// <summary>
		/// Create a new Alert object.
		/// </summary>
		/// <param name="id">Initial value of the ID property.</param>
		/// <param name="symbolID">Initial value of the SymbolID property.</param>
		/// <param name="greaterThan">Initial value of the GreaterThan property.</param>
		/// <param name="targetPrice">Initial value of the TargetPrice property.</param>
		/// <param name="enabled">Initial value of the Enabled property.</param>
		public static Alert CreateAlert(global::System.Guid id, string symbolID, bool greaterThan, double targetPrice, bool enabled)
		        {
					// Every value goes through its property setter, so each one passes
					// SetValidValue, and a null symbolID is rejected because SymbolID is declared
					// non-nullable.
					var alert = new Alert();
					alert.ID = id;
					alert.SymbolID = symbolID;
					alert.GreaterThan = greaterThan;
					alert.TargetPrice = targetPrice;
					alert.Enabled = enabled;
					return alert;
		        }
		    
		/// <summary>
		/// There are no comments for ID in the schema.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public global::System.Guid ID {
			get {
				return this._ID;
			}
			set {
				// Only ID skips the report when the value is unchanged; the other setters report a
				// change even when the same value is assigned.
				if ((this._ID != value)) {
					this.ReportPropertyChanging("ID");
					this._ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("ID");
				}
			}
		}
		private global::System.Guid _ID;
		
		/// <summary>
		/// There are no comments for SymbolID in the schema.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public string SymbolID {
			get {
				return this._SymbolID;
			}
			set {
				// After the tracked change, OnSymbolIDChanged runs so that bindings on
				// SymbolDescription are told to refresh as well.
				this.ReportPropertyChanging("SymbolID");
				// The false argument marks the column non-nullable, so assigning null throws
				// instead of being stored.
				this._SymbolID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				this.ReportPropertyChanged("SymbolID");
				this.OnSymbolIDChanged();
			}
		}
		private string _SymbolID;
		/// <summary>
		/// Only the declaration of the partial method; its body is in the non-stored region below.
		/// </summary>
		partial void OnSymbolIDChanged();
		
		/// <summary>
		/// There are no comments for GreaterThan in the schema.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public bool GreaterThan {
			get {
				return this._GreaterThan;
			}
			set {
				this.ReportPropertyChanging("GreaterThan");
				this._GreaterThan = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("GreaterThan");
			}
		}
		private bool _GreaterThan;
		
		/// <summary>
		/// There are no comments for TargetPrice in the schema.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public double TargetPrice {
			get {
				return this._TargetPrice;
			}
			set {
				this.ReportPropertyChanging("TargetPrice");
				this._TargetPrice = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("TargetPrice");
			}
		}
		private double _TargetPrice;
		
		/// <summary>
		/// There are no comments for Enabled in the schema.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public bool Enabled {
			get {
				return this._Enabled;
			}
			set {
				this.ReportPropertyChanging("Enabled");
				this._Enabled = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("Enabled");
			}
		}
		private bool _Enabled;
		
		/// <summary>
		/// There are no comments for Symbol in the schema.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("TinyTrader.Model", "FK_Symbol_Alert", "Symbol")]
		public TinyTrader.Model.Symbol Symbol {
			get {
				// Resolved through the RelationshipManager rather than a field, so this returns
				// null when no related Symbol is attached or loaded.
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<TinyTrader.Model.Symbol>("TinyTrader.Model.FK_Symbol_Alert", "Symbol").Value;
			}
			set {
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<TinyTrader.Model.Symbol>("TinyTrader.Model.FK_Symbol_Alert", "Symbol").Value = value;
			}
		}
		
		/// <summary>
		/// There are no comments for Symbol in the schema.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.ComponentModel.BrowsableAttribute(false)]
		public global::System.Data.Objects.DataClasses.EntityReference<TinyTrader.Model.Symbol> SymbolReference {
			get {
				// Returns the EntityReference itself, so a caller can load the related Symbol or
				// read its key without touching Value.
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<TinyTrader.Model.Symbol>("TinyTrader.Model.FK_Symbol_Alert", "Symbol");
			}
			set {
				// Assigning null is ignored, which leaves the existing reference in place.
				if ((value != null)) {
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<TinyTrader.Model.Symbol>("TinyTrader.Model.FK_Symbol_Alert", "Symbol", value);
				}
			}
		}
        
        public static TinyTrader.Model.Alert GetEntity(TinyTraderContext context, Guid id) {
            // Runs a query through the context and returns null when no alert has this ID.
            return context.Alerts.FirstOrDefault(a=>a.ID == id);
        }

        /// <summary>
        /// The earliest moment a SQL Server Compact datetime column holds (1753-01-01).
        /// </summary>
        public static DateTime GetMinValueTimeStamp() {
            // DateTime.MinValue lies below the range of SqlDateTime, so this is the lowest
            // timestamp that can be written to such a column.
            return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
        }

        public override string ToString()
        {
            // With SymbolID "ABC", TargetPrice 12.5 and a take-profit state, this gives "ABC -
            // 12.5000 - TAKE PROFIT"; when the alert has not fired, the text ends in "- ".
            return string.Format("{0} - {1} - {2}", SymbolID, TargetPrice.ToString("#0.0000"), AlertDescription);
        }

        #region non hanno bisogno di salvataggio
        /// <summary>
        /// Si occupa di notificare che è cambiato anche simbolo anche SymbolDescription
        /// </summary>
        partial void OnSymbolIDChanged()
        {
            // OnPropertyChanged only raises PropertyChanged and does not call
            // ReportPropertyChanged, so the entity is not marked modified by it.
            OnPropertyChanged("SymbolDescription");
        }

        public string SymbolDescription
        {
            get
            {
                // Gives an empty string rather than null when no Symbol is attached.
                return Symbol == null ? string.Empty : Symbol.Description;
            }
        }

        public double? LastQuote
        {
            get
            {
                // Null both when no Symbol is attached and when the Symbol has no quote yet.
                return Symbol == null ? null : Symbol.LastQuote;
            }
            set
            {
                // With no Symbol the value is silently dropped; otherwise it is stored on the
                // related Symbol, not on the alert.
                if (Symbol == null) return;
                Symbol.LastQuote = value;
                // Raised on the alert, so that bindings to the alert refresh even though the data
                // lives on the Symbol.
                OnPropertyChanged(@"LastQuote");
            }
        }

        public DateTime? LastDate
        {
            get
            {
                return Symbol == null ? null : Symbol.LastDate;
            }
            set
            {
                // Same pattern as LastQuote: the value is dropped without a Symbol and otherwise
                // written onto the Symbol.
                if (Symbol == null) return;
                Symbol.LastDate = value;
                OnPropertyChanged(@"LastDate");
            }
        }

        public string SymbolIDToUpper
        {
            get
            {
                // Appending string.Empty turns a null SymbolID into "" before Trim, so the getter
                // never throws; " abc " reads as "ABC".
                return ((SymbolID+string.Empty).Trim()).ToUpper();
            }
            set
            {
                // Normalising before storing means the tracked SymbolID setter runs, along with
                // its SymbolDescription notification; null becomes "", which that setter accepts.
                SymbolID = ((value+string.Empty).Trim()).ToUpper();

                OnPropertyChanged(@"SymbolIDToUpper");
            }
        }

        public bool StopLoss
        {
            get
            {
                // Fires for a "below" alert once the price falls under the target. With target 10
                // and GreaterThan false, a quote of 9.5 gives true and 10 gives false. The > 0
                // test also rules out a null quote, because a lifted comparison with null is
                // false.
                return (Enabled && Symbol != null
                    && Symbol.LastQuote > 0 && Symbol.LastQuote < TargetPrice && !GreaterThan);
            }
        }

        public bool TakeProfit
        {
            get
            {
                // This mirrors StopLoss for "above" alerts: with target 10 and GreaterThan true, a
                // quote of 10.2 gives true.
                return (Enabled && Symbol != null
                    && Symbol.LastQuote > 0 && Symbol.LastQuote > TargetPrice && GreaterThan);
            }
        }

        public string AlertDescription
        {
            get
            {
                // At most one of the two can be true, since they need opposite GreaterThan values,
                // so the order of the checks changes nothing.
                if (StopLoss) return "STOP LOSS";
                if (TakeProfit) return "TAKE PROFIT";
                return string.Empty;
            }
        }

        public bool NotGreaterThan
        {
            get { return !GreaterThan; }
            // When value differs from GreaterThan, the two already agree and nothing happens. With
            // GreaterThan true, setting true flips GreaterThan to false, and its own setter
            // reports that change.
            set { if (value != GreaterThan) return; GreaterThan = !value; OnPropertyChanged("NotGreaterThan"); }
        }

        public string DialogTitle
        {
            get
            {
                // An Alert created with CreateAlert that has not yet been added to a context is
                // Detached, so the default branch titles the dialog with its SymbolID; a Deleted
                // alert does the same.
                switch (this.EntityState)
                {
                    case System.Data.EntityState.Added:
                        return "Add Alert";
                    case System.Data.EntityState.Unchanged:
                    case System.Data.EntityState.Modified:
                        return "Edit Alert";
                    default:
                        return SymbolID;
                }

            }
        }
        
        #endregion 
    }
}
