/*
 * Replays a GraphicsPath's points and type bytes as drawing calls on an IPathDrawingTarget, which
 * may be the sink itself. Walk steps through the type array, letting DrawSegment dispatch on each
 * type byte and return the index of the next unread point, then calls EndPath and reports whether
 * the path uses winding fill. lastType and lastPoint carry state from one segment to the next.
 * figureClosed records that a figure was closed so that ContainsPath doesn't close it a second
 * time. Subclasses supply the drawing primitives.
 */
using global::System.Drawing;
using global::System.Drawing.Drawing2D;
using global::System.IO;
internal abstract class GeometrySink : IPathDrawingTarget {
	private bool figureClosed;
	protected PointF lastPoint;
	protected int lastType = -1;
	protected internal double currentX;
	protected internal double currentY;
	protected internal GeometrySink() {
		currentX = 0;
		currentY = 0;
	}
	public virtual void EndPath() {
		currentX = 0;
		currentY = 0;
	}
	public virtual bool ContainsPath(GraphicsPath path) {
		bool winding = Walk(this, path);
		// After the walk, a last type byte of 129 or more with no recorded close makes
		// ContainsPath close the figure once here.
		if (path.PointCount > 0 && path.PathTypes[path.PathTypes.Length - 1] >= 129 && !figureClosed) {
			CloseFigure();
			figureClosed = true;
		}
		return winding;
	}
	public abstract void CloseFigure();
	public bool Walk(IPathDrawingTarget target, GraphicsPath path) {
		PathData data = path.PathData;
		// Each DrawSegment call returns the next index: one point on for a start or line, two for
		// a quad, three for a curve.
		for (int index = 0; index < data.Types.Length; index = DrawSegment(target, data, data.Types[index], index))
			;
		target.EndPath();
		return path.FillMode == FillMode.Winding;
	}
	private int DrawSegment(IPathDrawingTarget target, PathData data, int type, int index) {
		switch (type) {
		case 0:
			target.StartFigure(data.Points[index].X, data.Points[index].Y);
			// Recording type 0 lets a following line point at the same coordinates be dropped.
			lastType = type;
			lastPoint = data.Points[index++];
			break;
		case 1:
			// A line point identical to the start point just before it is skipped, with no
			// DrawMove and lastType and lastPoint left unchanged; the index still advances.
			if (lastType != 0 | !(data.Points[index] == lastPoint)) {
				target.DrawMove(data.Points[index].X, data.Points[index].Y);
				lastType = type;
				lastPoint = data.Points[index];
			}
			index++;
			break;
		case 2:
			target.DrawQuad(data.Points[index].X, data.Points[index].Y, data.Points[index + 1].X, data.Points[index + 1].Y);
			lastType = type;
			lastPoint = data.Points[index + 1];
			index += 2;
			break;
		case 3:
			target.DrawCurve(data.Points[index].X, data.Points[index].Y, data.Points[index + 1].X, data.Points[index + 1].Y, data.Points[index + 2].X, data.Points[index + 2].Y);
			lastType = type;
			lastPoint = data.Points[index + 2];
			// When the curve's final type byte is 128 or more, the figure is closed right after
			// the curve.
			if (data.Types[index + 2] >= 128) {
				target.CloseFigure();
				lastType = 129;
				figureClosed = true;
			}
			index += 3;
			break;
		// Bytes of 128 or more carry a close flag: 128 is removed, then 32 more if the rest is
		// still above 32, and the remaining type is drawn recursively before closing. For example,
		// 161 becomes 33 and then 1, so a line is drawn and the figure closed. Values below 128
		// that match no case throw.
		default:
			if (type < 128)
				throw new InvalidDataException(StringTable5.Lookup(-844712031));
			type -= 128;
			if (type > 32)
				type -= 32;
			index = DrawSegment(target, data, type, index);
			target.CloseFigure();
			lastType = 129;
			figureClosed = true;
			break;
		}
		return index;
	}
	private int SkipStartPoints(PathData data, int index) {
		for (; index < data.Types.Length; index++)
			if (data.Types[index] != 0)
				return index - 1;
		return index;
	}
	public abstract void DrawCurve(double x1, double y1, double x2, double y2, double x3, double y3);
	public abstract void DrawQuad(double x1, double y1, double x2, double y2);
	public abstract void DrawMove(double x, double y);
	public abstract void StartFigure(double x, double y);
	public static bool IsWindingFill(GraphicsPath path) {
		return path.FillMode == FillMode.Winding;
	}
}
