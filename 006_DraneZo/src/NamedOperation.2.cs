/// <summary>
/// Stores the given name and action in the inherited fields crll and crlj. Attach and Detach do
/// nothing.
/// </summary>
internal sealed class NamedOperation : ResourceBase2
{
    public NamedOperation(string name, ActionBase action)
    {
        this.crll = name;
        this.crlj = action;
    }

    public override void Attach(ActionBase action)
    {
    }

    public override void Detach()
    {
    }
}
