/// <summary>
/// Value-type group of eleven line, spacing and matrix settings; assigning it copies every field
/// value, so a held copy keeps its numbers when the source is later reassigned.
/// </summary>
internal struct GraphicsStateSnapshot
{
    internal float LineWidth;

    internal float MiterLimit;

    internal float Flatness;

    internal float Smoothness;

    internal int LineCap;

    internal float DashPhase;

    internal DraneZo.Matrix TextMatrix;

    internal int LineJoin;

    internal float CharSpacing;

    internal DraneZo.Matrix Transform;

    internal float WordSpacing;
}
