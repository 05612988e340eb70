/// <summary>
/// Abstract get/set holder for a reference-type value.
/// </summary>
internal abstract class ValueHolder<T> where T : class
{
    public abstract T GetValue();

    public abstract void SetValue(T value);
}
