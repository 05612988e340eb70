/// <summary>
/// Holds stroke settings: width, scale and miter limit default to 1, cap, join and dash phase to
/// -1, and the dash array starts empty.
/// </summary>
internal sealed class DrawingOptions
{
	internal ColorValue6 color = ColorValue6.Default;

	internal bool enabled;

	internal int lineCap = -1;

	internal int lineJoin = -1;

	internal float[] dashArray = new float[0];

	internal float dashPhase = -1f;

	internal float lineWidth = 1f;

	internal float offset;

	internal float scale = 1f;

	internal float miterLimit = 1f;
}
