/// <summary>
/// Abstract reader that produces an untyped object from a ValueReader and a ValueContext.
/// </summary>
internal abstract class BaseValueReader
{
    public abstract object Read(ValueReader reader, ValueContext context);
}
