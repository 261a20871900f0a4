// GeneralSettings.Designer.cs imports this namespace; nothing in it is used.
namespace PrileRex.Common.Language { }
