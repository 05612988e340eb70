/// <summary>
/// Apply translates context by the result's X and Y, read through a cast to Offset2, before running
/// the base Apply.
/// </summary>
internal sealed class SyncHandler : TreeWalker4
{
    public override void Apply(
        ParseResult result)
    {
        ApplyTo(result);
        base.Apply(result);
    }

    public override void ApplyTo(
        ParseResult result)
    {
        Offset2 rec = (Offset2)(object)result;
        context.Translate(rec.GetX(), rec.GetY());
    }
}
