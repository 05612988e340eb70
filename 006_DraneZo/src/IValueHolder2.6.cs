/// <summary>
/// A dhy that gets and sets a single value of type T.
/// </summary>
internal interface IValueHolder2<T> : dhy
{
    T GetValue();
    void SetValue(T value);
}
