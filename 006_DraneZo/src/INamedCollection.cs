/// <summary>
/// Named, namespaced node collection with prefix, count, index access and lookup by name.
/// </summary>
internal interface INamedCollection
{
string GetName();
string GetNamespace();
string GetPrefix();
int GetCount();
IXmlNodeInfo this[int index] { get; }
IXmlNodeInfo Find(string name);
}
