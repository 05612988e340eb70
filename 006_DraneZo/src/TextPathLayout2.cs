/// <summary>
/// Text layout drawn on a turtle canvas. ApplyFontSize sets Scale to the requested size divided by
/// the absolute em size times the host's zoom and X scale. SplitToGlyphs clones a text block into
/// one unrotated block per character, starting at point. It uses AdvancePoint to step 0.735 font
/// sizes per glyph along the block angle plus 90 degrees.
/// </summary>
internal sealed class TextPathLayout2 : TextLayout4
{
    public override void ApplyFontSize(float value)
    {
        Scale = value / (System.Math.Abs(Metrics.GetEmSize()) * ((TurtleCanvas)(object)Host).GetZoomX() * ((TurtleCanvas)(object)Host).ScaleX);
    }

    internal static System.Collections.Generic.IList<TextBlockBuilder2> SplitToGlyphs(TextBlockBuilder2 f, System.Drawing.PointF point)
    {
        var glyphs = new System.Collections.Generic.List<TextBlockBuilder2>(f.Text().Length);
        float advance = f.Font().GetSize() * 0.735f;
        float angle = f.Angle() + 90f;
        char[] chars = f.Text().ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            var clone = (TextBlockBuilder2)f.Clone();
            clone.SetText(chars[i].ToString());
            clone.SetX(point.X);
            clone.SetY(point.Y);
            clone.SetAngle(0);
            glyphs.Add(clone);
            AdvancePoint(f, ref point, advance, angle);
        }
        return glyphs;
    }

    internal static void AdvancePoint(TextBlockBuilder2 f, ref System.Drawing.PointF point, float advance, float angle)
    {
        double radians = angle * System.Math.PI / 180d;
        // Mode 1 with alignment 0, or mode 3 with alignment 2, steps backwards. For example, with
        // block angle 0 the step direction is 90 degrees, so font size 10 gives a step of 7.35 and
        // Y moves by -7.35 instead of +7.35.
        if (f.Mode() == 1 && f.Alignment() == (TextAlignment3)0 || f.Mode() == 3 && f.Alignment() == (TextAlignment3)2)
        {
            point.X -= (float)(advance * System.Math.Cos(radians));
            point.Y -= (float)(advance * System.Math.Sin(radians));
            return;
        }
        point.X += (float)(advance * System.Math.Cos(radians));
        point.Y += (float)(advance * System.Math.Sin(radians));
    }
}
