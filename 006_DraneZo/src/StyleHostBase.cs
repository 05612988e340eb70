/// <summary>
/// Owner is created lazily as a ChainedResolver on first read. As a provider source, it returns the
/// owner, unless the owner is a PassThroughFilter3; then it defers to the parent's provider, or
/// gives null when the parent is not a provider source.
/// </summary>
internal abstract class StyleHostBase : Component3, IProviderSource
{
    private EvaluatorBase owner;

    public EvaluatorBase GetOwner()
    {
        if (owner == null)
            owner = new ChainedResolver();

        return owner;
    }

    public void SetOwner(EvaluatorBase value)
    {
        owner = value;
    }

    EvaluatorBase IProviderSource.GetProvider()
    {
        if (GetOwner() is PassThroughFilter3)
        {
            IProviderSource charRender = this.GetParent() as IProviderSource;
            if (charRender != null)
                return charRender.GetProvider();
            return null;
        }
        return GetOwner();
    }
}
