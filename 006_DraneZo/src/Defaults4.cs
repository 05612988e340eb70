/// <summary>
/// Holds shared static defaults. UnsetMarker wraps -1, while ZeroMarker and EmptyMarker are two
/// separate instances that both wrap 0.
/// </summary>
internal static class Defaults4
{
    public static readonly int DefaultPriority = 4;

    public static readonly int UnsetValue = -1;

    public static readonly IRankedItem UnsetMarker = new TextSpan2(UnsetValue);

    public static readonly IRankedItem ZeroMarker = new TextSpan2(0);

    public static readonly IRankedItem EmptyMarker = new TextSpan2(0);
}
