/*
 * Sets a matrix that scales by the parent's fallback bounds size and translates to their origin in
 * device units.
 */
using System.Drawing;

internal sealed class ShapeTransformer : IPrinter
{
    public IPathBuilder4 Print(IResourceSession session, Canvas canvas)
    {
        RectangleF bounds = canvas.GetParent().GetFallbackBounds();
        return ((IGraphicsFactory)canvas.GetContext()).SetMatrix(bounds.Width, 0f, 0f, bounds.Height, UnitConverter.ToDeviceUnits(bounds.X), UnitConverter.ToDeviceUnits(bounds.Y));
    }
}
