/// <summary>
/// Abstract base with two accessors, a first and a second, each returning a ctr value.
/// </summary>
internal abstract class IAccessorBase
{
    public abstract ctr GetFirst();
    public abstract ctr GetSecond();
}
