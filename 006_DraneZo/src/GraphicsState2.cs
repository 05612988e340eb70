/// <summary>
/// Value-type snapshot of text graphics state: character and word spacing, horizontal scaling,
/// leading, render mode, rise, font, text and line matrices, and opacity. Being a struct, it is
/// copied on assignment.
/// </summary>
internal struct GraphicsState2
{
    internal float CharSpacing;

    internal float WordSpacing;

    internal float HorizontalScaling;

    internal float Leading;

    internal int RenderMode;

    internal float Rise;

    internal DraneZo.Matrix TextMatrix;

    internal int FontIndex;

    internal float FontSize;

    internal DraneZo.Matrix LineMatrix;

    internal float Opacity;
}
