/// <summary>
/// Holds strings by index, readable and writable through an indexer named Item or through methods,
/// and can serialize them to bytes. SetStringAt takes the value before the index, the opposite of
/// the indexer's order.
/// </summary>
internal interface IIndexedStrings {
    string GetStringAt(int index);
    void SetStringAt(string value, int index);
    void AddString(string value);
    void RemoveStringAt(int index);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    string this[int index] { get; set; }
    byte[] GetBytes();
}
