/// <summary>
/// Read-only collection of IMetadataInfo attributes that can be enumerated. Items are reached by
/// position through the Item indexer or by name through GetAttribute.
/// </summary>
internal interface IAttributeCollection2 : System.Collections.Generic.IEnumerable<IMetadataInfo>, System.Collections.IEnumerable {
  int GetCount();
  [System.Runtime.CompilerServices.IndexerName("Item")]
  global::IMetadataInfo this[int index] { get; }
  IMetadataInfo GetAttribute(string name);
}
