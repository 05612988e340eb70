/// <summary>
/// Key/value store with a readable and replaceable ISourceProvider cursor.
/// </summary>
internal interface IIndexedStorage
{
    object Read(object key);
    void Write(object key, object value);
    ISourceProvider GetCursor();
    void SetCursor(ISourceProvider cursor);
}
