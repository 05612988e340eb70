/*
 * Base geometry helpers that turn a shape's XForm into a placement transform, four unrotated
 * corner points and axis-aligned bounds. Form values are doubles narrowed to float. Reset and
 * Refresh do nothing here and are virtual.
 */
using System;
using System.Drawing;
using Aspose.Diagram;

internal class ShapeGeometryBase
{
	public ShapeGeometryBase()
	{
	}

	public virtual void Reset()
	{
	}

	[ConditionalWrite(true)]
	public virtual void Refresh()
	{
	}

	/// <summary>
	/// When agju() is false, applies these calls in order: a rotation by Angle (converted from
	/// radians to degrees) about the pin, a move to the pin, a scale of -1 on each flipped axis,
	/// and a move by minus the local pin. Otherwise the matrix is returned as constructed.
	/// </summary>
	protected TransformMatrix BuildTransform(XForm form)
	{
		TransformMatrix matrix = new TransformMatrix();
		if (!form.agju())
		{
			matrix.yme((float) DiagramValueConverter.RadiansToDegrees(form.Angle.Value), new PointF((float) form.PinX.Value, (float) form.PinY.Value));
			matrix.ymf((float) form.PinX.Value, (float) form.PinY.Value);
			matrix.ymf(new TransformMatrix(form.FlipX.Value == BOOL.True ? -1f : 1f, 0f, 0f, form.FlipY.Value == BOOL.True ? -1f : 1f, 0f, 0f));
			matrix.ymf(-(float) form.LocPinX.Value, -(float) form.LocPinY.Value);
		}

		return matrix;
	}

	/// <summary>
	/// Corners relative to the pin, without rotation. For example, PinX 5, LocPinX 1, Width 2, PinY
	/// 3, LocPinY 1 and Height 4 give (4,6), (4,2), (6,6) and (6,2).
	/// </summary>
	protected PointF[] GetCornerPoints(XForm form)
	{
		PointF[] points = new PointF[4];
		points[0] = new PointF((float) (form.PinX.Value - form.LocPinX.Value), (float) (form.PinY.Value + (form.Height.Value - form.LocPinY.Value)));
		points[1] = new PointF((float) (form.PinX.Value - form.LocPinX.Value), (float) (form.PinY.Value - form.LocPinY.Value));
		points[2] = new PointF((float) (form.PinX.Value + (form.Width.Value - form.LocPinX.Value)), (float) (form.PinY.Value + (form.Height.Value - form.LocPinY.Value)));
		points[3] = new PointF((float) (form.PinX.Value + (form.Width.Value - form.LocPinX.Value)), (float) (form.PinY.Value - form.LocPinY.Value));

		return points;
	}

	/// <summary>
	/// For those four corners the result is x 4, y 2, width 2, height 4.
	/// </summary>
	protected RectangleF GetPointBounds(PointF[] points)
	{
		float minX = float.MaxValue;
		// Maximums start at float.MinValue. For an empty input the width and height come out
		// negative.
		float maxX = float.MinValue;

		float minY = float.MaxValue;
		float maxY = float.MinValue;

		foreach (PointF point in points)
		{
			minX = Math.Min(minX, point.X);
			maxX = Math.Max(maxX, point.X);

			minY = Math.Min(minY, point.Y);
			maxY = Math.Max(maxY, point.Y);
		}

		return new RectangleF(minX, minY, maxX - minX, maxY - minY);
	}

	/// <summary>
	/// Same bound calculation as GetPointBounds, applied to a point collection, with the same start
	/// values.
	/// </summary>
	protected RectangleF GetArcBounds(PointCollection points)
	{
		float minX = float.MaxValue;
		float maxX = float.MinValue;

		float minY = float.MaxValue;
		float maxY = float.MinValue;
		foreach (PointF point in points)
		{
			minX = Math.Min(minX, point.X);
			maxX = Math.Max(maxX, point.X);

			minY = Math.Min(minY, point.Y);
			maxY = Math.Max(maxY, point.Y);
		}

		return new RectangleF(minX, minY, maxX - minX, maxY - minY);
	}
}
