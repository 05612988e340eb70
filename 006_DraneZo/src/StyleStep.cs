/// <summary>
/// Sets a stroke's start cap from ToLineCap; Clone passes a new StyleStep to CopyFrom and returns
/// it.
/// </summary>
internal sealed class StyleStep : PenStyleBase
{
	public override void Apply(StrokeStyle5 style)
	{
		style.StartCap(ToLineCap());
	}

	public override PenStyleBase Clone()
	{
		StyleStep obj = new StyleStep();
		CopyFrom(obj);
		return obj;
	}
}
