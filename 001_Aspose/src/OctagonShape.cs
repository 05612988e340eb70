/// <summary>
/// Outlines an eight-pointed shape in a rectangle, alternating between points on the ellipse that
/// fills the rectangle and points on a smaller inner ellipse sized from the frame's first
/// adjustment or a fixed default; CreateOctagonPoints separately returns the eight outer ellipse
/// points at 45-degree steps.
/// </summary>
internal sealed class OctagonShape
	: ShapeBase
{
	internal OctagonShape(RenderContext context, float dx, float dy, ShapeOptions2 options)
		: base(context, dx, dy, options)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath lee(System.Drawing.RectangleF r)
	{
		float wp, wh, rt;
		int i;
		float larger_WhNum;
		float cut_rt;

		float x = r.X;
		float y = r.Y;
		wh = r.Width;
		wp = r.Height;

		larger_WhNum = 0;
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 0)
			{
				// Both branches pick the height: when width exceeds height the minimum is the
				// height, otherwise the maximum is, so 200 by 100 gives 100 and 100 by 200 gives
				// 200.
				if (wh > wp)
				{
					larger_WhNum = System.Math.Min(wh, wp) * System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
				}
				else
				{
					larger_WhNum = System.Math.Max(wh, wp) * System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
				}
			}
			else
			{
				if (wh > wp)
					larger_WhNum = System.Math.Min(wh, wp) * 38542f / ShapeScale;
				else
					larger_WhNum = System.Math.Max(wh, wp) * 38542f / ShapeScale;
			}
		}
		else
		{
			if (wh > wp)
				larger_WhNum = System.Math.Min(wh, wp) * 38542f / ShapeScale;
			else
				larger_WhNum = System.Math.Max(wh, wp) * 38542f / ShapeScale;
		}

		System.Drawing.Drawing2D.GraphicsPath path;
		System.Drawing.PointF[] temps;
		// Because rd is half the height minus larger_WhNum, rt works out to 2 * larger_WhNum, the
		// inner ellipse's vertical diameter; cut_rt scales it by width over height for the
		// horizontal one.
		float rd = r.Height / 2f - larger_WhNum;
		rt = wp - 2 * rd;
		cut_rt = rt * wh / wp;
		path = new System.Drawing.Drawing2D.GraphicsPath();
		temps = new System.Drawing.PointF[3];
		for (i = 0; i < 8; i++)
		{
			// Outer points at i*45 and (i+1)*45 degrees; subtracting the sine makes the angles
			// turn counterclockwise on screen, and the int casts truncate coordinates to whole
			// numbers.
			temps[0] = new System.Drawing.PointF((int)(x + wh / 2f + System.Math.Cos(AngleConverter2.ToRadians(i * 45)) * wh / 2), (int)(y + wp / 2f - System.Math.Sin(AngleConverter2.ToRadians(i * 45)) * wp / 2));
			temps[2] = new System.Drawing.PointF((int)(x + wh / 2f + System.Math.Cos(AngleConverter2.ToRadians((i + 1) * 45)) * wh / 2), (int)(y + wp / 2f - System.Math.Sin(AngleConverter2.ToRadians((i + 1) * 45)) * wp / 2));

			// The inner point sits halfway at 22.5 + i*45 degrees, so each 45-degree sector adds
			// two edges dipping through it.
			temps[1] = new System.Drawing.PointF((int)(x + wh / 2f + System.Math.Cos(AngleConverter2.ToRadians(22.5 + i * 45)) * cut_rt / 2), (int)(y + wp / 2f - System.Math.Sin(AngleConverter2.ToRadians(22.5 + i * 45)) * rt / 2));
			path.AddLine(temps[0], temps[1]);
			path.AddLine(temps[1], temps[2]);
		}

		return path;
	}

	internal static System.Drawing.PointF[] CreateOctagonPoints(System.Drawing.RectangleF rect)
	{
		int i;
		System.Drawing.PointF[] rets;
		float width = rect.Width;
		float height = rect.Height;
		float x = rect.X;
		float y = rect.Y;
		rets = new System.Drawing.PointF[8];
		for (i = 0; i < rets.Length; i++)
		{
			// Unlike lee, the sine is added and values are not truncated: rect (0,0,100,100) gives
			// (100,50) for i = 0 and (50,100) for i = 2.
			rets[i] = new System.Drawing.PointF((float)(x + width / 2f + System.Math.Cos(AngleConverter2.ToRadians(i * 45)) * width / 2), (float)(y + height / 2f + System.Math.Sin(AngleConverter2.ToRadians(i * 45)) * height / 2));
		}
		return rets;
	}
}
