/// <summary>
/// Render context that exposes an enabled state, a cursor, a ushort code, a transform and bounds
/// for a page context.
/// </summary>
internal interface IRenderContext2 : FieldValue
{
    bool IsEnabled();
    CursorInfo GetCursor();
    ushort GetCode();
    TransformMatrix GetTransform();
    System.Drawing.RectangleF GetBoundsFor(IPageContext context);
}
