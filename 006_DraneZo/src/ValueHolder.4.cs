/// <summary>
/// Abstract base for IValueHolder3 that leaves both members for subclasses to supply.
/// </summary>
abstract class ValueHolder<T> : IValueHolder3<T> where T : class
{
    public abstract T GetValue();

    public abstract bool Accepts(T obj);
}
