/*
 * Turns System.Drawing regions and paths into FilledShape objects whose coordinates have passed
 * through a target's ConvertToPixels. A region becomes its bounding rectangle, measured on a
 * throwaway 1×1 bitmap graphics set to the target's unit. A path is walked subpath by subpath, and
 * each run of line or Bezier points becomes geometry on a new ShapePath2.
 */
using Aspose.Cells;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class PathConverter
{
	public PathConverter()
	{
	}

	internal static FilledShape ConvertRegion(Region region, IGraphicsTransformTarget target)
	{
		// GetBounds needs a Graphics to apply the page unit; both objects are disposed before the
		// rectangle is built.
		Bitmap bitmap = new Bitmap(1, 1);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
		graphics.PageUnit = target.Unit();
		RectangleF bounds = region.GetBounds(graphics);
		graphics.Dispose();
		bitmap.Dispose();
		return FilledShape.qks(new RectangleF(target.ConvertToPixels(bounds.X), target.ConvertToPixels(bounds.Y), target.ConvertToPixels(bounds.Width), target.ConvertToPixels(bounds.Height)));
	}

	internal static FilledShape ConvertPath(GraphicsPath path)
	{
		// A zero-size BitmapRenderer set to Pixel units supplies the ConvertToPixels step when the
		// caller has no target of its own.
		IGraphicsTransformTarget renderer = new BitmapRenderer(0, 0, ImageFormat.Png, null, null, null, null);
		renderer.PageUnit(GraphicsUnit.Pixel);
		return ConvertPathWithUnits(path, renderer);
	}

	internal static FilledShape ConvertPathWithUnits(GraphicsPath path, IGraphicsTransformTarget target)
	{
		int index;
		int offset;
		FilledShape shape = new FilledShape();
		// A null path or a path with no points gives an empty FilledShape rather than an error.
		if (path == null || path.PointCount == 0)
		{
			return shape;
		}
		PointF[] pathPoints = path.PathPoints;
		GraphicsPathIterator graphicsPathIterator = new GraphicsPathIterator(path);
		try
		{
		while (graphicsPathIterator.NextSubpath(out var _, out var _, out var isClosed) > 0)
		{
			ShapePath2 subpath = new ShapePath2();
			subpath.Closed(false);
			// The subpath is added before it is filled, so a subpath made only of Start runs still
			// appears, empty.
			shape.ahqk(subpath);
			byte type;
			int startIndex;
			int endIndex;
			while ((graphicsPathIterator.NextPathType(out type, out startIndex, out endIndex) > 0))
			{
				switch (type)
				{
					case (byte)PathPointType.Line:
						{
							// Each point fills two slots, X then Y, so a run from index 2 to 4
							// makes six floats.
							float[] array = new float[(endIndex - startIndex + 1) * 2];
							offset = 0;
							for (int i = startIndex; i <= endIndex; i++)
							{
								array[offset++] = target.ConvertToPixels(pathPoints[i].X);
								array[offset++] = target.ConvertToPixels(pathPoints[i].Y);
							}
							BoundsGeometry geometry = new BoundsGeometry(array);
							subpath.ahqk(geometry);
							break;
						}
					case (byte)PathPointType.Bezier:
						// Each cubic segment takes its start point plus three more, so a run from
						// 0 to 6 gives segments 0..3 and 3..6, which share point 3.
						if ((endIndex - startIndex) % 3 != 0)
						{
							throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-300964352));
						}
						for (index = startIndex; index < endIndex; index += 3)
						{
							BezierSegment segment = default(BezierSegment);
							segment.awnq(new PointF(target.ConvertToPixels(pathPoints[index].X), target.ConvertToPixels(pathPoints[index].Y)));
							segment.awnr(new PointF(target.ConvertToPixels(pathPoints[index + 1].X), target.ConvertToPixels(pathPoints[index + 1].Y)));
							segment.awns(new PointF(target.ConvertToPixels(pathPoints[index + 2].X), target.ConvertToPixels(pathPoints[index + 2].Y)));
							segment.awnt(new PointF(target.ConvertToPixels(pathPoints[index + 3].X), target.ConvertToPixels(pathPoints[index + 3].Y)));
							BezierSegment2 bezier = new BezierSegment2(segment);
							subpath.ahqk(bezier);
						}
						break;
					case (byte)PathPointType.Start:
						break;
					default:
						throw new NotImplementedException(StringTable.xjd(-300964235) + type);
				}
				// For a closed subpath this is set again after every type run; an open subpath
				// keeps the false set when it was created.
				if (isClosed)
				{
					subpath.Closed(true);
				}
			}
		}
		}
		finally
		{
			graphicsPathIterator.Dispose();
		}
		return shape;
	}
}
