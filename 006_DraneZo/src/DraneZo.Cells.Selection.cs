/// <summary>
/// Path source whose sweep comes from the geometry angle and whose two extents come from the length
/// measures. Both lengths start at zero.
/// </summary>
internal sealed class PathTransform : TransformBase {
	private ShapeGeometry geometry;
	private Measure primaryLength;
	private Measure secondaryLength;

	public PathTransform() {
		geometry = new ShapeGeometry();
		primaryLength = new Measure(0.0);
		secondaryLength = new Measure(0.0);
	}

	public override IPathSource Duplicate() {
		PathTransform obj = new PathTransform();
		obj.SetSecondaryLength(GetSecondaryLength());
		obj.SetPrimaryLength(GetPrimaryLength());
		obj.SetGeometry(GetGeometry());
		// Shared state is copied only after the three values have been set on the new object.
		CopyStateTo(obj);
		return obj;
	}

	protected override PathData CreatePath(RenderContext context) {
		PathBuilder2 builder = new PathBuilder2();
		// The angle is in degrees and becomes a fraction of a full turn, e.g. 90 gives 0.25 and
		// 360 gives 1.
		builder.SetSweep(GetGeometry().GetAngle() / 360.0);
		builder.SetPrimary(GetPrimaryLength().GetValue());
		builder.SetSecondary(GetSecondaryLength().GetValue());
		return builder.Build();
	}

	public Measure GetSecondaryLength() {
		return secondaryLength;
	}

	public void SetSecondaryLength(Measure measure) {
		secondaryLength = measure;
	}

	public Measure GetPrimaryLength() {
		return primaryLength;
	}

	public void SetPrimaryLength(Measure measure) {
		primaryLength = measure;
	}

	public ShapeGeometry GetGeometry() {
		return geometry;
	}

	public void SetGeometry(ShapeGeometry shapeGeometry) {
		geometry = shapeGeometry;
	}
}
