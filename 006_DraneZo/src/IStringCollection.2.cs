/// <summary>
/// COM-visible enumerable string collection with Add, Remove, a first item, a read-only int indexer
/// and a count returned as long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal interface IStringCollection : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable
{
    string GetFirst();
    long GetCount();
    string this[int index]
    {
        get;
    }
    void Add(string value);
    void Remove(string value);
}
