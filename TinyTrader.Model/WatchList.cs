/*
 * Defines the WatchList entity: a Guid-keyed row whose Name and Content are required strings, with
 * Content holding XML that the XmlDocument property parses on demand. Setters report changes to
 * the EntityObject base for tracking, and NotDummyWatchList treats an empty Guid key as a
 * placeholder list.
 */
using System;
using System.Data.Objects;
using System.Xml;
using TALRETRA.Utilities;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace TinyTrader.Model
{
    // use IsReference=true to avoid a stack overflow error during serialization, a known issue for EF
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName = "TinyTrader.Model", Name = "WatchList")]
    public class WatchList : EntityObject
    {
        /// <summary>
        /// All three values go through their setters, so a null name or content throws there.
        /// </summary>
        public static WatchList CreateWatchList(global::System.Guid id, global::System.String name, global::System.String content)
        {
            return new WatchList { ID = id, Name = name, Content = content };
        }
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        public global::System.Guid ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // As with Symbol's key, an unchanged ID raises no change notifications.
                if (this._ID != value)
                {
                    this.ReportPropertyChanging("ID");
                    this._ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // Passing false makes Name required, so SetValidValue rejects null.
                this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String Content
        {
            get
            {
                return this._Content;
            }
            set
            {
                this.ReportPropertyChanging("Content");
                this._Content = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Content");
            }
        }
        private global::System.String _Content;

        #region documentation
        public override string ToString()
        {
            // May return null on an instance whose Name was never set.
            return Name;
        }

        public XmlDocument XmlDocument
        {
            get
            {
                // Each read parses Content into a new document, so edits to the returned document
                // do not change Content, and repeated reads repeat the parse.
                var xmlDocument = new XmlDocument();
                // Clearing the resolver stops the parser from fetching external resources, such as
                // DTDs, that the XML refers to.
                xmlDocument.XmlResolver = null;
                // Malformed XML in Content makes LoadXml throw an XmlException out of this getter.
                xmlDocument.LoadXml(Content);
                return xmlDocument;
            }
        }

        /// <summary>
        /// A list whose ID is Guid.Empty, such as a new WatchList never given a key or one made by
        /// CreateWatchList(Guid.Empty, ...), reports false; any other Guid reports true.
        /// </summary>
        public bool NotDummyWatchList { get { return ID != Guid.Empty; } }

        #endregion
    }
}
