/// <summary>
/// Index-based list of nullable strings with insert, add, remove, an indexer and an optional byte
/// export.
/// </summary>
internal interface IStringTable
{
    string? Get(int index);
    void Insert(string? value, int index);
    void Add(string? value);
    void RemoveAt(int index);
    string? this[int index] { get; set; }
    byte[]? GetBytes();
}
