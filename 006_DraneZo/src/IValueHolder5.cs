/// <summary>
/// Read-only view of a named value, with state flags, the value itself and a stream.
/// </summary>
internal interface IValueHolder5
{
    bool IsReadOnly();
    bool IsDefault();
    bool IsEmpty();
    bool IsLoaded();
    object GetValue();
    string GetName();
    System.IO.Stream GetStream();
}
