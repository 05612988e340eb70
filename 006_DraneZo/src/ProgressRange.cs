/// <summary>
/// Pins the inherited bounded setting to a range from 0 to 100.
/// </summary>
internal sealed class ProgressRange : BoundedSetting2, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	public override int GetMinimum()
	{
		return 0;
	}

	public override int GetMaximum()
	{
		return 100;
	}
}
