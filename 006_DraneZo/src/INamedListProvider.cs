/// <summary>
/// Provider contract that reports availability, lists names, and fills a caller-supplied obe list
/// for a given name.
/// </summary>
internal interface INamedListProvider
{
    bool IsAvailable();
    string[] GetNames();
    void Populate(string p0, System.Collections.Generic.List<obe> p1);
}
