/// <summary>
/// Ordered string sequence with a first item, a long count, an index accessor compiled under the
/// name Token via IndexerName, and adding or removing by value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface IStringList : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable
{
    string GetFirst();
    long GetCount();
    [System.Runtime.CompilerServices.IndexerName("Token")]
    string this[int index] { get; }
    void Add(string value);
    void Remove(string value);
}
