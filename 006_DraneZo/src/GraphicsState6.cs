/*
 * Holds a mode, region and paint that never change, plus a range taken from paint.Parent at
 * construction, or SourceRange.Empty without paint. WithRegion returns this when region is null or
 * its dpxa is nonzero, and otherwise a new instance.
 */
using System.Runtime.CompilerServices;

internal sealed class GraphicsState6
{
    internal readonly PropertyBagBase paint;
    internal readonly SourceRange fallbackRange;

    public readonly ResultKind2 mode;
    public readonly ScriptValue2 region;

    public GraphicsState6(ResultKind2 metaContentType, ScriptValue2 readingOrder, PropertyBagBase lang)
    {
        mode = metaContentType;
        region = readingOrder;
        paint = lang;
        fallbackRange = paint != null ? lang.Parent : SourceRange.Empty;
    }

    private static readonly ElementBase EmptyElement = new IdentifierExpression2(string.Empty);
    /// <summary>
    /// One shared default uses the default mode, NullValue3.fady and an empty identifier as paint.
    /// </summary>
    private static GraphicsState6 DefaultState = new GraphicsState6(default(ResultKind2), NullValue3.fady, (PropertyBagBase)EmptyElement);

    /// <summary>
    /// paint.Parent is read on each call; the stored range is used only when paint is null.
    /// </summary>
    internal SourceRange GetColor() => paint != null ? paint.Parent : fallbackRange;

    public static GraphicsState6 GetDefault() => DefaultState;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ScriptValue2 GetRegion() => region.dpxc() ? ScriptValue2.dpwy : region;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool IsEnabled() => mode != default(ResultKind2);

    /// <summary>Returns the state with the region replaced.</summary>
    internal GraphicsState6 WithRegion(ScriptValue2 order) =>
        region == null || region.dpxa != 0
            ? this
            : new GraphicsState6(mode, order, paint);
}
