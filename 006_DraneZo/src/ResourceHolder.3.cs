/// <summary>
/// Abstract getter/setter holder for a reference-type value.
/// </summary>
internal abstract class ResourceHolder<T> where T : class
{
    public abstract T Get();
    public abstract void Set(T value);
}
