/// <summary>
/// A COM-visible query-parameter collection whose members carry lowercase script names through
/// SerialName. It enumerates its entries as string arrays. Get returns one string for a name while
/// GetAll returns every matching value as a list. Append, Set, Delete, Has and Sort cover editing
/// and lookup.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("UrlSearchParams")]
[Provider(ProviderKind.Interface)]
internal interface IUrlSearchParams : System.Collections.Generic.IEnumerable<string[]>, System.Collections.IEnumerable {
    [SerialName("append")]
    void Append(string name, string value);
    [SerialName("delete")]
    void Delete(string name);
    [SerialName("get")]
    string Get(string name);
    [SerialName("getAll")]
    System.Collections.Generic.IList<string> GetAll(string name);
    [SerialName("has")]
    bool Has(string name);
    [SerialName("set")]
    void Set(string name, string value);
    [SerialName("sort")]
    void Sort();
}
