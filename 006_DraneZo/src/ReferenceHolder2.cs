/// <summary>
/// A ResolvedDescriptor with a settable ResolvedResource owner, which is null until SetOwner runs.
/// </summary>
internal sealed class ReferenceHolder2 : ResolvedDescriptor
{
    private ResolvedResource owner;

    public ResolvedResource Owner()
    {
        return owner;
    }

    public void SetOwner(ResolvedResource value)
    {
        owner = value;
    }
}
