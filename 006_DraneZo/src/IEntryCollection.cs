/// <summary>
/// XML node holder exposing a source resolver, a kind, and Address2 entries added whole but removed
/// by name.
/// </summary>
internal interface IEntryCollection : IXmlNodeHolder
{
IXmlNamespaceResolver2 GetSource();
NodeKind4 GetKind();
Address2 GetEntry();
Address2[] GetEntries();
bool IsReady();
void AddEntry(Address2 entry);
void RemoveEntry(string name);
}
