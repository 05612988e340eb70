/*
 * Fills the rectangle from the origin to the given size with a brush made from the context state's
 * colour, between Save and Restore calls on the context.
 */
using System.Drawing;

internal static class PageRenderer2
{
    public static void RenderPage(
      IGraphicsContext3 graphics,
      IGraphicsContext2 context,
      SizeF size)
    {
        context.Save();
        Layer layer = context.GetTransform();
        layer.SetBrush(graphics.GetBrush(context.GetState().GetColor()));
        context.AddRect(new RectangleF(0.0f, 0.0f, size.Width, size.Height));
        context.Fill(FillMode.Winding);
        context.Restore();
    }
}
