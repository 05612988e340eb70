/// <summary>
/// Stores a base URI and a callback flagged as exclusive, while its Attach and Detach overrides do
/// nothing.
/// </summary>
internal sealed class FactoryProduct246 : ResourceBase
{
    public FactoryProduct246(string baseURI, ActionBase3 callback)
    {
        this.baseURI = baseURI;
        this.callback = callback;
        isCallbackExclusive = true;
    }

    public override void Attach(ActionBase3 INREFdelegate)
    {
    }

    public override void Detach()
    {
    }
}
