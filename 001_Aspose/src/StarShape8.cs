/*
 * Builds the outline path of a five-pointed star inside a bounding rectangle. CreateStarPath
 * enlarges the outer radii so the star's outermost points reach the bounds and derives a smaller
 * inner radius. It then adds two lines per point, drawing the star upright or flipped depending on
 * buci.xau.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StarShape8 : ShapeBase
{
	internal StarShape8(RenderContext context, float left, float top, ShapeRenderer2 renderer)
		: base(context, left, top, renderer)
	{
	}

	internal override GraphicsPath CreateStarPath(RectangleF bounds)
	{
		float height;
		float width;
		float x = bounds.X;
		float y = bounds.Y;
		width = bounds.Width;
		height = bounds.Height;
		GraphicsPath path;
		float innerHeight;
		float offset = height / 2 * 0.4f;
		float innerWidth;
		float inset;
		// Outer points lie at 18 + 72k degrees, so the top point reaches height/2 above the center
		// and the lower points sin 54° times that below. Dividing by (1 + sin 54°)/2 makes the
		// total span equal bounds.Height; for example, 100 becomes about 110.56.
		height = (float)(2 * height / (1.0 + System.Math.Sin(AngleConverter2.ToRadians(54.0))));
		// The widest points at 18° and 162° span width times cos 18°, so this division makes that
		// span equal bounds.Width, and x is then moved left by half of the added width.
		width = (float)((double)width / System.Math.Cos(AngleConverter2.ToRadians(18.0)));
		// For a height of 100: offset is 20, inset is 50 - 20 + 6 = 36, and the inner height is
		// 110.56 - 72 ≈ 38.56; the inner width keeps the same ratio as the outer radii.
		inset = bounds.Height / 2 - offset + 6;
		innerHeight = height - 2 * inset;
		innerWidth = innerHeight * width / height;
		x = (float)(x - width * (1.0 - System.Math.Cos(AngleConverter2.ToRadians(18.0))) / 2.0);
		path = new GraphicsPath();
		PointF[] points = new PointF[3];
		// Values 1 and 4 draw the star pointing up, while 2 and 3 mirror it vertically inside
		// bounds so it points down; any other value returns an empty path.
		switch (buci.xau)
		{
			case 1:
			case 4:
				for (int o = 0; o < 5; o++)
				{
					// Each pass adds the outer point, the inner point at 54 + 72k degrees and the
					// next outer point, with every coordinate truncated to a whole number.
					points[0] = new PointF((float)(int)(x + width / 2 + System.Math.Cos(AngleConverter2.ToRadians(18 + o * 72)) * width / 2.0), (float)(int)(y + height / 2 + -System.Math.Sin(AngleConverter2.ToRadians(18 + o * 72)) * height / 2.0));
					points[1] = new PointF((float)(int)(x + width / 2 + System.Math.Cos(AngleConverter2.ToRadians(54 + o * 72)) * innerWidth / 2.0), (float)(int)(y + height / 2 + -System.Math.Sin(AngleConverter2.ToRadians(54 + o * 72)) * innerHeight / 2.0));
					points[2] = new PointF((float)(int)(x + width / 2 + System.Math.Cos(AngleConverter2.ToRadians(18 + (o + 1) * 72)) * width / 2.0), (float)(int)(y + height / 2 + -System.Math.Sin(AngleConverter2.ToRadians(18 + (o + 1) * 72)) * height / 2.0));
					path.AddLine(points[0], points[1]);
					path.AddLine(points[1], points[2]);
				}

				break;

			case 2:
			case 3:
				for (int v = 0; v < 5; v++)
				{
					points[0] = new PointF((float)(int)(x + width / 2 + System.Math.Cos(AngleConverter2.ToRadians(18 + v * 72)) * width / 2.0), (float)(int)(y + bounds.Height - (height / 2 + -System.Math.Sin(AngleConverter2.ToRadians(18 + v * 72)) * height / 2.0)));
					points[1] = new PointF((float)(int)(x + width / 2 + System.Math.Cos(AngleConverter2.ToRadians(54 + v * 72)) * innerWidth / 2.0), (float)(int)(y + bounds.Height - (height / 2 + -System.Math.Sin(AngleConverter2.ToRadians(54 + v * 72)) * innerHeight / 2.0)));
					points[2] = new PointF((float)(int)(x + width / 2 + System.Math.Cos(AngleConverter2.ToRadians(18 + (v + 1) * 72)) * width / 2.0), (float)(int)(y + bounds.Height - (height / 2 + -System.Math.Sin(AngleConverter2.ToRadians(18 + (v + 1) * 72)) * height / 2.0)));
					path.AddLine(points[0], points[1]);
					path.AddLine(points[1], points[2]);
				}

				break;
		}

		return path;
	}
}
