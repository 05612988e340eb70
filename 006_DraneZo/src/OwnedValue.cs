/// <summary>
/// Holds one IValidationSink owner, set and read through plain accessors.
/// </summary>
internal sealed class OwnedValue : IXmlSource
{
    IValidationSink owner;

    public IValidationSink GetOwner()
    {
        return owner;
    }

    public void SetOwner(IValidationSink value)
    {
        owner = value;
    }
}
