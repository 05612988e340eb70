/// <summary>
/// Base for enumerators that hold one ArgumentNode-derived instance, fixed at construction, and
/// return it unchanged from __nfbe850401ee8643856a7c56d.
/// </summary>
internal abstract class ResourceWrapper<T0> : Enumerator2 where T0 : ArgumentNode
{
    protected readonly T0 wrapped;

    protected ResourceWrapper(T0 inst)
    {
        wrapped = inst;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ArgumentNode __nfbe850401ee8643856a7c56d()
    {
        return wrapped;
    }
}
