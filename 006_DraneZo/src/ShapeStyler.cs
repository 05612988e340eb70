/// <summary>
/// Adds a styled path to a container, working on the path template.bult returns rather than on the
/// template, and applies the brush to it. The opacity overload acts only below 1. It converts
/// opacity to an alpha by truncation, so 0.5 gives 127. It then rewrites the style of each FontSpec
/// from the bounds provider, keeping the gpek, gpel and gpem values. The clip overload first passes
/// bult of the clip to the path.
/// </summary>
internal sealed class ShapeStyler : IPaintTarget
{
    private PathElement template;
    private BrushBase3 brush;

    public ShapeStyler(PathElement template, BrushBase3 brush)
    {
        this.template = template;
        this.brush = brush;
    }

    public void Paint(Container3 container, float opacity)
    {
        PathElement path = template.bult();
        path.__nd8bd08f7696c346549c81b1e(brush);
        if (opacity < 1f)
        {
            BoundsProvider bounds = path.__n23568f38f78e8f4c538db4ad() as BoundsProvider;
            if (bounds != null)
            {
                int alpha = (int)(opacity * 255f);
                FontSpec[] specs = bounds.cczd();
                for (int i = 0; i < specs.Length; i++)
                {
                    FontSpec spec = specs[i];
                    ColorValue6 style = spec.GetStyle();
                    spec.SetStyle(ColorValue6.gpeh(alpha, style.gpek(), style.gpel(), style.gpem()));
                }
            }
        }
        container.AddChild(path);
    }

    public void Paint(Container3 container, PathElement clip)
    {
        PathElement path = template.bult();
        path.__n397101da7ccf4d45eba3955f(clip.bult());
        path.__nd8bd08f7696c346549c81b1e(brush);
        container.AddChild(path);
    }
}
