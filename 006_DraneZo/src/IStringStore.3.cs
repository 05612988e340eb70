/// <summary>
/// Keyed string store with a size, offset formatting, text escaping, and add, remove and clear
/// operations.
/// </summary>
internal interface IStringStore
{
    long GetSize();
    string FormatOffset(long offset);
    string EscapeText(string text);
    void AddEntry(string key, string value);
    void RemoveEntry(string key);
    void ClearEntries();
}
