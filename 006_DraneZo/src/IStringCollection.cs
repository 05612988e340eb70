/// <summary>
/// COM-visible, enumerable string collection with a description, a length returned as long, an int
/// indexer compiled under the name Item, and Add and Remove that take a string value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IStringCollection : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable
{
    string Describe();
    long GetLength();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    string this[int index] { get; }
    void Add(string value);
    void Remove(string value);
}
