/// <summary>
/// Value-type record of text-drawing state: character and word spacing, horizontal scale, leading,
/// rendering mode, rise, font id and size, text and line matrices, and line width.
/// </summary>
internal struct GraphicsSnapshot
{
    internal float CharSpacing;
    internal float WordSpacing;
    internal float HorizontalScale;
    internal float Leading;
    internal int RenderingMode;
    internal float TextRise;
    internal DraneZo.Matrix TextMatrix;
    internal int FontId;
    internal float FontSize;
    internal DraneZo.Matrix LineMatrix;
    internal float LineWidth;
}
