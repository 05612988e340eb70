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
		// Custom dash lengths are divided by the pen width when it exceeds one, so a pattern of
		// 4,2 with width 2 becomes 2,1; widths of one or less leave it unscaled.
		if (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Custom)
		{
			float[] array = new float[pen.DashPattern.Length];
			float num = 1f;
			if (pen.Width > 1f)
			{
				num = 1f / pen.Width;
			}
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = pen.DashPattern[i] * num;
			}
			style.DashPattern(array);
			// The offset uses the same factor so it stays aligned with the scaled pattern.
			style.DashOffset(pen.DashOffset * num);
			style.DashCap(pen.DashCap);
		}
		return style;
	}
}
