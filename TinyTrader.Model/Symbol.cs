/*
 * Defines the Symbol entity for the Entity Framework object layer: a string-keyed row with a
 * nullable description, currency, last quote and last date, plus a navigation collection of
 * related Alert rows. Each scalar setter wraps its assignment in change-tracking notifications so
 * the EntityObject base records the edit. GetEntity looks a symbol up by key through a context
 * supplied by the caller.
 */
using System;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace TinyTrader.Model
{
    // use IsReference=true to avoid a stack overflow error during serialization, a known issue for EF
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="TinyTrader.Model", Name="Symbol")]
    public class Symbol : EntityObject
    {
        /// <summary>
        /// Only the key is set here, so the other fields stay null until assigned, and the ID
        /// setter's SetValidValue throws if id is null.
        /// </summary>
        public static Symbol CreateSymbol(string id)
        {
            return new Symbol(){ ID = id };
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Assigning the same key again raises no notifications, so re-setting an unchanged
                // ID on a tracked entity is not recorded as a key edit.
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    // Passing false marks the key as non-nullable, so SetValidValue rejects null
                    // here.
                    _ID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private string _ID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // Unlike ID, there is no equality check, so assigning the current value still
                // raises both notifications.
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private string _Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                ReportPropertyChanging("Currency");
                _Currency = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Currency");
            }
        }
        private string _Currency;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<double> LastQuote
        {
            get
            {
                return _LastQuote;
            }
            set
            {
                ReportPropertyChanging("LastQuote");
                // LastQuote and LastDate are set independently, so nothing here keeps a quote
                // paired with its date.
                _LastQuote = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastQuote");
            }
        }
        private Nullable<double> _LastQuote;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> LastDate
        {
            get
            {
                return _LastDate;
            }
            set
            {
                ReportPropertyChanging("LastDate");
                _LastDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastDate");
            }
        }
        private Nullable<System.DateTime> _LastDate;

        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("TinyTrader.Model", "FK_Symbol_Alert", "Alert")]
        [DataMemberAttribute()]
        public EntityCollection<Alert> Alerts
        {
            get
            {
                // Nothing is stored in a field; each read asks the relationship manager for the
                // collection on the FK_Symbol_Alert relationship at its Alert end.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Alert>("TinyTrader.Model.FK_Symbol_Alert", "Alert");
            }
            set
            {
                // A null assignment is ignored, so any collection already in place stays.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Alert>("TinyTrader.Model.FK_Symbol_Alert", "Alert", value);
                }
            }
        }
        #region documentation
        public override string ToString()
        {
            // May return null on an instance that has not yet been given an ID.
            return ID;
        }
        #endregion

        public static Symbol GetEntity(TinyTraderContext context, string id)
        {
            // A null context fails at once with ArgumentNullException, before any query is built.
            if (context == null) throw new ArgumentNullException("context");
            // Returns the first symbol with this key, or null when none matches, so callers must
            // check the result before using it.
            return context.Symbols.FirstOrDefault(s => s.ID == id);
        }
    }
}
