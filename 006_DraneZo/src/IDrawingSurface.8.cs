/// <summary>
/// Extends aio with visibility, flags, brush, pen and text measurement against a document context.
/// </summary>
internal interface IDrawingSurface : aio
{
    bool IsVisible();
    aadi GetBrush();
    ushort GetFlags();
    aabn GetPen();
    System.Drawing.RectangleF MeasureText(IDocumentContext2 context);
}
