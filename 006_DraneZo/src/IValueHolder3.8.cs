/// <summary>
/// Value source whose typed value can be read and replaced.
/// </summary>
internal interface IValueHolder3<T> : IValueSource
{
    T GetValue();

    void SetValue(T value);
}
