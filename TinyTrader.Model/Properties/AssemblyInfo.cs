using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;

// Entity Framework metadata of the model: the assembly holds attribute-mapped entity classes, and
// each association of TinyTrader.csdl is declared here.
[assembly: EdmSchemaAttribute()]
#region EDM Relationship Metadata

[assembly: EdmRelationshipAttribute("TinyTrader.Model", "FK_Symbol_Alert", "Symbol", RelationshipMultiplicity.One, typeof(TinyTrader.Model.Symbol), "Alert", RelationshipMultiplicity.Many, typeof(TinyTrader.Model.Alert), true)]
[assembly: EdmRelationshipAttribute("TinyTrader.Model", "FK_Portfolio_PortfolioDetail", "Portfolio", RelationshipMultiplicity.One, typeof(TinyTrader.Model.Portfolio), "PortfolioDetail", RelationshipMultiplicity.Many, typeof(TinyTrader.Model.PortfolioDetail), true)]
[assembly: EdmRelationshipAttribute("TinyTrader.Model", "FK_Symbol_PortfolioDetail", "Symbol", RelationshipMultiplicity.One, typeof(TinyTrader.Model.Symbol), "PortfolioDetail", RelationshipMultiplicity.Many, typeof(TinyTrader.Model.PortfolioDetail), true)]

#endregion
