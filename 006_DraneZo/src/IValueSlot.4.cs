/// <summary>
/// Typed get and set slot for a T0 value, extending aaqx.
/// </summary>
internal interface IValueSlot<T0> : aaqx
{
    T0 GetValue();
    void SetValue(T0 p0);
}
