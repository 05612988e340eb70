internal sealed partial class SourceAdapter : AdapterBase
{
    /// <summary>
    /// Passes owner to the base adapter and keeps the resolver host.
    /// </summary>
    public SourceAdapter(AdapterOwner owner, ResolverHost resolver)
        : base(owner)
    {
        this.Resolver = resolver;
    }
}
