/// <summary>
/// Registers itself as its own handler on Attach, returns a fixed label, and ignores enter and exit
/// events.
/// </summary>
internal sealed class PlaceholderElement : ActionBase3
{
    public override string GetLabel()
    {
        return "Direct child first";
    }

    public override void Attach()
    {
        this.AttachHandler(this);
    }

    public override void OnEnter(ChangeArgs form)
    {
    }

    public override void OnExit(ChangeArgs form)
    {
    }
}
