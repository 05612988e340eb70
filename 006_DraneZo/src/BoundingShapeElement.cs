/*
 * Writes a vector shape as a table entry. Render emits this element's node, then a nested entry
 * filled by OnPrepare, then the range table created in the constructor, so that table's output
 * always follows this element's. OnPrepare writes the base fields, a fixed type entry, the shape's
 * bounding values and the range table's identifier, and then the transform.
 */
using System.Drawing;
using System;

internal sealed partial class BoundingShapeElement : BrushBase {

	private VectorShape mVectorObject;
	private RangeTable5 rangeTable;
	private INamed cursor;

	///
	/// Constructor
	///
	internal BoundingShapeElement(RenderContext4 d, VectorShape a) : base(d) {
		// A null shape is rejected up front because the cursor and the range table are both built
		// from it.
		if (a == null) throw new ArgumentNullException(StringDecoder2.GetString(1580246082));
		this.mVectorObject = a;
		this.cursor = new PolygonCursor(d, this.mVectorObject.GetPoints(), this.mVectorObject.GetPath(), this.mVectorObject.GetFillRule());
		this.rangeTable = this.CreateRangeTable();
	}

	public override void Render(StreamTableWriter a) {

		a.WriteNode(this);
		a.WriteBeginEntry();
		this.OnPrepare(a);
		a.WriteEndArray();
		a.WriteEnd();

		this.rangeTable.Render(a);
	}

	internal override void OnPrepare(StreamTableWriter w)
	{
		base.OnPrepare(w);
		w.WriteRaw(StringDecoder2.GetString(1580246103));

		w.WriteBeginEntry();
		w.WriteNameInteger(StringDecoder2.GetString(1580246116), 1);
		w.WriteNameValue(StringDecoder2.GetString(1580246129), StringDecoder2.GetString(1580711127) + Edition.GetPro().GetDisplayName());
		IPathBuilder4 bound_box = ((IGraphicsFactory)layoutHost.GetOptions()).GetMatrix();
		// Bounds are taken over the shape's path points after conversion with the host options;
		// the builder is given left and top, then width and height, and its resulting array is the
		// value written.
		RectangleF bounds = GetBounds(DrawingHelpers.ToPointArray(layoutHost.GetOptions(), this.mVectorObject.GetPath()));
		bound_box.CurveTo(bounds.Left, bounds.Top);
		bound_box.LineTo(bounds.Width, bounds.Height);
		w.WriteNameArray(StringDecoder2.GetString(1580293036), bound_box.GetDashes());
		w.WriteNameValue(StringDecoder2.GetString(1580246019), this.rangeTable.GetIdentifier());
		w.WriteEndArray();
		WriteTransform(w);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Int32 GetPaintValue()
	{
		return 2;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override IPathBuilder4 GetTransform()
	{
		BoundingShapeElement thiz = this;
		return thiz.mVectorObject.GetRegion();
	}

	private static RectangleF GetBounds(PointF[] coords) {
		// Null or empty input gives an empty rectangle at the origin.
		if (coords == null || coords.Length == 0) {
			return new RectangleF();
		}

		// Need to consider format where x1<x0 and y1<y0
		int i = default;
		// Starting from the extreme float values lets the first point set all four limits; points
		// (3,5) and (1,8) give RectangleF(1, 5, 2, 3).
		float xmin = float.MaxValue;
		float ymin = float.MaxValue;
		float xmax = float.MinValue;
		float ymax = float.MinValue;
		for (i = 0; i < coords.Length; i++) {
			if (xmin > coords[i].X) {
				xmin = coords[i].X;
			}

			if (ymin > coords[i].Y) {
				ymin = coords[i].Y;
			}

			if (xmax < coords[i].X) {
				xmax = coords[i].X;
			}

			if (ymax < coords[i].Y) {
				ymax = coords[i].Y;
			}
		}

		return new RectangleF(xmin, ymin, xmax - xmin, ymax - ymin);
	}
}
