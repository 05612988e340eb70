/// <summary>
/// Draws text at a point or a numbered block within bounds, and returns line rectangles as a
/// dictionary of lists keyed by int.
/// </summary>
internal interface ITextLayout {
    void DrawText(string text, System.Drawing.PointF location);
    void DrawBlock(int index, System.Drawing.RectangleF bounds);
    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetLineBounds();
}
