/*
 * Builds a gradient fill for a shape. It picks an outline path by mode (the source's own path, a
 * circle around its bounds, or its bounding rectangle), maps circle and rectangle outlines from
 * the source bounds into the target area, and centres a LinearGradient2 on the settings-adjusted
 * middle of the source bounds. Mode and settings are the only state. Settings are created lazily,
 * so every method that reads them through GetOrCreateSettings sees an instance.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class FillFactory : ILayoutNode2
{
	private Margins5 settings;

	private FillKind2 mode;

	public ILayoutNode2 Clone()
	{
		// The copy gets the same mode and a clone of the settings, which are created first if this
		// instance had none.
		FillFactory clone = new FillFactory();
		clone.SetMode(GetMode());
		clone.SetSettings(GetOrCreateSettings().Clone());
		return clone;
	}

	public FillResult CreateRenderer(RectangleF area, BoundsSource source, bool withTransform)
	{
		// The centre comes from the source bounds, not from area, while circle and rectangle paths
		// are mapped into area. The optional transform is built from the same source and centre.
		PointF point = GetCenter(source.GetBounds());
		PathElement xobject = CreatePath(source, area);
		LinearGradient2 gradient = new LinearGradient2(xobject, point);
		if (withTransform)
		{
			gradient.SetTransform(GeometryHelper3.CreateTransform(source, point));
		}
		return gradient;
	}

	/// <summary>
	/// Shifts from's corner to the origin, scales, then shifts to to's corner. Mapping
	/// (10,10,20,20) onto (0,0,100,50) sends (30,30) to (20,20) and then to (100,50). A zero-width
	/// or zero-height from gives an infinite or NaN scale.
	/// </summary>
	private static TransformMatrix2 CreateMapping(RectangleF from, RectangleF to)
	{
		TransformMatrix2 matrix = new TransformMatrix2();
		matrix.Translate(0f - from.X, 0f - from.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
		matrix.Scale(to.Width / from.Width, to.Height / from.Height, System.Drawing.Drawing2D.MatrixOrder.Append);
		matrix.Translate(to.X, to.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
		return matrix;
	}

	private PointF GetCenter(RectangleF r)
	{
		RectangleF rectangleF = GetOrCreateSettings().Apply(r);
		return new PointF(rectangleF.Left + rectangleF.Width / 2f, rectangleF.Top + rectangleF.Height / 2f);
	}

	private PathElement CreatePath(BoundsSource source, RectangleF area)
	{
		switch (GetMode())
		{
		// Any mode other than the three handled below throws.
		default:
			throw new ArgumentOutOfRangeException();
		case FillKind2.Shape:
		{
			PathElement path = CreateSourcePath(source);
			ApplyMapping(source, path, area);
			return path;
		}
		case FillKind2.Circle:
		{
			PathElement path = CreateCirclePath(source);
			ApplyMapping(source, path, area);
			return path;
		}
		case FillKind2.Rectangle:
		{
			PathElement path = CreateRectanglePath(source);
			ApplyMapping(source, path, area);
			return path;
		}
		}
	}

	private static PathElement CreateRectanglePath(BoundsSource source)
	{
		PathElement path = new PathElement();
		path.AddBuilder(PathBuilder7.FromRectangle(source.GetBounds()));
		return path;
	}

	private static PathElement CreateSourcePath(BoundsSource source)
	{
		PathElement path = ((source.GetSourcePath() == null) ? new PathElement() : source.GetSourcePath().Clone());
		return path;
	}

	/// <summary>
	/// The radius is half the bounds' diagonal, so the circle passes through all four corners.
	/// Bounds (0,0,6,8) give centre (3,4), radius 5 and circle rectangle (-2,-1,10,10).
	/// </summary>
	private static PathElement CreateCirclePath(BoundsSource source)
	{
		RectangleF bounds = source.GetBounds();
		PointF pointF = new PointF(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
		float radius = (float)Math.Sqrt((double)((bounds.Left - pointF.X) * (bounds.Left - pointF.X) + (bounds.Top - pointF.Y) * (bounds.Top - pointF.Y)));
		RectangleF circle = new RectangleF(pointF.X - radius, pointF.Y - radius, radius * 2f, radius * 2f);
		PathBuilder7 builder = new PathBuilder7();
		builder.Append(new ArcGeometry2(circle));
		PathElement path = new PathElement();
		path.AddBuilder(builder);
		return path;
	}

	private void ApplyMapping(BoundsSource source, PathElement path, RectangleF area)
	{
		// Shape paths keep the source's own coordinates; only circle and rectangle paths are
		// mapped into area.
		if (GetMode() != FillKind2.Shape)
		{
			TransformMatrix2 matrix = CreateMapping(source.GetBounds(), area);
			path.Transform(matrix);
		}
	}

	[SpecialName]
	public bool IsReadOnly()
	{
		return true;
	}

	public Margins5 GetOrCreateSettings()
	{
		if (settings == null)
		{
			settings = new Margins5();
		}
		return settings;
	}

	public void SetSettings(Margins5 value)
	{
		settings = value;
	}

	public FillKind2 GetMode()
	{
		return mode;
	}

	public void SetMode(FillKind2 value)
	{
		mode = value;
	}
}
