/// <summary>
/// Produces stroked copies of a template path and adds them to a target node, deep-copying the
/// template on each call so the template itself stays unchanged. One overload fades a
/// linear-gradient stroke by an opacity. The other replaces the copy's node with a copy of a
/// supplied path.
/// </summary>
internal sealed class ContentPainter : IScalable
{
    GraphicsPath2 template;
    ScaledSource strokePaint;
    public ContentPainter(GraphicsPath2 template, ScaledSource strokePaint) { this.template = template; this.strokePaint = strokePaint; }

    public void Scale(CompositeNode4 target, float opacity)
    {
        GraphicsPath2 copy = template.DeepCopy();
        copy.SetStrokePaint(strokePaint);
        // At opacity 1 or above, or when the stroke is not a linear gradient, the paint is used as
        // set.
        if (opacity < 1.0f)
        {
            LinearGradientSource gradient = copy.GetStrokePaint() as LinearGradientSource;
            if (gradient != null)
            {
                // Opacity maps to 0–255 by truncation; for example, 0.5 gives 127. Only alpha
                // changes on each stop, red, green and blue are kept, and the stop objects
                // returned by the gradient are changed in place.
                int alpha = (int)(opacity * 255.0f);
                LineStyle3[] stops = gradient.bxcx();
                for (int i = 0; i < stops.Length; i++)
                {
                    LineStyle3 stop = stops[i];
                    ColorValue9 color = stop.GetLineCap();
                    stop.SetLineCap(ColorValue9.FromArgb(alpha, color.GetRed(), color.GetGreen(), color.GetBlue()));
                }
            }
        }
        target.AddChild(copy);
    }

    public void Scale(CompositeNode4 target, GraphicsPath2 node)
    {
        GraphicsPath2 copy = template.DeepCopy();
        copy.SetNode(node.DeepCopy());
        copy.SetStrokePaint(strokePaint);
        target.AddChild(copy);
    }

}
