/// <summary>
/// Generic holder that reads and replaces a value of type T.
/// </summary>
internal interface IValueHolder2<T> : xck
{
    T GetValue();
    void SetValue(T value);
}
