/*
 * Records path commands as figures inside a PathElement. It tracks the current point, and every
 * segment starts from that point. The first segment after construction, ClosePath or SetPath opens
 * a new figure. Later segments join that figure until ClosePath marks it closed. Clone, AddPath,
 * bounds and fill-rule access all work on the same PathElement.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathBuilder3 : IPathContext, IProducer<PathElement>
{
	/// <summary>
	/// X and Y of this point are read through GetY and GetCurrentY respectively.
	/// </summary>
	private PointF currentPoint;

	private PathElement elements;

	/// <summary>
	/// Null while no figure is open; AddSegment creates one lazily and ClosePath clears it.
	/// </summary>
	private PathBuilder7 currentFigure;

	public PathBuilder3()
	{
		elements = new PathElement();
	}

	public PathBuilder3(float x, float y)
		: this()
	{
		currentPoint = new PointF(x, y);
	}

	private PathBuilder3(PathElement cloned, float x, float y)
	{
		elements = cloned;
		currentPoint = new PointF(x, y);
	}

	private void AddSegment(Element4 appearance)
	{
		if (currentFigure == null)
		{
			currentFigure = new PathBuilder7();
			elements.Add(currentFigure);
		}
		currentFigure.Add(appearance);
	}

	public PathElement Produce()
	{
		return elements;
	}

	public void SetPath(PathElement path)
	{
		// The current point is kept; only the open figure is dropped, so the next segment starts a
		// figure in the new path.
		elements = path;
		currentFigure = null;
	}

	public void ApplyTransform(IMatrixTransform paintOutlines)
	{
		if (paintOutlines != null)
		{
			// Only the recorded elements are transformed; the current point stays in untransformed
			// coordinates.
			elements.Transform(Geometry2.ToMatrix(paintOutlines));
		}
	}

	public void ClosePath()
	{
		if (currentFigure != null)
		{
			currentFigure.SetClosed(true);
			currentFigure = null;
		}
	}

	public IPathContext Clone()
	{
		// The copied elements and current point go to the clone, but it starts with no open
		// figure.
		return new PathBuilder3(elements.Copy(), GetY(), GetCurrentY());
	}

	public void BezierCurveTo(float upX, float upY, float controlX, float controlY, float toX, float toY)
	{
		CubicCurve curve = new CubicCurve();
		curve.SetControl1(new PointF(upX, upY));
		curve.SetControl2(new PointF(controlX, controlY));
		curve.SetEnd(new PointF(toX, toY));
		// The curve begins at the current point, which then moves to the end point.
		curve.SetStart(currentPoint);
		QuadShape item = new QuadShape(curve);
		AddSegment(item);
		currentPoint.X = toX;
		currentPoint.Y = toY;
	}

	public void CurveFromCurrent(float controlX, float controlY, float toX, float toY)
	{
		// The first control point equals the current point.
		BezierCurveTo(GetY(), GetCurrentY(), controlX, controlY, toX, toY);
	}

	public void Rect(float controlX, float controlY, float toX, float toY)
	{
		// The second control point coincides with the end point, giving a cubic with control
		// (controlX, controlY).
		BezierCurveTo(controlX, controlY, toX, toY, toX, toY);
	}

	public void Arc(float lineToX, float lineToY, float curveToX, float curveToY)
	{
		// Traces three sides of a box from the current point: Arc(10, 20, 5, 3) adds lines to (15,
		// 20), (15, 23) and (10, 23).
		LineTo(lineToX + curveToX, lineToY);
		LineTo(lineToX + curveToX, lineToY + curveToY);
		LineTo(lineToX, lineToY + curveToY);
	}

	public void LineTo(float x, float y)
	{
		// The four values are start x, start y, end x, end y, with the start taken from the
		// current point.
		BitmapElement item = new BitmapElement(new float[4]
		{
			GetY(),
			GetCurrentY(),
			x,
			y
		});
		AddSegment(item);
		currentPoint.X = x;
		currentPoint.Y = y;
	}

	public void MoveTo(float x, float y)
	{
		// Only the point moves; an open figure stays open, so the next segment joins it.
		currentPoint.X = x;
		currentPoint.Y = y;
	}

	public void AddPath(IPathContext source)
	{
		// The source must be a PathBuilder3; its figures are appended to this path's element list.
		PathElement sourcePath = (source as PathBuilder3).Produce();
		for (int i = 0; i < sourcePath.GetCount(); i++)
		{
			elements.Add(sourcePath[i]);
		}
		// An empty source contributes only its current point, which becomes this builder's point.
		if (sourcePath.GetCount() == 0)
		{
			MoveTo(source.GetY(), source.GetCurrentY());
		}
	}

	public void SetLineWidth(int width)
	{
		// The width is applied only to PathBuilder7 figures; any other element is skipped.
		if (elements == null)
		{
			return;
		}
		for (int i = 0; i < elements.GetCount(); i++)
		{
			if (elements[i] is PathBuilder7)
			{
				(elements[i] as PathBuilder7).SetWidth(width);
			}
		}
	}

	public float GetCurrentY()
	{
		return currentPoint.Y;
	}

	public float GetY()
	{
		return currentPoint.X;
	}

	public FillRuleKind GetTransform()
	{
		// Alternate maps to even-odd and Winding to non-zero; any other mode throws.
		FillMode fillMode = elements.GetFillMode();
		switch (fillMode)
		{
		case FillMode.Alternate:
			return FillRuleKind.EvenOdd;
		case FillMode.Winding:
			return FillRuleKind.NonZeroWinding;
		default:
			throw new System.ArgumentOutOfRangeException();
		}
	}

	public void SetTransform(FillRuleKind value)
	{
		switch (value)
		{
		case FillRuleKind.EvenOdd:
			elements.SetFillMode(FillMode.Alternate);
			break;
		case FillRuleKind.NonZeroWinding:
			elements.SetFillMode(FillMode.Winding);
			break;
		default:
			throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844357073));
		}
	}

	public IBoundingBox GetBounds()
	{
		BoundsCalculator3 calculator = new BoundsCalculator3();
		// The calculator visits every element, and the box is taken from the bounds of the path it
		// builds.
		elements.Accept(calculator);
		RectangleF bounds = calculator.GetPath().GetBounds();
		return BoundsFactory.Create(bounds.X, bounds.Y, bounds.Width, bounds.Height, BoundsOptions.Normalized);
	}

	public bool IsPointInPath(float x, float y)
	{
		throw new System.NotSupportedException();
	}

	public bool IsEmpty()
	{
		return false;
	}

	public bool HasNoSegments()
	{
		// Counts top-level elements, so a path holding only an empty figure is not reported as
		// segment-free.
		return elements.GetCount() == 0;
	}
}
