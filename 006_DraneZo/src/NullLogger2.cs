/// <summary>
/// Validation sink that reports neither allowed nor denied and ignores every Allow and Deny call.
/// </summary>
internal sealed class NullLogger2 : IValidationSink
{
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsAllowed()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsDenied()
    {
        return false;
    }

    public void Allow(string name)
    {
        // noop
    }

    public void Deny(string name)
    {
        // noop
    }
}
