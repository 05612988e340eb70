/// <summary>
/// Declares an int-indexed string table with removal by value or position, and a byte form of the
/// table.
/// </summary>
internal interface IStringTable {
    string GetString(int index);

    /// <summary>
    /// The value comes before the index here, the reverse of the indexer's order.
    /// </summary>
    void SetString(string value, int index);

    void Remove(string value);

    void RemoveAt(int index);

    /// <summary>
    /// IndexerName fixes the indexer's metadata name as Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    string this[int index] {
        get;
        set;
    }

    byte[] GetBytes();
}
