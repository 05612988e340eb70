/// <summary>
/// Paints for a parent ICssRule with either a uint color or a jqq brush, optionally adding iwk and
/// exf arguments; PaintBorder has a single overload taking brush, exf and iwk.
/// </summary>
internal interface IDrawingPainter
{
    void Paint(ICssRule parent, uint color);
    void Paint(ICssRule parent, uint color, iwk context);
    void Paint(ICssRule parent, jqq brush);
    void Paint(ICssRule parent, jqq brush, iwk context);
    void Paint(ICssRule parent, jqq brush, exf bounds, iwk context);
    void PaintBorder(ICssRule parent, jqq brush, exf bounds, iwk context);
}
