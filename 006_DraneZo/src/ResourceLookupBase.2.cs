/// <summary>
/// Abstract resolver that turns a typed resource request into a holder, with T limited to reference
/// types.
/// </summary>
internal abstract class ResourceLookupBase
{
    public abstract ResourceHolder<T> Resolve<T>(ResourceRequest<T> request) where T : class;
}
