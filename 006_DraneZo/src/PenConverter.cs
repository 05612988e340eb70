/*
 * Copies a Pen's width, caps, join, miter limit and dash style into a PenSettings that holds the
 * brush after zla.ConvertBrush converts it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PenConverter
{
    internal static PenSettings ConvertPen(Pen a, Brush b)
    {
        PenSettings settings = new PenSettings(zla.ConvertBrush(b), a.Width);
        settings.SetStartCap(a.StartCap);
        settings.SetEndCap(a.EndCap);
        settings.SetLineJoin(a.LineJoin);
        settings.SetMiterLimit(a.MiterLimit);
        settings.SetDashStyle(a.DashStyle);
        if (a.DashStyle == DashStyle.Custom)
        {
            float[] pattern = new float[a.DashPattern.Length];
            // Custom dash lengths and the offset are divided by the width when it exceeds 1: width
            // 4 turns {8, 4} into {2, 1}.
            float scale = 1f;
            if (a.Width > 1f)
            {
                scale = 1f / a.Width;
            }
            for (int i = 0; i < pattern.Length; i++)
            {
                pattern[i] = a.DashPattern[i] * scale;
            }
            settings.SetDashPattern(pattern);
            settings.SetStartOffset(a.DashOffset * scale);
            settings.SetDashCap(a.DashCap);
        }
        return settings;
    }
}
