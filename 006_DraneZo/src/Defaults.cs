/// <summary>
/// Shared constants: a default width of 4, -1 meaning unbounded, and IntBound metrics built from -1
/// and 0.
/// </summary>
internal static class Defaults
{
    public static readonly int DefaultWidth = 4;
    public static readonly int Unbounded = -1;
    public static readonly IBoxMetrics UnboundedTerm = new IntBound(Unbounded);
    public static readonly IBoxMetrics ZeroTerm = new IntBound(0);
    public static readonly IBoxMetrics EmptyTerm = new IntBound(0);
}
