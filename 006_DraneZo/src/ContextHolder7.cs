/// <summary>
/// Holds an AnchorValue and a PathPattern, each read and replaced through a plain getter and setter
/// with no checks or defaults.
/// </summary>
internal class ContextHolder7 : ProviderBase2
{
    private AnchorValue primaryContext;

    private PathPattern secondaryContext;

    internal AnchorValue GetPrimaryContext()
    {
        return primaryContext;
    }

    internal void SetPrimaryContext(AnchorValue value)
    {
        primaryContext = value;
    }

    internal PathPattern GetSecondaryContext()
    {
        return secondaryContext;
    }

    internal void SetSecondaryContext(PathPattern value)
    {
        secondaryContext = value;
    }
}
