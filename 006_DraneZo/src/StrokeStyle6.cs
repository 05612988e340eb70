/// <summary>
/// Holds one dash kind and applies it to a stroke when visited: five kinds map to built-in GDI+
/// dash styles, six to fixed two-value patterns, and Clone copies only the kind.
/// </summary>
internal sealed class StrokeStyle6 : NodeBase2
{
	/// <summary>
	/// These arrays are static and shared by all instances; Pattern2x2 serves DottedDense and
	/// Pattern1x1 serves Dotted.
	/// </summary>
	private static readonly float[] Pattern2x2 = new float[2] { 2f, 2f };

	private static readonly float[] Pattern1x1 = new float[2] { 1f, 1f };

	private static readonly float[] Pattern4x1 = new float[2] { 4f, 1f };

	private static readonly float[] Pattern16x1 = new float[2] { 16f, 1f };

	private static readonly float[] Pattern4x4 = new float[2] { 4f, 4f };

	private static readonly float[] Pattern8x2 = new float[2] { 8f, 2f };

	private DashKind style;

	public override void Visit(StrokeStyle5 stroke)
	{
		switch (GetStyle())
		{
		case DashKind.Solid:
			stroke.DashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
			break;
		case DashKind.Custom1:
			stroke.DashStyle(System.Drawing.Drawing2D.DashStyle.Dash);
			break;
		case DashKind.Custom2:
			stroke.DashStyle(System.Drawing.Drawing2D.DashStyle.DashDot);
			break;
		case DashKind.Custom3:
			stroke.DashStyle(System.Drawing.Drawing2D.DashStyle.DashDotDot);
			break;
		case DashKind.Custom4:
			stroke.DashStyle(System.Drawing.Drawing2D.DashStyle.Dot);
			break;
		// Pattern kinds set a pattern instead of a built-in style, for example DottedLoose sets 4,
		// 1 and SparseDash sets 16, 1.
		case DashKind.Dotted:
			stroke.DashPattern(Pattern1x1);
			break;
		case DashKind.DottedDense:
			stroke.DashPattern(Pattern2x2);
			break;
		case DashKind.DottedLoose:
			stroke.DashPattern(Pattern4x1);
			break;
		case DashKind.Sparse:
			stroke.DashPattern(Pattern8x2);
			break;
		case DashKind.DensityDash:
			stroke.DashPattern(Pattern4x4);
			break;
		case DashKind.SparseDash:
			stroke.DashPattern(Pattern16x1);
			break;
		default:
			// Any DashKind value not listed above throws, including one added to the enum later.
			throw new System.ArgumentOutOfRangeException();
		}
	}

	public override NodeBase2 Clone()
	{
		StrokeStyle6 clone = new StrokeStyle6();
		clone.SetStyle(GetStyle());
		return clone;
	}

	public DashKind GetStyle()
	{
		return style;
	}

	public void SetStyle(DashKind value)
	{
		style = value;
	}
}
