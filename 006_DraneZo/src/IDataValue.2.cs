/// <summary>
/// Data value contract with byte storage, emptiness and read-only checks, text search and brush
/// application.
/// </summary>
internal interface IDataValue
{
    bool IsEmpty();
    bool IsReadOnly();
    string GetDisplayName();
    byte[] GetData();
    void SetData(byte[] data);
    int IndexOf(string text);
    void Apply(IBrushSettings settings);
    string ToString();
}
