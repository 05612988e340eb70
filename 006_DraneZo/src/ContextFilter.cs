/// <summary>
/// Abstract DocumentBase subclass whose implementations decide, per IFieldInfo, whether a field is
/// accepted.
/// </summary>
internal abstract class ContextFilter : DocumentBase
{
    public abstract bool Accepts(IFieldInfo field);
}
