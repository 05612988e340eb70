/// <summary>
/// Abstract qso subclass whose Layout takes a graphics context, a marker and a canvas.
/// </summary>
internal abstract class LayoutContainer : qso
{
    public abstract void Layout(IGraphicsContext6 context, IMarker marker, IGraphicsCanvas canvas);
}
