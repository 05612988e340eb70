/// <summary>
/// Lays out or measures styled text in a box at a given width, returning the used size, the lines
/// and an overflow flag; only Layout takes a wrap switch.
/// </summary>
internal interface ILayoutSolver
{
    void Layout(ITextStyle style, bon box, double width, out double usedWidth, out double usedHeight, out pjs[] lines, out bool overflow, bool wrap);

    void Measure(ITextStyle style, bon box, double width, out double usedWidth, out double usedHeight, out pjs[] lines, out bool overflow);
}
