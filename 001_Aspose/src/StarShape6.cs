/*
 * Builds and measures a five-pointed star drawing shape. CreatePath and CalculateBounds size the
 * star the same way: the box is enlarged so the outer vertices touch its edges, and an inner
 * radius comes from frame adjust values or a default. Outer vertices are then placed at angles 18
 * + 72k degrees and inner vertices at 54 + 72k. CreatePath joins all ten points into an outline,
 * while CalculateBounds keeps only the inner vertices and returns their bounding box.
 * ComputeVertices gives the five outer points directly from a rectangle and optional geometry
 * adjustments.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class StarShape6 : ShapeBase
{
	internal StarShape6(RenderContext context, float left, float top, ShapeOptions2 shape)
		: base(context, left, top, shape)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		// A zero-width shape set to move and size, whose first and last index are the same and
		// whose end offset reaches the size qjb returns for that index, gets a width of 0.001 so
		// the zero-size check below does not drop it.
		if (bounds.Width == 0f && buci.shape.cejl() == PlacementType.MoveAndSize)
		{
			int firstIndex = buci.shape.ceis().bcun();
			int lastIndex = buci.shape.ceis().bcut();
			double lastOffset = buci.shape.ceis().bcup();
			if (firstIndex == lastIndex && lastOffset > 0.0)
			{
				int cellSize = buci.GetWorksheet().Cells.cbmh.qjb(firstIndex);
				if (lastIndex == firstIndex && lastOffset >= (double)cellSize)
				{
					width = 0.001f;
				}
			}
		}
		// Zero width or height gives null instead of a path, so callers must handle that case.
		if (width == 0f || height == 0f)
		{
			return null;
		}
		float innerRadius = 0f;
		if (buci.GetFrame() != null)
		{
			// With more than two adjust values, entries 2, 1 and 0 scale height, width and inner
			// radius, each divided by bucj; the inner radius uses the height already scaled on the
			// line before.
			if (buci.GetFrame().buyr.Count > 2)
			{
				height = (float)(Convert.ToSingle(buci.GetFrame().buyr[2]) * (double)height / (double)bucj);
				width = (float)(Convert.ToSingle(buci.GetFrame().buyr[1]) * (double)width / (double)bucj);
				innerRadius = (float)(Convert.ToSingle(buci.GetFrame().buyr[0]) * (double)height / (double)bucj);
			}
			else
			{
				// Default sizing: the outer vertices reach from sin 90 = 1 above the centre down
				// to sin 234 = -0.809 below it, so an ellipse of height H covers H(1 + 0.809)/2.
				// Solving for H gives 2h / 1.809, so h = 100 yields about 110.6. Dividing the
				// width by cos 18 (about 0.951) makes the widest vertices span exactly the box
				// width.
				height = (float)((double)(2f * height) / (1.0 + Math.Sin(AngleConverter2.avmr(54.0))));
				width = (float)((double)width / Math.Cos(AngleConverter2.avmr(18.0)));
				innerRadius = (float)((double)height * 19000.0 / (double)bucj);
			}
		}
		else
		{
			height = (float)((double)(2f * height) / (1.0 + Math.Sin(AngleConverter2.avmr(54.0))));
			width = (float)((double)width / Math.Cos(AngleConverter2.avmr(18.0)));
			innerRadius = (float)((double)height * 19000.0 / (double)bucj);
		}
		// Shifts left by half the width that the cos 18 division added, which keeps the star
		// centred in the box; with w = 100, W is about 105.1 and left moves by about 2.5.
		left = (float)((double)left - (double)width * (1.0 - Math.Cos(AngleConverter2.avmr(18.0))) / 2.0);
		float innerHeight = 2f * innerRadius;
		// The inner ellipse keeps the aspect ratio of the outer one.
		float innerWidth = innerHeight * width / height;
		GraphicsPath path = new GraphicsPath();
		PointF[] points = new PointF[3];
		// Any other xau value matches neither case, and the method returns an empty path.
		switch (buci.xau)
		{
		case 1:
		case 4:
			// Each pass adds two segments, from an outer vertex to an inner vertex to the next
			// outer vertex, so five passes trace all ten edges; sines are negated because screen y
			// grows downward.
			for (int k = 0; k < 5; k++)
			{
				points[0] = new PointF((float)((double)left + (double)(width / 2f) + Math.Cos(AngleConverter2.avmr(18 + k * 72)) * (double)width / 2.0), (float)((double)top + (double)(height / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(18 + k * 72))) * (double)height / 2.0));
				points[1] = new PointF((float)((double)left + (double)(width / 2f) + Math.Cos(AngleConverter2.avmr(54 + k * 72)) * (double)innerWidth / 2.0), (float)((double)top + (double)(height / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(54 + k * 72))) * (double)innerHeight / 2.0));
				points[2] = new PointF((float)((double)left + (double)(width / 2f) + Math.Cos(AngleConverter2.avmr(18 + (k + 1) * 72)) * (double)width / 2.0), (float)((double)top + (double)(height / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(18 + (k + 1) * 72))) * (double)height / 2.0));
				path.AddLine(points[0], points[1]);
				path.AddLine(points[1], points[2]);
			}
			break;
		case 2:
		case 3:
			// Draws the same star mirrored vertically inside the original bounds height, and every
			// coordinate is truncated to an integer.
			for (int l = 0; l < 5; l++)
			{
				points[0] = new PointF((float)(int)((double)left + (double)(width / 2f) + Math.Cos(AngleConverter2.avmr(18 + l * 72)) * (double)width / 2.0), (float)(int)((double)top + (double)bounds.Height - ((double)(height / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(18 + l * 72))) * (double)height / 2.0)));
				points[1] = new PointF((float)(int)((double)left + (double)(width / 2f) + Math.Cos(AngleConverter2.avmr(54 + l * 72)) * (double)innerWidth / 2.0), (float)(int)((double)top + (double)bounds.Height - ((double)(height / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(54 + l * 72))) * (double)innerHeight / 2.0)));
				points[2] = new PointF((float)(int)((double)left + (double)(width / 2f) + Math.Cos(AngleConverter2.avmr(18 + (l + 1) * 72)) * (double)width / 2.0), (float)(int)((double)top + (double)bounds.Height - ((double)(height / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(18 + (l + 1) * 72))) * (double)height / 2.0)));
				path.AddLine(points[0], points[1]);
				path.AddLine(points[1], points[2]);
			}
			break;
		}
		return path;
	}

	internal override RectangleF CalculateBounds(RectangleF bounds)
	{
		// Starts from position bucg, buch and the size of the shape rectangle, then sizes the star
		// the same way CreatePath does.
		float left = bucg;
		float top = buch;
		float width = base.buci.GetRectangle().Width;
		RectangleF shapeRect = base.buci.GetRectangle();
		RectangleF result = new RectangleF(left, top, width, shapeRect.Height);
		float x = result.X;
		float y = result.Y;
		float starWidth = result.Width;
		float starHeight = result.Height;
		float innerRadius = 0f;
		if (buci.GetFrame() != null)
		{
			if (buci.GetFrame().buyr.Count > 2)
			{
				starHeight = (float)(Convert.ToSingle(buci.GetFrame().buyr[2]) * (double)starHeight / (double)bucj);
				starWidth = (float)(Convert.ToSingle(buci.GetFrame().buyr[1]) * (double)starWidth / (double)bucj);
				innerRadius = (float)(Convert.ToSingle(buci.GetFrame().buyr[0]) * (double)starHeight / (double)bucj);
			}
			else
			{
				starHeight = (float)((double)(2f * starHeight) / (1.0 + Math.Sin(AngleConverter2.avmr(54.0))));
				starWidth = (float)((double)starWidth / Math.Cos(AngleConverter2.avmr(18.0)));
				innerRadius = (float)((double)starHeight * 19000.0 / (double)bucj);
			}
		}
		else
		{
			starHeight = (float)((double)(2f * starHeight) / (1.0 + Math.Sin(AngleConverter2.avmr(54.0))));
			starWidth = (float)((double)starWidth / Math.Cos(AngleConverter2.avmr(18.0)));
			innerRadius = (float)((double)starHeight * 19000.0 / (double)bucj);
		}
		x = (float)((double)x - (double)starWidth * (1.0 - Math.Cos(AngleConverter2.avmr(18.0))) / 2.0);
		float innerHeight = 2f * innerRadius;
		float innerWidth = innerHeight * starWidth / starHeight;
		PointF[] points = new PointF[3];
		PointF[] innerPoints = new PointF[5];
		// Only the inner vertex points[1] of each pass is kept. For xau outside 1 to 4 the array
		// keeps its default (0,0) points, so the result is an empty rectangle at the origin.
		switch (buci.xau)
		{
		case 1:
		case 4:
			for (int j = 0; j < 5; j++)
			{
				points[0] = new PointF((float)(int)((double)x + (double)(starWidth / 2f) + Math.Cos(AngleConverter2.avmr(18 + j * 72)) * (double)starWidth / 2.0), (float)(int)((double)y + (double)(starHeight / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(18 + j * 72))) * (double)starHeight / 2.0));
				points[1] = new PointF((float)(int)((double)x + (double)(starWidth / 2f) + Math.Cos(AngleConverter2.avmr(54 + j * 72)) * (double)innerWidth / 2.0), (float)(int)((double)y + (double)(starHeight / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(54 + j * 72))) * (double)innerHeight / 2.0));
				points[2] = new PointF((float)(int)((double)x + (double)(starWidth / 2f) + Math.Cos(AngleConverter2.avmr(18 + (j + 1) * 72)) * (double)starWidth / 2.0), (float)(int)((double)y + (double)(starHeight / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(18 + (j + 1) * 72))) * (double)starHeight / 2.0));
				innerPoints[j] = points[1];
			}
			break;
		case 2:
		case 3:
			for (int k = 0; k < 5; k++)
			{
				points[0] = new PointF((float)(int)((double)x + (double)(starWidth / 2f) + Math.Cos(AngleConverter2.avmr(18 + k * 72)) * (double)starWidth / 2.0), (float)(int)((double)y + (double)result.Height - ((double)(starHeight / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(18 + k * 72))) * (double)starHeight / 2.0)));
				points[1] = new PointF((float)(int)((double)x + (double)(starWidth / 2f) + Math.Cos(AngleConverter2.avmr(54 + k * 72)) * (double)innerWidth / 2.0), (float)(int)((double)y + (double)result.Height - ((double)(starHeight / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(54 + k * 72))) * (double)innerHeight / 2.0)));
				points[2] = new PointF((float)(int)((double)x + (double)(starWidth / 2f) + Math.Cos(AngleConverter2.avmr(18 + (k + 1) * 72)) * (double)starWidth / 2.0), (float)(int)((double)y + (double)result.Height - ((double)(starHeight / 2f) + (0.0 - Math.Sin(AngleConverter2.avmr(18 + (k + 1) * 72))) * (double)starHeight / 2.0)));
				innerPoints[k] = points[1];
			}
			break;
		}
		// A min/max scan over the five inner points, so the result is the box around the star's
		// inner pentagon.
		float minX = innerPoints[0].X;
		float minY = innerPoints[0].Y;
		float maxX = innerPoints[0].X;
		float maxY = innerPoints[0].Y;
		for (int l = 1; l < innerPoints.Length; l++)
		{
			if (innerPoints[l].X < minX)
			{
				minX = innerPoints[l].X;
			}
			if (innerPoints[l].Y < minY)
			{
				minY = innerPoints[l].Y;
			}
			if (innerPoints[l].X > maxX)
			{
				maxX = innerPoints[l].X;
			}
			if (innerPoints[l].Y > maxY)
			{
				maxY = innerPoints[l].Y;
			}
		}
		result.X = minX;
		result.Y = minY;
		result.Width = maxX - minX;
		result.Height = maxY - minY;
		return result;
	}

	/// <summary>
	/// Returns the star's outer tips in the order top, left, lower left, lower right, right.
	/// Example with bounds 0,0,100,100 and no geometry: top (50,0), left (0, about 34.5) since sin
	/// 18 is about 0.309, lower tips at x about 18.2 and 76.9 from cos 234 and cos 306 around the
	/// shifted centre 47.55, and right (100, about 34.5).
	/// </summary>
	internal static PointF[] ComputeVertices(RectangleF bounds, Geometry geometry)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float centerX = left + bounds.Width / 2f;
		float width = bounds.Width;
		float height = bounds.Height;
		// With more than two adjustments, entries 2 and 1 multiply height and width directly,
		// without the bucj division used in the instance methods; centerX, right and bottom still
		// come from the unscaled bounds.
		if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
		{
			height *= (float)geometry.ShapeAdjustValues[2].Value;
			width *= (float)geometry.ShapeAdjustValues[1].Value;
		}
		float starLeft = (float)((double)left - (double)width * (1.0 - Math.Cos(AngleConverter2.avmr(18.0))) / 2.0);
		PointF[] vertices = new PointF[5];
		vertices[0] = new PointF(centerX, top);
		vertices[1] = new PointF(left, (float)((double)top + (double)(height / 2f) - Math.Sin(AngleConverter2.avmr(18.0)) * (double)height / 2.0));
		vertices[2] = new PointF((float)((double)starLeft + (double)(width / 2f) + Math.Cos(AngleConverter2.avmr(234.0)) * (double)width / 2.0), bottom);
		vertices[3] = new PointF((float)((double)starLeft + (double)(width / 2f) + Math.Cos(AngleConverter2.avmr(306.0)) * (double)width / 2.0), bottom);
		vertices[4] = new PointF(right, vertices[1].Y);
		return vertices;
	}
}
