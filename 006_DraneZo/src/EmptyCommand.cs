/// <summary>
/// Command whose Run only dispatches itself; entering and leaving a change do nothing.
/// </summary>
internal sealed class EmptyCommand : ActionBase3
{
    public override string GetTitle()
    {
        return StringTable5.Lookup(-844678623);
    }

    public override void Run()
    {
        Dispatch(this);
    }

    public override void OnEnter(ChangeArgs a)
    {
    }

    public override void OnLeave(ChangeArgs a)
    {
    }
}
