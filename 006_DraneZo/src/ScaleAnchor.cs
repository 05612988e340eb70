/// <summary>
/// Pairs a double Scale with a cex Anchor as public mutable fields.
/// </summary>
internal sealed class ScaleAnchor
{
    public double Scale;
    public cex Anchor;
}
