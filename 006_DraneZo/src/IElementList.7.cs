/// <summary>
/// Lists IEntryProvider2 items, with a first-item getter and an array flag.
/// </summary>
internal interface IElementList {
  IEntryProvider2 GetFirst();
  System.Collections.Generic.List<IEntryProvider2> GetAll();
  bool IsArray();
}
