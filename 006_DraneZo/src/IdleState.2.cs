/// <summary>
/// Reports a decoded label and hands initialization to HandleInit with itself, doing nothing on
/// enter or exit.
/// </summary>
internal sealed class IdleState : ConfigContext
{
    // Methods
    public override string GetLabel() => StringTable2.DecodeString(936725162);
    public override void DoOnInit() => this.HandleInit(this);
    public override void OnEnter(IPlacement placement)
    {
    }
    public override void OnExit(IPlacement placement)
    {
    }
}
