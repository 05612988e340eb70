/*
 * Wraps a GDI+ PathGradientBrush behind the project's brush base, converting the project's point,
 * color, rectangle, blend, matrix and wrap-mode wrappers to and from System.Drawing types on each
 * get and set. The wrapper owns the native brush: Dispose releases it, and Clone builds a new
 * wrapper around a cloned native brush, so each clone must be disposed on its own. Transform calls
 * forward straight to the native brush, with MatrixOrder3 translated to the GDI+ MatrixOrder
 * wherever an order is given.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GradientBrush2 : BrushBase
{
	/// <summary>
	/// Takes an existing native brush as is; Clone uses this to wrap its copy.
	/// </summary>
	internal GradientBrush2(PathGradientBrush brush)
	{
		this.brush = brush;
	}

	public GradientBrush2(PointWrapper[] vertices, WrapModeValue wrapMode)
	{
		// The vertices outline the gradient's boundary polygon, and the wrap mode is converted
		// with fkrg, as in SetWrapMode.
		PointF[] points = ShapeConverter2.ToPointFs(vertices);
		this.brush = new PathGradientBrush(points, WrapModeConverter.fkrg(wrapMode));
	}

	public GradientBrush2(GradientSource2 path)
	{
		// The source's native path gives the boundary of the gradient.
		this.brush = new PathGradientBrush(path.GetNativePath());
	}

	internal override Brush __ndcec762fd51477a90db6b5eb()
	{
		// Hands out the held native brush itself rather than a copy, so it is disposed whenever
		// this wrapper is.
		return this.brush;
	}

	public override object Clone()
	{
		// The cloned native brush is separate from the original, so disposing one wrapper leaves
		// the other usable.
		GradientBrush2 result = new GradientBrush2((PathGradientBrush)this.brush.Clone());
		return result;
	}

	public override void Dispose()
	{
		this.brush.Dispose();
	}

	public DrawingColor GetCenterColor()
	{
		return new DrawingColor(this.brush.CenterColor);
	}

	public void SetCenterColor(DrawingColor color)
	{
		this.brush.CenterColor = color.ToColor();
	}

	public DrawingColor[] GetSurroundColors()
	{
		// New wrapper objects are built from the native colors on every call.
		return ShapeConverter2.ToColorWrappers(this.brush.SurroundColors);
	}

	public void SetSurroundColors(DrawingColor[] colors)
	{
		Color[] surroundColors = ShapeConverter2.ToColors(colors);
		this.brush.SurroundColors = surroundColors;
	}

	public PointWrapper GetCenterPoint()
	{
		return new PointWrapper(this.brush.CenterPoint);
	}

	public void SetCenterPoint(PointWrapper point)
	{
		this.brush.CenterPoint = point.GetPoint();
	}

	public FloatRectangle GetBounds()
	{
		// Only a getter exists because the bounding rectangle follows from the path the brush was
		// built with.
		return new FloatRectangle(this.brush.Rectangle);
	}

	public BlendHolder GetBlend()
	{
		return new BlendHolder(this.brush.Blend);
	}

	public void SetBlend(BlendHolder blend)
	{
		this.brush.Blend = blend.GetBlend();
	}

	/// <summary>
	/// Focus is the relative position, from 0 to 1, where the center color is strongest, with a
	/// bell-shaped falloff toward the edges.
	/// </summary>
	public void SetSigmaBellShape(float focus)
	{
		this.brush.SetSigmaBellShape(focus);
	}

	public void SetSigmaBellShape(float focus, float scale)
	{
		this.brush.SetSigmaBellShape(focus, scale);
	}

	public void SetBlendTriangularShape(float focus)
	{
		// Same focus meaning as the sigma bell version, but with a linear falloff.
		this.brush.SetBlendTriangularShape(focus);
	}

	public void SetBlendTriangularShape(float focus, float scale)
	{
		this.brush.SetBlendTriangularShape(focus, scale);
	}

	public ColorBlendWrapper GetInterpolation()
	{
		return new ColorBlendWrapper(this.brush.InterpolationColors);
	}

	public void SetInterpolation(ColorBlendWrapper blend)
	{
		this.brush.InterpolationColors = blend.GetColorBlend();
	}

	public MatrixWrapper GetTransform()
	{
		return new MatrixWrapper(this.brush.Transform);
	}

	public void SetTransform(MatrixWrapper matrix)
	{
		this.brush.Transform = matrix.apkt();
	}

	public void ResetTransform()
	{
		// Returns the transform to the identity matrix.
		this.brush.ResetTransform();
	}

	public void MultiplyTransform(MatrixWrapper matrix)
	{
		// Without an order argument GDI+ uses its default order.
		this.brush.MultiplyTransform(matrix.apkt());
	}

	public void MultiplyTransform(MatrixWrapper matrix, MatrixOrder3 order)
	{
		this.brush.MultiplyTransform(matrix.apkt(), MatrixOrderExtensions.ToMatrixOrder(order));
	}

	public void TranslateTransform(float dx, float dy)
	{
		this.brush.TranslateTransform(dx, dy);
	}

	public void TranslateTransform(float dx, float dy, MatrixOrder3 order)
	{
		this.brush.TranslateTransform(dx, dy, MatrixOrderExtensions.ToMatrixOrder(order));
	}

	public void ScaleTransform(float sx, float sy)
	{
		this.brush.ScaleTransform(sx, sy);
	}

	public void ScaleTransform(float sx, float sy, MatrixOrder3 order)
	{
		this.brush.ScaleTransform(sx, sy, MatrixOrderExtensions.ToMatrixOrder(order));
	}

	public void RotateTransform(float angle)
	{
		this.brush.RotateTransform(angle);
	}

	public void RotateTransform(float angle, MatrixOrder3 order)
	{
		this.brush.RotateTransform(angle, MatrixOrderExtensions.ToMatrixOrder(order));
	}

	public PointWrapper GetFocusScales()
	{
		return new PointWrapper(this.brush.FocusScales);
	}

	public void SetFocusScales(PointWrapper scales)
	{
		// FocusScales shrinks the region of solid center color: for example, (0.5, 0.5) gives a
		// focus area half the width and height of the path.
		this.brush.FocusScales = scales.GetPoint();
	}

	public WrapModeValue GetWrapMode()
	{
		// Reading converts through fkrh, while the constructor and setter convert through fkrg.
		return WrapModeConverter.fkrh(this.brush.WrapMode);
	}

	public void SetWrapMode(WrapModeValue wrapMode)
	{
		this.brush.WrapMode = WrapModeConverter.fkrg(wrapMode);
	}

	/// <summary>
	/// Native brush owned by this wrapper and released in Dispose.
	/// </summary>
	private PathGradientBrush brush;
}
