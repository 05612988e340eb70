/// <summary>
/// Abstract get/set wrapper around a single value, restricted to reference types by its class
/// constraint.
/// </summary>
internal abstract class Holder<T> where T : class
{
    public abstract T GetValue();
    public abstract void SetValue(T value);
}
