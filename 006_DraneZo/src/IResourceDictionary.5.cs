/// <summary>
/// Exposes resources as a sorted dictionary keyed by string, plus a root object.
/// </summary>
internal interface IResourceDictionary {
  System.Collections.Generic.SortedDictionary<string, aaoj.aaol> GetEntries();
  erd GetRoot();
}
