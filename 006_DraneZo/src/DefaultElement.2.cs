/// <summary>
/// An element that adds itself through AddElement on Attach and stores the given arguments as owner
/// on SetOwner; its Detach does nothing.
/// </summary>
internal sealed class DefaultElement : ActionBase3
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844702392);
    }

    public override void Attach()
    {
        AddElement(this);
    }

    public override void SetOwner(ChangeArgs args)
    {
        owner = args;
    }

    public override void Detach(ChangeArgs args)
    {
    }
}
