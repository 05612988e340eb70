using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StrokeConverter
{
	internal static StrokeStyle5 ConvertPen(Pen pen, Brush brush)
	{
		ScaledSource source = null;
		source = BrushConverter2.ToTextureBrush(brush);
		StrokeStyle5 style = new StrokeStyle5(source, pen.Width);
		style.StartCap(pen.StartCap);
		style.EndCap(pen.EndCap);
		style.LineJoin(pen.LineJoin);
		style.MiterLimit(pen.MiterLimit);
		style.DashStyle(pen.DashStyle);
		// Custom dash lengths are copied unscaled: the pen and the stroke style both hold them in
		// units of the pen width, and the stroke's consumers scale them by the width.
		if (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Custom)
		{
			float[] array = new float[pen.DashPattern.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = pen.DashPattern[i];
			}
			style.DashPattern(array);
			// The offset is in the same units as the pattern, so it is copied unscaled too.
			style.DashOffset(pen.DashOffset);
			style.DashCap(pen.DashCap);
		}
		return style;
	}
}
