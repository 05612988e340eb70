/// <summary>
/// Typed holder that gets and sets a T value.
/// </summary>
internal interface IValueHolder4<T> : qpa
{
    T GetValue();
    void SetValue(T p0);
}
