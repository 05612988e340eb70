/// <summary>
/// An element with a fixed name and code 43; it registers with its owner after the base attach and
/// unregisters after the base detach.
/// </summary>
internal sealed class TrackedElement : ElementBase
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1580719023);
    }

    public override int GetCode()
    {
        return 43;
    }

    internal override void Attach()
    {
        base.Attach();
        this.GetOwner().Register(this);
    }

    internal override void Detach()
    {
        base.Detach();
        this.GetOwner().Unregister(this);
    }
}
