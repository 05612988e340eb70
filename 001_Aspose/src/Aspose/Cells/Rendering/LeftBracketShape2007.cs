/*
 * Renders a left bracket by building a Geometry2D from one adjust value, twelve guides, three
 * connection sites, one handle and two paths, then asking it for GraphicsPath elements sized to
 * the shape's original rectangle. The constructor can mirror later drawing horizontally.
 * DrawShapeGraph paints inside a saved graphics state: it fills and strokes the second produced
 * element, then draws the text. GetConnectionPoints works from a plain rectangle and does not use
 * the geometry.
 */
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class LeftBracketShape2007 : BaseShape
	{
		internal LeftBracketShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
			// LineDrawType 4 swaps to the root transform and then appends a horizontal mirror; 1
			// and every other value leave the current transform untouched.
			switch (_shape.LineDrawType)
			{
			case 1:
				break;
			case 4:
			{
				// The matrix maps x to Width - x and keeps y, so x = 0 lands on Width and x =
				// Width lands on 0, flipping the bracket within the width of ActualRect.
				Matrix flipMatrix = new Matrix(-1f, 0f, 0f, 1f, _shape.ActualRect.Width, 0f);
				// The mirror is multiplied onto whatever transform this call leaves in place, so
				// the flip is relative to that base and not to any earlier multiplied transform.
				_graphics.RestoreRootTransorm();
				_graphics.MultiplyTransform(flipMatrix);
				break;
			}
			}
		}

		internal override void DrawShapeGraph()
		{
			// The value falls back to 8333 when there is no geometry or it has no adjust values;
			// otherwise the first adjust value is converted to long, and one that cannot convert
			// makes Convert throw.
			long adjustValue = 0L;
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					adjustValue = System.Convert.ToInt64(_shape.Geometry.AdjustValues[0]);
				}
				else
				{
					adjustValue = 8333L;
				}
			}
			else
			{
				adjustValue = 8333L;
			}
			// The large negative operands are handed to Geometry2D as given; only the single
			// adjust value changes from one shape to the next.
			Geometry2D geometry = new Geometry2D(new AdjustValueEx[1]
			{
				new AdjustValueEx("adj", adjustValue)
			}, new GeometryGuideEx[12]
			{
				new GeometryGuideEx("maxAdj", GeometryGuideOperationEx.MultiplyDivide, 50000L, -27273042329603L, -27273042329604L, false),
				new GeometryGuideEx("a", GeometryGuideOperationEx.Pin, 0L, 27273042316901L, -27273042329612L, false),
				new GeometryGuideEx("y1", GeometryGuideOperationEx.MultiplyDivide, -27273042329604L, -27273042329613L, 100000L, false),
				new GeometryGuideEx("y2", GeometryGuideOperationEx.AddSubtract, -27273042329611L, 0L, -27273042329614L, false),
				new GeometryGuideEx("dx1", GeometryGuideOperationEx.Cosine, -27273042329602L, 2700000L, 0L, false),
				new GeometryGuideEx("dy1", GeometryGuideOperationEx.Sine, -27273042329614L, 2700000L, 0L, false),
				new GeometryGuideEx("il", GeometryGuideOperationEx.AddSubtract, -27273042329610L, 0L, -27273042329616L, false),
				new GeometryGuideEx("it", GeometryGuideOperationEx.AddSubtract, -27273042329614L, 0L, -27273042329617L, false),
				new GeometryGuideEx("ib", GeometryGuideOperationEx.AddSubtract, -27273042329611L, -27273042329617L, -27273042329614L, false),
				new GeometryGuideEx("cd4", GeometryGuideOperationEx.MultiplyDivide, -27273042329601L, 1L, 4L, true),
				new GeometryGuideEx("cd2", GeometryGuideOperationEx.MultiplyDivide, -27273042329601L, 1L, 2L, true),
				new GeometryGuideEx("3cd4", GeometryGuideOperationEx.MultiplyDivide, -27273042329601L, 3L, 4L, true)
			}, new ConnectionSite[3]
			{
				new ConnectionSite(-27273042329610L, -27273042329609L, -27273042329621L),
				new ConnectionSite(-27273042329608L, -27273042329607L, -27273042329622L),
				new ConnectionSite(-27273042329610L, -27273042329611L, -27273042329623L)
			}, new AdjustHandle[1]
			{
				new AdjustHandle(position: false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316901L, 0L, -27273042329612L, -27273042329608L, -27273042329614L)
			}, new PathEx[2]
			{
				new PathEx(new PathCommandEx[5]
				{
					PathCommandEx.MoveTo,
					PathCommandEx.ArcTo,
					PathCommandEx.LineTo,
					PathCommandEx.ArcTo,
					PathCommandEx.Close
				}, new long[12]
				{
					-27273042329610L,
					-27273042329611L,
					-27273042329602L,
					-27273042329614L,
					-27273042329621L,
					-27273042329621L,
					-27273042329608L,
					-27273042329614L,
					-27273042329602L,
					-27273042329614L,
					-27273042329622L,
					-27273042329621L
				}, 0L, 0L, PathFillModeEx.Normal, fill: false, stroke: false),
				new PathEx(new PathCommandEx[4]
				{
					PathCommandEx.MoveTo,
					PathCommandEx.ArcTo,
					PathCommandEx.LineTo,
					PathCommandEx.ArcTo
				}, new long[12]
				{
					-27273042329610L,
					-27273042329611L,
					-27273042329602L,
					-27273042329614L,
					-27273042329621L,
					-27273042329621L,
					-27273042329608L,
					-27273042329614L,
					-27273042329602L,
					-27273042329614L,
					-27273042329622L,
					-27273042329621L
				}, 0L, 0L, PathFillModeEx.None, fill: true, stroke: true)
			}, new AdjustmentPoint(-27273042329618L, -27273042329619L), new AdjustmentPoint(-27273042329610L, -27273042329620L));
			geometry.Preset = ShapeTypeEx.Custom;
			float offsetX = _offsetX;
			float offsetY = _offsetY;
			// The paths are sized to OriginalRect at the base offsets, while the constructor's
			// mirror uses the width of ActualRect.
			float w = _shape.OriginalRect.Width;
			float h = _shape.OriginalRect.Height;
			RectangleF r = new RectangleF(offsetX, offsetY, w, h);
			// Saving before the smoothing change lets both the early return and the normal end put
			// the graphics back as they were.
			GraphicsState state = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, setFlag: true);
			GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
			GraphicsPath[] elements = geometry.CreateShapeElements(r.X, r.Y, r.Width, r.Height);
			// With no elements nothing is painted, not even text, and the state is still restored
			// before returning.
			if (elements.Length == 0)
			{
				_graphics.Restore(state);
				return;
			}
			// Only elements[1] is filled and stroked; elements[0] is never drawn here, and the
			// brush is built even when the fill is skipped.
			Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, elements[1]);
			if (!_shape.Fill.IsNoFill)
			{
				_graphics.FillPath(fillBrush, elements[1]);
			}
			if (!_shape.Line.IsNoLine)
			{
				_graphics.DrawPath(pen, elements[1]);
			}
			// Text is drawn while anti-aliasing is still on, before the saved state comes back.
			DrawText();
			_graphics.Restore(state);
		}

		/// <summary>
		/// Returns the top-right corner, the middle of the left edge and the bottom-right corner;
		/// e.g. r = (10, 20, 30, 40) gives (40, 20), (10, 40) and (40, 60).
		/// </summary>
		internal static PointF[] GetConnectionPoints(RectangleF r)
		{
			float x = r.X;
			float y = r.Y;
			float right = r.X + r.Width;
			float bottom = r.Y + r.Height;
			float middleY = y + r.Height / 2f;
			return new PointF[3]
			{
				new PointF(right, y),
				new PointF(x, middleY),
				new PointF(right, bottom)
			};
		}
	}
}
