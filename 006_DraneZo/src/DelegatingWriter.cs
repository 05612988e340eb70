/// <summary>
/// Forwards font reads to Target and font writes to Target.EndGroup, and ignores SetShadow.
/// </summary>
internal sealed class DelegatingWriter : FontCache5
{
	internal IGraphicsState4 Target;
	public DelegatingWriter(IGraphicsContext3 a, IGraphicsState4 b) : base(a)
	{
		Target = b;
	}

	internal override TextRun2 GetCurrentFont(bool a)
	{
		return Target.GetCurrentFont(a);
	}

	internal override void SetCurrentFont(TextRun2 a, bool b)
	{
		Target.EndGroup(a, b);
	}

	public override void SetShadow(bool a, bool b)
	{
	}
}
