/// <summary>
/// A qyg that stores a T value through a getter and a setter.
/// </summary>
internal interface IValueHolder6<T> : qyg
{
    T GetValue();
    void SetValue(T value);
}
