/// <summary>
/// Named resource whose computed name is its formatter sequence number as text. Attach ignores the
/// action passed to it.
/// </summary>
internal sealed class NamedCommand : ResourceBase
{
    public NamedCommand(string name, ActionBase3 action)
    {
        Name = name;
        Action = action;
    }

    public override void ComputeName()
    {
        ComputedName = Formatter.GetSequenceNumber(this).ToString();
    }

    public override void Attach(ActionBase3 action)
    {
    }
}
