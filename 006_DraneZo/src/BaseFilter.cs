/// <summary>
/// Abstract page filter; each subclass decides in Accept whether a given PageStateValue passes.
/// </summary>
internal abstract class BaseFilter
{
    public abstract bool Accept(PageStateValue state);
}
