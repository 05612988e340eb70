/// <summary>
/// An action node that does nothing when evaluating or processing, and on Finish reports itself as
/// complete.
/// </summary>
internal sealed class PassThroughNode : ActionBase3
{
    public override string GetDescription()
    {
        return StringTable5.Lookup(-844725484);
    }

    public override void Finish()
    {
        Complete(this);
    }

    public override void Evaluate(ChangeArgs initResult)
    {
    }

    public override void Process(ChangeArgs initResult)
    {
    }
}
