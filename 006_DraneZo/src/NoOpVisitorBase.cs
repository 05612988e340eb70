/// <summary>
/// Overrides Accept with an empty body, so visiting does nothing.
/// </summary>
internal abstract class NoOpVisitorBase : ResourceBase
{
    public override void Accept(ActionBase3 base64String)
    {
    }
}
