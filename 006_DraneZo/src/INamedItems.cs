/// <summary>
/// Named entry with value and namespace, holding INameInfo items reachable by index or name.
/// </summary>
internal interface INamedItems {
    string GetName();
    string GetValue();
    string GetNamespace();
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    INameInfo this[int index] {
        get;
    }
    INameInfo GetNamed(string name);
}
