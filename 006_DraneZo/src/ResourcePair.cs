/// <summary>
/// Holds a LayoutFlags value and an irb value as a pair, with plain get and set pairs and no
/// checks.
/// </summary>
internal sealed class ResourcePair
{
    private LayoutFlags primaryResource;

    private irb secondaryResource;

    internal LayoutFlags GetPrimaryResource()
    {
        return primaryResource;
    }

    internal void SetPrimaryResource(LayoutFlags value)
    {
        primaryResource = value;
    }

    internal irb GetSecondaryResource()
    {
        return secondaryResource;
    }

    internal void SetSecondaryResource(irb value)
    {
        secondaryResource = value;
    }
}
