/// <summary>
/// A change event whose Reset registers the instance with itself and whose OnEnter and OnExit do
/// nothing.
/// </summary>
internal sealed class EmptyCommand : ChangeEvent
{
    public override string GetName()
    {
        return StringTable2.GetString2(2122255431);
    }

    public override void Reset()
    {
        this.Register(this);
    }

    public override void OnEnter(ICommandContext context)
    {
    }

    public override void OnExit(ICommandContext context)
    {
    }
}
