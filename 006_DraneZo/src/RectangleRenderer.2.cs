/// <summary>
/// Draws one glyph at a ContourMarker's rectangle through IPathWriter.DrawGlyph, passing the three
/// flags in constructor order and an attribute set. Layout only forwards to the child nodes.
/// </summary>
internal sealed class RectangleRenderer : ContentNode {
	private readonly bool thirdFlag;

	private ContourMarker marker;

	private readonly bool firstFlag;

	private AttributeSet attributes;

	private readonly bool secondFlag;

	internal RectangleRenderer(ContourMarker A_1, bool A_2, bool A_3, bool A_4, AttributeSet A_5) {
		marker = A_1;
		firstFlag = A_2;
		secondFlag = A_3;
		attributes = A_5;
		// A_5 must be non-null, since the marker's amil() value is written into it under
		// PropertyKey.ZId.
		attributes.dtcc(PropertyKey.ZId, marker.amil());
		thirdFlag = A_4;
	}

	internal override void Layout(ref ActionReader A_1, ref AttributeSet A_2) {
		foreach (ContentNode item in this) {
			item.Layout(ref A_1, ref A_2);
		}
	}

	internal override void Accept(IPathWriter A_1) {
		System.Drawing.RectangleF rectangleF = marker.__n796337eae8b2a96b45d0d379();
		float left = rectangleF.Left;
		System.Drawing.RectangleF rectangleF2 = marker.__n796337eae8b2a96b45d0d379();
		float top = rectangleF2.Top;
		System.Drawing.PointF location = new System.Drawing.PointF(left, top);
		rectangleF2 = marker.__n796337eae8b2a96b45d0d379();
		System.Drawing.SizeF size = rectangleF2.Size;
		A_1.DrawGlyph(location, size, marker.amii(), firstFlag, secondFlag, thirdFlag, attributes);
	}

	/// <summary>
	/// Calls dtcj on the attributes and disposes the marker, then clears both references before the
	/// base disposal runs.
	/// </summary>
	public override void Dispose() {
		attributes.dtcj();
		attributes = null;
		marker?.Dispose();
		marker = null;
		base.Dispose();
	}
}
