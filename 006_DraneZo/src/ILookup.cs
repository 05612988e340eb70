/// <summary>
/// Content element that exposes by-name and by-index lookups as IStringBuffer and the names as
/// INumericValue.
/// </summary>
internal interface ILookup : IContentElement, IStyleContext2, IDocumentNode {
  IStringBuffer GetByName();
  IStringBuffer GetByIndex();
  INumericValue GetNames();
}
