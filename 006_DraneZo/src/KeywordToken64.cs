/// <summary>
/// An action token whose Apply dispatches itself, while SetHandler and Detach ignore their argument
/// and do nothing.
/// </summary>
internal sealed class KeywordToken64 : ActionBase3
{
    public override string KindName()
    {
        return StringTable5.Lookup(-844678704);
    }

    public override void Apply()
    {
        Dispatch(this);
    }

    public override void SetHandler(ChangeArgs args)
    {
    }

    public override void Detach(ChangeArgs args)
    {
    }
}
