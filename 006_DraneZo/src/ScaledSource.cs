/// <summary>
/// Pairs a brush kind fixed at construction with a mutable scale that starts at 1. Create returns a
/// transparent SolidFillBrush.
/// </summary>
internal class ScaledSource
{
	private readonly BrushKind source;

	private float scale = 1f;

	protected ScaledSource(BrushKind kind)
	{
		source = kind;
	}

	public static ScaledSource Create()
	{
		return new SolidFillBrush(ColorValue9.Transparent);
	}

	public BrushKind GetSource()
	{
		return source;
	}

	public float GetScale()
	{
		return scale;
	}

	public void SetScale(float value)
	{
		scale = value;
	}
}
