/// <summary>
/// Copies the surface's stroke settings onto the session graphics: paint, line cap, width, join,
/// miter limit, dash offset and dash pattern. Width and offset are converted through
/// TagKind.Option14 and narrowed to float. A dash pattern in which every entry is within 0.001 of
/// zero is replaced by null; an empty array also qualifies, because TrueForAll is true on empty
/// input. A null pattern is passed through unchanged.
/// </summary>
internal static class CharFormatHelper
{
    public static void ApplyCharFormat(IResourceSession session, Canvas canvas)
    {
        session.Source().GetGraphics().SetStrokePaint(canvas.GetSurface().ClosePath(session));
        session.Source().GetGraphics().SetLineCap(canvas.GetSurface().GetLineCap());
        session.Source().GetGraphics().SetLineWidth((float)canvas.GetSurface().GetLineWidth().ConvertTo(TagKind.Option14));
        session.Source().GetGraphics().SetLineJoin(canvas.GetSurface().GetLineJoin());
        session.Source().GetGraphics().SetMiterLimit(canvas.GetSurface().GetMiterLimit());
        session.Source().GetGraphics().SetDashOffset((float)canvas.GetSurface().GetDashOffset().ConvertTo(TagKind.Option14));
        if (canvas.GetSurface().GetDashPattern() != null)
        {
            float[] patternStrokeDashArray = canvas.GetSurface().GetDashPattern();
            if (System.Array.TrueForAll(patternStrokeDashArray, value => System.Math.Abs(value) < 0.001))
            {
                session.Source().GetGraphics().SetDashPattern(null);
                return;
            }
        }
        session.Source().GetGraphics().SetDashPattern(canvas.GetSurface().GetDashPattern());
    }
}
