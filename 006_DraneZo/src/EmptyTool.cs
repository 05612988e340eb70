/// <summary>
/// An action that passes itself to cqmx when executed and does nothing on enter or exit.
/// </summary>
internal sealed class EmptyTool : ActionBase3
{
    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844705515);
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
