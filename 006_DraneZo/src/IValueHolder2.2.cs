/// <summary>
/// Gets and sets a typed value on top of IValueSource.
/// </summary>
interface IValueHolder2<T> : IValueSource
{

    T GetValue();

    void SetValue(T value);
}
