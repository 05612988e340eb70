/// <summary>
/// Typed value holder with get and set that extends wpp.
/// </summary>
internal interface IValueHolder3<T> : wpp {
    T GetValue();
    void SetValue(T value);
}
