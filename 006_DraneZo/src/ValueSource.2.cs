/// <summary>
/// Abstract source of a reference-type value, with a current getter and a nullable setter.
/// </summary>
internal abstract class ValueSource<T>
    where T : class
{
    public abstract T Current();
    public abstract void Set(T? value);
}
