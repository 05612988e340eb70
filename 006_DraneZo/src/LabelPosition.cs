internal sealed partial class LabelPosition
{
	public LabelPosition(System.Drawing.PointF position, int kind)
	{
		this.position = position;
		// The integer is cast to PointKind as given, so values outside the enum's members are kept
		// unchanged.
		this.kind = (PointKind)kind;
	}

	public System.Drawing.PointF GetPosition()
	{
		return position;
	}

	public LabelPosition.PointKind GetKind()
	{
		return kind;
	}

	private System.Drawing.PointF position;

	private LabelPosition.PointKind kind;
}
