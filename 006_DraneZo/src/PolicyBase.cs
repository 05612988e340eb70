/// <summary>
/// Base render policy. IsAllowed passes when the shared registry is active or when the element is
/// the root.
/// </summary>
abstract class PolicyBase : IRenderable7
{

    public virtual void Render(PdfElement element)
    {
        RegistryHolder.GetInstance().GetRegistry().IsActive();
    }

    protected bool IsAllowed(PdfElement element)
    {
        return RegistryHolder.GetInstance().GetRegistry().IsActive() || element.IsRoot;
    }

}
