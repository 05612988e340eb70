/// <summary>
/// Typed holder whose value of type T can be read and replaced.
/// </summary>
internal interface IValueHolder3<T> : IValueHolderBase
{
    T GetValue();
    void SetValue(T value);
}
