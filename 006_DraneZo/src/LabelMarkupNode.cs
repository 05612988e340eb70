/// <summary>
/// Action labelled from the string table. Execute passes the action itself to cqmx, and enter and
/// exit changes are ignored.
/// </summary>
internal sealed class LabelMarkupNode : ActionBase3
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844678771);
    }

    public override void Execute()
    {
        cqmx(this);
    }

    public override void OnEnter(ChangeArgs args)
    {
    }

    public override void OnExit(ChangeArgs args)
    {
    }
}
