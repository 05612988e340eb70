/*
 * Edits the segments of a SegmentPath in place, either shifting every point by fixed amounts or
 * mapping it through a matrix. Both methods check each segment's type in turn (MoveTo, LineTo,
 * CurveTo, ClosePath) and update all of its coordinates. Segments of any other type stay
 * unchanged. GetPath returns the same path object passed to the constructor, so callers see the
 * edits.
 */
using Aspose.Font;
using Aspose.Font.RenderingPath;

internal sealed class PathTransformer : PathOutline
{
	private SegmentPath segmentPath;

	public SegmentPath GetPath()
	{
		return this.segmentPath;
	}

	public PathTransformer(SegmentPath segmentPath)
	{
		this.segmentPath = segmentPath;
	}

	public void Translate(double shiftX, double shiftY)
	{
		foreach (IPathSegment current in this.segmentPath.Segments)
		{
			MoveTo moveTo = current as MoveTo;
			// moveTo2 is the same reference as moveTo, so the sets below change the segment inside
			// the path.
			MoveTo moveTo2 = current as MoveTo;
			if (moveTo != null)
			{
				moveTo2.SetX(moveTo2.X + shiftX);
				moveTo2.SetY(moveTo2.Y + shiftY);
			}
			else
			{
				LineTo lineTo;
				if ((lineTo = (current as LineTo)) != null)
				{
					lineTo.SetX(lineTo.X + shiftX);
					lineTo.SetY(lineTo.Y + shiftY);
				}
				else
				{
					CurveTo curveTo;
					if ((curveTo = (current as CurveTo)) != null)
					{
						// All three CurveTo points shift by the same amounts, so the curve keeps
						// its shape and only moves.
						curveTo.SetX1(curveTo.X1 + shiftX);
						curveTo.SetY1(curveTo.Y1 + shiftY);
						curveTo.SetX2(curveTo.X2 + shiftX);
						curveTo.SetY2(curveTo.Y2 + shiftY);
						curveTo.SetX3(curveTo.X3 + shiftX);
						curveTo.SetY3(curveTo.Y3 + shiftY);
					}
					else
					{
						ClosePath closePath;
						if ((closePath = (current as ClosePath)) != null)
						{
							// ClosePath carries its own point, and it is moved like the others so
							// it stays in line with the rest of the path.
							closePath.SetX(closePath.X + shiftX);
							closePath.SetY(closePath.Y + shiftY);
						}
					}
				}
			}
		}
	}

	public void Transform(TransformationMatrix matrix)
	{
		foreach (IPathSegment current in this.segmentPath.Segments)
		{
			MoveTo moveTo = current as MoveTo;
			if (moveTo != null)
			{
				double num;
				double num2;
				PathTransformer.Transfer(moveTo.X, moveTo.Y, matrix, out num, out num2);
				moveTo.SetX(num);
				moveTo.SetY(num2);
			}
			else
			{
				LineTo lineTo;
				if ((lineTo = (current as LineTo)) != null)
				{
					double num;
					double num2;
					PathTransformer.Transfer(lineTo.X, lineTo.Y, matrix, out num, out num2);
					lineTo.SetX(num);
					lineTo.SetY(num2);
				}
				else
				{
					CurveTo curveTo;
					if ((curveTo = (current as CurveTo)) != null)
					{
						double num;
						double num2;
						// Each CurveTo point is mapped separately through the same matrix.
						PathTransformer.Transfer(curveTo.X1, curveTo.Y1, matrix, out num, out num2);
						curveTo.SetX1(num);
						curveTo.SetY1(num2);
						PathTransformer.Transfer(curveTo.X2, curveTo.Y2, matrix, out num, out num2);
						curveTo.SetX2(num);
						curveTo.SetY2(num2);
						PathTransformer.Transfer(curveTo.X3, curveTo.Y3, matrix, out num, out num2);
						curveTo.SetX3(num);
						curveTo.SetY3(num2);
					}
					else
					{
						ClosePath closePath;
						if ((closePath = (current as ClosePath)) != null)
						{
							double num;
							double num2;
							PathTransformer.Transfer(closePath.X, closePath.Y, matrix, out num, out num2);
							closePath.SetX(num);
							closePath.SetY(num2);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Only A, B, C and D are used, so the mapping is linear with no offset and the origin stays
	/// fixed. Example: A=2, B=0, C=0, D=1 maps (3,4) to (6,4); A=0, B=1, C=1, D=0 maps (3,4) to
	/// (4,3).
	/// </summary>
	private static void Transfer(double x, double y, TransformationMatrix matrix, out double ox, out double oy)
	{
		ox = x * matrix.A + y * matrix.B;
		oy = x * matrix.C + y * matrix.D;
	}
}
