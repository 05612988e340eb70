/// <summary>
/// Draws one border side, chosen by an integer, with a given color and float width.
/// </summary>
internal interface IBorderPainter
{
    void DrawBorder(int side, System.Drawing.Color color, float width);
}
