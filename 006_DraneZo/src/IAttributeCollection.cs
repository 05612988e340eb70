/// <summary>
/// Collection that can be indexed or searched by name and returns IUrlInfo items, with accessors
/// for namespace, local name and prefix.
/// </summary>
interface IAttributeCollection {
  string NamespaceUri();
  string LocalName();
  string Prefix();
  int GetCount();
  IUrlInfo this[int index] { get; }
  IUrlInfo GetNamedItem(string name);
}
